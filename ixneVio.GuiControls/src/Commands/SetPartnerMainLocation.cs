/*
 * Makes each selected location the main location of its own partner, all within one write
 * transaction that is committed after the loop.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using ixneVio.Data;

namespace ixneVio.GuiControls.Commands
{
    public class SetPartnerMainLocation : CoreCommand
    {
        private static string _name = "Set as Partner's Main Location";
        public SetPartnerMainLocation(IMetaClass locationMetaClass) : base(_name, locationMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(Quavito.Services.Commands.ICommandContext context, out Quavito.Services.Commands.ICommandInvocation invocation)
        {
            invocation = null;

            using (ITransaction transaction = Application.WriteTransaction())
            {
                // Each target is cast to Location and passed to its own partner's SetMainLocation.
                foreach (object objActive in context.Targets)
                {
                    (objActive as Location).Partner.SetMainLocation(objActive as Location);
                }
                // There is no exception handling here, so a failure in the loop skips the commit,
                // and disposal then ends the transaction.
                transaction.Commit();
            }
        }

        public override bool CanExecute(Quavito.Services.Commands.ICommandContext context)
        {
            // Adds no checks, so the result is the base check's result.
            if (!base.CanExecute(context))
            {
                return false;
            }
            else
                return true;
        }
    }
}
