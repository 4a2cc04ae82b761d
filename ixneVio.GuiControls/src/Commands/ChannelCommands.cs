/*
 * Two commands dump channels to an XML file picked by the user. DumpChannelsCommand collects the
 * channels of every selected node and asks for a single file before opening a read transaction.
 * DumpChannelCommand takes the selected channels themselves and asks for a file inside the
 * transaction. Both hand the collected list, the file name and the application to
 * CommandTools.ExportChannel and report the outcome in a message box. Once the try block is
 * entered, any exception ends in an error box rather than leaving OnExecute.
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
    /// <summary>
    /// Enabled only when the first selected target is a node; it gathers the Channels of every node
    /// in the selection into one dump.
    /// </summary>
    public class DumpChannelsCommand : CoreCommand
    { 
        #region Constructor
        /// <summary>
        /// _name is static, so its value is already set when it is passed to the base constructor
        /// together with the meta class.
        /// </summary>
        public DumpChannelsCommand(IMetaClass channelMetaClass)
            : base(_name, channelMetaClass)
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
                // Each read builds a new Bitmap from the embedded resource found under the
                // namespace of the given type plus this name.
                return new Bitmap(typeof(DumpChannelsCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // A cancelled dialog yields null, and the command ends before any transaction is
            // opened.
            string fileName = FileTools.GetWriteFileName("ChannelsDump.xml", "Select Channel dump Filename");
            if (fileName == null)
                return;

            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {              
                    System.Collections.ArrayList list = new System.Collections.ArrayList();

                    // The root is only checked for its type here; the export below receives
                    // this.Application cast instead.
                    Data.Application application = context.Root as Data.Application;
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        // The exact type test takes Data.Node but not a subclass of it, which the
                        // is test in CanExecute would accept; any other target aborts the whole
                        // dump.
                        if (o.GetType() == typeof(Data.Node))
                        {
                            foreach (Data.CoreChannel channel in (o as Data.Node).Channels)
                                list.Add(channel);
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    if (!CommandTools.ExportChannel(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the Channel DumpFile. ");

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

            // Only the first target decides, because the loop returns on its first pass; an empty
            // selection gives false.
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
        private static string _name = "Dump all Channels";
        #endregion
    }

    public class DumpChannelCommand : CoreCommand
    { 
        #region Constructor
        public DumpChannelCommand(IMetaClass channelMetaClass)
            : base(_name, channelMetaClass)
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
                return new Bitmap(typeof(DumpChannelCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // Stays null when there are no targets, and is passed to the export that way.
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
                        if (o.GetType() == typeof(Data.CoreChannel))
                        {
                            list.Add(o as Data.CoreChannel);
                            // One dialog opens per channel, and only the name picked for the last
                            // channel reaches the export, which still receives every channel
                            // collected. Cancelling any dialog returns from inside the using
                            // block, so the transaction is disposed and nothing is written.
                            fileName = FileTools.GetWriteFileName("ChannelDump_" + (o as Data.CoreChannel).Name + ".xml", "Select Channel dump Filename");
                            if (fileName == null)
                                return;
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    if (!CommandTools.ExportChannel(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the Channel DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// No target check: a selection that is not exactly CoreChannel objects is rejected only
        /// when OnExecute throws.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump Channel";
        #endregion
    }
}
