/*
 * Two commands export partners with CommandTools.ExportPartner. DumpPartnerCommand dumps selected
 * partners; it derives the suggested file name from InitPartnerType and each partner's name and
 * asks for the file inside a read transaction. DumpTradingPartnerCommand asks for one file up
 * front and accepts both nodes, whose TradingPartners are expanded, and individual partners. Both
 * gather into an ArrayList, export once and report through a message box.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls.Commands
{
    public class DumpPartnerCommand : CoreCommand
    { 
        #region Constructor
        public DumpPartnerCommand(IMetaClass partnerMetaClass)
            : base(_name, partnerMetaClass)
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
                return new Bitmap(typeof(DumpPartnerCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // The form is built from the context and the application and is used here only to
            // obtain a base file name.
            InitPartnerType partnerTypeForm = new InitPartnerType(context, this.Application);

            string fileName = partnerTypeForm.GetPartnerTypeNameString();
            // A null name falls back to PartnerDump.xml, so the replacement below always has a
            // string to work on.
            if (fileName == null)
                fileName = "PartnerDump.xml";

            string fullFileName = null;

            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {               
                    ArrayList list = new ArrayList();

                    Data.Application application = context.Root as Data.Application;
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        if (o.GetType() == typeof(Data.Partner))
                        {
                            list.Add(o as Data.Partner);
                            // Inserts the partner name before every .xml in the name, so
                            // PartnerDump.xml with partner P1 becomes PartnerDump_P1.xml. The
                            // result is stored back, so a second partner P2 yields
                            // PartnerDump_P1_P2.xml.
                            fileName = fileName.Replace(".xml", "_" + (o as Data.Partner).Name + ".xml");
                            // One dialog opens per partner, and only the path chosen last is
                            // exported to, with every collected partner; a cancel returns and
                            // writes nothing.
                            fullFileName = FileTools.GetWriteFileName(fileName, "Select Partner dump Filename");
                            if (fullFileName == null)
                                return;
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    // fullFileName is still null here when there were no targets.
                    if (!CommandTools.ExportPartner(list, fullFileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the Partner DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// No check of the targets; objects that are not partners are rejected by the exception in
        /// OnExecute.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump Partner";
        #endregion
    }

    /// <summary>
    /// Dumps the trading partners of the selected nodes, plus any partner selected directly, into
    /// one file.
    /// </summary>
    public class DumpTradingPartnerCommand : CoreCommand
    { 
        #region Constructor
        public DumpTradingPartnerCommand(IMetaClass partnerMetaClass)
            : base(_name, partnerMetaClass)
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
                return new Bitmap(typeof(DumpTradingPartnerCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            string fileName = "TradingPartnerDump.xml";

            // The file is chosen before the selection is inspected; null means the dialog was
            // cancelled.
            string fullFileName = FileTools.GetWriteFileName(fileName, "Select Partner dump Filename");
            if (fullFileName == null)
                return;

            try
            {
                using (ITransaction transaction = this.Application.ReadTransaction())
                {               
                    ArrayList list = new ArrayList();

                    Data.Application application = context.Root as Data.Application;
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        // Exact type tests: a Data.Node contributes all its TradingPartners, a
                        // Data.Partner is added itself, and anything else aborts the dump.
                        if (o.GetType() == typeof(Data.Node))
                        {
                            foreach (Data.Partner tradingPartner in (o as Data.Node).TradingPartners)
                                list.Add(tradingPartner);
                        }
                        else if (o.GetType() == typeof(Data.Partner))
                            list.Add(o as Data.Partner);
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    // The list holds the partners from nodes and the directly chosen partners in
                    // the order the targets were enumerated.
                    if (!CommandTools.ExportPartner(list, fullFileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the Partner DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception e)
            {
                // Shows the failure with the exception's Source in the caption; nothing is
                // rethrown.
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            // Only a node as the first target enables the command, so a selection that starts with
            // a partner is disabled even though OnExecute could take it.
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
        private static string _name = "Dump all TradingPartners";
        #endregion
    }
}
