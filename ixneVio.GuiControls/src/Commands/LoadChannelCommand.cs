/*
 * Imports channels from an XML dump file into the first selected node. OnExecute asks for a file,
 * makes sure a change set is open and opens a write transaction. It then wraps the node in an
 * import/export object and routes that object's already-exists events to the shared CommandTools
 * handler before running the load. Any exception is shown in an error message box. CanExecute
 * enables the command only when the first target is a Node.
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
	public class LoadChannelCommand : CoreCommand
	{

		//-----------------------------------------------------------------------
        private static string _name = "Load Channel";
        public override string Name { get { return _name; } }

		//-----------------------------------------------------------------------
		public LoadChannelCommand(IMetaClass channelMetaClass):base(_name,channelMetaClass)
		{
		}

		//-----------------------------------------------------------------------
		
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			// A null file name means the dialog was cancelled, and the command then returns
			// without touching the change set or transaction.
			string fileName = FileTools.GetReadFileName("*Channel*.xml", "Select Channel dump Filename");
			
			if (fileName == null)
			{
				return;
			}

			// A new change set is started only when none is active; otherwise the command works
			// inside the one already open.
			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	// forced, not continued, take care!

            try
            {
                // Commit sits after the loop, so an exception from any step inside jumps past it
                // straight to the catch below.
                using (ITransaction trans = this.Application.WriteTransaction())
                {
					// Collect new values and write to BOB
					//
					foreach (object target in context.Targets)	// take only one.
					{
						Node n = target as Node;

						if (n == null)
						{
							throw new Exception("Could not reference the current Channels-Node. ");
						}
		
						ImportExportChannel iec = new ImportExportChannel(n);

						if (iec == null)
						{
							throw new Exception("Could not create the ImportExport-Object. ");
						}

						// Every conflict on an existing object goes to iec_OnObjectExists, which
						// clears CommandTools.RememberArgState and then passes the event to the
						// shared handler.
						iec.OnObjectExists += new DelImport(iec_OnObjectExists);
						
						if (!CommandTools.LoadChannel(fileName, iec))
						{
							throw new Exception("Couldn't import Channels. ");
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
			get{ return new Bitmap(typeof(LoadChannelCommand),"images.TemplateImportWizard.png"); }
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			if (!base.CanExecute(context))
				return false;

			// Only the first target is inspected. The loop returns true if it is a Node and
			// otherwise breaks, so an empty target list or a non-Node first target disables the
			// command.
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
		private void iec_OnObjectExists(object sender, ImportArgs args)
		{
			// Cleared on every conflict event, before the shared handler sees it.
			CommandTools.RememberArgState = false;
			CommandTools.ie_OnObjectExists(sender, args);
		}
	}
}
