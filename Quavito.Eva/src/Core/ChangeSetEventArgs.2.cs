/*
 * Packs an object and a ChangeSetAction for change-set event handlers. The constructor sets both
 * values, and handlers may still replace either one through its setter.
 */
using System;

namespace Quavito.Eva.Core
{
	public class ChangeSetEventArgs : EventArgs
	{
		public ChangeSetEventArgs(object instance, ChangeSetAction action)
		{
			_instance = instance;
			_action = action;
		}

		public object Instance {get{return _instance;} set {_instance = value;}}

		public ChangeSetAction Action {get{return _action;} set {_action = value;}}
	
		private object _instance;
		private ChangeSetAction _action;
	}
}
