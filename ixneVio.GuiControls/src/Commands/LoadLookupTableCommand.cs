/*
 * Imports lookup tables from an XML dump into each selected LookupTableType. The loop has no
 * break, so every target is processed with the same file and a 'Load done' box appears once per
 * target. A target that is not a LookupTableType aborts with an error. All targets share one write
 * transaction, committed only if every import succeeds. CanExecute and Image are not overridden,
 * so the base class decides both.
 */
using System;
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
	public class LoadLookupTableCommand : CoreCommand
	{

		//-----------------------------------------------------------------------
		public LoadLookupTableCommand(IMetaClass recognizerMetaClass):base("Load LookupTable",recognizerMetaClass)
		{}

		//-----------------------------------------------------------------------
		public override string Name
		{
			get
			{
				return "Load LookupTable";
			}
		}

		//-----------------------------------------------------------------------
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			// Uses the same LookupTable XML file pattern as LoadLookupTableTypeCommand.
			string fileName = FileTools.GetReadFileName("*LookupTable*.xml", "Select Recognizer dump Filename");
			if (fileName == null)
			{
				return;
			}

			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	// forced, not continued, take care!

            try
            {
                using (ITransaction trans = this.Application.WriteTransaction())
                {
					// Collect new values and write to BOB
					//
					foreach (object target in context.Targets)
					{
						// Any target that is not a LookupTableType stops the loop here, including
						// later targets after earlier ones were already imported.
						LookupTableType ltt	= target as LookupTableType;

						if (ltt == null)
						{
							throw new Exception("Could not reference the current LookupTableType. ");
						}
						
						ImportExportLookupTable ielt = new ImportExportLookupTable(ltt);

						if (ielt == null)
						{
							throw new Exception("Could not create the ImportExport-Object. ");
						}

						ielt.OnObjectExists += new DelImport(ielt_OnObjectExists);
						
						// The table type is passed twice: inside the import object and as a
						// separate argument to CommandTools.LoadLookupTable.
						if (!CommandTools.LoadLookupTable(fileName, ielt, ltt))
						{
							throw new Exception("Couldn't import LookupTables. ");
						}
                        MessageBox.Show("Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
		private void ielt_OnObjectExists(object sender, ImportArgs args)
		{
			// Reset on each conflict event, before the shared handler runs.
			CommandTools.RememberArgState = false;
			CommandTools.ie_OnObjectExists(sender, args);
		}
	}
}
