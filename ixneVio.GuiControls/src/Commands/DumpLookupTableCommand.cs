/*
 * Writes one selected lookup table to an XML file. Inside a read transaction,
 * ImportExportLookupTable converts the table into an ExternalLookupTable, which is wrapped in a
 * MapObjectDocument and saved by FileTools.WriteXmlDocument. Only the first target is processed,
 * since every path through the loop body ends the loop.
 */
using System.Windows.Forms;

using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using ixneVio.ImportExport;
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Commands
{
    public class DumpLookupTableCommand : CoreCommand
    { 
        #region Constructor
        public DumpLookupTableCommand(IMetaClass recognizerMetaClass)
            : base(_name, recognizerMetaClass)
        {
        }

        #endregion


        #region Abstract Properties overrides
        public override string Name
		{
			get
			{ 
				return _name;
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            System.String strFilename = null;
            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {               
                    // The loop runs at most once: a cancelled dialog returns, a failed write
                    // breaks, and success breaks after the message.
                    foreach (object o in context.Targets)
                    {
                        // A null cast means the target is not a LookupTable, which aborts with an
                        // error box.
                        LookupTable lookupTable = o as LookupTable;
                        if (lookupTable == null)
                            throw new System.Exception("Could not reference the current Lookuptable. ");

                        // The suggested name embeds the table name, so a table named T1 gives
                        // LookupTableDump_T1.xml.
                        strFilename = FileTools.GetWriteFileName("LookupTableDump_" + (o as LookupTable).Name + ".xml", "Select Recognizer dump Filename");
                        if (strFilename == null)
                            return;

                        ImportExportLookupTable importExport = new ImportExportLookupTable(lookupTable);
                        if (importExport == null)
                            throw new System.Exception("Could not create the ImportExport-Object. ");

                        ExternalLookupTable extLookupTable = importExport.ExportLookupTable(lookupTable);
                        if (extLookupTable == null)
                            throw new System.Exception("Could not create the ExternalLookupTable-Object. ");

                        MapObjectDocument doc = new MapObjectDocument(extLookupTable);
                        // A false result leaves the loop without any message, unlike the
                        // exceptions above.
                        if (!FileTools.WriteXmlDocument(strFilename, doc))
                            break;

                        MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Exceptions from the conversion or from the checks are shown here and not
                // rethrown.
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            // No check on the targets; a selection that is not a LookupTable only fails once
            // OnExecute runs.
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump LookupTable";
        #endregion
    }
}
