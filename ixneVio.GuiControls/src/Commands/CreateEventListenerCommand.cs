/*
 * Creates an event listener of a plugin-supplied type on a Node. CreateEventlistenerCommands asks
 * the plugin manager for each type implementing the event listener interface and wraps each one in
 * a child CreateEventlistenerCommand exposed through Commands. The container does nothing when
 * run. A child starts a change set, opens a write transaction, has the Node it finds among the
 * targets create a listener of its stored type, and commits.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services.Commands;
using ixneVio.BaseLib;
using System;

namespace ixneVio.GuiControls.Commands
{
	public class CreateEventlistenerCommand : CoreCommand
	{
		private Type _t;
		/// <summary>
		/// The base command is registered under the full type name from ToString, while Name
		/// returns only the short type name.
		/// </summary>
		public CreateEventlistenerCommand(IMetaClass EventListenerMetaClass, Type t)
			: base(t.ToString(),  EventListenerMetaClass)
		{
			_t = t;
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
            using (ITransaction tx = Application.WriteTransaction())
            {
                // Only the first target is looked at, since the loop always breaks. A target whose
                // exact type is CoreEventListener has the new listener created on its owning Node.
                // An exact Node gets it directly. Any other target leaves the model unchanged,
                // though the transaction is still committed.
                foreach (object _o in context.Targets)
                {
                    if (_o.GetType() == typeof(Data.CoreEventListener))
                    {
                        (_o as Data.CoreEventListener).Node.CreateEventListener(_t);
                        break;
                    }
                    if (_o.GetType() != typeof(Data.Node))
                        break;
                    (_o as Data.Node).CreateEventListener(_t);
                    break;
                }
                tx.Commit();
            }
        }

		public override bool CanExecute(ICommandContext context)
		{
			if(!base.CanExecute(context))
				return false;
			return true;
		}
	}
    public class CreateEventlistenerCommands : CoreCommand, ICommandContainer
    {
        private static string _name = "Create Eventlistener";
        private CommandCollection _commandList;
        private Type[] _sel;
        /// <summary>
        /// One child is built per type returned by the plugin lookup, in the order of the returned
        /// array.
        /// </summary>
        public CreateEventlistenerCommands(IMetaClass EventListenerMetaClass)
            : base(_name, EventListenerMetaClass)
        {
            _sel = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IEventListener");
            _commandList = new CommandCollection();
            foreach (Type t in _sel)
            {
                _commandList .Add (new CreateEventlistenerCommand(EventListenerMetaClass,t));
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
        /// The container has no action of its own; running a child is what creates a listener.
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
