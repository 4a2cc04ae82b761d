/*
 * Creates an object writer of a plugin-supplied configuration type in a TypeRepository.
 * CreateWriterCommands looks up the types implementing the writer configuration interface and
 * builds one child CreateWriterCommand per type. The container has no action of its own. A child
 * starts a change set, opens a write transaction, calls CreateObjectWriter with its stored type on
 * the repository reached from the first target, and commits.
 */
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;
using Quavito.Services.Commands;
using System;
using Quavito.Services;
using Quavito.Eva;
using ixneVio.BaseLib;

namespace ixneVio.GuiControls.Commands
{
	public class CreateWriterCommand : CoreCommand
	{
		private Type _t;

		/// <summary>
		/// The base command is registered with the full type name, while Name returns the short
		/// name.
		/// </summary>
		public CreateWriterCommand(IMetaClass writerMetaClass, Type t)
			: base(t.ToString(),  writerMetaClass)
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
                // Only the first target counts, since the loop always breaks. An exact
                // CoreObjectWriter sends the creation to its Repository, adding a writer next to
                // it. An exact TypeRepository is used as is. Any other target creates nothing, but
                // the transaction is still committed.
                foreach (object _o in context.Targets)
                {
                    if (_o.GetType() == typeof(Data.CoreObjectWriter))
                    {
                        (_o as Data.CoreObjectWriter).Repository.CreateObjectWriter(_t);
                        break;
                    }
                    if (_o.GetType() != typeof(Data.TypeRepository))
                        break;
                    (_o as Data.TypeRepository).CreateObjectWriter(_t);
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
    public class CreateWriterCommands : CoreCommand, ICommandContainer
    {
        private CommandCollection _commandList;
        private Type[] _sel;

        /// <summary>
        /// One child is built per type returned for the writer configuration interface.
        /// </summary>
        public CreateWriterCommands(IMetaClass writerMetaClass)
            : base("Create Channel", writerMetaClass)
        {
            _sel = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IWriterConfig");
            _commandList = new CommandCollection();
            foreach (Type t in _sel)
            {
                _commandList.Add(new CreateWriterCommand(writerMetaClass, t));
            }
        }

        /// <summary>
        /// Name returns the fixed text "Create Writer".
        /// </summary>
        public override string Name
        {
            get
            {
                return "Create Writer";
            }
        }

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
