/*
 * Creates a channel of a plugin-supplied type on a Node. CreateChannelCommands builds one
 * CreateChannelCommand per type implementing the channel interface, once, in its constructor. The
 * container itself does nothing when run. Each child starts a change set, opens a write
 * transaction, creates a channel of its stored type on the Node it finds among the targets, and
 * commits.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services.Commands;
using ixneVio.BaseLib;
using System;

namespace ixneVio.GuiControls.Commands
{
	public class CreateChannelCommand : CoreCommand
	{
		private Type _t;
		/// <summary>
		/// The base command gets the full type name from ToString, while Name returns only the
		/// short name: for a type A.B.C the base gets "A.B.C" and Name returns "C".
		/// </summary>
		public CreateChannelCommand(IMetaClass channelMetaClass, Type t)
			: base(t.ToString(),  channelMetaClass)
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

		protected override void OnExecute( ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			if ( _t == null )
				return;
            (Application as Data.Application).AutoBeginChangeSet();
            using (ITransaction tx = Application.WriteTransaction())
            {
                // Only the first target is examined, because every path through the loop breaks.
                // Matching is on the exact type, so subclasses do not match. A CoreChannel target
                // has the new channel created on its owning Node, which adds a sibling channel. A
                // Node target gets the channel directly. Any other target creates nothing, but the
                // commit after the loop still runs.
                foreach (object _o in context.Targets)
                {
                    if (_o.GetType() == typeof(Data.CoreChannel))
                    {
                        (_o as Data.CoreChannel).Node.CreateChannel(_t);
                        break;
                    }
                    if (_o.GetType() != typeof(Data.Node))
                        break;
                    (_o as Data.Node).CreateChannel(_t);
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
    public class CreateChannelCommands : CoreCommand, ICommandContainer
    {
        private static string _name = "Create Channel";
        private CommandCollection _commandList;
        private Type[] _sel;
        /// <summary>
        /// One child is built per type returned by the plugin lookup.
        /// </summary>
        public CreateChannelCommands(IMetaClass channelMetaClass)
            : base(_name, channelMetaClass)
        {
            _sel = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IChannel");
            _commandList = new CommandCollection();
            foreach (Type t in _sel)
            {
                _commandList.Add(new CreateChannelCommand(channelMetaClass, t));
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
        /// The container has no action of its own; its children do the work.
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
