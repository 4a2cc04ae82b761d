using System;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Event data for <see cref="InstanceCachedEventHandler"/>: the object that was loaded into the cache.
	/// </summary>
	public class InstanceCachedEventArgs : EventArgs
	{
		private object _instance;

		public InstanceCachedEventArgs(object instance)
		{
			_instance = instance;
		}

		public object Instance
		{
			get { return _instance; }
		}
	}
}
