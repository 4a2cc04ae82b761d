/*
 * Two commands dump message box definitions to XML through CommandTools.ExportMessageBox.
 * DumpMessageBoxesCommand collects every MessageBoxes entry of each selected node into one file
 * chosen before the read transaction opens. DumpMessageBoxCommand takes message box objects from
 * the selection and prompts for a file name for each one inside the transaction. Results and
 * errors are reported with WinForms message boxes.
 */
using System.Drawing;
using System.Windows.Forms;

using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls.Commands
{
    public class DumpMessageBoxesCommand : CoreCommand
    { 
        #region Constructor
        public DumpMessageBoxesCommand(IMetaClass mbMetaClass)
            : base(_name, mbMetaClass)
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

        public override Image Image 
        { 
			get
			{ 
                // Uses DumpMessageBoxCommand's type only to locate the embedded image; both
                // commands resolve the same resource.
                return new Bitmap(typeof(DumpMessageBoxCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // Suggests MessageboxesDump.xml; on cancel the method returns before any transaction
            // or target check.
            string fileName = FileTools.GetWriteFileName("MessageboxesDump.xml", "Select MessageBox dump Filename");
            if (fileName == null)
                return;

            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {              
                    System.Collections.ArrayList list = new System.Collections.ArrayList();

                    Data.Application application = context.Root as Data.Application;
                    // Fails when the context root is not a Data.Application, even though the
                    // export takes this.Application.
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        // Exact runtime-type test: a mixed selection throws at the first object
                        // that is not a node, and nothing is written, whatever was gathered
                        // before.
                        if (o.GetType() == typeof(Data.Node))
                        {
                            // Data.MessageBox is spelled out because the using alias binds a bare
                            // MessageBox to the WinForms dialog used for the reports.
                            foreach (Data.MessageBox messageBox in (o as Data.Node).MessageBoxes)
                                list.Add(messageBox);
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    // One call writes the whole list; false is turned into an exception for the
                    // catch below.
                    if (!CommandTools.ExportMessageBox(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the MessageBox DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            // Decided by the first target alone, so a node followed by other objects stays enabled
            // and then fails in OnExecute.
            foreach (object o in context.Targets) 
			{ 
                if (!(o is Data.Node))
                    return false;
                return true;
			}
			return false;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump all MessageBoxes";
        #endregion
    }


    public class DumpMessageBoxCommand : CoreCommand
    { 
        #region Constructor
        public DumpMessageBoxCommand(IMetaClass mbMetaClass)
            : base(_name, mbMetaClass)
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

        public override Image Image 
        { 
			get
			{ 
                return new Bitmap(typeof(DumpMessageBoxCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // Null until a message box target is seen; with an empty selection it reaches the
            // export still null.
            string fileName = null;

            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {               
                    System.Collections.ArrayList list = new System.Collections.ArrayList();

                    Data.Application application = context.Root as Data.Application;
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        if (o.GetType() == typeof(Data.MessageBox))
                        {
                            list.Add(o as Data.MessageBox);
                            // Selecting message boxes M1 and M2 opens two dialogs, suggesting
                            // MessageboxDump_M1.xml and then MessageboxDump_M2.xml, and both are
                            // exported to the second choice. Cancelling either dialog returns and
                            // disposes the transaction.
                            fileName = FileTools.GetWriteFileName("MessageboxDump_" + (o as Data.MessageBox).Name + ".xml", "Select MessageBox dump Filename");
                            if (fileName == null)
                                return;
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    if (!CommandTools.ExportMessageBox(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the MessageBox DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(System.Exception e)
            {
                // Any exception inside the try, including a failed export, becomes an error box
                // here.
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Accepts whatever the base accepts; the type check is left to OnExecute.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump MessageBox";
        #endregion
    }
}
