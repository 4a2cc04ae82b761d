/*
 * Two commands dump event listeners to XML through CommandTools.ExportEventListener.
 * DumpEventListenersCommand takes nodes and gathers each node's EventListeners, asking for one
 * file before its read transaction opens. DumpEventListenerCommand takes listeners directly and
 * asks for a file per listener inside the transaction. Both show a success box on completion or an
 * error box with the exception message, and both return quietly when the file dialog is cancelled.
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
    public class DumpEventListenersCommand : CoreCommand
    { 
        #region Constructor
        /// <summary>
        /// The static name already exists before any instance does, which is what allows it in the
        /// base constructor call.
        /// </summary>
        public DumpEventListenersCommand(IMetaClass evlMetaClass)
            : base(_name, evlMetaClass)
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
                // The resource is resolved through DumpEventListenerCommand's type; both classes
                // live in this namespace, so the same resource path is found.
                return new Bitmap(typeof(DumpEventListenerCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // The file name is fixed before the selection is read, so cancelling here opens no
            // transaction.
            string fileName = FileTools.GetWriteFileName("EventListenersDump.xml", "Select EventListener dump Filename");
            if (fileName == null)
                return;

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
                        // Listeners of every selected node go into one list and one file. A target
                        // that is not exactly a Data.Node stops the dump with an error box, even
                        // if earlier nodes were already collected.
                        if (o.GetType() == typeof(Data.Node))
                        {
                            foreach (Data.CoreEventListener eventListener in (o as Data.Node).EventListeners)
                                list.Add(eventListener);
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    // Passes the application held by this command rather than context.Root, which
                    // above is only type-checked.
                    if (!CommandTools.ExportEventListener(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the EventListener DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                // The caption appends the exception's Source to the product name; the exception is
                // not rethrown.
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            // Returns on the first iteration, so only the first selected object must be a node;
            // with no targets the command is disabled.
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
        private static string _name = "Dump all EventListener";
        #endregion
    }

    public class DumpEventListenerCommand : CoreCommand
    { 
        #region Constructor
        public DumpEventListenerCommand(IMetaClass evlMetaClass)
            : base(_name, evlMetaClass)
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
                return new Bitmap(typeof(DumpEventListenerCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // Remains null if the selection is empty, and the export is then called with a null
            // name.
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
                        // Exact type match: a subclass of CoreEventListener is treated as an
                        // unknown type and aborts the dump.
                        if (o.GetType() == typeof(Data.CoreEventListener))
                        {
                            list.Add(o as Data.CoreEventListener);
                            // For two listeners A and B the user is asked twice, first with
                            // EventListenerDump_A.xml and then with EventListenerDump_B.xml
                            // suggested; both listeners are written to the file chosen the second
                            // time.
                            fileName = FileTools.GetWriteFileName("EventListenerDump_" + (o as Data.CoreEventListener).Name + ".xml", "Select EventListener dump Filename");
                            if (fileName == null)
                                return;
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    if (!CommandTools.ExportEventListener(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the EventListener DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Accepts any selection the base allows; wrong target types surface only as an error box
        /// from OnExecute.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump EventListener";
        #endregion
    }
}
