/*
 * Base class for field event arguments. It requires both a field and an instance, and reads
 * Application through the field on each access.
 */
using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents event arguments for a raised field event.
	/// </summary>
	public abstract class FieldEventArgs : EventArgs
	{
		private readonly IMetaField _metaField;
		private readonly object _instance;

		protected FieldEventArgs(IMetaField source, object instance)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			this._instance = instance;
			this._metaField = source;
		}

        public Application Application { get { return _metaField.Application; } }
		public IMetaField MetaField { get { return this._metaField; } }
		public object Instance { get { return this._instance; } }
	}
}
