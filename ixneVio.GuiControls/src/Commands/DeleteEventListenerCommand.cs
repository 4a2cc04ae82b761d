/*
 * Deletes event listeners, either the selected one or every listener of a selected Node. Both
 * commands work inside one write transaction and pass each CoreEventListener to
 * EventListenerTerminator. The terminator first removes the dependent objects that belong to the
 * listener's concrete kind and then removes the listener itself. Any failure is shown in an error
 * message box instead of propagating, and the transaction is then disposed without Commit.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services;
using Quavito.Services.Commands;
using Quavito.Eva;
using ixneVio.BaseLib;
using System;
using ixneVio.Data;
using System.Windows.Forms;


namespace ixneVio.GuiControls.Commands
{
	public class DeleteEventListenerCommand : CoreCommand
	{
        private static string _name = "Delete EventListener";
		public DeleteEventListenerCommand(IMetaClass evlMetaClass)
			: base(_name, evlMetaClass)
		{
		}

        public override string Name
        {
            get
            {
                return _name;
            }
        }

		protected override void OnExecute( ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
            EventListenerTerminator elt = new EventListenerTerminator();
            try
            {
                using (ITransaction tx = Application.WriteTransaction())
                {
                    // Only the first target counts. If its exact type is not CoreEventListener,
                    // nothing is deleted, but the commit still runs.
                    foreach (object _o in context.Targets)
                    {
                        if (_o.GetType() != typeof(Data.CoreEventListener))
                            break;
                        elt.DeleteEventListener(_o as Data.CoreEventListener, Application as Data.Application);
                        break;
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
    public class DeleteAllEventListenersCommand : CoreCommand
    {
        private static string _name = "Delete All EventListeners";
        public DeleteAllEventListenersCommand(IMetaClass evlMetaClass)
            : base(_name, evlMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            EventListenerTerminator elt = new EventListenerTerminator();
            try
            {
                using (ITransaction tx = Application.WriteTransaction())
                {
                    // Only the first target counts, and only when it is exactly a Node. Each
                    // listener in its EventListeners is handed to the terminator inside the same
                    // transaction, so a failure on one listener stops the loop before Commit and
                    // none of the deletions is committed.
                    foreach (object _o in context.Targets)
                    {
                        if (_o.GetType() != typeof(Data.Node))
                            break;
                        foreach (Data.CoreEventListener cel in (_o as Data.Node).EventListeners)
                        {
                            elt.DeleteEventListener(cel , Application as Data.Application);
                        }
                        break;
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
            if (!base.CanExecute(context))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Holds no state, so each command creates a fresh instance per run.
    /// </summary>
    public class EventListenerTerminator
    {
        /// <summary>
        /// Dependents go before the listener, chosen by ListenerSystemType: a PortEventListener's
        /// PortAccessRules or a ScheduleEvent's ScheduleTime entries are deleted first. A listener
        /// of any other type is deleted alone.
        /// </summary>
        public void DeleteEventListener(Data.CoreEventListener cel, Data.Application app)
        {
            try
            {
                if (cel.ListenerSystemType == typeof(Data.PortEventListener))
                {
                    foreach (Data.PortAccessRule par in (cel.EventListener as Data.PortEventListener).PortAccessRules)
                    {
                        app.DeleteInstance(par);
                    }
                }
                else if (cel.ListenerSystemType == typeof(Data.ScheduleEvent))
                {
                    foreach (Data.ScheduleTime st in (cel.EventListener as Data.ScheduleEvent).Times)
                    {
                        app.DeleteInstance(st);
                    }
                }

                app.DeleteInstance(cel);
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message joins the listener name and the
                // original message on a new line. The original exception is not attached as the
                // inner exception.
                throw new Exception("Could't delete current EventListener " + cel.Name + "\r\n" + ex.Message);
            }
        }
    }
}
