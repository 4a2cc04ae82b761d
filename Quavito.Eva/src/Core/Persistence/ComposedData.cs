/*
 * Presents the fields of an embedded class as a view over another Data object. Nearly every member
 * passes state, raw values, modification flags, oid, transaction steps and restore points to the
 * wrapped container data. Field names are looked up in the embedded meta class and mapped to a
 * field of the container, so reads and writes land in the container row. The object for the
 * embedded part is built on demand and held only weakly, so it can be rebuilt after collection.
 * The oid cannot be set through this view.
 */
using System;
using System.Diagnostics;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Services.Exceptions;

using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence {
	internal class ComposedData : Data {
        /// <summary>
        /// Weakly held object built for this embedded part. The garbage collector may clear it once
        /// nothing else references it, and Instance then builds a new one.
        /// </summary>
        private WeakReference _instance;
		private readonly EmbeddedMetaClass _embeddedMetaClass;
		/// <summary>
		/// The container data that owns the stored values. All persistence calls are passed to it.
		/// </summary>
		private readonly Data _composedData;

        public override void SetOid(MetaField field, object value) {
            throw new Exception("Should not set oid on composed data");
        }

        public override DataState State {
			get { return _composedData.State; }
			set { _composedData.State = value; }
		}

		/// <summary>
		/// Reads the weak reference first. If it was never set, is dead, or yields null, a new
		/// object is created from this view and cached weakly, so after a collection callers can
		/// get a different object than before.
		/// </summary>
		public override object Instance {
			get {
				object instance = null;
				if( null != _instance && _instance.IsAlive ) {
					instance =_instance.Target;
				}
				if (null == instance ) {
					instance = _embeddedMetaClass.CreateInstance(this);
					_instance = new WeakReference(instance);
				}
				return instance;
			}
		}

		public override object GetRawData(MetaField field) {
			return _composedData.GetRawData(field);
		}

		public override void SetRawData(MetaField field, object value) {
			_composedData.SetRawData(field, value);
		}

	    public override void SetChanged() {
	        _composedData.SetChanged();
	    }

	    internal override object OriginalValue(MetaField field) {
			return _composedData.OriginalValue(field);
		}

		public override object this[MetaField field] {
			get { return _composedData[field]; }
			// Writes go through the container row's SetValue, passing this view's Context and its
			// Instance; reading Instance may create the embedded object if none is alive.
			set { (_composedData as InstanceRow).SetValue(Context, field, value, Instance); }
		}

	    public override void Flush() {
            _composedData.Flush();
	    }

	    public override bool IsLoaded(MetaField field) {
			return _composedData.IsLoaded(field);
		}

		public override bool IsModified(string fieldName) {
			// The name is resolved among the embedded class's fields, not among the container's.
			return IsModified(_embeddedMetaClass.Fields[fieldName]);
		}

        public override bool IsModified(MetaField field) {
			return _composedData.IsModified(field);
		}

		public override bool IsModified() {
			return _composedData.IsModified();
		}

		public override MetaField OidField {
			get { return _composedData.OidField; }
		}

		public override object OidValue {
			get { return _composedData.OidValue; }
		}

		public override bool IsReferenced {
			get { return _composedData.IsReferenced; }
		}

        public override bool IsNull(MetaField metaField) {
			return _composedData.IsNull(metaField);
		}

		public override bool IsNull(string fieldName) {
			MetaField metaField = _embeddedMetaClass.Fields[fieldName];
			// Fails through Trace when the embedded class has no field of that name. The message
			// shows the container's class name, because MetaClass returns the container's meta
			// class.
			Trace.Assert(null != metaField, "In MetaClass '" + MetaClass.Name +
			                                      "' the field with name '" + fieldName + "' not found.");
			return IsNull(metaField);
		}

		public override MetaClass MetaClass {
			get { return _composedData.MetaClass; }
		}

		public override Context Context {
			get { return _composedData.Context; }
		}

		internal override void InternalDelete(bool deleteLogical) {
			_composedData.InternalDelete(deleteLogical);
		}

		internal override void Commit() {
			_composedData.Commit();
		}

		internal override void Rollback() {
			_composedData.Rollback();
		}

		internal override void Reload() {
			_composedData.Reload();
		} 

		internal override void ValidateCached() {
			_composedData.ValidateCached();
		}

		internal override void ClearRelationshipData() {
		}

		internal override void StoreRelation(MetaField metaField, object theValue) {
			_composedData.StoreRelation(metaField, theValue);
		}

        internal override void SetRestorePoint() {
            _composedData.SetRestorePoint();
        }

	    internal override void RemoveRestorePoint(bool doRollback) {
	        _composedData.RemoveRestorePoint(doRollback);
	    }

        /// <summary>
        /// Only stores the references; neither argument is checked.
        /// </summary>
        public ComposedData(Data data, EmbeddedMetaClass embeddedMetaClass) {
			_composedData = data;
			_embeddedMetaClass = embeddedMetaClass;
		}

		public override object this[string fieldName] {
			get {
				// An embedded field name stands for a field of the container through
				// ContainerMetaField, and the value is read from the container under that field.
				EmbeddedMetaField embeddedMetaField = _embeddedMetaClass.Fields[fieldName] as EmbeddedMetaField;
				// A name that is missing, or that is not an embedded field, raises a system
				// exception.
				if(null == embeddedMetaField) {
					throw new Exception(ExceptionType.SYSTEM, "In MetaClass '" + MetaClass.Name +
						                                        "' the field with name '" + fieldName + "' not found.");
				}
				return _composedData[embeddedMetaField.ContainerMetaField];
			}
			set {
				EmbeddedMetaField embeddedMetaField = _embeddedMetaClass.Fields[fieldName] as EmbeddedMetaField;
				_composedData[embeddedMetaField.ContainerMetaField] = value;
			}
		}
	}
}
