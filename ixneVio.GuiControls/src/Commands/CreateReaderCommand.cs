/*
 * Creates an object reader of a plugin-supplied configuration type in a TypeRepository.
 * CreateReaderCommands collects the types implementing the reader configuration interface and
 * builds one child CreateReaderCommand per type, exposed through Commands. The container itself
 * has no action. A child starts a change set, opens a write transaction, calls CreateObjectReader
 * with its stored type on the repository it finds among the targets, and commits.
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
    public class CreateReaderCommand : CoreCommand
    {
        private Type _t;

        /// <summary>
        /// The base command receives the full type name, while Name returns the short name, so
        /// "A.B.C" is registered and "C" is returned.
        /// </summary>
        public CreateReaderCommand(IMetaClass readerMetaClass, Type t)
            : base(t.ToString(), readerMetaClass)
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
                // Only the first target is examined, because each path breaks. An exact
                // CoreObjectReader routes the creation to the repository it belongs to, so running
                // on an existing reader adds another reader beside it. An exact TypeRepository is
                // used directly. Any other type creates nothing, yet the commit still runs.
                foreach (object _o in context.Targets)
                {
                    if (_o.GetType() == typeof(Data.CoreObjectReader))
                    {
                        (_o as Data.CoreObjectReader).Repository.CreateObjectReader(_t);
                        break;
                    }
                    if (_o.GetType() != typeof(Data.TypeRepository))
                        break;
                    (_o as Data.TypeRepository).CreateObjectReader(_t);
                    break;
                }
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
    public class CreateReaderCommands : CoreCommand, ICommandContainer
    {
        private static string _name = "Create Reader";
        private CommandCollection _commandList;
        private Type[] _sel;
        /// <summary>
        /// One child is built for each type the plugin manager returns for the reader configuration
        /// interface.
        /// </summary>
        public CreateReaderCommands(IMetaClass readerMetaClass)
            : base(_name, readerMetaClass)
        {
            _sel = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IReaderConfig");
            _commandList = new CommandCollection();
            foreach (Type t in _sel)
            {
                _commandList.Add (new CreateReaderCommand(readerMetaClass, t));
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
        /// No action of its own; the children do the work.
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
