 /*
  * Exports selected model objects to XML dump files chosen by the user, as menu commands built on
  * CoreCommand. Each command takes a file name from FileTools.GetWriteFileName and does its model
  * reads inside a read transaction on the application. The collection dumps (partners,
  * repositories, value providers) gather items from the selected targets into one ArrayList and
  * pass it to a CommandTools export method. The single-object dumps (recognizer, reader, writer,
  * analyzer, containerizer, entity type) build an ImportExportRepository on the object's
  * TypeRepository, export to an ExternalTypeRepository and write it through a MapObjectDocument.
  * InitPartnerType picks a default dump file name from a selected partner's type.
  */
 using System;
 using Quavito.Services.Commands;
 using System.Windows.Forms;
 using Quavito.Eva.Gui;
 using Quavito.Eva.Core;
 using Quavito.Eva.Core.Commands;
 using System.Drawing;
 using ixneVio.Data;
 using ixneVio.Api;
 using ixneVio.GuiApi;
 using ixneVio.BaseLib;
 using FileTools = ixneVio.GuiApi.FileTools;
 using System.Collections;

namespace ixneVio.GuiControls.Commands 
{  
	// ************************************************************************
	#region Dump SystemPartners
	public class DumpSystemPartnerCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump all SystemPartners";

		// ----------------------------------------------------------------
		public DumpSystemPartnerCommand(IMetaClass partnerMetaClass) : 
			base(_name, partnerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			// Returns the same static _name that the constructor hands to the base class. The
			// field has to be static because a constructor initializer such as base(_name, ...)
			// can only use static members.
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		public override Image Image
		{
			// Each read creates a new Bitmap from the embedded resource
			// "images.ExportSystemNode.png". The resource is looked up through the assembly and
			// namespace of the type passed in. Other commands in this file use the same icon.
			get {return new Bitmap(typeof(DumpSystemPartnerCommand), "images.ExportSystemNode.png");}
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// The out parameter is assigned first so that every return path, including the early
			// exits below, leaves it set. This command never hands back an invocation object.
			invocation = null;
			string tFileName = null;
			// Default file name offered in the save prompt. InitPartnerType returns the same
			// string for a system partner.
			string tName = "SystemPartnerDump.xml";

			// Get the filename
			// ------------------
			tFileName = FileTools.GetWriteFileName(tName, "Select Partner dump Filename");
			// A null name ends the command quietly, with no message, before any transaction is
			// opened.
			if (tFileName == null)
				return;

			// Every failure inside is caught and shown as an error box. Because the read
			// transaction's using block sits inside the try, the transaction is disposed while the
			// exception leaves it, before the box appears.
			try
			{
				// All reads of Node.SystemPartners and the export itself run under this read
				// transaction. It is released when the block ends, on success or on exception.
				using (this.Application.ReadTransaction( ))
				{		
					// build a paramlist
					ArrayList tParamList = new ArrayList();
					// parameter 1: the system partners
					// --------------------------------
                    ixneVio.Data.Application tApplication  = context.Root as ixneVio.Data.Application;
					// tApplication is only checked here and not used afterwards; the export
					// receives this.Application. A root that is not an ixneVio.Data.Application
					// still aborts the command.
					if (tApplication == null)
					{
						// The exception turns into the error box below, and nothing is written.
						throw new System.Exception("Could not get the Application-Object. ");
					}
					
					// parse all selected nodes into system partners
					foreach (object tObj in context.Targets)
					{
						// This compares the exact runtime type, so only objects whose type is Node
						// itself are expanded. An object of any other type, including a type
						// derived from Node, reaches the exception branch.
						if (tObj.GetType() == typeof(Node))
						{
                            // add the system partners of this node to the list
                            foreach (Partner tPartner in (tObj as Node).SystemPartners)
                            {
                                // Partners are added without checking for duplicates. If a Node
                                // and one of its own system partners are both selected, that
                                // partner appears twice in the list.
                                tParamList.Add(tPartner);
                            }
						}
                        else if (tObj.GetType() == typeof(Partner))
						{
                            // A directly selected Partner is added as is, whatever its partner
                            // type. A selection can therefore mix node-derived and directly chosen
                            // partners.
                            tParamList.Add(tObj as Partner);
						}
						else
						{
							// One unsupported target aborts the whole dump. The export call comes
							// after the loop, so no partial file is written.
							throw new System.Exception("Could not define the Instance-Type. ");
						}
					}

					// The whole collected list goes to a single file in one call. The application
					// passed is this command's Application, not the root checked above. A false
					// result is turned into an exception so that it reaches the error box.
					if (!CommandTools.ExportPartner(tParamList, tFileName, this.Application as ixneVio.Data.Application))
					{
						// Reaching this point means the export reported failure. The success
						// message is skipped.
						throw new System.Exception("Could not create the Partner DumpFile. ");
					}
					
					// Shown only after ExportPartner returned true.
					System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
				}
			}
			catch( Exception e )
			{
				// The title joins "ixneVio " and the exception's Source, so the box shows which
				// component raised the error.
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// The base class decides first. The target check below only narrows a context the base
			// has already accepted.
			if ( !base.CanExecute(context) ) 
				return false;

            // Only the first target decides the result, because both branches return on the first
            // pass. For example, [Node, Partner] gives true while [Partner, Node] gives false,
            // even though OnExecute accepts both orders.
            foreach (object tObj in context.Targets)
            {
                // Unlike OnExecute, this uses "is", so a type derived from Node also passes here.
                if (tObj is Node)
                    return true;
                else
                    return false;
            }

            // Reached only when there are no targets, so an empty selection disables the command.
            return false;
		}
	}
	#endregion
	// ************************************************************************
	#region Dump TemplatePartners
	public class DumpTemplatePartnerCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump all TemplatePartners";

		// ----------------------------------------------------------------
		public DumpTemplatePartnerCommand(IMetaClass partnerMetaClass) : 
			base(_name, partnerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		public override Image Image
		{
			// Same icon resource as the system-partner dump, anchored on this class's own assembly
			// and namespace.
			get {return new Bitmap(typeof(DumpTemplatePartnerCommand), "images.ExportSystemNode.png");}
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// Same flow as the system-partner dump. Only the partner collection read from each
			// Node and the default file name differ.
			invocation = null;
			string tFileName = null;
			string tName = "TemplatePartnerDump.xml";

			// Get the filename
			// ------------------
			tFileName = FileTools.GetWriteFileName(tName, "Select Partner dump Filename");
			// A null file name ends the command silently, before any transaction.
			if (tFileName == null)
				return;

			try
			{
				using (this.Application.ReadTransaction( ))
				{		
					// build a paramlist
					ArrayList tParamList = new ArrayList();
					// parameter 1: the Template partners
					// ----------------------------------
                    ixneVio.Data.Application tApplication = context.Root as ixneVio.Data.Application;
					// As in the system-partner dump, tApplication is only checked here. The export
					// below receives this.Application.
					if (tApplication == null)
					{
						throw new System.Exception("Could not get the Application-Object. ");
					}
					
					// parse all selected nodes into Template partners
					foreach (object tObj in context.Targets)
					{
						// Exact type match: only plain Node targets are expanded, and their
						// TemplatePartners are added.
						if (tObj.GetType() == typeof(Node))
						{
                            // add the template partners of this node to the list
                            foreach (Partner tPartner in (tObj as Node).TemplatePartners)
                            {
                                // No de-duplication. A template partner selected both directly and
                                // through its Node is exported twice.
                                tParamList.Add(tPartner);
                            }
						}
                        else if (tObj.GetType() == typeof(Partner))
						{
                            // Accepted without checking that its Type is Template, so any selected
                            // Partner goes into this dump.
                            tParamList.Add(tObj as Partner);
						}
						else
						{
							// Any other target type aborts before the export, and no file is
							// written.
							throw new System.Exception("Could not define the Instance-Type. ");
						}
					}

					// One call writes the whole list to the chosen file. A false result becomes an
					// exception and so reaches the error box.
					if (!CommandTools.ExportPartner(tParamList, tFileName, this.Application as ixneVio.Data.Application))
					{
						throw new System.Exception("Could not create the Partner DumpFile. ");
					}
					
					// Success is reported only after the export returned true.
					System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Same rule as the system-partner dump: base check first, then the first target alone
			// decides.
			if ( !base.CanExecute(context) ) 
				return false;

            // The loop returns on its first element, so later targets are never looked at.
            foreach (object tObj in context.Targets)
            {
                if (tObj is Node)
                    return true;
                else
                    return false;
            }

            // Empty selection: false.
            return false;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region SystemPartner / TemplatePartner Helper
	public class InitPartnerType 
	{
		/// <summary>
		/// Context whose Targets are read lazily, when GetPartnerTypeNameString is called, not when
		/// the object is built.
		/// </summary>
		private ICommandContext _context = null;
		/// <summary>
		/// Application used only to open the read transaction around the target lookup.
		/// </summary>
		private Quavito.Eva.Core.Application _app			  = null;
		
		/// <summary>
		/// Only stores both references. Neither argument is checked here, so a null surfaces later,
		/// when GetPartnerTypeNameString uses it.
		/// </summary>
		public InitPartnerType(ICommandContext context, Quavito.Eva.Core.Application app)
		{
            _context = context;
            _app     = app;
		}
	
		/// <summary>
		/// Maps the first selected target to a default dump file name. For example, a first target
		/// that is a Partner with Type Template gives "TemplatePartnerDump.xml". The result is null
		/// when there are no targets, when the first target is not a Partner, or when its type is
		/// none of the three handled values.
		/// </summary>
		public string GetPartnerTypeNameString()
		{
			string tPartnerTypeString = null;
			Partner tPartner = null;
			// Reading Partner.Type happens inside this read transaction, which is released on
			// every return path by the using block.
			using( _app.ReadTransaction() )
			{
				foreach ( object tObj in _context.Targets )
				{	
					tPartner = tObj as Partner;
					// Only the first target is ever checked. A non-Partner there returns null even
					// if later targets are partners.
					if (tPartner == null)
						return null;

					// Reset so that a partner type outside the three branches below yields null
					// rather than a leftover value.
					tPartnerTypeString = null;
					if (tPartner.Type == ixneVio.Api.PartnerType.SystemPartner)
					{
						tPartnerTypeString = "SystemPartnerDump.xml";
					}
					else if (tPartner.Type == ixneVio.Api.PartnerType.Template)
					{
						tPartnerTypeString = "TemplatePartnerDump.xml";
					}
					else if (tPartner.Type == ixneVio.Api.PartnerType.TradingPartner)
					{
						tPartnerTypeString = "TradingPartnerDump.xml";
					}
					// Returns inside the first pass of the loop, so later targets are never
					// examined.
					return tPartnerTypeString;
				}
		}

		// Reached only when Targets is empty.
		return null;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Repositorys
	public class DumpAllRepositorysCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump all Repositories"; 

		// ----------------------------------------------------------------
		public DumpAllRepositorysCommand(IMetaClass repositoryMetaClass) : 
			base(_name, repositoryMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		public override Image Image
		{
			// Same shared export icon, loaded again on each read.
			get {return new Bitmap(typeof(DumpAllRepositorysCommand), "images.ExportSystemNode.png");}
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// Set at the start so that the early return on a null file name still assigns the out
			// parameter.
			invocation = null;
			string tFileName = null;

			// Get the filename
			// ------------------
			tFileName = FileTools.GetWriteFileName("RepositorysDump.xml", "Select Repository dump Filename");
			if (tFileName == null)
				return;

			try
			{
				// Reads of Node.Repositories and the export run under this read transaction.
				using (this.Application.ReadTransaction( ))
				{		
					// build a paramlist
					ArrayList tParamList = new ArrayList();
					// parameter 1: the Repository
					// ---------------------------
                    ixneVio.Data.Application tApplication  = context.Root as ixneVio.Data.Application;
					// Unlike the partner dumps, the application checked here is also the one
					// passed to the export below.
					if (tApplication == null)
					{
						throw new System.Exception("Could not get the Application-Object. ");
					}
					
					// parse all selected nodes into repositorys
					foreach (object tObj in context.Targets)
					{
						// Only exact Node targets are accepted. A directly selected
						// TypeRepository, which DumpRepositoryCommand handles, aborts this command
						// with an exception.
						if (tObj.GetType() == typeof(Node))
						{
                            // add the repositories of this node to the list
                            foreach (TypeRepository tRepository in (tObj as Node).Repositories)
                            {
                                // Every repository of every selected Node goes into the same list.
                                // Two selected nodes with two repositories each give four entries
                                // in one file.
                                tParamList.Add(tRepository);
                            }
						}
						else
						{
							throw new System.Exception("Could not define the Instance-Type. ");
						}
					}

					// Exports the list using the application taken from context.Root. A false
					// result is turned into the exception below.
					if (!CommandTools.ExportTypeRepository(tParamList, tFileName, tApplication))
					{
						throw new System.Exception("Could not create the Repository DumpFile. ");
					}
					
					// Reached only after ExportTypeRepository succeeded.
					System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Enabled only when the base allows it and the first target is a Node. No targets
			// gives false.
			if ( !base.CanExecute(context) ) 
				return false;

            foreach (object tObj in context.Targets)
            {
                if (tObj is Node)
                    return true;
                else
                    return false;
            }

            return false;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Repository
	public class DumpRepositoryCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Repository"; 

		// ----------------------------------------------------------------
		public DumpRepositoryCommand(IMetaClass repositoryMetaClass) : 
			base(_name, repositoryMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// This command asks for its file name inside the loop, so tFileName stays null until a
			// TypeRepository target is seen.
			invocation = null;
			string tFileName = null;

			try
			{
				// Unlike the "all" dumps, the file prompt here runs while the read transaction is
				// open.
				using (this.Application.ReadTransaction( ))
				{		
					// build a paramlist
					ArrayList tParamList = new ArrayList();
					// parameter 1: the Repository
					// ---------------------------
                    ixneVio.Data.Application tApplication  = context.Root as ixneVio.Data.Application;
					// The checked root is also the application passed to the export.
					if (tApplication == null)
					{
						throw new System.Exception("Could not get the Application-Object. ");
					}
					
					// parse all selected nodes into repositorys
					foreach (object tObj in context.Targets)
					{
						// Only exact TypeRepository targets are accepted. Any other target throws
						// before the export, so a mixed selection writes nothing.
						if (tObj.GetType() == typeof(TypeRepository))
						{
							// Every selected repository is collected into a single list, and the
							// list is exported once after the loop.
							tParamList.Add(tObj as TypeRepository);
							
							// A prompt appears for each selected repository, and only the last
							// chosen name is kept. For example, with repositories A then B
							// selected, the prompts offer "RepositoryDump_A.xml" and then
							// "RepositoryDump_B.xml", and both repositories are written to the
							// second file.
							tFileName = FileTools.GetWriteFileName("RepositoryDump_" + (tObj as TypeRepository).Name + ".xml", "Select Repository dump Filename");
							// A null name at any prompt abandons the whole command, including
							// repositories already collected. The using block still disposes the
							// transaction.
							if (tFileName == null)
								return;
						}
						else
						{
							throw new System.Exception("Could not define the Instance-Type. ");
						}
					}

					// With no targets, the list is empty and tFileName is still null when this
					// call is made.
					if (!CommandTools.ExportTypeRepository(tParamList, tFileName, tApplication))
					{
						throw new System.Exception("Could not create the Repository DumpFile. ");
					}
					
					System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies. Target types are checked in OnExecute, which throws for
			// anything that is not a TypeRepository.
			if ( !base.CanExecute(context) ) 
				return false;
			
			return true;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Recognizer
	public class DumpRecognizerCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Recognizer"; 

		// ----------------------------------------------------------------
		public DumpRecognizerCommand(IMetaClass recognizerMetaClass) : 
			base(_name, recognizerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// Set before the try so that every exit path, including the early return on a null
			// file name, assigns the out parameter.
			invocation = null;
			string tFileName = null;

			try
			{
				// One read transaction covers the file prompt, the export and the file write.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the RecognizerType
					// ------------------------------
					foreach (object tRecognizer in context.Targets)
					{
						// A target that is not a FileTypeRecognizer throws at once, and nothing is
						// written.
						FileTypeRecognizer tFileTypeRecognizer = tRecognizer as FileTypeRecognizer;
						if ( tFileTypeRecognizer == null )
						{
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("RecognizerDump_" + tFileTypeRecognizer.Name + ".xml", "Select Recognizer dump Filename");
						// Each recognizer gets its own default name built from its Name. A null
						// result returns without a message.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tFileTypeRecognizer.TypeRepository;
						// The recognizer must belong to a repository, because the export helper is
						// built on that repository.
						if (tTypeRepository == null)
						{
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportRecognizer(tFileTypeRecognizer);
						// A null export result is turned into an exception so that it reaches the
						// error box.
						if ( tExTypeRepository == null)
						{
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// The document wraps the exported repository and FileTools writes it as
						// XML. If the write returns false, the loop is left without an exception
						// and without a message, so the user sees neither success nor error.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Leaves after the first target. Every path through the loop body returns,
						// throws or breaks, so only the first selected recognizer is ever dumped.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies. A wrong target type is caught when OnExecute casts it.
			if ( !base.CanExecute(context) ) 
				return false;
			
			return true;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Reader
	public class DumpReaderCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Reader"; 

		// ----------------------------------------------------------------
		public DumpReaderCommand(IMetaClass readerMetaClass) : 
			base(_name, readerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;

			try
			{
				// Same single-object pattern as the recognizer dump, applied to a
				// CoreObjectReader.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the Reader
					// ------------------------
					foreach (object tDocument in context.Targets)
					{
						ixneVio.Data.CoreObjectReader tReader = tDocument as ixneVio.Data.CoreObjectReader;
						if ( tReader == null )
						{
							// Thrown for the first target if it is not a CoreObjectReader. Later
							// targets are never reached.
							throw new System.Exception("Could not reference the current Reader. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("ReaderDump_" + tReader.Name + ".xml", "Select Reader dump Filename");
						// The default name uses the reader's Name, for example "ReaderDump_X.xml"
						// for a reader named X. A null result ends the command silently.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tReader.Repository;
						// The reader's Repository supplies the context for the import/export
						// helper. A reader without one aborts the dump.
						if (tTypeRepository == null)
						{
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportReader(tReader);
						// A null export result is turned into an exception so that it reaches the
						// error box.
						if ( tExTypeRepository == null)
						{
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// A false result from the write leaves the loop with no success or error
						// message.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Only the first selected reader is processed.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies. Target types are checked in OnExecute.
			if ( !base.CanExecute(context) ) 
				return false;

			return true; 
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Writer
	public class DumpWriterCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Writer"; 

		// ----------------------------------------------------------------
		public DumpWriterCommand(IMetaClass WriterMetaClass) : 
			base(_name, WriterMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;

			try
			{
				// Same single-object pattern, applied to a CoreObjectWriter and its Repository.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the Writer
					// ------------------------
					foreach (object tDocument in context.Targets)
					{
						ixneVio.Data.CoreObjectWriter tWriter = tDocument as ixneVio.Data.CoreObjectWriter;
						if ( tWriter == null )
						{
							// A first target of any other type aborts the command before the file
							// prompt.
							throw new System.Exception("Could not reference the current Writer. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("WriterDump_" + tWriter.Name + ".xml", "Select Writer dump Filename");
						// The prompt default is "WriterDump_" plus the writer's Name. A null
						// result returns with nothing written.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tWriter.Repository;
						if (tTypeRepository == null)
						{
							// A writer without a repository cannot be exported. The exception
							// becomes the error box.
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportWriter(tWriter);
						// Converts the writer through ExportWriter. A null result is reported as
						// an error.
						if ( tExTypeRepository == null)
						{
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// A failed write ends the loop silently.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Single-object command: only the first target is dumped.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies.
			if ( !base.CanExecute(context) ) 
				return false;

			return true; 
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Analyzer
	public class DumpAnalyzerCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Analyzer"; 

		// ----------------------------------------------------------------
		public DumpAnalyzerCommand(IMetaClass AnalyzerMetaClass) : 
			base(_name, AnalyzerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;

			try
			{
				// Same single-object pattern, applied to an EntityAnalyzer.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the Analyzer
					// -------------------------
					foreach (object tDocument in context.Targets)
					{
						ixneVio.Data.EntityAnalyzer tAnalyzer = tDocument as ixneVio.Data.EntityAnalyzer;
						if ( tAnalyzer == null )
						{
							// Thrown when the first target is not an EntityAnalyzer.
							throw new System.Exception("Could not reference the current Analyzer. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("AnalyzerDump_" + tAnalyzer.Name + ".xml", "Select Analyzer dump Filename");
						// Each analyzer gets its own default name built from its Name. A null
						// result ends the command silently.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tAnalyzer.Repository;
						// The analyzer's Repository is required to build the export helper.
						if (tTypeRepository == null)
						{
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportAnalyzer(tAnalyzer);
						// ExportAnalyzer must return an object. Null is reported as an error.
						if ( tExTypeRepository == null)
						{
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// A false write result exits without any message.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Stops after the first analyzer, whatever the size of the selection.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies. Targets are checked during execution.
			if ( !base.CanExecute(context) ) 
				return false;

			return true; 
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump Containerizer
	public class DumpContainerizerCommand : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump Containerizer"; 

		// ----------------------------------------------------------------
		public DumpContainerizerCommand(IMetaClass ContainerizerMetaClass) : 
			base(_name, ContainerizerMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;

			try
			{
				// Same single-object pattern, applied to an EntityContainerizer.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the Containerizer
					// ------------------------------
					foreach (object tDocument in context.Targets)
					{
						ixneVio.Data.EntityContainerizer tContainerizer = tDocument as ixneVio.Data.EntityContainerizer;
						if ( tContainerizer == null )
						{
							// Any other first target aborts the command.
							throw new System.Exception("Could not reference the current Containerizer. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("ContainerizerDump_" + tContainerizer.Name + ".xml", "Select Containerizer dump Filename");
						// The default name is "ContainerizerDump_" plus the Name. A null result
						// returns with no message.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tContainerizer.Repository;
						// The containerizer must have a Repository, because the export helper is
						// built on it.
						if (tTypeRepository == null)
						{
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportContainerizer(tContainerizer);
						// A null result from ExportContainerizer becomes the error box.
						if ( tExTypeRepository == null)
						{
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// A false write result leaves the loop without reporting anything.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Only the first selected containerizer is written.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies.
			if ( !base.CanExecute(context) ) 
				return false;

			return true; 
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump EntityType
	public class DumpEntityType : CoreCommand
	{
		// ----------------------------------------------------------------			
		private static string _name           = "Dump EntityType"; 

		// ----------------------------------------------------------------
		public DumpEntityType(IMetaClass EntityTypeMetaClass) : 
			base(_name, EntityTypeMetaClass) 
		{
		}
		// ----------------------------------------------------------------
		public override string Name 
		{
			get { return _name; }
		}  
		// ----------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;

			try
			{
				// Same single-object pattern, applied to an EntityType and its Repository.
				using (this.Application.ReadTransaction( ))
				{		
					// parameter 1: the EntityType
					// ---------------------------
					foreach (object tDocument in context.Targets)
					{
						ixneVio.Data.EntityType tEntityType = tDocument as ixneVio.Data.EntityType;
						if ( tEntityType == null )
						{
							// Thrown when the first target is not an EntityType.
							throw new System.Exception("Could not reference the current EntityType. ");
						}

						// Get the filename
						// ----------------
						tFileName = FileTools.GetWriteFileName("EntityTypeDump_" + tEntityType.Name + ".xml", "Select EntityType dump Filename");
						// Offers "EntityTypeDump_" plus the type's Name. A null result ends the
						// command silently.
						if (tFileName == null)
						{
							return;
						}

						// get the typerepository
						// ----------------------
						ixneVio.Data.TypeRepository tTypeRepository = tEntityType.Repository;
						if (tTypeRepository == null)
						{
							// An entity type without a repository cannot be exported.
							throw new System.Exception("Could not reference the current TypeRepository. ");
						}
					
						// build an import/export object
						// -----------------------------
						ixneVio.ImportExport.ImportExportRepository tImportExport = new ixneVio.ImportExport.ImportExportRepository(tTypeRepository);
						if (tImportExport == null)
						{
							throw new System.Exception("Could not create the ImportExport-Object. ");
						}
					
						// create the export object
						// ------------------------
						ixneVio.ImportExport.ExternalTypeRepository tExTypeRepository = tImportExport.ExportEntityType(tEntityType);
						if ( tExTypeRepository == null)
						{
							// Raised when ExportEntityType returns null, so the user sees the
							// error box.
							throw new System.Exception("Could not create the ExternalTypeRepository-Object. ");
						}

						// export to file
						// --------------
						ClassLib.Maps.MapObjectDocument tDoc = new ixneVio.ClassLib.Maps.MapObjectDocument(tExTypeRepository);
						// A false result from WriteXmlDocument exits without any message.
						if (!FileTools.WriteXmlDocument(tFileName, tDoc))
						{
							break;
						}

						System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
						// Only the first selected entity type is dumped.
						break;
					}
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			// Only the base check applies. Wrong target types throw in OnExecute.
			if ( !base.CanExecute(context) ) 
				return false;
			
			return true;
		}
	}
	#endregion
	// ************************************************************************
	// ************************************************************************
	#region Dump LookupTableValueProviders
	public class DumpValueProvidersCommand : CoreCommand
	{
		// ************************************************************************			
		private static string _name           = "Dump all ValueProviders";

		// ************************************************************************			
		public DumpValueProvidersCommand(IMetaClass valueProviderMetaClass) : 
			base(_name, valueProviderMetaClass) 
		{
		}
		// ************************************************************************			
		public override string Name 
		{
			get { return _name; }
		}  
		// ************************************************************************			
		public override Image Image
		{
			// The resource is looked up through the assembly and namespace of
			// DumpValueProviderCommand, not through this class.
			get {return new Bitmap(typeof(DumpValueProviderCommand), "images.ExportSystemNode.png");}
		}  
		// ************************************************************************			
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			string tFileName = null;
			// Default file name offered in the save prompt. A null answer ends the command before
			// the transaction opens.
			string tName = "ValueProvidersDump.xml";

			// Get the filename
			// ------------------
			tFileName = FileTools.GetWriteFileName(tName, "Select ValueProvider dump Filename");
			if (tFileName == null)
				return;

			try
			{
				// Reads of Node.ValueProviders and the export run under this read transaction.
				using (this.Application.ReadTransaction( ))
				{		
					// build a paramlist
					ArrayList tParamList = new ArrayList();
					// parameter 1: the ValueProviders
					// -------------------------------
                    ixneVio.Data.Application tApplication  = context.Root as ixneVio.Data.Application;
					if (tApplication == null)
					{
						throw new System.Exception("Could not get the Application-Object. ");
					}
					
					// parse all selected nodes into valueproviders
					foreach (object tObj in context.Targets)
					{
						// Only exact Node targets are accepted. Any other target throws, and no
						// file is written.
						if (tObj.GetType() == typeof(Node))
						{
                            // add the value providers of this node to the list
                            foreach (LookupTableValueProvider tValueProvider in (tObj as Node).ValueProviders)
                            {
                                // Every provider of every selected Node is collected into one
                                // list, without de-duplication.
                                tParamList.Add(tValueProvider);
                            }
						}
                        else
						{
							throw new System.Exception("Could not define the Instance-Type. ");
						}
					}

					// As in the partner dumps, the application passed to the export is this
					// command's Application. The checked root is not used. A false result becomes
					// an exception.
					if (!CommandTools.ExportValueProvider(tParamList, tFileName, this.Application as ixneVio.Data.Application))
					{
						throw new System.Exception("Could not create the ValueProvider DumpFile. ");
					}
					
					// Shown only after ExportValueProvider returned true.
					System.Windows.Forms.MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);		            
				}
			}
			catch( Exception e )
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "ixneVio " + e.Source,MessageBoxButtons.OK, MessageBoxIcon.Error);	
			} 
		}
		//-------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context) 
		{
			if ( !base.CanExecute(context) ) 
				return false;

            // The first target alone decides: true only if it is a Node. An empty selection falls
            // through to false.
            foreach (object tObj in context.Targets)
            {
                if (tObj is Node)
                    return true;
                else
                    return false;
            }

            return false;
		}
	}
	#endregion
	// ************************************************************************
}
