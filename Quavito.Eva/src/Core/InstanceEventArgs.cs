/*
 * Base arguments for instance events. No argument is checked, so a null meta class makes
 * Application throw when it is read.
 */
using System;

namespace Quavito.Eva.Core
{
	public class InstanceEventArgs : EventArgs
	{
		private readonly IMetaClass _metaClass;
		private readonly object _instance = null;

		public InstanceEventArgs(IMetaClass source, object instance)
		{
			this._instance = instance;
			this._metaClass = source;
		}

        public Application Application { get { return _metaClass.Application; } }
		public IMetaClass MetaClass { get { return this._metaClass; } }
		public object Instance { get { return this._instance; } }
	}
}
