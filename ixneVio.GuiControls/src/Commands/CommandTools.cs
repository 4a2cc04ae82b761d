using System;
using System.Xml;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Maps;
using ixneVio.GuiApi;
using ixneVio.ImportExport;

namespace ixneVio.GuiControls.Commands
{
	/// <summary>
	/// Das CommandTools-Objekt, das die statischen Hilfsfunktionen für das Exportieren 
	/// und Importieren von Objektbeständen (Objektvererbung) enthält.
	/// </summary>
	public class CommandTools
	{
		/// <summary>
		/// Static, so one remembered "Yes to all" or "No to all" choice holds across every importer
		/// and every ImportTemplateService instance until ResetRemenberArgState clears it.
		/// </summary>
		public static bool YesToAll;
		public static bool NoToAll;
		// Boolean Variable, die festhält, ob die bei der Import-Konflikt-Behandlung gewählten Optionen "Ja/Alle" bzw. "Nein/Alle" für alle folgenden Objekte vernwendet werden sollen.
		public static bool RememberArgState;

		/// <summary>
		/// Exportiert die Messageboxen-Collection.
		/// </summary>
		/// <param name="mbs">Messeageboxen</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportMessageBox (System.Collections.ArrayList mbs, string dumpFile, Application app)
		{
			ImportExportMessageBox import = new ImportExportMessageBox (mbs, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");

			ExternalMessageBox ex = new ExternalMessageBox ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalMessageBox-Object. ");
			ex = import.ExportMessageBox ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;			
		}
		/// <summary>
		/// Exportiert die VarDefCollection.
		/// </summary>
		/// <param name="vds">VarDefs</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportVarDef (System.Collections.ArrayList vds, string dumpFile, Application app)
		{
			ImportExportVarDef import = new ImportExportVarDef (vds, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");

			ExternalVarDef ex = new ExternalVarDef ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalMessageBox-Object. ");
			ex = import.ExportVarDef ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}
		/// <summary>
		/// Exportiert die Partnercollection.
		/// </summary>
		/// <param name="partners">Partners</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportPartner (System.Collections.ArrayList partners, string dumpFile, Application app)
		{
			ImportExportPartner import = new ImportExportPartner (partners, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalPartner ex = new ExternalPartner ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalPartner-Object. ");
			ex = import.ExportPartner ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}
		/// <summary>
		/// Exportiert die EventListenerCollection.
		/// </summary>
		/// <param name="evs">EventListeners</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportEventListener (System.Collections.ArrayList evs, string dumpFile, Application app)
		{
			ImportExportEventListener import = new ImportExportEventListener (evs, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalEventListerner ex = new ExternalEventListerner ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalTypeRepository-Object. ");
			ex = import.ExportEventListener ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exportiert die LookupTableCollection.
		/// </summary>
		/// <param name="lts">LookupTables</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportLookupTable (System.Collections.ArrayList lts, string dumpFile, Application app)
		{
			ImportExportLookupTable import = new ImportExportLookupTable (lts, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalLookupTable ex = new ExternalLookupTable ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalLookupTable-Object. ");
			ex = import.ExportLookupTable ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exportiert die ValueProviderCollection.
		/// </summary>
		/// <param name="vps">ValueProvider</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportValueProvider (System.Collections.ArrayList vps, string dumpFile, Application app)
		{
			ImportExportValueProvider import = new ImportExportValueProvider (vps, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalValueProvider ex = new ExternalValueProvider ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalValueProvider-Object. ");
			ex = import.ExportValueProvider ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exportiert die ChannelCollection.
		/// </summary>
		/// <param name="chs">Channels</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportChannel (System.Collections.ArrayList chs, string dumpFile, Application app)
		{
			ImportExportChannel import = new ImportExportChannel (chs, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalChannel ex = new ExternalChannel ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalTypeRepository-Object. ");
			ex = import.ExportChannels ();
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exportiert den Parameter Typ-Katalog.
		/// </summary>
		/// <param name="rps">Repositories</param>
		/// <param name="dumpFile">Dateiname</param>
		/// <param name="app">Anwendung</param>
		/// <returns>Returncode</returns>
		public static bool ExportTypeRepository (System.Collections.ArrayList rps, string dumpFile, Application app)
		{
			ImportExportRepository import = new ImportExportRepository (rps, app);
			if (import == null)
				throw new Exception ("Could not create the ImportExport-Object. ");
			ExternalTypeRepository ex = import.ExportRepository ();
			if (ex == null)
				throw new Exception ("Could not create the ExternalTypeRepository-Object. ");
			MapObjectDocument doc = new MapObjectDocument (ex);
			if (FileTools.WriteXmlDocument (dumpFile, doc))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Einfügen der Beschriftung 'Repository Name' und Public-Attribut bei der 'RepositoryListe'.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		public static void InsertRepositoryListTagWithNameAndPublic(string path)
		{
			// XmlResolver is set to null so that loading the file resolves no external entities or
			// DTDs.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(path);
				XmlNodeList rpl = doc.GetElementsByTagName("RepositoryListe");
				// The list element is added only if no "RepositoryListe" element exists anywhere
				// in the document, so calling this repeatedly on the same file changes it at most
				// once.
				if (rpl.Count == 0)
				{
					XmlNode docEle = doc.DocumentElement;
					XmlElement newElem = doc.CreateElement("RepositoryListe");
					newElem.SetAttribute("Name","Repository");
					newElem.SetAttribute("Public", "false");
					// The new element is placed as the first child of the root element, and the
					// file is rewritten in place.
					docEle.InsertBefore(newElem, docEle.FirstChild);
					doc.Save(path);
				}
			}
			catch (Exception ex)
			{
				// Any load or save error is rethrown as a generic Exception; only the message of
				// the original exception is kept.
				throw new Exception("Inserting Xml-Tag with ' Repository name' and ' Public ' Attributes failed. " + ex.Message);
			}
		}

		/// <summary>
		/// Importieren von VarDef-Objekte.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="iev">ImportExportVarDef-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadVarDef (string path, ImportExportVarDef iev)
		{
			// A null document or a root of the wrong type is raised as an exception, whereas a
			// failure inside the import itself only returns false, so callers have to deal with
			// both.
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalVarDef));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDopcument-Object. ");

			ExternalVarDef extVD = doc.Root.Instance as ExternalVarDef;
			if (extVD == null)
				throw new Exception ("Could not create the ExternalMessageBox-Object. ");
			try
			{
				iev.ImportVarDef (extVD);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Messageboxen.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="iemb">ImportExportMessageBox-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadMessageBox (string path, ImportExportMessageBox iemb)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalMessageBox));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDopcument-Object. ");

			ExternalMessageBox extMb = doc.Root.Instance as ExternalMessageBox;
			if (extMb == null)
				throw new Exception ("Could not create the ExternalMessageBox-Object. ");
			try
			{
				iemb.ImportMessageBox (extMb);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Eventlistener.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="iel">ImportExportEventListener-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadEventListener (string path, ImportExportEventListener iel)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalEventListerner));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDopcument-Object. ");

			ExternalEventListerner extEv = doc.Root.Instance as ExternalEventListerner;
			if (extEv == null)
				throw new Exception ("Could not create the ExternalMessageBox-Object. ");

			try
			{
				iel.ImportEventListener (extEv);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Channels.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="iec">ImportExportChannel-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadChannel (string path, ImportExportChannel iec)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalChannel));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDopcument-Object. ");

			ExternalChannel extCh = doc.Root.Instance as ExternalChannel;
			if (extCh == null)
				throw new Exception ("Could not create the ExternalChannel-Object. ");
			try
			{
				iec.ImportChannels (extCh);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von LookupTable.
		/// </summary>
		/// <remarks>
		/// Die Datei ist zuerst zu deserialisieren.
		/// </remarks>
		/// <param name="path">Dateipfad</param>
		/// <param name="ielt">ImportExportLookupTable-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadLookupTableType (string path, ImportExportLookupTable ielt, LookupTableType ltt)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalLookupTable));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDocument-Object. ");

			ExternalLookupTable extLT = doc.Root.Instance as ExternalLookupTable;
			if (extLT == null)
				throw new Exception ("Could not create the ExternalLookupTable-Object. ");
			try
			{
				ielt.ImportLookupTable (extLT);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von LookupTable.
		/// </summary>
		/// <remarks>Die Datei ist zuerst zu deserialisieren..</remarks>
		/// <param name="path">Dateipfad</param>
		/// <param name="ielt">ImportExportLookupTable-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadLookupTable (string path, ImportExportLookupTable ielt, LookupTableType ltt)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalLookupTable));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDocument-Object. ");
			ExternalLookupTable extLT = doc.Root.Instance as ExternalLookupTable;
			if (extLT == null)
				throw new Exception ("Could not create the ExternalLookupTable-Object. ");
			try
			{
				// With a LookupTableType given, the table is imported into that type; otherwise
				// the import overload without a type is used.
				if (ltt != null)
				{
					ielt.ImportLT (extLT, ltt);
				}
				else
				{
					ielt.ImportLT (extLT);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von ValueProvider.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="ievp">ImportExportValueProvider-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadValueProvider (string path, ImportExportValueProvider ievp)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalValueProvider));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDocument-Object. ");
			ExternalValueProvider extVP = doc.Root.Instance as ExternalValueProvider;
			if (extVP == null)
				throw new Exception ("Could not create the ExternalValueProvider-Object. ");
			try
			{
				ievp.ImportValueProvider (extVP);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Partner.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="iep">ImportExportPartner-Objekt</param>
		/// <returns>Returncode</returns>
		public static bool LoadPartner (string path, ImportExportPartner iep)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalPartner));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDocument-Object. ");
			ExternalPartner extP = doc.Root.Instance as ExternalPartner;
			if (extP == null)
				throw new Exception ("Could not create the ExternalPartner-Object. ");
			try
			{
				iep.ImportPartner (extP);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Repository.
		/// </summary>
		/// <param name="path">Dateipfad</param>
		/// <param name="ier">ImportExportRepository-Objekt</param>
		/// <param name="tr">Type Repository</param>
		/// <param name="ro">Repository SubObject</param>
		/// <returns>Returncode</returns>
		public static bool LoadRepository (string path, ImportExportRepository ier, TypeRepository tr, RepositotySubObject ro)
		{
			MapObjectDocument doc = FileTools.ReadXmlDocument (path, typeof (ExternalTypeRepository));
			if (doc == null)
				throw new Exception ("Could not create the MapObjectDocument-Object. ");

			ExternalTypeRepository extT = doc.Root.Instance as ExternalTypeRepository;
			if (extT == null)
				throw new Exception ("Could not create the ExternalRepository-Object. ");
			try
			{
				// A value not listed here imports nothing and still returns true.
				switch (ro)
				{
					case RepositotySubObject.none :
						ier.ImportRepository (extT);
						break;
					case RepositotySubObject.recognizer :
						ier.ImportRecogizer (extT, tr);
						break;
					case RepositotySubObject.analyzer :
						ier.ImportAnalyzer (extT, tr);
						break;
					case RepositotySubObject.reader :
						ier.ImportReader (extT, tr);
						break;
					case RepositotySubObject.writer :
						ier.ImportWriter (extT, tr);
						break;
					case RepositotySubObject.entitytype :
						ier.ImportEntityType (extT, tr);
						break;
					case RepositotySubObject.containerizer :
						ier.ImportContainizer (extT, tr);
						break;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Job.
		/// </summary>
		/// <param name="importEventArgs">Import-Events</param>
		/// <param name="importMode">Import-Mode</param>
		/// <param name="jd">Referenz auf JobDef</param>
		/// <param name="j">Referenz auf Job-Objekt mit alle Werte aus der XML-Datei</param>
		/// <param name="n">Node-Objekt</param>
		/// <param name="objExists">Bool-Wert, der festhält, ob das Objekt bereits vorhanden ist </param>
		/// <param name="app">Anwendung Application</param>
		/// <returns>Returncode</returns>
		public static bool LoadJobDef (ImportArgs importEventArgs, ImportExportRepository.Mode importMode, ref JobDef jd, ref Job j, Node n, bool objExists, Application app)
		{
			try
			{
				// A new definition is created when no object of that name exists, or when one
				// exists and either the mode is createNew or the user answered No; any other case
				// reuses the existing JobDef found by name.
				if (objExists && (importMode == ImportExportRepository.Mode.createNew || importEventArgs.No) || !objExists)
				{
					if (n != null)
					{
						jd = n.CreateJobDef ();
					}
					else
					{
						jd = app.Node.CreateJobDef ();
					}
					// Renaming happens only in the conflict case, so a job imported without a
					// clash keeps its name from the file.
					if (objExists && (importMode == ImportExportRepository.Mode.createNew || importEventArgs.No))
					{
						j.Name = GenerateJobName (j.Name, app);
					}
				}
				else
				{
					if (n != null)
					{
						// FindObject looks up by the imported job's original name, before any
						// renaming, because the rename branch is not taken here.
						jd = app.FindObject (n.Jobs, "Name", j.Name) as JobDef;
					}
					else
					{
						jd = app.FindObject (app.Node.Jobs, "Name", j.Name) as JobDef;
					}
				}
				// The deserialized Job replaces the definition's job wholesale and is then
				// persisted; any exception from creation, lookup or saving turns into a false
				// return instead of propagating.
				jd.Job = j;
				jd.SaveJob();
			}
				
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Importieren von Mapping.
		/// </summary>
		/// <param name="importEventArgs">Import-Events</param>
		/// <param name="importMode">Import-Mode</param>
		/// <param name="md">Referenz auf MapDef</param>
		/// <param name="m">Referenz auf Mapping-Objekt mit alle Werte aus der XML-Datei</param>
		/// <param name="n">Node-Objekt</param>
		/// <param name="objExists">Bool-Wert, der festhält, ob das Objekt bereits vorhanden ist </param>
		/// <param name="app">Anwendung Application</param>
		/// <returns>Returncode</returns>
		public static bool LoadMapDef (ImportArgs importEventArgs, ImportExportRepository.Mode importMode, ref MapDef md, ref Mapping m, Node n, bool objExists, Application app)
		{
			try
			{
				// Same decision as in LoadJobDef: create a new MapDef when nothing exists, or on a
				// conflict in createNew mode or after a No answer; otherwise overwrite the
				// existing one found by name.
				if (objExists && (importMode == ImportExportRepository.Mode.createNew || importEventArgs.No) || !objExists)
				{
					if (n != null)
					{
						md = n.CreateMapping ();
					}
					else
					{
						md = app.Node.CreateMapping ();
					}
					if (objExists && (importMode == ImportExportRepository.Mode.createNew || importEventArgs.No))
					{
						m.Name = GenerateMappingName (m.Name, app);
					}
				}
				else
				{
					if (n != null)
					{
						md = app.FindObject (n.Mappings, "Name", m.Name) as MapDef;
					}
					else
					{
						md = app.FindObject (app.Node.Mappings, "Name", m.Name) as MapDef;
					}
				}
				// The whole Mapping from the file replaces the existing one before saving, so on
				// overwrite nothing of the previous mapping is kept.
				md.Mapping = m;
				md.SaveMapping();
			}			
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Hilfsfunktion zum Erzeugen eines neuen Jobnamens, falls ein Job gleichen Name schon einmal im Import vorkam.
		/// </summary>
		/// <param name="jobName">Ursprünglicher Jobname</param>
		/// <param name="app">Anwendung Application</param>
		public static string GenerateJobName(string jobName, Application app)
		{	
			// The suffix is the number of existing jobs whose names start with the given name,
			// including the clashing job itself. Example: existing "Import" and "Import_1" give
			// count 2 and return "Import_2".
			int count = 0;
			foreach (JobDef job in app.Node.Jobs)
			{
				string name = job.Name;
				// StartsWith is case-sensitive and also counts unrelated names that share the
				// prefix, such as "ImportAll", so the suffix can skip numbers; the result is not
				// checked for uniqueness.
				if (name.StartsWith (jobName))
				{
					count++;
				}
			}
			return jobName + "_" + count.ToString ();
		}

		/// <summary>
		/// Hilfsfunktion zum Erzeugen eines neuen Mappingnamens, falls ein Mapping gleichen Name schon einmal im Import vorkam.
		/// </summary>
		/// <param name="mappingName">Ursprünglicher Mappingname</param>
		/// <param name="app">Anwendung Application</param>
		public static string GenerateMappingName(string mappingName, Application app)
		{	
			// Same counting rule as GenerateJobName, applied to the node's mappings. Example:
			// "Map" and "Map_1" present give "Map_2".
			int count = 0;
			foreach (MapDef mapping in app.Node.Mappings)
			{
				string name = mapping.Name;
				if (name.StartsWith (mappingName))
				{
					count++;
				}
			}
			return mappingName + "_" + count.ToString ();
		}

		/// <summary>
		/// Hilfsfunktion zum Rücksetzen des Import-Args-Wertenzustandes zu Ende einer Import-Operation.
		/// </summary>
		public static void ResetRemenberArgState ()
		{
			// All three flags must be cleared together; otherwise a choice remembered in one
			// import run would silently answer conflicts in the next.
			YesToAll = false;
			NoToAll = false;
			RememberArgState = false;
		}

		/// <summary>
		/// Durchführen der konfigurierbaren Verhaltensweise bei der Namenskonflikt-Behandlung im Fall einer Objektvererbung.
		/// </summary>
		/// <remarks>
		/// Falls bereits ein gleichnamiges Objekt im System vorhanden und die Variable RememberArgState auf 'true' gestzt ist
		/// (in der Infoboxmitteilung hat der Benutzer die Checkbox 'Für alle Objekte übernehmen' aktiviert), so wird die bereits
		/// vom Benutzer ausgewählte Option 'Ja/Alle' bzw. 'Nein/Alle' für alle weiteren Objektimporte (Objektvererbung) übernommen.
		/// </remarks>
		/// <param name="sender">Sender-Objekt</param>
		/// <param name="args">Ereignisargumente</param>
		public static void ie_OnObjectExists(object sender, ImportArgs args)
		{
			// A remembered answer is applied without showing the dialog; YesToAll is checked
			// first, so if both flags were set, Yes wins.
			if (RememberArgState && YesToAll)
			{
				args.YesToAll = true;
				return;
			}
			else if (RememberArgState && NoToAll)
			{
				args.NoToAll = true;
				return;
			}
			
			// A dialog result outside the four handled cases leaves all flags in args unset.
			switch (ImportMessageBox.ShowImportMB ())
			{
				case ImportMessageBox.ImportDialogResult.YesToAll :
					args.YesToAll = true;
					// YesToAll and NoToAll are stored only when RememberArgState is already true;
					// plain Yes and No are never remembered.
					if (RememberArgState)
					{
						YesToAll = true;
					}
					break;
				case ImportMessageBox.ImportDialogResult.Yes :
					args.Yes = true;
					break;
				case ImportMessageBox.ImportDialogResult.No :
					args.No = true;
					break;
				case ImportMessageBox.ImportDialogResult.NoToAll :
					args.NoToAll = true;
					if (RememberArgState)
					{
						NoToAll = true;
					}
					break;
			}
		}
	}
}
