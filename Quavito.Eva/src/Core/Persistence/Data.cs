using System;
using System.Diagnostics;
using System.Globalization;

using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Goma.Attributes;


namespace Quavito.Eva.Core.Persistence
{
  /// <summary>
  /// Every object that is created or kept within GOMA is based on this class. It
  /// holds all references to the data containers that have been stored in MoDis.
  /// </summary>
  /// <remarks>
  /// Each <see cref="Quavito.Eva.Core.Persistence.Data"/> instance is owned by a <see cref="Quavito.Eva.Core.Persistence.Context"/>. The
  /// framework guarantees that at every time no instance <see cref="Quavito.Eva.Core.Persistence.Data"/> that represents the
  /// same object of your application exists in a Context.
  /// This concept guarantees that object handling is secure. One thing that could
  /// be done by attaching <see cref="Quavito.Eva.Core.Persistence.Context"/> objects to threads or tasks.
  /// </remarks>
  public abstract class Data : CacheableItem, IData
  {
    private DataEventHandler RefreshedEvent;
    private DataChangingEventHandler ChangingEvent;
    private DataChangedEventHandler ChangedEvent;
    private DataEventHandler ChangeCommittedEvent;
    private DataEventHandler RolledBackEvent;


    /// <summary>
    /// This function sets an object to the state invalid. All references to this instance
    /// are removed from <see cref="Quavito.Eva.Core.Persistence.Context"/>. The <see cref="Quavito.Eva.Core.Persistence.Context"/>
    /// forgets this object.
    /// </summary>
    public abstract void Flush();

    /// <summary>
    /// This function should be used to store the id of an object. The function just accepts
    /// objects of type 'Int16','Int32','Int64','dateTime','Guid' and 'string'.
    /// </summary>
    /// <param name="field">The oid field of the object. Must be a field wrapping
    /// an object member which has the reference/oid to the object. Use <see cref="Quavito.Eva.Core.Persistence.MetaField.Oid"/>
    /// to get the meta class definition for such a field.
    /// </param>
    /// <param name="value">The new Oid. This object must be of type Int16, Int32, Int64, dateTime, Guid, string.</param>
    public abstract void SetOid(MetaField field, object value);


    #region public properties
    /// <summary>
    /// Check if a field member has been loaded from the database.
    /// This member just catches precompiled fields of the app-class.
    /// Use the other to very dynamic members that have been added by
    /// model extensions.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public bool IsLoaded(string fieldName)
    {
      // A field name the class does not know gives a null field, which is passed on to the
      // abstract overload as it is.
      return IsLoaded(MetaClass.Fields[fieldName]);
    }

    /// <summary>
    /// Check if a field member is loaded from database. This method can also be used
    /// for extended fields. extended fields are fields that are not defined in 
    /// the object class compiled by the developer.
    /// </summary>
    public abstract bool IsLoaded(MetaField field);

    /// <summary>
    /// Check if a field member is modified since the last refresh of the base data.
    /// Use the other for field members of the app-class.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public virtual bool IsModified(string fieldName)
    {
      return IsModified(MetaClass.Fields[fieldName]);
    }

    /// <summary>
    /// Check if a field member is modified since the last refresh of the base data.
    /// </summary>
    public abstract bool IsModified(MetaField field);

    /// <summary>
    /// Check if an object hasn't been modified since the last refresh of the base data.
    /// </summary>
    public abstract bool IsModified();

    /// <summary>
    /// Check if a field member has no value. Use the other method for field members
    /// of the app-class.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public virtual bool IsNull(string fieldName)
    {
      // The assert reports an unknown field name, but the null field is still passed on when the
      // assertion does not stop execution.
      MetaField metaField = MetaClass.Fields[fieldName];
      Trace.Assert(null != metaField, "In MetaClass '" + MetaClass.Name + "' the field with name '"
        + fieldName + "' not found.");
      return IsNull(metaField);
    }

    /// <summary>
    /// Check if a field member has null as a value.Use this methos also for
    /// extended fields.
    /// </summary>
    public abstract bool IsNull(MetaField field);

    /// <summary>
    /// Check if an object is deleted. A deleted object will not be part of the
    /// next query and will not allow any changes. 
    /// </summary>
    public bool IsDeleted
    {
      get
      {
        return (DataState.Deleted == State || DataState.Deleting == State ||
          DataState.DeletingCreated == State);
      }
    }

    /// <summary>
    /// Check if an object is valid in the context. This property returns FALSE,
    /// if an object that already has been read is deleted in the database.
    /// </summary>
    public bool IsValid
    {
      get
      {
        // Reading IsValid may reload the object through a read transaction check when it is no
        // longer cached, so this getter can touch the database.
        ValidateCached();
        bool retval = true;
        // First check the instance state
        switch (State)
        {
          case DataState.Deleting:
          case DataState.DeletingCreated:                  // In delete list
            retval = false;
            break;
          case DataState.Deleted:                         // Already deleted
          case DataState.Invalid:                         // Flushed
            retval = false;
            break;
          default:
            retval = true;
            break;
        }
        return retval;
      }
    }

    /// <summary>
    /// The MetaField that defines the field that holds the object id.
    /// </summary>
    public abstract MetaField OidField
    {
      get;
    }

    /// <summary>
    /// The current value of the object id.
    /// </summary>
    public abstract object OidValue
    {
      get;
    }

    /// <summary>
    /// True if objects are referenced from other objects.
    /// </summary>
    public abstract bool IsReferenced
    {
      get;
    }

    /// <summary>
    /// The meta class information of the object.
    /// </summary>
    public abstract MetaClass MetaClass
    {
      get;
    }

    /// <summary>
    /// The context this object belongs to. For persistence capable types this
    /// property will always return a valid context. For other types the property
    /// returns always null.
    /// </summary>
    public abstract Context Context
    {
      get;
    }

    /// <summary>
    /// Current state of an object. Every object has a state assigned. The
    /// framework uses the state to determine what actions are allowed to be
    /// performed for the object. Refer to <see cref="Quavito.Eva.Core.Persistence.DataState"/>.
    /// </summary>
    public abstract DataState State
    {
      get;
      set;
    }

    /// <summary>
    /// The business object that is referenced by the current instance. Every instance
    /// representing a business object exposes a function that reads the business object
    /// and returns it. If the data object does not represent a business object
    /// the property will return null.
    /// </summary>
    public abstract object Instance
    {
      get;
    }
    #endregion

    #region public members
    /// <summary>
    /// This function returns the raw data of a field. It returns null if the specified
    /// field is null in the database or if the field is no physical field.
    /// </summary>
    /// <param name="field">The field definition of the field to access hold by the object.</param>
    /// <returns>The current value of this field.</returns>
    public abstract object GetRawData(MetaField field);

    /// <summary>
    /// This function stores the raw data of a field. This function could be used directly
    /// to store the value of a not physical field.
    /// </summary>
    /// <param name="field">The <see cref="Quavito.Eva.Core.Persistence.MetaField"/> to access hold by the
    /// object.
    /// </param>
    /// <param name="value">The value to store in the field. If the field is not
    /// a physical field the value has to be a instance of the class that is represented
    /// by the field.</param>
    public abstract void SetRawData(MetaField field, object value);

    /// <summary>
    /// Access the field by name. This property is convenient if you wont to access a field
    /// that has been extended by the enhanced framework.
    /// </summary>
    /// <value>Value to the filed. If the field is not a physical field the value has to 
    /// be a instance of the class that is represented
    /// by the field.</value>
    public abstract object this[MetaField field]
    {
      get;
      set;
    }

    /// <summary>
    /// Access the field by name. This property is convenient if you wont to access a field
    /// that has been extended by the enhanced framework.
    /// </summary>
    /// <value>Value to the filed. If the field is not a physical field the value has to 
    /// be a instance of the class that is represented
    /// by the field.</value>
    public abstract object this[string fieldName]
    {
      get;
      set;
    }

    /// <summary>
    /// This function marks an object as changed.
    /// </summary>
    public abstract void SetChanged();

    /// <summary>
    /// Mark an object as deleted. The next update for this object or flush will
    /// delete the object from the database. The instance must not be part of a <see cref="Quavito.Eva.Core.Persistence.ReferenceRelationship">not deletable reference</see>
    /// or <see cref="Quavito.Eva.Core.Persistence.RelationRelationship">not deletable relation</see>.
    /// </summary>
    public void Delete()
    {
      // Deletion always goes through InternalDelete. This public method always throws.
      throw new Quavito.Services.Exceptions.Exception("Internal persistent data should not be deleted directly");
    }
    #endregion

    #region protected/internal methods

    #region refreshed event
    public event DataEventHandler Refreshed
    {
      add
      {
        RefreshedEvent = (DataEventHandler)Delegate.Combine(RefreshedEvent, value);
      }
      remove
      {
        RefreshedEvent = (DataEventHandler)Delegate.Remove(RefreshedEvent, value);
      }
    }

    /// <summary>
    /// Returns true if the refreshed event has been registered. This is a little
    /// bit tricky. The Changing event has to be registered with the instance but
    /// also with the meta class...
    /// </summary>
    protected bool RefreshedEventsRegistered
    {
      get
      {
        bool retval = true;
        // This is true when the instance has its own handler or when the meta class reports that
        // refresh handlers are registered.
        return null != (RefreshedEvent) || (retval == MetaClass.RefreshedRegistered);
      }
    }
    #endregion

    internal bool ChangingRegistered
    {
      get
      {
        return !(null == ChangingEvent);
      }
    }
    #region changing and changed event

    /// <summary>
    /// The changing event is called before an instance will be changed. This also
    /// happens if the instance is created in the optimized implementation. So in this
    /// case again the Changing event has to be raised.
    /// </summary>
    public event DataChangingEventHandler Changing
    {
      add
      {
        ChangingEvent = (DataChangingEventHandler)Delegate.Combine(ChangingEvent, value);
      }
      remove
      {
        ChangingEvent = (DataChangingEventHandler)Delegate.Remove(ChangingEvent, value);
      }
    }
    internal void RaiseChanging(object sender, MetaField metaField,
      ChangeType changeType, object oldValue, object newValue, object sourceInstance)
    {
      // When the NotAllEvents bit is set on the context, change events are skipped completely, for
      // both the instance and the field.
      if ((OptimisationLevels.NotAllEvents & Context.Optimisation) ==
        OptimisationLevels.NotAllEvents)
      {
        return;
      }
      // Flushed, deleted or deleting objects raise no Changing events. Note that IsValid may
      // reload the object first.
      if (IsValid)
      {
        if (null != ChangingEvent || !metaField.FieldChangingRegistered)
        {
          DataChangingEventArgs args =
            new DataChangingEventArgs(metaField, changeType,
              sourceInstance, oldValue, newValue);
          if (null != ChangingEvent)
          {
            ChangingEvent(sender, args);
          }

          // The field-level event is raised only when FieldChangingRegistered is false. That is
          // the opposite test from the one RaiseChanged uses with FieldChangedIsNull.
          if (!metaField.FieldChangingRegistered)
          {
            metaField.RaiseFieldChanging(sender, args);
          }
        }
      }
    }

    /// <summary>
    /// The changed event is called after an instance has been changed.
    /// </summary>
    public event DataChangedEventHandler Changed
    {
      add
      {
        ChangedEvent = (DataChangedEventHandler)Delegate.Combine(ChangedEvent, value);
      }
      remove
      {
        ChangedEvent = (DataChangedEventHandler)Delegate.Remove(ChangedEvent, value);
      }
    }

    internal void RaiseChanged(object sender, MetaField metaField,
      ChangeType changeType, object oldValue, object newValue, object sourceInstance)
    {
      // Same optimisation bypass as RaiseChanging. With NotAllEvents set, Changed is never raised.
      if ((OptimisationLevels.NotAllEvents & Context.Optimisation) ==
        OptimisationLevels.NotAllEvents)
      {
        return;
      }
      if (IsValid)
      {
        // The args are built only when there is at least one listener, either on the instance or
        // on the field.
        if (null != ChangedEvent || !metaField.FieldChangedIsNull)
        {
          DataChangedEventArgs args =
            new DataChangedEventArgs(metaField, changeType,
            sourceInstance, oldValue, newValue);
          if (null != ChangedEvent)
          {
            ChangedEvent(sender, args);
          }
          if (!metaField.FieldChangedIsNull)
          {
            metaField.RaiseFieldChanged(sender, args);
          }
        }
      }
    }
    #endregion
    internal virtual void ValidateCached()
    {
      // Deleted objects are never reloaded. Any other object that has dropped out of the cache is
      // reloaded inside a read transaction check.
      if (State != DataState.Deleted && !IsCached)
      {
        using (MetaClass.InternalContext.TxCheck(TXType.Read))
        {
          Reload();
        }
      }
    }

    #region change committed event
    /// <summary>
    /// The change committed event is fired after changed data has been committed
    /// to the storage. After the committed event has been called the instance can
    /// cannot longer be marked changed.
    /// </summary>
    public event DataEventHandler ChangeCommitted
    {
      add
      {
        ChangeCommittedEvent =
          (DataEventHandler)Delegate.Combine(ChangeCommittedEvent, value);
      }
      remove
      {
        ChangeCommittedEvent =
          (DataEventHandler)Delegate.Remove(ChangeCommittedEvent, value);
      }
    }

    internal void RaiseChangeCommitted(object sender)
    {
      // The instance handlers run before the meta class handlers, and both get the same args
      // object.
      if (null != ChangeCommittedEvent || MetaClass.ChangeCommittedRegistered)
      {
        DataEventArgs args = new DataEventArgs(this);
        if (null != ChangeCommittedEvent)
        {
          ChangeCommittedEvent(sender, args);
        }
        if (MetaClass.ChangeCommittedRegistered)
        {
          MetaClass.RaiseChangeCommitted(sender, args);
        }
      }
    }
    #endregion
    internal void RaiseDeleted()
    {
      MetaClass.EvaMetaClass.RaiseInstanceDeleted(Instance, false);
    }

    #region rolled back event
    /// <summary>
    /// Event will be fired when a changed object is rolled back. This may happen
    /// if a transaction is rolled back by calling the Rollback function or if
    /// a transaction os disposed before the transaction is explicit commitable.
    /// </summary>
    public event DataEventHandler RolledBack
    {
      add
      {
        RolledBackEvent =
          (DataEventHandler)Delegate.Combine(RolledBackEvent, value);
      }
      remove
      {
        RolledBackEvent =
          (DataEventHandler)Delegate.Remove(RolledBackEvent, value);
      }
    }

    internal void RaiseRolledBack(object sender)
    {
      if (null != RolledBackEvent || MetaClass.RolledBackRegistered)
      {
        DataEventArgs args = new DataEventArgs(this);
        if (null != RolledBackEvent)
        {
          RolledBackEvent(sender, args);
        }
        if (MetaClass.RolledBackRegistered)
        {
          MetaClass.RaiseRolledBack(sender, args);
        }
      }
    }
    #endregion

    internal void RaiseRefreshed(object sender)
    {
      if (null != RefreshedEvent || MetaClass.RefreshedRegistered)
      {
        DataEventArgs args = new DataEventArgs(this);
        if (null != RefreshedEvent)
        {
          RefreshedEvent(sender, args);
        }
        if (MetaClass.RefreshedRegistered)
        {
          MetaClass.RaiseRefreshed(sender, args);
        }
      }
    }
    internal void RaiseDeleting()
    {
      MetaClass.EvaMetaClass.RaiseInstanceDeleting(Instance, false);
    }

    internal abstract void InternalDelete(bool deleteLogical);
    internal abstract void Commit();
    internal abstract void Rollback();
    internal abstract void Reload();
    internal abstract object OriginalValue(MetaField field);
    internal abstract void StoreRelation(MetaField metaField, object theValue);
    internal abstract void SetRestorePoint();
    internal abstract void RemoveRestorePoint(bool doRollback);
    internal abstract void ClearRelationshipData();

    /// <summary>
    /// Called before saving. Only mandatory fields that map to a column are checked, and the first
    /// null one throws.
    /// </summary>
    internal void CheckForInsertUpdate()
    {
      //Check mandatory fields
      foreach (MetaField metaField in MetaClass.Fields)
      {
        if (metaField.Mandatory && null != metaField.Column && IsNull(metaField))
        {
          string error = "Mandatory violation. ";
          error = error + " Field '" + metaField.Name + "' of MetaClass '";
          error = error + MetaClass.Name + "' is not set on object with";
          // Unsaved objects may have no id yet, so the hash code is used to tell them apart in the
          // message.
          if (null != OidValue)
          {
            error += " id: ";
            error += OidValue.ToString();
          }
          else
          {
            error += " HashCode: ";
            error += GetHashCode().ToString(System.Globalization.CultureInfo.CurrentCulture);
          }
          error += ".";
          Exception exception =
            new Exception(Quavito.Services.Exceptions.ExceptionType.RuntimeError, error);
          // Error number 2 together with the attached constraint lets callers recognise a
          // mandatory violation without parsing the message.
          exception.Number = ExceptionNumber.MissingMandatoryField;
          exception.PersistentObject = Instance;
          exception.Field = metaField;
          ConstraintAttribute attribute =
            new ConstraintAttribute(metaField.Name + "-Mandatory",
            ConstraintTypes.Mandatory);
          MetaConstraint constraint = new MetaConstraint(metaField, attribute);
          exception.Constraint = constraint;
          throw exception;
        }
      }
    }
    #endregion

    #region construction
    /// <summary>
    /// When the last cache reference is released, meaning the count drops to 0, the relationship
    /// data is cleared so that the cached related objects can be released.
    /// </summary>
    public override int DecrCacheCount()
    {
      int retval = base.DecrCacheCount();
      if (0 == retval)
      {
        ClearRelationshipData();
      }
      return retval;
    }
    protected Data() { }
    #endregion
  }
}
