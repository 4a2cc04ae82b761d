/*
 * Creates an address of a chosen kind on a partner. CreateAddressCommands asks the plugin manager
 * for each type implementing the address view interface, maps each type to an AddressType, and
 * wraps the pair in a child CreateAddressCommand exposed through Commands. The container does
 * nothing itself when run. A child starts a change set, opens a write transaction and calls
 * CreateAddress with its stored AddressType on the partner at the context root, then commits.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services;
using Quavito.Services.Commands;
using Quavito.Eva;
using ixneVio.BaseLib;
using ixneVio.Api;
using System.Windows.Forms;
using ixneVio.Data;
using System;


namespace ixneVio.GuiControls.Commands
{
    public class CreateAddressCommand : CoreCommand
    {
        private Type _t;
        private AddressType _at;
        /// <summary>
        /// The base command is registered under the short type name, which is also what Name
        /// returns. The AddressType is resolved once by the container and stored here rather than
        /// worked out on each run.
        /// </summary>
        public CreateAddressCommand(IMetaClass partnerMetaClass, Type t, AddressType at)
            : base(t.Name, partnerMetaClass)
        {
            _t = t;
            _at = at;
        }

        public override string Name
        {
            get
            {
                return _t.Name;
            }
        }
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            if (_t == null)
                return;
            (Application as Data.Application).AutoBeginChangeSet();
            // The change set is started before the write transaction opens. If the context root is
            // not a Partner, the method returns inside the using block, so the transaction is
            // disposed without Commit and no address is created.
            using (ITransaction tx = Application.WriteTransaction())
            {
                Partner p = context.Root as Partner;
                if (p == null)
                    return;
                p.CreateAddress(_at);
                tx.Commit();
            }
        }

        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }

    public class CreateAddressCommands : CoreCommand, ICommandContainer
    {
        private static string _name = "Create Address";
        private Type[] _sel;
        private CommandCollection _commandList;
        /// <summary>
        /// One child is built per type returned by the plugin lookup, in the order of the returned
        /// array.
        /// </summary>
        public CreateAddressCommands(IMetaClass partnerMetaClass)
            : base(_name, partnerMetaClass)
        {
            _sel = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IAddressView");
            _commandList = new CommandCollection();
            AddressType at;
            foreach (Type t in _sel)
            {
                at = AddressBase.GetAddressTypeByType(t);
                _commandList.Add(new CreateAddressCommand(partnerMetaClass, t, at));
            }
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// The container has no action of its own; its work is done by the children it exposes.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
        }

        public override bool CanExecute(ICommandContext context)
        {
            return true;
        }

        public ICommandCollection Commands
        {
            get
            {
                return _commandList;
            }
        }
    }
}
