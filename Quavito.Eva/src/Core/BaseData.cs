/*
 * Holds the field values of one metaclass-described instance and raises change notifications
 * around them. Non-persistent fields live in two hashtables keyed by IMetaField: a committed
 * baseline and a working copy that is cloned from it on the first write. View fields are read and
 * written on the instance itself, and they stay in sync by subscribing to the events of the field
 * they view. InitializeData is the only place that registers view fields and seeds defaults, and
 * RaiseDeleted removes those subscriptions again. PersistentData sends persistent fields to a
 * wrapped persistence-layer IData and lets the base class handle every other field.
 */
using System;

using Quavito.Collections;
using Quavito.Eva.Core.Persistence;
namespace Quavito.Eva.Core {

public abstract class BaseData : IData, Quavito.Eva.Core.Persistence.IData
{
	#region Event delegates

	/// <summary>
	/// Backing delegates for the custom event accessors below. Each one is null until it has a
	/// subscriber, and the Raise methods check for null before invoking it.
	/// </summary>
	private InstanceChangingEventHandler _changingHandler;
	private InstanceEventHandler _refreshingHandler, _deletingHandler;
	private InstanceChangedEventHandler _changedHandler;
	private InstanceEventHandler _refreshedHandler, _deletedHandler;

	#endregion
	#region Fields

	/// <summary>
	/// Set once in the constructor and never null. It supplies field lookup by name, the
	/// Application, deletion, validation and class-level event dispatch.
	/// </summary>
	private readonly IMetaClass _metaClass;

	/// <summary>
	/// Maps a viewed field (the key) to the view field of this class that shows it. It is created
	/// on first use through ViewFields and is filled by RegisterViewField.
	/// </summary>
	private System.Collections.Hashtable _viewFields = null;
	/// <summary>
	/// Baseline that reads fall back to and that IsModified and IsNull compare against. It is
	/// created empty on first access through CommitedValues.
	/// </summary>
	private System.Collections.Hashtable _commitedValues = null;
	/// <summary>
	/// Stays null until the first write through the IMetaField setter, which fills it with a clone
	/// of the committed table. Once it exists, reads use it instead of the baseline.
	/// </summary>
	private System.Collections.Hashtable _currentValues = null;

	#endregion
	#region Constructors

	/// <summary>
	/// Rejects a null metaclass because almost every member dereferences it without checking again.
	/// </summary>
	protected BaseData(IMetaClass metaClass) {
		if(metaClass==null) {
			throw new ArgumentNullException("metaClass");
		}
		this._metaClass = metaClass;
	}

	#endregion
	#region Properties

	public abstract object Instance{get;}

	public abstract bool IsDeleted{get;}

	public abstract bool IsValid{get;}

	public Application Application{
		get {return this._metaClass.Application;}
	}

	public IMetaClass MetaClass{
		get {return this._metaClass;}
	}

	/// <summary>
	/// Looks the name up in the metaclass and then calls the IMetaField indexer. That indexer is
	/// virtual, so PersistentData's routing of persistent fields still applies when a caller uses a
	/// name.
	/// </summary>
	public object this[string fieldName] {
		get {
			if(fieldName==null) {
				throw new ArgumentNullException("fieldName");
			}
			IMetaField field = this._metaClass.MetaFields[fieldName];
			if(field==null) {
				throw new ArgumentException("Meta-field named '"+fieldName+"' does not exist.", "fieldName");
			}
			return this[field];
		}
		set {
			if(fieldName==null) {
				throw new ArgumentNullException("fieldName");
			}
			IMetaField field = this._metaClass.MetaFields[fieldName];
			if(field==null) {
				throw new ArgumentException("Meta-field named '"+fieldName+"' does not exist.", "fieldName");
			}
			this[field] = value;
		}
	}

	/// <summary>
	/// The persistence-layer indexer is unsupported here; PersistentData overrides it.
	/// </summary>
	public virtual object this[Quavito.Eva.Core.Persistence.MetaField field] {
		get {
			throw new NotSupportedException();
		}
		set {
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Non-persistent fields only. A view field is read from the instance, and any other field is
	/// read from the working copy if it exists, otherwise from the baseline. A null elementary
	/// field becomes the Converter's null value for its type, and a reference to a target the
	/// target class reports as deleted comes back as null.
	/// </summary>
	public virtual object this[IMetaField field] {
		get {
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			if(field.IsPersistent) {
				throw new ArgumentException("Persistent fields are not supported by this implementation.", "field");
			}
			// Before any write, _currentValues is null, so the value comes from the committed
			// table, or null if the field was never stored there.
			System.Collections.Hashtable fields = (this._currentValues!=null) ? this._currentValues : this.CommitedValues;
			object rValue = null;
			if(field.IsViewField) {
				rValue = field.GetValue(this.Instance);
			} else {
				rValue = fields[field];
			}
			if(rValue==null && field.IsElementary) {
				Converter converter = new Converter();
				rValue = converter.GetNullValue(field.Type);
			}  else if(rValue!=null && field.IsReference) {
				rValue = this.GetReferenceValue(field, rValue);
			}
			return rValue;
		}
		set {
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			if(field.IsPersistent) {
				throw new ArgumentException("Persistent fields are not supported by this implementation.", "field");
			}
			// Cloning on the first write keeps the committed table untouched as the baseline that
			// IsModified compares against. Hashtable.Clone is shallow, so both tables share the
			// same value objects.
			if(this._currentValues==null) {
				this._currentValues = (System.Collections.Hashtable)this.CommitedValues.Clone();
			}
			// The old value is read back through the getter. The changing notification therefore
			// sees the mapped value, such as a Converter null value or a deleted reference shown
			// as null, and not the raw stored entry.
			object instance = this.Instance, currentValue = this[field], newValue = value;
			// Raising a field change before changing it !
			field.RaiseFieldChanging(instance, currentValue, newValue);
			// Then, change the field
			if(field.IsViewField) {
				// View fields are written to the instance and not to the working copy, so
				// IsModified and IsNull never see these writes.
				field.SetValue(instance, value);
			} else {
				this._currentValues[field] = value;
			}
			// Raising a field change after changing it !
			field.RaiseFieldChanged(ChangeType.Set, instance, value);
		}
	}

	/// <summary>
	/// Hides a reference whose target the target class reports as deleted by returning null. The
	/// stored entry itself is left unchanged.
	/// </summary>
	private object GetReferenceValue(IMetaField field, object value) {
		IMetaClass targetClass = field.Relationship.TargetClass;
		if(targetClass.IsDeleted(value)) {
			value = null;
		}
		return value;
	}

	/// <summary>
	/// Builds a new Relations wrapper on every access; nothing is cached.
	/// </summary>
	public Relations Relations{
		get {return new Relations(this);}
	}

	#endregion
	#region Events
	#region Changing

	/// <summary>
	/// Every instance event uses an explicit add/remove pair over a private delegate so the Raise
	/// methods can invoke it directly.
	/// </summary>
	public event InstanceChangingEventHandler Changing{
		add {this._changingHandler += value;}
		remove {this._changingHandler -= value;}
	}

	#endregion
	#region Refreshing

	public event InstanceEventHandler Refreshing{
		add {this._refreshingHandler += value;}
		remove {this._refreshingHandler -= value;}
	}

	#endregion
	#region Deleting

	public event InstanceEventHandler Deleting{
		add {this._deletingHandler += value;}
		remove {this._deletingHandler -= value;}
	}

	#endregion
	#region Changed

	public event InstanceChangedEventHandler Changed{
		add {this._changedHandler += value;}
		remove {this._changedHandler -= value;}
	}

	#endregion
	#region Refreshed

	public event InstanceEventHandler Refreshed{
		add {this._refreshedHandler += value;}
		remove {this._refreshedHandler -= value;}
	}

	#endregion
	#region Deleted

	public event InstanceEventHandler Deleted{
		add {this._deletedHandler += value;}
		remove {this._deletedHandler -= value;}
	}

	#endregion
	#endregion

	#region Context properties implementation
	#region Context

	/// <summary>
	/// Resolved on each call through the metaclass's Application.
	/// </summary>
	public Quavito.Eva.Core.Persistence.Context Context {
		get{
			return this.Application.Context;
		}
	}

	#endregion
	#region IsLoaded

	/// <summary>
	/// Unlike the indexer, this does not check fieldName for null before the metaclass lookup. An
	/// unknown name throws ArgumentException.
	/// </summary>
	public bool IsLoaded(string fieldName) {
		IMetaField field = this._metaClass.MetaFields[fieldName];
		if(field==null) {
			throw new ArgumentException("Meta-field named '"+fieldName+"' does not exist.", "fieldName");
		}
		return this.IsLoaded(field);
	}

	public virtual bool IsLoaded(Quavito.Eva.Core.Persistence.MetaField field) {
		throw new NotSupportedException();
	}

	/// <summary>
	/// Non-persistent values are kept in memory, so they always count as loaded. Persistent fields
	/// throw here and are handled by PersistentData.
	/// </summary>
	public virtual bool IsLoaded(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		if(field.IsPersistent) {
			throw new ArgumentException("Persistent fields are not supported by this implementation.", "field");
		}
		return true;
	}

	#endregion
	#region IsNull

	public bool IsNull(string fieldName) {
		IMetaField field = this._metaClass.MetaFields[fieldName];
		if(field==null) {
			throw new ArgumentException("Meta-field named '"+fieldName+"' does not exist.", "fieldName");
		}
		return this.IsNull(field);
	}

	public virtual bool IsNull(Quavito.Eva.Core.Persistence.MetaField field) {
		throw new NotSupportedException();
	}

	/// <summary>
	/// Proxy fields always report false. For other fields the answer comes from the tables, never
	/// from the instance, even for view fields; the working copy wins whenever it exists.
	/// </summary>
	public virtual bool IsNull(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		if(field.IsPersistent) {
			throw new ArgumentException("Persistent fields are not supported by this implementation.", "field");
		}
		bool bNull = false;
		if(!field.IsProxyField) {
			// The baseline answer is computed first and then replaced when a working copy exists.
			// For example, a field that is null in the baseline but was set to 3 afterwards
			// reports false.
			bNull = this.CommitedValues[field]==null;
			if(this._currentValues!=null) {
				bNull = this._currentValues[field]==null;
			}
		}
		return bNull;
	}

	#endregion
	#region IsModified

	public bool IsModified(string fieldName) {
		IMetaField field = this._metaClass.MetaFields[fieldName];
		if(field==null) {
			throw new ArgumentException("Meta-field named '"+fieldName+"' does not exist.", "fieldName");
		}
		return this.IsModified(field);
	}

	public virtual bool IsModified(Quavito.Eva.Core.Persistence.MetaField field) {
		throw new NotSupportedException();
	}

	/// <summary>
	/// Compares the two entries with object reference inequality. A boxed value that is written
	/// again as an equal but newly boxed value, such as 5 replaced by 5, counts as modified.
	/// Nothing counts as modified before the first write.
	/// </summary>
	public virtual bool IsModified(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		if(field.IsPersistent) {
			throw new ArgumentException("Persistent fields are not supported by this implementation.", "field");
		}
		if(field.IsProxyField) {
			return false;
		}
		return (this._currentValues!=null && this.CommitedValues[field]!=this._currentValues[field]);
	}

	/// <summary>
	/// Stops at the first modified field and returns false for a class with no fields. It calls the
	/// virtual overload, so PersistentData's persistent-field checks are included.
	/// </summary>
	public virtual bool IsModified() {
		bool rValue = false;
		IMetaFieldCollection mFields = this.MetaClass.MetaFields;
		for(int i=0; i<mFields.Count; i++) {
			if(this.IsModified(mFields[i])) {
				rValue = true;
				break;
			}
		}
		return rValue;
	}

	#endregion
	#region SetChanged

	/// <summary>
	/// Does nothing in the base class; PersistentData forwards the call to its wrapped data.
	/// </summary>
	public virtual void SetChanged() {}

	#endregion
	#region CanCommit

	/// <summary>
	/// An unmodified instance can always commit. Otherwise the first mandatory field that is null
	/// blocks the commit, unless it is a proxy, view or service-managed field.
	/// </summary>
	public bool CanCommit() {
		bool rValue = true;
		if(this.IsModified()) {
			IMetaFieldCollection mFields = this.MetaClass.MetaFields;
			for(int i=0; i<mFields.Count; i++) {
				IMetaField mField = mFields[i];
				if(!mField.IsProxyField && !mField.IsViewField && mField.IsMandatory && this.IsNull(mField) && !mField.IsServiceManaged) {
					// A field whose initializer runs at commit time may still be null now, because
					// that initializer supplies the value later.
					if(mField.Initializer==null || mField.Initializer.InitializerType!=InitializerType.Commit) {
						rValue = false;
						break;
					}
				}
			}
		}
		return rValue;
	}

	#endregion
	#region Delete/Validate

	public virtual void Delete() {
		this.Delete(false);
	}

	/// <summary>
	/// Does nothing once the instance is deleted, so calling it again is harmless. The forced flag
	/// is passed to the metaclass unchanged.
	/// </summary>
	public virtual void Delete(bool forced) {
		if(!this.IsDeleted) {
			_metaClass.DeleteInstance(this.Instance, forced);
		}
	}

	/// <summary>
	/// Validation itself is done by the metaclass. When throwException is false, failures come back
	/// as the returned bool.
	/// </summary>
	public bool Validate(bool throwException) {
		return _metaClass.ValidateInstance(this.Instance, throwException);
	}

	public void Validate() {
		this.Validate(true);
	}

	#endregion
	#region CommitData

	/// <summary>
	/// Walks the fields in metaclass order. View fields are registered for change forwarding. Every
	/// other field gets its default converted to the field's type, and non-persistent relation
	/// fields get a new object set from the target class. Assignments go through the virtual
	/// indexer, so the subclass decides where persistent values land.
	/// </summary>
	protected internal virtual void InitializeData() {
		foreach(IMetaField field in _metaClass.MetaFields) {
			if(field.IsViewField) {
				this.RegisterViewField(field);
			} else {
				object defaultValue = field.DefaultValue;
				if(defaultValue!=null) {
					Converter converter = new Converter();
					defaultValue = converter.Convert(field.Type, defaultValue);
					// This write runs the indexer setter. For a non-persistent field it creates
					// the working copy and raises the changing and changed notifications, and
					// afterwards the field reports as modified against the empty baseline.
					this[field] = defaultValue;
				}
				// Runs after the default assignment, so for a non-persistent relation the new
				// object set replaces any default value.
				if(!field.IsPersistent && field.IsRelation) {
					IMetaClass relationClass = field.Relation.TargetClass;
					IReadSet relationSet = relationClass.CreateObjectSet();
					this[field] = relationSet;
				}
			}
		}
	}

	#endregion
	#endregion
	#region IData implementation
	#region Internal data stuff

	/// <summary>
	/// The persistence-layer events are not stored here. Each subscription is forwarded to the data
	/// that the internal metaclass returns for this instance, and NotSupportedException is thrown
	/// when none exists. Changing, Changed, ChangeCommitted and Refreshed below follow the same
	/// pattern.
	/// </summary>
	event Quavito.Eva.Core.Persistence.DataEventHandler Quavito.Eva.Core.Persistence.IData.RolledBack{
		add {
			// The cast is needed to reach the explicit MetaClass property, which itself throws
			// unless the metaclass is a PersistentMetaClass.
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.RolledBack+=value;
		}
		remove {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.RolledBack-=value;
		}
	}

	event Quavito.Eva.Core.Persistence.DataChangingEventHandler Quavito.Eva.Core.Persistence.IData.Changing{
		add {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Changing+=value;
		}
		remove {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Changing-=value;
		}
	}

	event Quavito.Eva.Core.Persistence.DataChangedEventHandler Quavito.Eva.Core.Persistence.IData.Changed{
		add {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Changed+=value;
		}
		remove {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Changed-=value;
		}
	}

	event Quavito.Eva.Core.Persistence.DataEventHandler Quavito.Eva.Core.Persistence.IData.ChangeCommitted{
		add {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.ChangeCommitted+=value;
		}
		remove {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.ChangeCommitted-=value;
		}
	}

	event Quavito.Eva.Core.Persistence.DataEventHandler Quavito.Eva.Core.Persistence.IData.Refreshed{
		add {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Refreshed+=value;
		}
		remove {
			Quavito.Eva.Core.Persistence.MetaClass pMetaClass = ((Quavito.Eva.Core.Persistence.IData)this).MetaClass;
			Quavito.Eva.Core.Persistence.IData pData = pMetaClass.GetData(Instance);
			if(pData==null) {
				throw new NotSupportedException();
			}
			pData.Refreshed-=value;
		}
	}

	/// <summary>
	/// Only a PersistentMetaClass has an internal persistence-layer class. Any other metaclass
	/// throws NotSupportedException.
	/// </summary>
	Quavito.Eva.Core.Persistence.MetaClass Quavito.Eva.Core.Persistence.IData.MetaClass{
		get {
			PersistentMetaClass metaClass = this.MetaClass as PersistentMetaClass;
			if(metaClass==null) {
				throw new NotSupportedException();
			}
			return metaClass.InternalClass;
		}
	}

	#endregion

	#endregion
	#region Dispatchers raisers

	/// <summary>
	/// Local subscribers are notified first, then the metaclass. The class-level notification is
	/// sent even when this instance has no handler.
	/// </summary>
	public void RaiseChanging(IMetaField field, object currentValue, object newValue) {
		if(this._changingHandler!=null) {
			InstanceChangingEventArgs args = new InstanceChangingEventArgs(field, this.Instance, currentValue, newValue);
			this._changingHandler(this, args);
		}
		_metaClass.RaiseInstanceChanging(this.Instance, field, currentValue, newValue);
	}

	protected void RaiseRefreshing() {
		if(this._refreshingHandler!=null) {
			InstanceEventArgs args = new InstanceEventArgs(_metaClass, this.Instance);
			this._refreshingHandler(this, args);
		}
	}

	/// <summary>
	/// Internal trigger that only notifies local subscribers; there is no class-level dispatch for
	/// deletion here.
	/// </summary>
	internal void RaiseDeleting() {
		if(this._deletingHandler!=null) {
			InstanceEventArgs args = new InstanceEventArgs(_metaClass, this.Instance);
			this._deletingHandler(this, args);
		}
	}

	protected void RaiseRefreshed() {
		if(this._refreshedHandler!=null) {
			InstanceEventArgs args = new InstanceEventArgs(_metaClass, this.Instance);
			this._refreshedHandler(this, args);
		}
	}

	/// <summary>
	/// After notifying, it drops the view-field subscriptions so that a deleted instance stops
	/// reacting to changes in viewed fields.
	/// </summary>
	internal void RaiseDeleted() {
		if(this._deletedHandler!=null) {
			InstanceEventArgs args = new InstanceEventArgs(_metaClass, this.Instance);
			this._deletedHandler(this, args);
		}
		this.UnregisterViewFields();
	}

	/// <summary>
	/// Notifies the field's own listeners with the given change type and value. It then raises the
	/// instance-level Changed event as a Reset with no value, so the value is not passed on at that
	/// level.
	/// </summary>
	public void RaiseFieldChanged(IMetaField field, ChangeType changeType, object value) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		field.RaiseFieldChanged(changeType, this.Instance, value);
		this.RaiseChanged(field);
	}

	public void RaiseFieldChanged(string fieldName, ChangeType changeType, object value) {
		IMetaField field = this.MetaClass.MetaFields[fieldName];
		if(field==null) {
			throw new ArgumentException("The specified field '"+fieldName+"' in class '"+this.MetaClass.FullName+"' does not exist. Please update your code.", "fieldName");
		}
		this.RaiseFieldChanged(field, changeType, value);
	}

	/// <summary>
	/// Shortcut that reports a Reset with no value.
	/// </summary>
	public void RaiseFieldChanged(string fieldName) {
		this.RaiseFieldChanged(fieldName, ChangeType.Reset, null);
	}

	/// <summary>
	/// Class-wide change with no field, sent as a Reset to local subscribers and then to the
	/// metaclass.
	/// </summary>
	public void RaiseChanged() {
		if(this._changedHandler!=null) {
			InstanceChangedEventArgs args = new InstanceChangedEventArgs(this._metaClass, this.Instance, ChangeType.Reset, null);
			this._changedHandler(this, args);
		}
		_metaClass.RaiseInstanceChanged(this.Instance);
	}

	public void RaiseChanged(IMetaField metaField, ChangeType changeType, object value) {
		if(metaField==null) {
			throw new ArgumentNullException("metaField");
		}
		if(this._changedHandler!=null) {
			InstanceChangedEventArgs args = new InstanceChangedEventArgs(metaField, this.Instance, changeType, value);
			this._changedHandler(this, args);
		}
		_metaClass.RaiseInstanceChanged(this.Instance, metaField, changeType, value);
	}

	public void RaiseChanged(IMetaField metaField) {
		this.RaiseChanged(metaField, ChangeType.Reset, null);
	}

	#endregion
	#region View fields handling

	/// <summary>
	/// Created on first use so that classes without view fields never allocate it.
	/// </summary>
	private System.Collections.Hashtable ViewFields{
		get {
			if(this._viewFields==null) {
				this._viewFields = new System.Collections.Hashtable();
			}
			return this._viewFields;
		}
	}

	private System.Collections.Hashtable CommitedValues{
		get {
			if(this._commitedValues==null) {
				this._commitedValues = new System.Collections.Hashtable();
			}
			return this._commitedValues;
		}
	}

	/// <summary>
	/// The handlers are attached to the viewed field's metadata object, so they receive changes
	/// from every instance of the viewed class. The filtering happens in the handlers below.
	/// </summary>
	private void RegisterViewField(IMetaField field) {
		IViewField viewField = field as IViewField;
		if(viewField==null) {
			throw new ArgumentException("Argument does not implement IViewField.", "field");
		}
		viewField.ViewedField.FieldChanging+=new FieldChangingEventHandler(this.OnViewedFieldChanging);
		viewField.ViewedField.FieldChanged+=new FieldChangedEventHandler(this.OnViewedFieldChanged);
		this.ViewFields[viewField.ViewedField] = field;
	}

	/// <summary>
	/// Removal passes new delegates for the same method and target, which compare equal to the ones
	/// that were added. The map is cleared afterwards.
	/// </summary>
	private void UnregisterViewFields() {
		foreach(IViewField viewField in this.ViewFields.Values) {
			viewField.ViewedField.FieldChanging-=new FieldChangingEventHandler(this.OnViewedFieldChanging);
			viewField.ViewedField.FieldChanged-=new FieldChangedEventHandler(this.OnViewedFieldChanged);
		}
		this.ViewFields.Clear();
	}

	/// <summary>
	/// Forwards a change only when this data is valid and the instance whose field changed is the
	/// one this data's reference field currently points to. For example, when two owners reference
	/// different targets, a change on one target reaches only its own owner.
	/// </summary>
	private void OnViewedFieldChanging(object sender, FieldChangingEventArgs e) {
		IViewField viewField = (IViewField)this.ViewFields[e.MetaField];
		if(viewField!=null && this.IsValid) {
			IMetaField refField = viewField.ReferenceField;
			object refValue = this[refField];
			if(e.Instance==refValue) {
				// Notifies listeners of the view field as if this instance's own field were
				// changing, then raises the instance-level changing event.
				BaseMetaField baseField = viewField as BaseMetaField;
				if(baseField!=null) {
					baseField.RaiseFieldChanging(this.Instance, e.CurrentValue, e.NewValue);
				}
				this.RaiseChanging(viewField, e.CurrentValue, e.NewValue);
			}
		}
	}

	/// <summary>
	/// Mirrors OnViewedFieldChanging for the after-change notification, passing the original change
	/// type and value to the view field's listeners.
	/// </summary>
	private void OnViewedFieldChanged(object sender, FieldChangedEventArgs e) {
		IViewField viewField = (IViewField)this.ViewFields[e.MetaField];
		if(viewField!=null && this.IsValid) {
			IMetaField refField = viewField.ReferenceField;
			object refValue = this[refField];
			if(e.Instance==refValue) {
				BaseMetaField baseField = viewField as BaseMetaField;
				if(baseField!=null) {
					baseField.RaiseFieldChanged(e.ChangeType, this.Instance, e.Value);
				}
				this.RaiseChanged(viewField);
			}
		}
	}

	#endregion
}

/// <summary>
/// Sends persistent fields to the wrapped persistence-layer data through the InternalField of a
/// PersistentMetaField. Every other field is handled by the BaseData tables. Instance, deletion and
/// validity also come from the wrapped data.
/// </summary>
internal class PersistentData : BaseData
{
	#region Fields

	private Quavito.Eva.Core.Persistence.IData	_internalData;

	#endregion
	#region Constructor

	public PersistentData(IMetaClass metaClass, Quavito.Eva.Core.Persistence.IData data) : base(metaClass) {
		this._internalData = data;
	}

	#endregion
	#region Properties

	internal Quavito.Eva.Core.Persistence.IData InternalData {
		get{
			return this._internalData;
		}
	}

	#endregion
	#region BaseData implementation

	#region Public

	/// <summary>
	/// Expects every persistent IMetaField to be a PersistentMetaField; any other type fails the
	/// cast. Persistent writes go straight to the wrapped data without the field-level
	/// notifications that the base setter raises.
	/// </summary>
	public override object this[IMetaField field] {
		get {
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			object rValue = null;
			if(field.IsPersistent) {
				PersistentMetaField pField = ((PersistentMetaField)field);
				Quavito.Eva.Core.Persistence.MetaField metaField = pField.InternalField;
				rValue = this._internalData[metaField];
			} else {
				rValue = base[field];
			}
			return rValue;
		}
		set {
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			if(field.IsPersistent) {
				PersistentMetaField pField = ((PersistentMetaField)field);
				Quavito.Eva.Core.Persistence.MetaField metaField = pField.InternalField;
				this._internalData[metaField] = value;
			} else {
				base[field] = value;
			}
		}
	}

	/// <summary>
	/// Setter: finds the matching IMetaField by name, raises the instance-level changing event with
	/// the old and new values, writes the value, and then raises a class-wide Reset change.
	/// </summary>
	public override object this[Quavito.Eva.Core.Persistence.MetaField field] {
		get{
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			return this._internalData[field];
		}
		set{
			if(field==null) {
				throw new ArgumentNullException("field");
			}
			IMetaField metaField = this.MetaClass.MetaFields[field.Name];
			this.RaiseChanging(metaField, this._internalData[field], value);
			this._internalData[field] = value;
			this.RaiseChanged();
		}
	}

	/// <summary>
	/// Instance, IsDeleted and IsValid all come from the wrapped persistence data.
	/// </summary>
	public override object Instance {
		get{
			return this._internalData.Instance;
		}
	}

	public override bool IsDeleted {
		get{
			return this._internalData.IsDeleted;
		}
	}

	public override bool IsValid {
		get {
			return this._internalData.IsValid;
		}
	}

	#endregion
	#region IsLoaded

	public override bool IsLoaded(Quavito.Eva.Core.Persistence.MetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		return this._internalData.IsLoaded(field);
	}

	/// <summary>
	/// Persistent fields are checked on the wrapped data by name; everything else uses the
	/// in-memory rule of the base class. IsModified and IsNull below are split the same way.
	/// </summary>
	public override bool IsLoaded(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		bool rValue = true;
		if(field.IsPersistent) {
			rValue = this._internalData.IsLoaded(field.Name);
		} else {
			rValue = base.IsLoaded(field);
		}
		return rValue;
	}

	#endregion
	#region IsModified

	public override bool IsModified(Quavito.Eva.Core.Persistence.MetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		return this._internalData.IsModified(field);
	}

	public override bool IsModified(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		bool rValue = true;
		if(field.IsPersistent) {
			rValue = this._internalData.IsModified(field.Name);
		} else {
			rValue = base.IsModified(field);
		}
		return rValue;
	}

	#endregion
	#region IsNull

	public override bool IsNull(Quavito.Eva.Core.Persistence.MetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		return this._internalData.IsNull(field);
	}

	public override bool IsNull(IMetaField field) {
		if(field==null) {
			throw new ArgumentNullException("field");
		}
		bool rValue = true;
		if(field.IsPersistent) {
			rValue = this._internalData.IsNull(field.Name);
		} else {
			rValue = base.IsNull(field);
		}
		return rValue;
	}

	#endregion

	/// <summary>
	/// Forwards the call to the wrapped data; the base version does nothing.
	/// </summary>
	public override void SetChanged() {
		this._internalData.SetChanged();
	}

	#endregion
}
}
