/*
 * Deletes messages: DeleteSelectedMessagesCommand removes each selected Message, and
 * DeleteAllMessagesCommand empties each selected MessageBox. Both begin a change set if none is
 * active, do their deletions in a single write transaction, and show any exception in an error
 * message box. The second command also deletes the files behind each message's attachments, but
 * only after the commit has gone through. Both return the same embedded icon image.
 */
using System.Drawing;
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services.Commands;
using ixneVio.Data;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixneVio.GuiControls.Commands
{
	public class DeleteSelectedMessagesCommand : CoreCommand
	{
        private static string _name = "Delete selected Messages";

        public DeleteSelectedMessagesCommand(IMetaClass messageMetaClass)
            : base(_name, messageMetaClass)
        {
        }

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
                // Bitmap(Type, string) loads an embedded resource from the type's assembly, with
                // the name resolved against the type's namespace. A new Bitmap is created on every
                // get.
                return new Bitmap(typeof(DeleteSelectedMessagesCommand), "images.message_delete.png");
            }
        }

		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
            // A change set is started only when none is active, so running inside an existing set
            // adds these deletions to it.
            if (!Application.IsChangeSetActive)
                Application.BeginChangeSet();

            try
            {
                using (ITransaction tx = Application.WriteTransaction())
                {
                    ixneVio.Data.Application app = Application as ixneVio.Data.Application;
                    if (app == null)
                        throw new Exception("Could not get the Application-Object. ");
                    // Every target is visited. Targets that are not a Message are skipped
                    // silently, so a mixed selection deletes just the messages in it.
                    foreach (object obj in context.Targets)
                    {
                        Data.Message m = obj as Data.Message;
                        if (m != null)
                        {
                            app.DeleteInstance(m);
                        }
                    }

                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
		
		public override bool CanExecute(ICommandContext context)
		{
			if(!base.CanExecute(context))
				return false;
			return true;
		}
        
	}

    public class DeleteAllMessagesCommand : CoreCommand
    {
        private static string _name = "Delete all Messages";

        public DeleteAllMessagesCommand(IMetaClass messageBoxMetaClass)
            : base(_name, messageBoxMetaClass)
        {
        }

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
                return new Bitmap(typeof(DeleteAllMessagesCommand), "images.message_delete.png");
            }
        }

        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            if (!Application.IsChangeSetActive)
                Application.BeginChangeSet();

            try
            {
                using (ITransaction tx = Application.WriteTransaction())
                {
                    ixneVio.Data.Application app = Application as ixneVio.Data.Application;
                    if (app == null)
                        throw new Exception("Could not get the Application-Object. ");
                    List<Data.Attachment> attachments = new List<Data.Attachment>();
                    // Every target must be a MessageBox. One that is not throws before Commit, so
                    // nothing from this run is deleted and no files are touched.
                    foreach (object obj in context.Targets)
                    {
                        Data.MessageBox messageBox = obj as Data.MessageBox;
                        if (messageBox == null)
                            throw new Exception("Coud notget reference to MessageBox.");
                        foreach (Data.Message m in messageBox.Messages)
                        {
                            // Attached files are collected here and deleted only after the
                            // commit, so a failure leaves the messages and their files intact.
                            foreach (Data.Attachment a in m.Attachments)
                            {
                                attachments.Add(a);
                            }
                            app.DeleteInstance(m);
                        }
                    }

                    tx.Commit();
                    // If deleting a file fails, the database deletions stay committed, the files
                    // later in the list are not deleted, and the error goes to the message box.
                    foreach (Data.Attachment a in attachments)
                    {
                        a.DeleteAttachedFile();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;
            return true;
        }

    }
}
