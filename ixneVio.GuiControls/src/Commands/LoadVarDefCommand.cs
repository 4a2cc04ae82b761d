/*
 * Imports variable definitions from an XML file the user picks into one node. The node comes from
 * the first selected target, either directly or through a selected VariableDefinition. An
 * ImportExportVarDef for that node is wired to a conflict handler and passed, with the filename,
 * to CommandTools.LoadVarDef inside a write transaction. A change set is begun if none is active.
 * Failures are reported in a message box, and the transaction is then disposed without a commit.
 */
using System;
using System.Windows.Forms;
using ixneVio.ImportExport;
using Quavito.Eva.Core.Commands;
using ixneVio.GuiApi;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;

using Quavito.Eva.Core;

namespace ixneVio.GuiControls.Commands
{
    public class LoadVarDefCommand : CoreCommand
    {
        private static string _name = "Load VariableDef";

        public LoadVarDefCommand(IMetaClass vdMetaClass) : base(_name, vdMetaClass)
        {
        }
        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(Quavito.Services.Commands.ICommandContext context, out Quavito.Services.Commands.ICommandInvocation invocation)
        {
            invocation = null;
            string importFn = FileTools.GetReadFileName("*Var*.xml", "Select VarDef dump Filename");
            // When no filename comes back, the command ends before any change set or transaction
            // is opened.
            if (null == importFn)
                return;
            if (!Application.IsChangeSetActive)
                Application.BeginChangeSet();

            try
            {
                using (ITransaction transaction = Application.WriteTransaction())
                {
                    Node node;
                    ImportExportVarDef importExportObject;

                    foreach (object objActive in context.Targets)
                    {
                        node = null;
                        // These are exact runtime-type comparisons, so only instances of exactly
                        // VariableDefinition or Node match. Any other target raises the exception
                        // below.
                        if (objActive.GetType() == typeof(VariableDefinition))
                        {
                            node = (objActive as VariableDefinition).Node;
                        }
                        else if (objActive.GetType() == typeof(Node))
                        {
                            node = objActive as Node;
                        }
                        if (null == node)
                            throw new Exception("Could not reference the current Node. ");

                        // Use XML-Objekt to store the Import-Data
                        importExportObject = new ImportExportVarDef(node);

                        if (null == importExportObject)
                            throw new Exception("Could not create the ImportExport-Object. ");

                        // Define event-Management for Import
                        importExportObject.OnObjectExists += new DelImport(iev_OnObjectExists);

                        // Call the import method

                        if (!CommandTools.LoadVarDef(importFn, importExportObject))
                            throw new Exception("Couldn't import VarDefs. ");
                        MessageBox.Show("Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;  // Because we allow multiple selection, but the import should be for a single object.
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        public override System.Drawing.Image Image
        {
            get
            {
                // The bitmap is loaded as an embedded resource, looked up relative to the
                // namespace of LoadMessageBoxCommand.
                return new System.Drawing.Bitmap(typeof(LoadMessageBoxCommand), "images.TemplateImportWizard.png");
            }
        }

        public override bool CanExecute(Quavito.Services.Commands.ICommandContext context)
        {
            if (!base.CanExecute(context))
            {
                return false;
            }
            // Only the first target is examined. The result is true when it is a Node, and false
            // when it is not or when there are no targets.
            foreach (object o in context.Targets)
            {
                if (!(o is Node))
                {
                    break;
                }
                return true;
            }

            return false;
        }

        private void iev_OnObjectExists(object sender, ImportArgs args)
        {
            // The shared static flag is set to false on every exists event, before the common
            // handler runs.
            CommandTools.RememberArgState = false;
            CommandTools.ie_OnObjectExists(sender, args);
        }
    }
}
