/*
 * Imports event listeners from an XML dump file into the first selected node. The flow matches the
 * channel loader: pick a file, ensure a change set, open a write transaction, and wrap the node in
 * ImportExportEventListener with its existing-object events routed to CommandTools.
 * CommandTools.LoadEventListener then runs the import. A false result or any exception ends in an
 * error box, and Commit is skipped.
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
	public class LoadEventListenerCommand : CoreCommand
	{

		//-----------------------------------------------------------------------
        private static string _name = "Load EventListener";
        public override string Name { get { return _name; } }

		//-----------------------------------------------------------------------
		public LoadEventListenerCommand(IMetaClass evlMetaClass):base(_name,evlMetaClass)
		{
		}

		//-----------------------------------------------------------------------
		
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			// Only files matching the EventListener XML pattern are offered, and cancelling
			// returns null.
			string fileName = FileTools.GetReadFileName("*EventListener*.xml", "Select EventListener dump Filename");
			
			if (fileName == null)
			{
				return;
			}

			// The change set is started only when none is already active, so an open one is
			// reused.
			if (!this.Application.IsChangeSetActive)
				this.Application.BeginChangeSet();	// forced, not continued, take care!

            try
            {
                // One write transaction covers the whole import and is committed only if the loop
                // finishes without throwing.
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
		
						// The first target, already checked to be a Node, becomes the parent that
						// the import writes into.
						ImportExportEventListener iee = new ImportExportEventListener(n);

						if (iee == null)
						{
							throw new Exception("Could not create the ImportExport-Object. ");
						}

						// Conflicts go through iee_OnObjectExists, which resets
						// CommandTools.RememberArgState before delegating to the shared handler.
						iee.OnObjectExists += new DelImport(iee_OnObjectExists);
						
						// A false return is turned into an exception, so the success box and
						// Commit are both skipped.
						if (!CommandTools.LoadEventListener(fileName, iee))
						{
							throw new Exception("Couldn't import EventListeners. ");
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
			get{ return new Bitmap(typeof(LoadEventListenerCommand),"images.TemplateImportWizard.png"); }
		}

		//-----------------------------------------------------------------------
		public override bool CanExecute(ICommandContext context)
		{
			if (!base.CanExecute(context))
				return false;

			// Looks at the first target only: true if it is a Node, false otherwise, and false
			// when there are no targets.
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
		private void iee_OnObjectExists(object sender, ImportArgs args)
		{
			// Reset on each conflict event, before CommandTools.ie_OnObjectExists runs.
			CommandTools.RememberArgState = false;
			CommandTools.ie_OnObjectExists(sender, args);
		}
	}
}
