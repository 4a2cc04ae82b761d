using System;
using Quavito.Reflection;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// MetaField class which manages fields in persistent classes.
	/// </summary>
	internal class PersistentMetaField : BaseMetaField {

		/// <summary>
		/// Persistence-layer field this meta field forwards values, flags and change events to.
		/// </summary>
		private readonly Persistence.MetaField _internalField;

		/// <summary>Initializes a new instance of the PersistentMetaField class.</summary>
		public PersistentMetaField(IMetaClass metaClass, Persistence.MetaField internalField, PropertyReflector reflector) : base(metaClass, reflector) {
			if(internalField == null) {
				throw new ArgumentNullException("internalField");
			}
			_internalField = internalField;

			//get array dimentsions
            if (_internalField.ColumnInfo != null)
            {
                int[] dims = _internalField.ColumnInfo.Dimensions();
                for (int i = 0; i < dims.Length; i++)
                {
                    // Only dimensions with a positive size are recorded, keyed by their position;
                    // for {0, 5, 3} the map holds 1→5 and 2→3.
                    if (dims[i] > 0)
                    {
                        Dimensions.Add(i, dims[i]);
                    }
                }
            }

			// Value changes made in the persistence layer are raised again as this field's events.
			_internalField.FieldChanging += OnFieldChanging;
			_internalField.FieldChanged += OnFieldChanged;
		}

		/// <summary>Returns True if the field is mandatory.</summary>
		public override bool IsMandatory {
			get {
				return _internalField.Mandatory;
			}
		}
		
		/// <summary>Returns True if the field represents the Object Identifier.</summary>
		public override bool IsObjectId {
			get {
				return _internalField.Oid;
			}
		}

		/// <summary>Returns True if the field is unique or represents the Object Identifier.</summary>
		public override bool IsUnique {
			get {
				// An object id is always treated as unique, even without a unique constraint.
				return _internalField.Oid == true || base.IsUnique == true;
			}
		}

		public override bool IsServiceManaged {
			get {
				Persistence.Column col = _internalField.Column;
				// Treated as service managed when the column holds a server-set create or change
				// time.
				return col.IsServerManagedCreateTime || col.IsServerManagedChangeTime;
			}
		}
		
		/// <summary>Gets the (persistent) value of the instance.</summary>
		public override object GetRawValue(object managedInstance) {
			if(managedInstance == null) {
				throw new ArgumentNullException("managedInstance");
			}
			return _internalField.GetRawValue(managedInstance);
		}

		/// <summary>Sets the (persistent) value of the instance.</summary>
		public override void SetRawValue(object managedInstance, object rawValue) {
			// call original SetValue because SetValue from this class converts values
			// for logic usage.
			base.SetValue(managedInstance, rawValue);
		}

		#region events
		private void OnFieldChanging(object sender, Persistence.DataChangingEventArgs arg) {
			RaiseFieldChanging(arg.Instance, arg.OldValue, arg.NewValue);
		}

		private void OnFieldChanged(object sender, Persistence.DataChangedEventArgs arg) {
			ChangeType changeType = Convert(arg.ChangeType);
			Object instance = arg.Instance;
			Object value = arg.NewValue;
			RaiseFieldChanged(changeType, instance, value);
		}
		#endregion

		internal Persistence.MetaField InternalField {
			get {
				return _internalField;
			}
		}

		#region helper methods
		/// <summary>
		/// Add, Remove and Set map one to one; any other persistence change type is reported as
		/// Reset.
		/// </summary>
		private ChangeType Convert(Persistence.ChangeType value) {
			ChangeType newValue = ChangeType.Reset;
			switch(value) {
				case Persistence.ChangeType.Add:
					newValue = ChangeType.Add;
					break;
				case Persistence.ChangeType.Remove:
					newValue = ChangeType.Remove;
					break;
				case Persistence.ChangeType.Set:
					newValue = ChangeType.Set;
					break;
				default:
					break;
			}
			return newValue;
		}
		#endregion
		
	}
}
