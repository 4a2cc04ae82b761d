/*
 * Deletes every runtime session that is not in the Active state, together with its process
 * instances. The command acts only when its first target is exactly the Data.Application object.
 * It queries RuntimeSession for a State other than SessionState.Active, then deletes each match's
 * ProcessInstances followed by the session, all in one write transaction committed at the end. A
 * failure is wrapped, shown in an error message box, and leaves the transaction uncommitted.
 */
using System;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using System.Windows.Forms;

namespace ixneVio.GuiControls.Commands
{
    class DeleteRuntimeSessionCommand : CoreCommand
    {
        private static string _name = "Delete All Inactive RuntimeSessions";
        public DeleteRuntimeSessionCommand(IMetaClass runtimeSessionMetaClass)
            : base(_name, runtimeSessionMetaClass)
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

            try
            {
                using (ITransaction tx = base.Application.WriteTransaction())
                {
                    foreach (object obj in context.Targets)
                    {
                        // When the first target is not the application object, nothing is queried,
                        // but the empty transaction is still committed.
                        if (obj.GetType() != typeof(Data.Application))
                            break;
                        try
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            Quavito.Goma.Query q = base.Application.CreateQuery(typeof(Data.RuntimeSession));
                            // The != builds a query criterion on the State field rather than
                            // comparing values here, so sessions in every non-Active state match.
                            q.Criterion = q.Field("State") != Api.SessionState.Active;
                            Quavito.Collections.IReadSet set = q.Execute();
                            // A null or empty result simply skips the deletion loop.
                            if (set != null && set.Count > 0)
                            {
                                foreach (Data.RuntimeSession rs in set)
                                {
                                    // Process instances are deleted before the session that holds
                                    // them.
                                    foreach (Data.ProcessInstance pi in rs.ProcessInstances)
                                    {
                                        this.Application.DeleteInstance(pi);
                                    }
                                    this.Application.DeleteInstance(rs);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Problems occured during deleting RuntimeSessions in Method  'DeleteRuntimeSessionCommand'." + ex.Message);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }
                        break;
                    }
                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
