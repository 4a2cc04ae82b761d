/*
 * Reports a change to an instance, either from one field or from the whole class. The class-level
 * constructor leaves MetaField null.
 */
using System;

namespace Quavito.Eva.Core
{
	public sealed class InstanceChangedEventArgs : InstanceEventArgs
	{
		private readonly IMetaField _metaField;
		private readonly ChangeType _changeType;
		private readonly object _value;

		public IMetaField MetaField
		{
			get
			{
				return this._metaField;
			}
		}

		public ChangeType ChangeType
		{
			get
			{
				return this._changeType;
			}
		}

		public object Value
		{
			get
			{
				return this._value;
			}
		}

		/// <summary>
		/// The base class receives the field's meta class, so MetaClass and Application resolve
		/// through the field.
		/// </summary>
		public InstanceChangedEventArgs(IMetaField field, object instance, ChangeType changeType, object value) : base(field.MetaClass, instance)
		{
			if (field == null)
			{
				throw new ArgumentNullException("field");
			}

			this._metaField = field;
			this._changeType = changeType;
			this._value = value;
		}

		/// <summary>
		/// Used for changes that involve no single field; MetaField stays null.
		/// </summary>
		public InstanceChangedEventArgs(IMetaClass metaClass, object instance, ChangeType changeType, object value) : base(metaClass, instance)
		{
			this._changeType = changeType;
			this._value = value;
		}
	}
}
