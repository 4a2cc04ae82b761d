/*
 * Imports lookup table types from an XML dump, using the first selected object as the import
 * parent. The target may be a LookupTableType or a Node, matched by exact runtime type. The chosen
 * object goes to ImportExportLookupTable, and CommandTools.LoadLookupTableType runs the import
 * inside one write transaction. Any failure is reported in an error box, and Commit is skipped.
 * CanExecute enables the command only when the first target is a Node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using ixneVio.ImportExport;

namespace ixneVio.GuiControls.Commands
{
	// ===========================================================================
	public class LoadLookupTableTypeCommand : CoreCommand
	{

		//-----------------------------------------------------------------------
        private static string _name = "Load LookupTableType";
        public override string Name { get { return _name; } }

		//-----------------------------------------------------------------------
		public LoadLookupTableTypeCommand(IMetaClass lookupTableMetaClass) : base (_name, lookupTableMetaClass)
		{
		}

		//-----------------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			// Shares the LookupTable XML file pattern with LoadLookupTableCommand.
			string fileName = FileTools.GetReadFileName("*LookupTable*.xml", "Select LookupTableType dump Filename");
			if (fileName == null)
			{
				return;
			}

			// The change set is only started when none is active.
			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	// forced, not continued, take care!

            try
            {
                using (ITransaction trans = this.Application.WriteTransaction())
                {
					// Collect new values and write to BOB
					//
					foreach (object target in context.Targets)	// take only one.
					{
						object obj				= null;

						// Exact GetType() equality rather than 'is' means an instance of a derived
						// type leaves obj null and triggers the error below.
						if (target.GetType() == typeof(LookupTableType))
						{
							obj = target as LookupTableType;
						}
						else if (target.GetType() == typeof(Node))
						{
							obj = target as Node;
						}

						if (obj == null)
						{
							throw new Exception("Could not reference the current Node or current LookupTable. ");
						}
						
						// The import object receives either a LookupTableType or a Node, typed as
						// object, depending on the branch taken above.
						ImportExportLookupTable ielt = new ImportExportLookupTable(obj);

						if (ielt == null)
						{
							throw new Exception("Could not create the ImportExport-Object. ");
						}

						ielt.OnObjectExists += new DelImport(ielt_OnObjectExists);
						
						// Null is passed as the third argument here, while LoadLookupTableCommand
						// passes the target table type.
						if (!CommandTools.LoadLookupTableType(fileName, ielt, null))
						{
							throw new Exception("Couldn't import LookupTableTypes. ");
						}
                        MessageBox.Show("Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;	// currently hardcoded to use only 1st target
					}

                    // commit all changes made, if nothing made, nothing will be changed.
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
		
		//-----------------------------------------------------------------------
		public override Image Image
		{
			get{ return new Bitmap(typeof(LoadLookupTableTypeCommand),"images.TemplateImportWizard.png"); }
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			if (!base.CanExecute(context))
				return false;

			// Only the first target counts: a Node enables the command, while any other type or an
			// empty selection disables it.
			foreach (object target in context.Targets)
			{
				if (target is ixneVio.Data.Node)
				{
					return true;
				}
				break;
			}
			return false;
		}

		//-----------------------------------------------------------------------
		private void ielt_OnObjectExists(object sender, ImportArgs args)
		{
			// Reset on each conflict event, before CommandTools.ie_OnObjectExists is called.
			CommandTools.RememberArgState = false;
			CommandTools.ie_OnObjectExists(sender, args);
		}
	}
}
