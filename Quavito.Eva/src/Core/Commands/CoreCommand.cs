/*
 * Base for commands bound to an Application, which is taken from the object passed at
 * construction. The command subscribes to its own Executing event, so when AutoChangeSet is on, a
 * change set is begun before execution if none is active.
 */
using System;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Commands
{
	public abstract class CoreCommand : Command
	{
		private readonly Application _application;
		private bool _autoChangeSet = true;
		protected CoreCommand(string id, IApplicationBoundObject instance) : base(id)
		{
			if (instance == null) {
				throw new ArgumentNullException("instance"); }
			_application = instance.Application;
			_autoChangeSet = true;
			Executing += new CommandExecutingEventHandler(OnExecuting);
		}
		protected Application Application
		{
			get { return _application; }
		}
		public bool AutoChangeSet
		{
			get {	return _autoChangeSet; }
			set { _autoChangeSet = value; }
		}
		private void OnExecuting(object sender, CommandExecutingEventArgs e)
		{
			// When a change set is already active, no second one is begun, so repeated executions
			// stay inside the open set.
			if (AutoChangeSet && !_application.IsChangeSetActive) {
				_application.BeginChangeSet();				
			}			
		}
	}
}
