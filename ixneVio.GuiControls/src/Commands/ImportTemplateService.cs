using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using ixneVio.ImportExport;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Maps;
using ixneVio.BaseLib;

namespace ixneVio.GuiControls.Commands
{
	/// <summary>
	/// Import service (used in the repository and the wizardinterface).
	/// </summary>
	public class ImportTemplateService
	{
		private ImportArgs _importEventArgs;
		#region eventdelegates
		public event DelImport OnObjectExists;
		#endregion

		/// <summary>
		/// Gets the object type of the referenced file.
		/// </summary>
		/// <param name="fi">File to explore</param>
		/// <returns>Object type</returns>
		public string GetType(FileInfo fi)
		{
			// Any extension other than .xml, .emapxml or .ejobxml gives an empty string.
			if (fi.Extension == null)
				return string.Empty;
			if (fi.Extension.ToLower () == ".xml")
			{
				string[] element = new string [2];
				XmlReaderSettings settings = new XmlReaderSettings ();
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				XPathDocument doc;
				using (XmlReader reader = XmlReader.Create (fi.FullName, settings))
				{
					doc = new XPathDocument (reader);
				}
				XPathNavigator nav = doc.CreateNavigator ();
				element[0] = element[1] = string.Empty;
				// For XML files the result is the root element name, followed by "_" and the Type
				// attribute of the root's first child when that attribute is present and not
				// empty, e.g. "Root_Kind".
				nav.MoveToFirstChild ();
				element[0] = nav.Name;
				if (nav.Name == "ExternalLookupTable")
				{
					// An ExternalLookupTable file is classified as a lookup table type when the
					// first attribute reached under LookupTableTypeListe is "Name", and as a plain
					// lookup table otherwise.
					XPathNodeIterator XpNodeIter = nav.Select ("LookupTableTypeListe");
					XPathNavigator LttListNav = XpNodeIter.Current;

					LttListNav.MoveToFirstChild ();
					LttListNav.MoveToFirstAttribute ();
					if (LttListNav.Name != "Name")
						return "ExternalLookupTable";
					else
						return "ExternalLookupTableType";
				}
				nav.MoveToFirstChild ();
				element[1] = nav.GetAttribute ("Type", "");
				if (element[1] != string.Empty)
					return element[0] + "_" + element[1];
				else
					return element[0];
			}
			else if (fi.Extension.ToLower () ==".emapxml")
				return "Map";
			else if (fi.Extension.ToLower () == ".ejobxml")
				return "Job";
			return string.Empty;
		}
		/// <summary>
		/// Import of the type repository.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportTypeRepository(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportRepository ier = null;
			// The file on disk is changed to contain a RepositoryListe element before the
			// repository is loaded.
			CommandTools.InsertRepositoryListTagWithNameAndPublic (path);
			
			ier = new ImportExportRepository (n);
			if (ier == null)
				throw new Exception ("Could not reference ImportExportRepository. ");
			// Only in withEvents mode does a name conflict call the shared conflict handler; in
			// other modes no conflict handler is attached here.
			if (importMode == ImportExportRepository.Mode.withEvents)
				ier.OnObjectExists += new DelImport(ie_OnObjectExists);
			
			if (!CommandTools.LoadRepository (path, ier, null, RepositotySubObject.none))
				throw new Exception ("Couldn't import selected Repository. ");
		}
		/// <summary>
		/// Import of the channels.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportChannel(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportChannel iec = null;
			iec = new ImportExportChannel (n);
			if (iec == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				iec.OnObjectExists += new DelImport(ie_OnObjectExists);

			if (!CommandTools.LoadChannel (path, iec))
				throw new Exception ("Couldn't import selected Channels. ");
		}
		/// <summary>
		/// Import of the partners.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportPartner(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportPartner iep = null;
			iep = new ImportExportPartner (n);
			if (iep == null)
				throw new Exception ("Could not reference Node. ");
				// The partner importer is set to install automatically in every mode.
				iep.AutomaticInstall = true;
			if (importMode == ImportExportRepository.Mode.withEvents)
				iep.OnObjectExists += new DelImport(ie_OnObjectExists);

			if (!CommandTools.LoadPartner (path, iep))
				throw new Exception ("Couldn't import Partners. ");
		}
		/// <summary>
		/// Import of the valueproviders.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportValueProvider(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportValueProvider ievp = null;
			ievp = new ImportExportValueProvider (n);
			if (ievp == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				ievp.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadValueProvider (path, ievp))
				throw new Exception ("Couldn't import ValueProviders. ");
		}
		/// <summary>
		/// Import of the lookuptabletpyes.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportLookupTableType(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportLookupTable ielt = null;
			ielt = new ImportExportLookupTable (n);
			if (ielt == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				ielt.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadLookupTableType(path, ielt, null ))
				throw new Exception ("Couldn't import LookupTableTypes. ");
		}
		/// <summary>
		/// Import of the lookuptables.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportLookupTable (Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportLookupTable ielt = null;
			ielt = new ImportExportLookupTable (n);
			if (ielt == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				ielt.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadLookupTable (path, ielt, null))
				throw new Exception ("Couldn't import LookupTableTypes. ");
		}
		/// <summary>
		/// Import of the messageboxes.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportMessageBox(Node n,string path, ImportExportRepository.Mode importMode)
		{
			ImportExportMessageBox iemb = null;
			iemb = new ImportExportMessageBox (n);
			if (importMode == ImportExportRepository.Mode.withEvents)
				iemb.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadMessageBox (path, iemb))
				throw new Exception ("Couldn't import selected MessageBoxes. ");
		}
		/// <summary>
		/// Import of the vardefs mode.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportVarDef(Node n, string path, ImportExportRepository.Mode importMode)
		{
			ImportExportVarDef iev = null;
			iev = new ImportExportVarDef (n);
			if (iev == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				iev.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadVarDef (path, iev))
				throw new Exception ("Couldn't import selected VarDefs. ");
		}
		/// <summary>
		/// Import of the eventlisteners.
		/// </summary>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportEL(Node n,string path, ImportExportRepository.Mode importMode)
		{
			ImportExportEventListener iel = null;
			iel = new ImportExportEventListener (n);
			if (iel == null)
				throw new Exception ("Could not reference Node. ");
			if (importMode == ImportExportRepository.Mode.withEvents)
				iel.OnObjectExists += new DelImport(ie_OnObjectExists);
			if (!CommandTools.LoadEventListener (path, iel))
				throw new Exception ("Couldn't import selected EventListeners. ");
		}
		/// <summary>
		/// Import of the mappings.
		/// </summary>
		/// <param name="n">Node where the object should stored</param>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportMap (Node n, string path, ImportExportRepository.Mode importMode)
		{
			MapDef md = null;
			Mapping m = XmlSerializer.Deserialize (path) as Mapping;
			
			// Assigning the event replaces any handler attached from outside, so only the shared
			// conflict handler is called for this check.
			OnObjectExists = new DelImport (ie_OnObjectExists);
			bool objExists = false;
			object foundObject = null;
			// The check runs even when the mode is not withEvents and can show the conflict
			// dialog; it uses and updates the field _importMode instead of the importMode
			// parameter, and that field is what gets passed on.
			objExists = ImportExportHelpers.CheckIfObjectExists (n.Mappings, "Name", m.Name, n.Application, ref foundObject, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);
			// Outside withEvents mode the found object is ignored, so LoadMapDef always creates a
			// new mapping and keeps the name from the file.
			if (importMode != ImportExportRepository.Mode.withEvents)
				objExists = false;
			if (!CommandTools.LoadMapDef (_importEventArgs, _importMode, ref md, ref m, n, objExists, n.Application))
				throw new Exception ("Couldn't import MapDef. ");
		}
		/// <summary>
		/// Import of the jobs.
		/// </summary>
		/// <param name="n">Node where the object should stored</param>
		/// <param name="path">path of the xml - file</param>
		/// <param name="importMode">import mode</param>
		public void ImportJob (Node n, string path, ImportExportRepository.Mode importMode)
		{
			JobDef jd = null;
			Job j = (Job) XmlSerializer.Deserialize (path);
			
			OnObjectExists = new DelImport (ie_OnObjectExists);
			bool objExists = false;
			object foundObject = null;
			objExists = ImportExportHelpers.CheckIfObjectExists (n.Jobs, "Name", j.Name, n.Application, ref foundObject, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);
			// Same as for mappings: outside withEvents mode a new job is always created under its
			// original name.
			if (importMode != ImportExportRepository.Mode.withEvents)
				objExists = false;
			if (!CommandTools.LoadJobDef (_importEventArgs, _importMode, ref jd, ref j, n, objExists, n.Application))
				throw new Exception ("Couldn't import JobDef. ");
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
		private void ie_OnObjectExists(object sender, ImportArgs args)
		{
			// Delegates to the static handler, so remembered choices are shared with every other
			// import in the process.
			CommandTools.ie_OnObjectExists (sender, args);
		}
		/// <summary>
		/// Import mode.
		/// </summary>
		private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.withEvents;
	}
}
