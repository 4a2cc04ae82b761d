/*
 * Two commands write lookup table types to XML via CommandTools.ExportLookupTable.
 * DumpLookupTableTypesCommand expands each selected node into its LookupTableTypes and asks for
 * the file first. DumpLookupTableTypeCommand dumps the selected lookup table types themselves,
 * asking for a file name per item while its read transaction is open. Both collect into an
 * ArrayList, export in one call and show either a success or an error message box.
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
    /// Enabled when the first selected object is a node; each node's LookupTableTypes go into a
    /// single file.
    /// </summary>
    public class DumpLookupTableTypesCommand : CoreCommand
    { 
        #region Constructor
        public DumpLookupTableTypesCommand(IMetaClass lookupTableMetaClass)
            : base(_name, lookupTableMetaClass)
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
                // The bitmap is loaded through DumpLookupTableTypeCommand's type; because both
                // classes share a namespace, the resource lookup is the same, and a fresh Bitmap
                // is built on each read.
                return new Bitmap(typeof(DumpLookupTableTypeCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // LookupTableTypesDump.xml is the default suggestion; null means the dialog was
            // cancelled and nothing further happens.
            string fileName = FileTools.GetWriteFileName("LookupTableTypesDump.xml", "Select LookupTableType dump Filename");
            if (fileName == null)
                return;

            try
            {
                // Collection and export both run while this read transaction is open; it is
                // disposed on every exit, including the exceptions thrown inside.
                using (ITransaction transaction = this.Application.ReadTransaction())
                {              
                    System.Collections.ArrayList list = new System.Collections.ArrayList();

                    Data.Application application = context.Root as Data.Application;
                    if (application == null)
                        throw new System.Exception("Could not get the Application-Object. ");

                    foreach (object o in context.Targets)
                    {
                        // Any target that is not a node, including a node subclass, throws here
                        // and the dump is abandoned with an error box.
                        if (o.GetType() == typeof(Data.Node))
                        {
                            foreach (Data.LookupTableType lookupTableType in (o as Data.Node).LookupTableTypes)
                                list.Add(lookupTableType);
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    // The types list goes to ExportLookupTable, and a false return is converted
                    // into the error-box path.
                    if (!CommandTools.ExportLookupTable(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the LookupTableType DumpFile. ");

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

            // The check looks only at the first target, and an empty selection disables the
            // command.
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
        private static string _name = "Dump all LookupTableTypes";
        #endregion
    }

    public class DumpLookupTableTypeCommand : CoreCommand
    { 
        #region Constructor
        public DumpLookupTableTypeCommand(IMetaClass lookupTableMetaClass)
            : base(_name, lookupTableMetaClass)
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
                return new Bitmap(typeof(DumpLookupTableTypeCommand), "images.ExportSystemNode.png");
			}
		}
        #endregion


        #region Abstract Method overrides
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            // Set only inside the loop; the value left after the last target is the one exported
            // to.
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
                        // Only objects whose runtime type is exactly LookupTableType are accepted;
                        // anything else throws before the export is reached.
                        if (o.GetType() == typeof(Data.LookupTableType))
                        {
                            list.Add(o as Data.LookupTableType);
                            // The suggested name uses the type name, so a type named T1 gives
                            // LookupTableTypeDump_T1.xml. Each selected type opens its own dialog,
                            // and cancelling any of them ends the command without writing.
                            fileName = FileTools.GetWriteFileName("LookupTableTypeDump_" + (o as Data.LookupTableType).Name + ".xml", "Select LookupTableType dump Filename");
                            if (fileName == null)
                                return;
                        }
                        else
                            throw new System.Exception("Could not define the Instance-Type. ");
                    }

                    if (!CommandTools.ExportLookupTable(list, fileName, this.Application as Data.Application))
                        throw new System.Exception("Could not create the LookupTableType DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(System.Exception e)
            {
                // Catches everything thrown in the try block, shows its message and lets OnExecute
                // return normally.
                MessageBox.Show(e.Message, "ixneVio " + e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// No selection check beyond the base; mismatched targets are handled by OnExecute
        /// throwing.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        #endregion


        #region Private Data
        private static string _name = "Dump LookupTableType";
        #endregion
    }
}
