/*
 * Opens the template import wizard for the first selected node. A change set is begun if none is
 * active. The wizard runs modally inside a write transaction that is committed once the dialog
 * closes. Exceptions are shown in a plain message box and leave the transaction uncommitted.
 */
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiControls.Wizards;
using ixneVio.GuiControls.Wizards.Import;
using ixneVio.ImportExport;
using ixneVio.GuiApi;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using System;
using System.Windows.Forms;
using ixneVio.Api;


namespace ixneVio.GuiControls.Commands
{
    public class StartTemplateImportWizard : CoreCommand
    {
        private static string _name = "Start template import wizard";

        public StartTemplateImportWizard(IMetaClass nodeMetaClass) : base(_name, nodeMetaClass)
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

            if (!Application.IsChangeSetActive)
                Application.BeginChangeSet();

            try
            {
                using (ITransaction transaction = Application.WriteTransaction())
                {

                    foreach (object objActive in context.Targets)
                    {
                        // If the first target is not exactly a Node, the loop ends without a
                        // wizard, and the unchanged transaction is still committed.
                        if (objActive.GetType() != typeof(Node))
                            break;
                        Node node = objActive as Node;
                        if (null == node)
                            throw new Exception("Could not reference the current Node. ");

                        // Create a new wizard window
                        TemplateImportMain newTsw = new TemplateImportMain(node.Application);
                        newTsw.WizardNode = node;
                        newTsw.ShowDialog();
                        break;  // Because we allow multiple selection, but the import should be for a single object.
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                // Uses the same image resource name as the variable-definition load command,
                // looked up relative to this type's namespace.
                return new System.Drawing.Bitmap(typeof(StartTemplateImportWizard), "images.TemplateImportWizard.png");
            }
        }

        public override bool CanExecute(Quavito.Services.Commands.ICommandContext context)
        {
            if (!base.CanExecute(context))
            {
                return false;
            }
            // As in the load command, only the first target decides. It must be a Node, and an
            // empty selection gives false.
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
    }
}
