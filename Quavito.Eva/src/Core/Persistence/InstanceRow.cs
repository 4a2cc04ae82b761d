/*
 * Keeps the stored column values of one persisted object in an array indexed by column index, with
 * a parallel BitArray of dirty flags. It also caches resolved references, relation collections and
 * embedded composites in hashtables. Reads go through GetFieldValue, which checks the state and
 * the cache, reloads columns still holding a MarkerType and resolves references through Lookup.
 * Writes go through SetValue, which compares old and new values, registers the row with the
 * ChangedDataManager, raises changing and changed events and stores the value through the column
 * indexer. Restore points form a stack that rollback pops, and Flush inserts or updates the row.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;    
    using Quavito.Eva.Core;
    using Quavito.Eva.Core.Persistence.Common;
    using Quavito.Eva.Core.Persistence.DbAdapter;
    using Quavito.Services.Exceptions;

    /// <summary>
    /// Data maintain individual objects and is contained by an ITable-object.
    /// This class provides also functions to access and modify the attached columns. 
    /// </summary>
    public class InstanceRow : Data, IRow
    {
        /// <summary>
        /// Set to Created or Loaded by the constructors, moved to Loaded by Flush and Update, and
        /// to Deleted by InternalRemove; the public State setter can assign any value.
        /// </summary>
        private DataState _state = DataState.Invalid;

        /// <summary>
        /// Held weakly so the garbage collector can reclaim the object built from this row; the
        /// Instance getter builds a new one when the target is gone.
        /// </summary>
        private System.WeakReference instance_ = null;
        /// <summary>
        /// Maps a reference MetaField to its resolved instance. A null entry can be stored, so a
        /// key with a null value still counts as already looked up for Lookup, IsLoaded and
        /// IsModified.
        /// </summary>
        private Hashtable _references = null;
        /// <summary>
        /// Maps a relation MetaField to the InstanceRelation created on first access by
        /// Lookup(MetaRelation).
        /// </summary>
        private Hashtable _relations = null;
        /// <summary>
        /// Maps an embedded field's name to a WeakReference to its composite instance, so each
        /// composite is shared while it is alive.
        /// </summary>
        private Hashtable _compsites = null;

        /// <summary>
        /// One bit per table column, indexed by Column.Index. SetValue, SetRawData, SetOid and
        /// SetModified set bits; Commit and Rollback clear them all, and rolling back a restore
        /// point replaces the whole array.
        /// </summary>
        private BitArray _dirtyFlags = null;
        /// <summary>
        /// Column values in table column order. An entry may be a MarkerType for a column that was
        /// not fetched yet. The array reference is fixed, but its entries change.
        /// </summary>
        private readonly object[] _dataValues = null;
        /// <summary>
        /// Stack of RestorePointData, with the newest at the end. It stays null until the first
        /// SetRestorePoint and is not reset to null afterwards.
        /// </summary>
        private ArrayList _restorePoints = null;
        /// <summary>
        /// Top of the restore point stack, or null when none is open; the column setter saves
        /// overwritten values into it.
        /// </summary>
        private RestorePointData _currentRestorePoint = null;
        /// <summary>
        /// Owning table; it supplies the columns, MetaClass and Context, and performs reloads.
        /// </summary>
        private readonly InstanceTable _table = null;

        // === CONSTRUCTOR ========================================================

        internal InstanceRow(InstanceTable table)
        {
            // A created row starts with all values null and all dirty bits clear, sized to the
            // table's column count.
            _state = DataState.Created;
            _table = table;
            int dim = _table.Columns.Count;
            _dirtyFlags = new BitArray(dim, false);
            _dataValues = new object[dim];
        }

        // === CONSTRUCTOR ========================================================

        protected internal InstanceRow(InstanceTable table, object[] values)
        {
            // A row read from storage starts as Loaded; values must hold at least as many entries
            // as the table has columns.
            _state = DataState.Loaded;
            _table = table;
            int dim = _table.Columns.Count;
            _dirtyFlags = new BitArray(dim, false);
            _dataValues = new object[dim];

            // Entries are copied into the row's own array, so later changes to the caller's array
            // do not reach the row.
            for (int i = 0; i < dim; i++)
                _dataValues[i] = values[i];

        }

        // === METHOD =====================================================
        internal override void Rollback()
        {
            // Only the dirty bits and the relationship caches are reset; column values stay as
            // they are, and references and relations are resolved again on next access.
            _dirtyFlags.SetAll(false);
            ClearRelationshipData();
        }

        // === METHOD =====================================================
        internal override void Commit()
        {
            // Commit keeps values and caches and only marks every column as unmodified.
            _dirtyFlags.SetAll(false);
        }

        // === METHOD =====================================================
        internal override void Reload()
        {
            // When the context suppresses refreshing, the row keeps its current values.
            if (Context.StopRefreshPersistentData == true)
                return;

            _table.Reload(this);
        }

        // === METHOD =====================================================
        internal override object OriginalValue(MetaField field)
        {
            // Starts with the current value and searches restore points from the oldest onward;
            // the first one that saved this column wins. Example: point A is set and the column
            // goes from 1 to 2, then point B is set and it goes to 3; A saved 1 and B saved 2, so
            // 1 is returned.
            object oldValue = this[field];

            if (field.Column != null)
            {
                for (int i = 0; i < _restorePoints.Count; i++)
                {
                    RestorePointData restore = (RestorePointData)_restorePoints[i];
                    if (restore.ContainsValue(field.Column.Index))
                    {
                        oldValue = restore.GetValue(field.Column.Index);
                        break;
                    }
                }
            }

            return oldValue;
        }

        // ======================================================================        
        /// <summary>
        /// Update the specified data object. This method is only used if
        /// an update is used and the data was de-serialized from internal.
        /// PRECONDITION: The subject is in state reload or loaded.
        /// </summary>
        protected internal virtual bool Update(object[] values)
        {
            // Merges freshly fetched values into a Loaded or Reload row; in any other state
            // nothing changes and false is returned. It returns true only when refresh events are
            // registered and a compared column differs.
            bool raiseChangedEvent = false;

            switch (_state)
            {
                case DataState.Reload:
                case DataState.Loaded:
                    {
                        // Read once, so the event registration is checked a single time for the
                        // whole loop.
                        bool regRefresh = RefreshedEventsRegistered;
                        for (int i = 0; i < values.Length; i++)
                        {
                            Column col = Table.Columns[i];

                            object value = values[i];
                            // A marker in the fetched values means this column was not part of the
                            // fetch, so the row must stay not loaded for it while keeping what it
                            // already knows.
                            if (MarkerType.IsStandardMark(value) == true)
                            {
                                if (MarkerType.IsStandardMark(_dataValues[i]) == true)
                                {
                                    // Use actual MarkerType, because comparison on the DataValue
                                    // are performed on basis of the current loaded value.
                                    value = _dataValues[i];
                                }
                                else
                                {
                                    // The marker contains the old value not the actual ow - so
                                    // set the old value.
                                    value = new MarkerType(_dataValues[i]);
                                }
                            }
                            else if (regRefresh == true && raiseChangedEvent == false && col.IsServerManagedChangeTime == false)
                            {
                                // When the row holds a marker, the comparison uses the marker's
                                // OldValue. Comparison stops after the first difference, and
                                // columns with a server-managed change time are skipped, so a new
                                // timestamp alone does not raise the event.
                                object currentValue = _dataValues[i];
                                if (MarkerType.IsStandardMark(currentValue) == true)
                                    currentValue = (currentValue as MarkerType).OldValue;

                                raiseChangedEvent = CheckChanged(currentValue, value);
                            }

                            // The value is stored whether or not the column was compared.
                            _dataValues[i] = value;
                        }
                        // A row that was in Reload state counts as freshly loaded from here on.
                        _state = DataState.Loaded;
                    }
                    break;
            }

            return raiseChangedEvent;
        }

        /// <summary>
        /// When the current value is a non-null array, the result is always false. Otherwise Equals
        /// is called on the current value's type. Examples: 5 and 5 give false, null and "a" give
        /// true, and boxed int 5 against boxed long 5 gives true because Int32.Equals rejects a
        /// long.
        /// </summary>
        private static bool CheckChanged(object currentValue, object newValue)
        {
            bool changed = false;
            if (currentValue != null)
            {
                if (currentValue.GetType().IsArray == false && currentValue.Equals(newValue) == false)
                    changed = true;
            }
            else
            {
                if (newValue != null)
                    changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Fills only columns that still hold a marker; loaded columns are left alone even if the
        /// fetched value differs. Example: the row holds [1, marker(7), 3] and values are [1, 2,
        /// 3], so only index 1 becomes 2, and with refresh events registered OldValue 7 is compared
        /// with 2, giving true.
        /// </summary>
        protected internal virtual bool UpdateNotLoaded(object[] values)
        {
            bool raiseChangedEvent = false;
            bool regRefresh = RefreshedEventsRegistered;
            for (int i = 0; i < values.Length; i++)
            {
                if (MarkerType.IsStandardMark(_dataValues[i]) == true)
                {
                    Column col = Table.Columns[i];

                    if (regRefresh == true && raiseChangedEvent == false && col.IsServerManagedChangeTime == false)
                    {
                        object currentValue = (_dataValues[i] as MarkerType).OldValue;
                        raiseChangedEvent = CheckChanged(currentValue, values[i]);
                    }

                    _dataValues[i] = values[i];
                }
            }
            return raiseChangedEvent;
        }

        /// <summary>
        /// Sets the dirty bit directly, without touching the state, the restore point or the change
        /// manager.
        /// </summary>
        internal void SetModified(Column column, bool modified)
        {
            if (modified == true)
            {
                _dirtyFlags[column.Index] = true;
            }
            else
            {
                _dirtyFlags[column.Index] = false;
            }
        }

        /// <summary>
        /// The relation's restore data is recorded only while a restore point is open; the cast
        /// throws if theValue is not an InstanceRelation.
        /// </summary>
        internal override void StoreRelation(MetaField metaField, object theValue)
        {
            InstanceRelation ir = (InstanceRelation)theValue;

            if (_currentRestorePoint != null)
            {
                _currentRestorePoint.StoreRelation(metaField, ir);
            }
        }

        /// <summary>
        /// Every push calls IncrCacheCount, and RemoveRestorePoint calls DecrCacheCount once per
        /// call, including calls that find no restore point.
        /// </summary>
        internal override void SetRestorePoint()
        {
            if (_restorePoints == null)
            {
                _restorePoints = new ArrayList();
            }

            _currentRestorePoint = new RestorePointData(this);
            _restorePoints.Add(_currentRestorePoint);
            IncrCacheCount();
        }

        internal override void RemoveRestorePoint(bool doRollback)
        {
            // With no restore point to pop, a rollback only marks the row Invalid; the cache count
            // is still decremented to match the earlier increment.
            if (_restorePoints == null || _restorePoints.Count == 0)
            {
                // EO-26157: Data that are created in a restore point, could not be removed
                // if the transaction was set READ_ONLY. This update is not allowed in a read only
                // transaction). The result: A CacheBuffer overflow later.
                // SET INVALID STATE and delete the data now.
                if (doRollback == true)
                {
                    _state = DataState.Invalid;
                }

                DecrCacheCount();
                return;
            }

            // Rollback restores from the newest snapshot only; older snapshots stay on the stack
            // for outer rollbacks.
            if (doRollback)
            {
                // Restore data
                RestorePointData restore = (RestorePointData)_restorePoints[_restorePoints.Count - 1];

                // The snapshot's BitArray was copied when the point was set, so assigning it here
                // discards every dirty bit set since then.
                _state = restore.State;
                _dirtyFlags = restore.DirtyFlags;

                // Only columns written since the point was set are in the snapshot, and each one
                // gets back the value it had before its first write.
                foreach (int index in restore.DataValues.Keys)
                    _dataValues[index] = restore.DataValues[index];

                if (_references != null)
                {
                    // Keys are copied to an array first because the loop changes and removes
                    // hashtable entries, which would break enumeration of the live Keys
                    // collection.
                    MetaField[] references = new MetaField[_references.Keys.Count];
                    _references.Keys.CopyTo(references, 0);

                    foreach (MetaField field in references)
                    {
                        // References without a saved value, or with a saved null, are dropped from
                        // the cache so the next access resolves them again; the others get back
                        // their saved instance.
                        object instance = restore.ReferenceValue(field);
                        if (instance != null)
                            _references[field] = instance;
                        else
                            _references.Remove(field);
                    }
                }

                if (_relations != null)
                {
                    MetaField[] relations = new MetaField[_relations.Keys.Count];
                    _relations.Keys.CopyTo(relations, 0);

                    foreach (MetaField field in relations)
                    {
                        // The existing InstanceRelation object is kept and receives its saved
                        // contents, so code holding that object sees the rolled-back elements;
                        // relations without a snapshot are dropped from the cache.
                        object instance = restore.RelationValue(field);
                        if (instance != null)
                        {
                            InstanceRelation ir = (InstanceRelation)_relations[field];
                            ir.SetRestoreData((InstanceRelation)instance);
                        }
                        else
                        {
                            _relations.Remove(field);
                        }
                    }
                }
            }

            // Delete actual restore point
            _restorePoints.RemoveAt(_restorePoints.Count - 1);
            // After the pop, the previous snapshot becomes current again, so later column writes
            // are saved into the enclosing restore point.
            if (_restorePoints.Count > 0)
            {
                _currentRestorePoint = (RestorePointData)_restorePoints[_restorePoints.Count - 1];
            }
            else
            {
                _currentRestorePoint = null;
            }

        
            // Pairs with the increment made in SetRestorePoint for the popped point.
            DecrCacheCount();
        }

        RowState IRow.State
        {
            get
            {
                // Loaded, Reload, Deleting, DeletingCreated and any other state map to Actual;
                // only Invalid, Deleted, Changed and Created map to a different RowState.
                RowState state = RowState.Actual;
                switch (_state)
                {
                    case DataState.Invalid:
                        state = RowState.Invalid;
                        break;
                    case DataState.Deleted:
                        state = RowState.Delete;
                        break;
                    case DataState.Changed:
                        state = RowState.Update;
                        break;
                    case DataState.Created:
                        state = RowState.Insert;
                        break;
                }
                return state;
            }
        }


        internal bool IsModifiedCreated
        {
            // True only when SetRestorePoint was never called on this row, because the list is not
            // set back to null after being emptied.
            get { return _restorePoints == null; }
        }


        internal object OldValue(int columnIndex)
        {
            // Returns what the newest restore point saved for the column, or null if the column
            // has not been written since that point; a restore point must be open.
            return _currentRestorePoint.GetValue(columnIndex);
        }



        // === PROPERTY ===================================================
        /// <summary>
        /// From Data
        /// </summary>
        public override object Instance
        {
            get
            {
                // The instance is created on demand, so two reads return the same object only
                // while something else keeps it strongly reachable.
                object instance = null;
                if (instance_ != null && instance_.IsAlive == true)
                {
                    instance = instance_.Target;
                }

                // If there is no more strong instance referenced, all weak references are lost.
                // A new instance will be created and referenced again.
                // The reverse states also true: 
                // If an instance is lost, e.g. created by a new statement because he never
                // is assigned to any reference, the garbage collector will destroy the instance.
                if (instance == null)
                {
                    // The new object is built from this row by the MetaClass, and only a weak
                    // reference to it is kept.
                    instance = MetaClass.CreateInstance(this);
                    instance_ = new WeakReference(instance);
                }

                return instance;
            }
        }

        public override bool IsReferenced
        {
            get
            {
                // Reports whether the current object is still alive, without creating one as
                // Instance would.
                return (instance_ != null && instance_.IsAlive == true);
            }
        }


        internal object GetReference(MetaField field)
        {
            // Returns only what is already cached and never resolves; a field that was never
            // looked up and one that resolved to nothing both give null.
            if (_references == null)
                return null;
            return _references[field];
        }



        /// <summary>
        /// Embedded reference fields are cached under their container field. On a cache miss, raw
        /// mode with a column returns the stored column value without resolving or caching.
        /// Otherwise a Created row caches null, because it has no stored partner yet, and other
        /// rows resolve and cache the result, even a null one. In raw mode a cached instance is
        /// turned back into its OID.
        /// </summary>
        protected internal virtual object Lookup(MetaReference reference, bool getRawData)
        {
            object result = null;
            MetaField field;

            if (reference.Field.IsEmbeddedField == true)
            {
                EmbeddedMetaField embeddedField = reference.Field as EmbeddedMetaField;
                field = embeddedField.ContainerMetaField;
            }
            else
            {
                field = reference.Field;
            }

            if (_references == null || _references.Contains(field) == false)
            {
                if (getRawData == true && field.Column != null)
                {
                    // Raw mode on an uncached reference reads the key straight from the column, so
                    // no referenced object is loaded.
                    return this[field.Column];
                }

                if (_state == DataState.Created)
                {
                    result = null;
                }
                else
                {
                    result = reference.Resolve(this);
                }

                if (_references == null)
                    _references = new Hashtable();

                // Cached even when null, so later lookups and IsLoaded treat the reference as
                // resolved.
                _references[field] = result;
            }
            else
            {
                result = _references[field];
            }

            if (getRawData == true)
            {
                // The referenced class converts the cached instance to its OID, so raw callers
                // always get a key rather than an object.
                if (result != null)
                    return reference.ReferencedClass.GetOid(result);
                else
                    return null;
            }

            return result;
        }

        private static object ConvertNullValue(MetaField field)
        {
            // Picks the value shown for a stored null: the field's NullValue if it has one;
            // otherwise zero for primitives (0, 0.0, false), boxed int 0 for enums, 0m for
            // decimal, DateTime.MinValue for DateTime, and null for other types such as string.
            object result = null;

            if (field.NullValue != null)
            {
                result = field.NullValue;
            }
            else
            {
                Type columnType = field.Column.Type;
                if (columnType.IsPrimitive == true)
                {
                    result = Convert.ChangeType(0, columnType, CultureInfo.CurrentCulture);
                }
                else if (columnType.IsEnum == true)
                {
                    result = 0;
                }
                else
                {
                    switch (Type.GetTypeCode(columnType))
                    {
                        case TypeCode.Decimal:
                            result = Convert.ChangeType(0, columnType, CultureInfo.CurrentCulture);
                            break;
                        case TypeCode.DateTime:
                            result = DateTime.MinValue;
                            break;
                    }
                }
            }

            return result;
        }


        public override object GetRawData(MetaField field)
        {
            // Raw mode returns keys and stored column values instead of resolved objects, and
            // leaves relations null.
            return GetFieldValue(field, true);
        }


        public override void SetChanged()
        {
            // Runs inside a write transaction check and only registers the whole row with the
            // change manager, with no field, value or event.
            using (this.MetaClass.InternalContext.TxCheck(TXType.Write))
            {
                if (DataState == DataState.Deleted)
                {
                    throw new Quavito.Services.Exceptions.Exception(ExceptionType.LOGIC, "Access deleted data");
                }
                // An uncached row is validated first, so a row removed from storage is not
                // registered as changed.
                if (IsCached == false)
                {
                    ValidateCached();
                }

                Context.ChangedDataManager.DataAddChanged(this, null);
            }

        }

        public override void SetRawData(MetaField field, object value)
        {
            // Fields without a column, such as virtual references or relations, cannot be set this
            // way.
            if (field.Column == null)
                throw new System.ArgumentException("SetRawData is only allowed on persistent fields that has columns", "object value");

            // Set RawData is only used in context with JSON deserialization.
            // The property can be set multiple times. If one property was set later with NULL,
            // the last value was lost.
            if (_dataValues[field.Column.Index] != null && value != _dataValues[field.Column.Index])
                this[field.Column] = null;
            // Skips validation, events and the change manager; only the dirty bit and the stored
            // value change. The comparison above is by reference, so an equal value in a new box
            // still counts as different and first goes through the column setter.
            _dirtyFlags[field.Column.Index] = true;
            _dataValues[field.Column.Index] = value;
        }


        public override object this[MetaField field]
        {
            get
            {
                // Goes through GetFieldValue in object mode, so references and relations come back
                // resolved.
                return GetFieldValue(field, false);
            }
            set
            {
                Context context = field.MetaClass.InternalContext;
                // With NotAllEvents, SetValue gets no event source; it then skips the write
                // transaction check and the column events, while reference and relation
                // assignments still raise theirs.
                if ((context.Optimisation & OptimisationLevels.NotAllEvents) == OptimisationLevels.NotAllEvents)
                {
                    this.SetValue(context, field, value, null);
                }
                else
                {
                    this.SetValue(context, field, value, this.Instance);
                }
            }
        }



        // === METHOD ========================================================
        [Conditional("DEBUG")]
        private void CheckForValidDataState()
        {
            // Compiled only in DEBUG builds; Invalid and Deleted are the states it rejects.
            if (_state != DataState.Changed &&
                _state != DataState.Created &&
                _state != DataState.Loaded &&
                _state != DataState.Reload &&
                _state != DataState.Deleting &&
                _state != DataState.DeletingCreated)
            {
                throw new InvalidOperationException("Unexpected Data.DataState '" + _state.ToString() +
                    "' in InstanceRow of type '" + MetaClass.Name + "'.");
            }
        }


        /// <summary>
        /// Order matters: composites are rejected, the write transaction is checked only when an
        /// event source is given, deleted rows throw, uncached rows are validated, the change is
        /// detected, and then a reference, relation or column branch does the assignment. wrEvent
        /// is disposed by hand on the early throws because the using block has not been entered
        /// yet.
        /// </summary>
        internal void SetValue(Context context, MetaField field, object value, object eventSource)
        {
            MetaReference reference = field.MetaReference;
            MetaRelation relation = field.MetaRelation;
            Column column = field.Column;
            bool valueChanged = true;
            bool useEmptyEvents = false;
            TransactionMissingEventResult wrEvent = null;

            // Composite members are created and managed by the row itself and cannot be replaced
            // by assignment.
            if (field.CompositeInfo != null)
            {
                throw new Quavito.Services.Exceptions.Exception(ExceptionType.APPLICATION, "You could not assign embedded member. Embedded member are internal managed objects and they are created automatically.");
            }

            if (eventSource == null)
            {
                useEmptyEvents = true;
            }
            else
            {
                // This path is only used for automatically created instance from table access
                wrEvent = MetaClass.InternalContext.TxCheck(TXType.Write);
            }

            if (DataState == DataState.Deleted)
            {
                // Disposed here because this throw happens before the using block that would
                // dispose it.
                if (wrEvent != null)
                {
                    wrEvent.Dispose();
                }
                throw new Quavito.Services.Exceptions.Exception(ExceptionType.LOGIC, "Access deleted data");
            }

            if (IsCached == false)
            {
                try
                {
                    ValidateCached();
                }
                catch
                {
                    if (wrEvent != null)
                    {
                        wrEvent.Dispose();
                    }
                    throw;
                }
            }


            using (wrEvent)
            {
                try
                {
                    // NoChangeCheck treats every assignment as a change, so events and dirty flags
                    // follow even for equal values.
                    if ((context.Optimisation & OptimisationLevels.NoChangeCheck) == OptimisationLevels.NoChangeCheck)
                    {
                        valueChanged = true;
                    }
                    else
                    {
                        if (reference == null && column != null)
                        {
                            // Only plain columns are compared here; the value is read before
                            // Validate converts the new value to the field's type.
                            object currentValue = this[column];

                            // Convert to correct type
                            value = field.Validate(value);

                            // A marker means the column has not been fetched, so the table loads
                            // the missing columns and the comparison uses the stored value.
                            if (MarkerType.IsStandardMark(currentValue))
                            {
                                _table.ReloadNotLoaded(this);
                                currentValue = this[column];
                            }

                            // IsNull looks at the stored value, so a null the indexer shows as 0
                            // compares as null. Example: an int column stored as null and assigned
                            // 0 gives 0 against null, which counts as a change.
                            if (IsNull(field))
                                currentValue = null;

                            // The value was not strict checked with AppUtl.Sql.ValueType.ValueType.Check(..)
                            // because the value type know strange compares, e.g. integer with objects.
                            if (value == null)
                            {
                                // Assigning null counts as no change when the column is already
                                // null or holds a value equal to the field's NullValue.
                                if (currentValue == null)
                                    valueChanged = false;
                                else if (column.MetaField.NullValue != null && currentValue.Equals(column.MetaField.NullValue))
                                    valueChanged = false;
                            }
                            else
                            {
                                // Equals runs on the new value's type after Validate, so both
                                // values normally share a type here.
                                if (value.Equals(currentValue) == true)
                                    valueChanged = false;
                            }

                        }

                        if (reference != null)
                        {
                            if (field.Column != null)
                            {
                                // When no instance is cached for a column-side reference, the
                                // stored key is compared with the new instance's OidValue, so the
                                // old referenced object is not loaded just for the comparison.
                                if (_references == null || _references[field] == null)
                                {
                                    object oldOid = _dataValues[field.Column.Index];
                                    if (value == null)
                                    {
                                        valueChanged = (oldOid == null) ? false : true;
                                    }
                                    else
                                    {
                                        valueChanged = (oldOid == reference.ReferencedClass.GetData(value).OidValue) ? false : true;
                                    }
                                }
                                else
                                {
                                    // If the reference has loaded the instances, make a normal comparison
                                    valueChanged = !(this[field] == value);
                                }
                            }
                            else
                            {
                                // Without a column the old value comes from reading the field,
                                // which resolves the reference, and the two are compared by
                                // reference.
                                valueChanged = !(this[field] == value);
                            }
                        }
                    }

                    // For a reference, nothing happens unless a change was detected.
                    if (reference != null)
                    {
                        if (valueChanged == true)
                        {
                            if (_references == null)
                            {
                                _references = new Hashtable();
                            }

                            // The row is registered with the change manager before any event is
                            // raised or the reference is reassigned.
                            Context.ChangedDataManager.DataAddChanged(this, field);

                            if (field.Column != null && _references[field] == null)
                            {
                                // For an uncached column-side reference, the changing event is
                                // raised only when handlers are registered on the row or none are
                                // registered on the field; reading this[field] for the old value
                                // resolves the reference.
                                if (ChangingRegistered || field.FieldChangingRegistered == false)
                                {
                                    RaiseChanging(this, field, ChangeType.Set, this[field], value, eventSource);
                                }
                            }
                            else
                            {
                                RaiseChanging(this, field, ChangeType.Set, this[field], value, eventSource);
                            }

                            // Assign reference of new instance
                            Assign(reference, value);

                            // Nulling the set the FKey of this instance is done on flush.

                            // This oid value is set directly and not with this.set.., because this 
                            // would "reloadNotLoaded" the own instance and reload is already
                            // done in this method.
                            if (column != null)
                                _dirtyFlags[column.Index] = true;

                            // Raised after Assign, so reading the field here already returns the
                            // new instance.
                            RaiseChanged(this, field, ChangeType.Set, this[field], value, eventSource);
                        }   // end-if valueChanged
                    }
                    else if (relation != null)
                    {
                        // Relation assignments always raise both events and run Assign without a
                        // change check; Assign inserts a single instance into the collection.
                        RaiseChanging(this, field, ChangeType.Set, this[field], value, eventSource);
                        Assign(relation, value);
                        RaiseChanged(this, field, ChangeType.Set, this[field], value, eventSource);
                    }
                    else
                    {
                        if (valueChanged == true)
                        {
                            // Plain columns follow the same order: register with the change
                            // manager, raise changing, store, mark dirty, raise changed.
                            Context.ChangedDataManager.DataAddChanged(this, field);

                            object oldValue = null;
                            // The old value is read only when events will be raised; with no event
                            // source the column setter runs without events.
                            if (useEmptyEvents == false)
                            {
                                oldValue = this[column];
                                RaiseChanging(this, field, ChangeType.Set, oldValue, value, eventSource);
                            }
                            // The column setter saves the previous value into the open restore
                            // point and stores null for a value equal to the field's NullValue.
                            this[column] = value;
                            _dirtyFlags[column.Index] = true;

                            if (useEmptyEvents == false)
                            {
                                RaiseChanged(this, field, ChangeType.Set, oldValue, value, eventSource);
                            }
                        }   // end-if value changed
                    }
                }
                catch (Quavito.Services.Exceptions.Exception ex)
                {
                    // Framework exceptions close the transaction result with the failure before
                    // being rethrown; errors from closing are ignored so the original exception is
                    // the one that propagates.
                    try
                    {
                        if (wrEvent != null)
                        {
                            wrEvent.CloseWithException(ex);
                        }
                    }
                    catch
                    {
                    }
                    throw;
                }
            }  // End using            
        }
        /// <summary>
        /// Raw column access; it bypasses state checks, transactions and events, which callers such
        /// as SetValue and GetFieldValue handle themselves.
        /// </summary>
        public object this[Column column]
        {
            get
            {
                Debug.Assert(column != null, "No Column encounterd - may the MetaField does not contain a column.");

                // Tables are compared by reference, so a column from another table with the same
                // layout is refused.
                if (!Object.ReferenceEquals(column.Table, _table))
                {
                    throw new Quavito.Services.Exceptions.Exception("Invalid access, e.g. access an instance with a field from another application.");
                }

                object value = null;

                // A MarkerType is returned unchanged, so callers can detect a column that was not
                // fetched and reload it.
                value = _dataValues[column.Index];

                // Marker types are used for implicit reload not loaded columns.
                if (!MarkerType.IsStandardMark(value))
                {
                    // No need to convert object in storage type, because native storage 
                    // type was already stored in the _dataValues area.
                    Type type = column.Type;
                    // A stored null is replaced with the field's null substitute, for example 0
                    // for an int column or DateTime.MinValue, and stays null for strings.
                    // Enum-typed column values are then returned as int.
                    if (value == null)
                    {
                        value = ConvertNullValue(column.MetaField);
                    }

                    // Convert enums to int. Enums are not natively supported. 
                    // Addapters work with InstanceStorage directly.
                    if (value != null && type.IsEnum == true)
                        value = System.Convert.ChangeType(value, typeof(int), CultureInfo.CurrentCulture);
                }
                return value;
            }
            set
            {
                Debug.Assert(column != null, "No Column encounterd - may the MetaField does not contain a column.");

                // A value equal to the field's NullValue is stored as null and shown as NullValue
                // again on reading. Example: with NullValue -1, assigning -1 stores null and
                // reading returns -1.
                object blank = column.MetaField.NullValue;
                if (blank != null && blank.Equals(value))
                    value = null;

                // The restore point keeps only the first value saved per column, so a later
                // rollback returns the value from before the point was set, not an intermediate
                // one.
                if (_currentRestorePoint != null)
                {
                    _currentRestorePoint.SetValue(column.Index, _dataValues[column.Index]);
                }

                // The setter itself sets no dirty bit and raises no event; SetValue and Assign do
                // that around it.
                _dataValues[column.Index] = value;
            }
        }

        /// <summary>
        /// This method returns a reference that only uses if the reference side is a FKey side.
        /// This is a performance optimisation of the EOF. If a reference with FKEY is referenced (for reading)
        /// and the referenced instance not loaded but cached, the reference is set without reload.
        /// Sir: GetFKeySideReferenceWithoutLoad/SetFKeySideReferenceWithoutLoadToNull 
        ///      only valid on FKey side
        ///      call <code>InstanceRow.Lookup(field)</code> to get the reference, this method set the reference instance
        /// if {@link referenceToClass#getData(Object key) } 
        /// retrieves the instance with OID. (The later one contains a test for calling method.)
        /// SeR: If the reference column contains a NULL value or the referenced instance not exists, 
        ///      the return value is the same as in the method <code>InstanceRow.lookup(...)</code>
        /// </summary>
        /// <param name="refOid">The OID that was stored on the FKey side</param>
        /// <returns></returns>
        internal object GetFKeySideReferenceWithoutLoad(MetaField field, out object refOid)
        {
            // Unlike Lookup, this never resolves or loads. A cached instance is returned as is.
            // Otherwise, with a non-null stored key, the instance is taken only from the
            // referenced class's already loaded and cached data and then cached. In every other
            // case the result is null and only refOid carries the stored key.
            MetaReference reference = field.MetaReference;
            if (reference == null)
            {
                throw new Quavito.Services.Exceptions.Exception("Internal error: Expect reference");
            }

            if (field.Column == null)
            {
                throw new Quavito.Services.Exceptions.Exception("Internal error: Invalid use, expect column on this side");
            }

            if (_references == null)
                _references = new Hashtable();

            // refOid is the raw stored entry, without null substitution or enum conversion.
            refOid = _dataValues[field.Column.Index];
            object value = _references[field];

            if (value == null && refOid != null)
            {
                // try to optimize, if the referenced data are cached, the instance are copied
                Data d = reference.ReferencedClass.LookupLoadedData(refOid);
                // Data that is loaded but not cached is not used, because reading its instance
                // could require a reload.
                if (d != null && d.IsCached == true)
                {
                    value = d.Instance;
                    _references[field] = value;
                }
            }

            return value;
        }

        internal void SetFKeySideReferenceWithoutLoadToNull(MetaField field)
        {
            MetaReference reference = field.MetaReference;
            if (reference == null)
            {
                throw new Quavito.Services.Exceptions.Exception("Internal error: Expect reference");
            }

            if (field.Column == null)
            {
                throw new Quavito.Services.Exceptions.Exception("Internal error: Invalid use, expect column on this side");
            }

            // Refused when an instance is cached, because the cache would then point to an object
            // that the cleared key no longer names.
            if (_references[field] != null)
            {
                throw new Quavito.Services.Exceptions.Exception("Internal error: Invalid use because  reference is loaded");
            }

            // The key is cleared directly, with no dirty bit, restore point entry or event.
            if (_dataValues[field.Column.Index] != null)
            {
                _dataValues[field.Column.Index] = null;
            }
        }

        public override object this[string fieldName]
        {
            get
            {
                // Only the getter checks that the name exists; the setter passes whatever the
                // field lookup returns.
                Trace.Assert(MetaClass.Fields[fieldName] != null, "In MetaClass '" + MetaClass.Name + "' the field with name '" + fieldName + "' not found.");
                return this[MetaClass.Fields[fieldName]];
            }
            set
            {
                this[MetaClass.Fields[fieldName]] = value;
            }
        }

        public override DataState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Assigns any state without a check; the restore point, Flush and InternalRemove
                // rely on the state it holds.
                _state = value;
            }
        }

        public override MetaField OidField
        {
            get
            {
                return MetaClass.OidField;
            }
        }

        public override object OidValue
        {
            get
            {
                MetaField meta = MetaClass.OidField;
                // A plain OID column is read through the column indexer; a composite OID goes
                // through the field indexer, which assembles its embedded parts.
                if (meta.Oid == true && meta.CompositeInfo == null)
                {
                    return this[meta.Column];
                }
                else
                {
                    return this[meta];
                }
            }
        }

        public DataState DataState
        {
            get
            {
                // Same value as State, but read-only and not overridable.
                return _state;
            }
        }

        // ======================================================================
        bool IRow.IsNull(Column column)
        {
            // Checks the raw stored entry, so a marker counts as non-null and no null substitute
            // is applied.
            object content = _dataValues[column.Index];
            return content == null;
        }

        /// <summary>
        /// For a column field, any missing columns are loaded first. A unidirectional reference
        /// then decides through Lookup, which resolves the referenced object; every other column
        /// field checks the stored value. A field without a column must be a reference and is
        /// always resolved.
        /// </summary>
        public override bool IsNull(MetaField field)
        {
            object value = null;
            if (field.Column != null)
            {
                if (MarkerType.IsStandardMark(this[field.Column]))
                {
                    _table.ReloadNotLoaded(this);
                }

                MetaReference reference = field.MetaReference;
                if (reference != null && reference.Relationship.Bidirectional == false)
                {
                    value = this.Lookup(reference, false);
                }
                else
                {
                    value = _dataValues[field.Column.Index];
                }
            }
            else
            {
                MetaReference reference = field.MetaReference;
                Trace.Assert(reference != null, "Field named '" + field.Name + "' is either a column nor a reference.");
                value = this.Lookup(reference, false);
            }
            return (value == null);
        }

        // === METHOD =========================================================
        internal override void InternalDelete(bool deleteLogical)
        {
            // The change manager decides how the row is deleted; logical deletion is passed
            // through unchanged.
            Context.ChangedDataManager.EvalWithDeletor(this, deleteLogical);
        }

        // === METHOD =================================================
        /// <summary>
        /// Initiates the removing of the data.
        /// </summary>
        internal void InternalRemove(bool removeInDB)
        {
            // A Reload row is reloaded before removal so that its referenced objects are cleaned
            // up; the listed working states are removed directly, and Invalid or Deleted throw.
            switch (_state)
            {
                case DataState.Reload:
                    // Reload should set in a session-less object to cleanup referenced objects
                    _table.Reload(this);

                    _table.NotifyRemoved(this, removeInDB);
                    _state = DataState.Deleted;
                    break;
                case DataState.Loaded:
                case DataState.Created:
                case DataState.Changed:
                case DataState.Deleting:
                case DataState.DeletingCreated:
                    _table.NotifyRemoved(this, removeInDB);
                    _state = DataState.Deleted;
                    break;
                default:
                    throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.INTERNAL, "Unexpected state encountered in Data.Remove().");
            }

        }

        // === METHOD =====================================================
        /// <summary>
        /// Writes the data into the external storage.
        /// </summary>
        public override void Flush()
        {
            // Only Created and Changed rows are written; every other state returns without storage
            // access.
            switch (_state)
            {
                default:
                    return;

                case DataState.Created:
                    // The inserter gets every table column, in the same order Columns returns.
                    using (IInserter inserter = Context.Session.Connection.CreateInserter(Table, Table.Columns.Array()))
                    {
                        if (Context.AccessAdapterRegistered)
                        {
                            AdapterAccessEventArgs args = new AdapterAccessEventArgs(AdapterAccessType.Create, "Flush");
                            args.Data = this;
                            this.Context.RaiseAccessAdapter(this, args);
                        }

                        if (GomaTrace.AdapterAccessInsertSwitch.TraceVerbose)
                            GomaTrace.TraceInsert(this, GomaTrace.AdapterAccessTag);

                        inserter.Execute(this);
                        // Set only after Execute returns, so if the insert throws the row stays
                        // Created.
                        _state = DataState.Loaded;
                    }   // End using
                    break;

                case DataState.Changed:
                    {
                        // The updater writes the row and locates it through the table's key
                        // clause.
                        using (IUpdater updater = Context.Session.Connection.CreateUpdater(Table))
                        {
                            if (Context.AccessAdapterRegistered)
                            {
                                AdapterAccessEventArgs args = new AdapterAccessEventArgs(AdapterAccessType.Update, "Flush");
                                args.Data = this;
                                this.Context.RaiseAccessAdapter(this, args);
                            }

                            // Tracing lists only fields whose IsModified is true, in the MetaClass
                            // field order.
                            if (GomaTrace.AdapterAccessUpdateSwitch.TraceVerbose)
                            {
                                StringBuilder strbuilder = new StringBuilder();

                                strbuilder.Append("Flush;");
                                strbuilder.Append("' with query: ");
                                Table.KeyClause.TraceInfo(strbuilder);
                                strbuilder.Append(" Modified Fields:");
                                foreach (MetaField field in MetaClass.Fields)
                                {
                                    if (this.IsModified(field))
                                    {
                                        strbuilder.Append(field.Name);
                                        strbuilder.Append("='");
                                        strbuilder.Append(this[field]);
                                        strbuilder.Append("' ");
                                    }
                                }

                                GomaTrace.WriteData(this, strbuilder.ToString(), GomaTrace.AdapterAccessTag);
                            }

                            // Now all values changed values are set, enforce context changes
                            // (e.g. time stamp) to data 
                            ((Criterions.Criterion)this.Table.KeyClause).SetValues(this);

                            // The key clause's values are set on the row just before the update,
                            // so values managed by the context, such as a timestamp, are written
                            // with it.
                            updater.Execute(this, Table.KeyClause);
                        }   // End using
                        // The state becomes Loaded, but the dirty bits remain until Commit clears
                        // them.
                        _state = DataState.Loaded;
                        break;
                    }

            }
        }


        #region Modify Handling
        // === METHOD ===============================================================
        public override bool IsModified(MetaField field)
        {
            // Column fields use the dirty bit. A relation counts as modified only if its cached
            // InstanceRelation reports it. A reference without a column counts as modified as soon
            // as it is cached, so merely looking it up makes it count.
            Column col = field.Column;
            bool modified = false;

            if (col != null)
            {
                modified = IsModified(col);
                return modified;
            }

            MetaReference reference = field.MetaReference;
            MetaRelation relation = field.MetaRelation;
            if (relation != null)
            {
                InstanceRelation value = null;
                if (_relations != null)
                    value = (InstanceRelation)_relations[field];
                if (value != null)
                {
                    modified = value.IsModified();
                }
            }
            else if (reference != null)
            {
                if (_references != null)
                    modified = _references.Contains(field);
            }

            return modified;
        }

        // === METHOD ===============================================================
        public bool IsModified(Column column)
        {
            // Reads the bit directly, so a column changed and then changed back still counts as
            // modified.
            return _dirtyFlags[column.Index];
        }

        // === METHOD ===============================================================
        public override bool IsModified()
        {
            // Only column dirty bits count; relation changes not stored in a column are not
            // considered.
            foreach (bool dirty in _dirtyFlags)
            {
                if (dirty == true)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        // === METHOD ===============================================================
        public override bool IsLoaded(MetaField field)
        {
            MetaReference reference = field.MetaReference;
            MetaRelation relation = field.MetaRelation;
            Column col = field.Column;

            // A reference or relation counts as loaded when it is in its cache; while its
            // hashtable has not been created, the default true is returned. A column counts as
            // loaded when it holds no marker, and any other field is reported as loaded.
            bool isLoaded = true;
            if (reference != null)
            {
                if (_references != null)
                {
                    isLoaded = _references.Contains(field);
                }
            }
            else if (relation != null)
            {
                if (_relations != null)
                {
                    isLoaded = _relations.Contains(field);
                }
            }
            else if (col != null)
            {
                // Whether the data are loaded or not, can only tested by checking 
                // not loaded marker => not test MarkerType only.
                // addapted determine 
                isLoaded = !MarkerType.IsStandardMark(this[col]);
            }

            return isLoaded;
        }

        // === METHOD ===============================================================
        public Column[] Columns()
        {
            // Don't change this, data are stored and read in this order
            return _table.Columns.Array();
        }

        // === PROPERTY =============================================================
        public int Dimension
        {
            get
            {
                // Equals the length of the value array and the dirty flags, both sized from this
                // count when the row was built.
                return _table.Columns.Count;
            }
        }

        // === PROPERTY =============================================================
        public ITable Table
        {
            get
            {
                Debug.Assert(_table != null, "Table not set");
                return _table;
            }
        }

        // === PROPERTY =============================================================
        public override MetaClass MetaClass
        {
            get
            {
                Debug.Assert(_table != null, "Cannot determine corresponding MetaClass because table was not set.");
                return _table.MetaClass;
            }
        }

        // === PROPERTY =============================================================
        public override Context Context
        {
            get
            {
                Debug.Assert(_table != null, "Cannot determine corresponding MetaClass because table was not set.");
                return _table.Context;
            }
        }

        // === METHOD =============================================================
        public virtual InstanceRelation Lookup(MetaRelation relation)
        {
            // Created and cached on first access. A Created row has nothing in storage, so its
            // relation is marked loaded at once and is never fetched.
            if (_relations == null)
                _relations = new Hashtable();
            InstanceRelation relationValue = (InstanceRelation)_relations[relation.Field];
            if (relationValue == null)
            {
                relationValue = relation.Resolve(this);
                if (State == DataState.Created)
                {
                    relationValue.SetIsLoaded();
                }
                _relations[relation.Field] = relationValue;
            }
            return relationValue;
        }

        internal void AssignWithoutLoad(MetaRelation relation, ArrayList objects)
        {
            // Lookup makes sure the relation exists; SetElements then replaces its contents
            // directly, with no events, change registration or restore point entry.
            Lookup(relation);
            InstanceRelation relationValue = (InstanceRelation)_relations[relation.Field];
            relationValue.SetElements(objects);
        }

        public virtual void Assign(MetaRelation relation, object newInstance)
        {
            // An InstanceRelation argument is accepted only if it is the cached one or has the
            // same Source, and nothing else is done with it. Any other object must map to exactly
            // the referenced MetaClass and is inserted.
            InstanceRelation instanceRelation = newInstance as InstanceRelation;
            InstanceRelation relationValue = Lookup(relation);
            if (instanceRelation != null)
            {
                if (relationValue != instanceRelation && relationValue.Source != instanceRelation.Source)
                {
                    throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.LOGIC,
                        99999, "Assign of invalid relation type.");
                }
            }
            else
            {
                // The MetaClass is found by the exact runtime type, so a type mapped to a
                // different MetaClass is rejected even if it derives from the referenced type.
                MetaClass metaClass = Context.Classes[newInstance.GetType()];
                if (metaClass != relation.ReferencedClass)
                {
                    throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.APPLICATION,
                        1, "Instance type does not match referenced type.");
                }
                relationValue.Insert(newInstance);
            }
        }

        protected internal virtual void Assign(MetaReference reference, object newInstance)
        {
            // The old instance is resolved and compared by reference. If it differs, the change is
            // registered, the old instance is saved to the restore point and the cache is updated.
            // Then either the other side's membership and the foreign key column are updated, or,
            // for a virtual reference, the reverse reference on the other side is set.
            MetaRelationship.Member member = reference.OtherMember;
            MetaClass referencedClass = reference.ReferencedClass;
            MetaField field;

            if (_references == null)
                _references = new Hashtable();

            if (reference.Field.IsEmbeddedField == true)
            {
                EmbeddedMetaField embeddedField = reference.Field as EmbeddedMetaField;
                field = embeddedField.ContainerMetaField;
            }
            else
            {
                field = reference.Field;
            }

            // Lookup resolves and caches the current instance, so the comparison below is against
            // the real referenced object.
            object oldInstance = Lookup(reference, false);
            if (newInstance != null && referencedClass != Context.Classes[newInstance.GetType()])
            {
                throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.APPLICATION,
                    1, "Instance type does not match referenced type.");
            }
            if (oldInstance != newInstance)
            {
                Data oldData;
                if (oldInstance != null)
                {
                    oldData = referencedClass.GetData(oldInstance);
                }
                else
                {
                    oldData = null;
                }

                Data newData;
                if (newInstance != null)
                {
                    newData = referencedClass.GetData(newInstance);
                }
                else
                {
                    newData = null;
                }

                // Only the side that holds the foreign key column registers the relation change.
                if (field.Column != null)
                {
                    Context.ChangedDataManager.DataAddChangedRelation(this, field, oldData, newData,
                        RelationChangeType.ChangeReference);
                }

                try
                {
                    if (_currentRestorePoint != null)
                    {
                        // StoreReference keeps only the first instance saved per field, so a
                        // rollback returns the reference from before the point was set.
                        _currentRestorePoint.StoreReference(field, oldInstance);
                    }

                    // Set before Detach and Attach run, so code on the other side already sees the
                    // new instance. If any step throws, the catch restores only this cache entry.
                    _references[field] = newInstance;
                    if (reference.Virtual == false)
                    {
                        if (oldData != null && member != null)
                        {
                            // When Detach returns false, the old partner raises the Remove events
                            // for its member itself.
                            if (member.Detach(oldData, this) == false)
                            {
                                oldData.RaiseChanging(this, member.Field, ChangeType.Remove, Instance, Instance, oldData.Instance);
                                oldData.RaiseChanged(this, member.Field, ChangeType.Remove, Instance, Instance, oldData.Instance);
                            }
                        }
                        if (newData != null && member != null)
                        {
                            member.Attach(newData, this);
                        }

                        if (newInstance == null)
                        {
                            // Stored through the column setter, so the old key is saved in the
                            // restore point; for example, an instance with OID 42 puts 42 in the
                            // column. SetValue sets the dirty bit afterwards.
                            this[field.Column] = null;
                        }
                        else
                        {
                            this[field.Column] = referencedClass.GetOid(newInstance);
                        }

                    }
                    else
                    {
                        // Virtual reference, set reverse reference
                        if (newData != null)
                        {
                            // The reverse reference is assigned through the other row's field
                            // indexer, which runs that row's own SetValue with its change
                            // detection and events.
                            newData[reference.OtherReference.Field] = Instance;
                        }
                        else
                        {
                            oldData[reference.OtherReference.Field] = null;
                        }
                    }

                }
                catch
                {
                    _references[field] = oldInstance;
                    throw;
                }

            }
        }

        internal override void ClearRelationshipData()
        {
            // Only the caches are emptied; column values, including foreign keys, are kept, so
            // references and relations are resolved again from storage on next access.
            if (_references != null)
                _references.Clear();
            if (_relations != null)
                _relations.Clear();
        }

        public override void SetOid(MetaField field, object value)
        {
            // Writes the key directly with its dirty bit: no restore point entry, no NullValue
            // mapping and no events.
            _dataValues[field.Column.Index] = value;
            _dirtyFlags[field.Column.Index] = true;
        }

        // === INTERNAL ===========================================================
        /// <summary>
        /// Returns the requested value of a field. If the field assiciates with a column,
        /// the value is returned directly. If the field is a composed field (a reference or
        /// relation), the value is resolved and returned. The OID value will never be resolved.
        /// </summary>
        /// <param name="field">The desired field.</param>
        /// <param name="getRawData">Determines if the OID value is returned for a requested object.
        /// Otherwise the associated object is returned for the requested field. The parameter is true,
        /// if the method is called immediatelly after refactoring. Shortly after this method is called,
        /// the parameter is false. Raw value handling is transparently hidden.</param>
        /// <returns></returns>
        private object GetFieldValue(MetaField field, bool getRawData)
        {
            // An embedded field with a container is read through its container field, so embedded
            // references share the container's cache entry.
            if (field.IsEmbeddedField == true)
            {
                EmbeddedMetaField embeddedField = field as EmbeddedMetaField;
                if (embeddedField.ContainerMetaField != null)
                {
                    return GetFieldValue(embeddedField.ContainerMetaField, getRawData);
                }
            }

            MetaReference reference = field.MetaReference;
            MetaRelation relation = field.MetaRelation;
            Column col = field.Column;

            TransactionMissingEventResult wrEvent = null;
            object value = null;


            // OID not required to validate, so valid this access only on non-OID access
            if (field.Oid == false)
            {
                // OID fields skip these checks, so keys can still be read from Invalid or Deleted
                // rows.
                Debug.Assert(State != DataState.Invalid, "Read of uninitialized data, metaclass '" + MetaClass.Name + "'.");
                if (DataState == DataState.Deleted)
                {
                    throw new Quavito.Services.Exceptions.Exception(ExceptionType.LOGIC, "Access deleted data");
                }
                if (!IsCached)
                {
                    // Reload from data base is required.
                    wrEvent = MetaClass.InternalContext.TxCheck(TXType.Read);
                    ValidateCached();

                    // ValidateCached may find that the row no longer exists in storage and mark it
                    // Deleted.
                    if (State == DataState.Deleted)
                    {
                        // Data object is in the cache but no more in the external storage.
                        // Invalid access, e.g. the underlying object was deleted in another application.

                        if (wrEvent != null)
                        {
                            wrEvent.Dispose();
                        }

                        // e.g. the underlying object was deleted in another application.
                        throw new Quavito.Services.Exceptions.Exception("Access field '" + field.Name +
                                "' of type '" + MetaClass.Type.FullName +
                                "' on a deleted instance with OID: " + this[OidField] +
                                ". E.g., the instance was deleted in another application ");
                    }
                }
            }


            using (wrEvent)
            {
                if (relation != null)
                {
                    // Relation need an InstanceRelation for back linking not only
                    // the Object (e.g. for (OtherInstanceReference = SameInstance)).
                    // In raw data mode (XML export) only the object container are required,
                    // so the value stays null.
                    if (getRawData == false)
                    {
                        // In raw mode relations stay null, because only the object container is
                        // wanted there.
                        value = Lookup(relation);
                    }
                }
                else if (reference != null)
                {
                    // For a non-virtual reference the key column is loaded first, so raw mode
                    // returns the stored key as the column indexer shows it.
                    if (reference.Virtual == false)
                    {
                        value = this[col];
                        if (MarkerType.IsStandardMark(value))
                        {
                            _table.ReloadNotLoaded(this);
                            value = this[col];
                        }
                    }

                    if (getRawData == false)
                    {
                        // In object mode the column value read above is replaced by the resolved
                        // instance.
                        value = Lookup(reference, getRawData);
                    }
                }
                else if (field.CompositeInfo != null)
                {
                    // Embedded members look to the instances by itself, 

                    Debug.Assert(getRawData == false, "Internal error: Access on embedded data only with object mode.");

                    // Composites are cached weakly by field name; when the cached one has been
                    // collected, a new ComposedData is built over this row.
                    if (_compsites == null)
                        _compsites = new Hashtable();
                    WeakReference composite = _compsites[field.Name] as WeakReference;
                    if (composite == null || composite.IsAlive == false)
                    {
                        EmbeddedMetaClass compositeEmbeddedMetaClass = MetaClass.GetComposedMetaClass(field);
                        value = new ComposedData(this, compositeEmbeddedMetaClass).Instance;
                        _compsites[field.Name] = new WeakReference(value);
                    }
                    else
                    {
                        value = composite.Target;
                    }

                }
                else
                {
                    // Plain column; a read transaction is started only if none was started above
                    // for cache validation.
                    value = this[col];
                    if (MarkerType.IsStandardMark(value))
                    {
                        TransactionMissingEventResult wrLocal = null;
                        if (wrEvent == null)
                        {
                            // Force to start read transaction
                            wrLocal = MetaClass.InternalContext.TxCheck(TXType.Read);
                        }

                        using (wrLocal)
                        {
                            _table.ReloadNotLoaded(this);
                            value = this[col];
                        }
                    }

                    if (getRawData == true)
                    {
                        // Raw mode returns the stored entry without null substitution or enum
                        // conversion. Example: a null int column reads as 0 in object mode and as
                        // null here.
                        value = _dataValues[col.Index];
                    }
                }


            }    // End using


            return value;
        }

        // === PRIVATE CLASS =================================================
        internal class RestorePointData
        {
            /// <summary>
            /// Snapshot of a row taken when a restore point is set. State and dirty flags are
            /// copied at once; column values, references and relations are filled in lazily, the
            /// first time each is overwritten.
            /// </summary>
            private Hashtable _references = null;
            private Hashtable _relations = null;
            public readonly DataState State = DataState.Invalid;
            public readonly BitArray DirtyFlags = null;
            /// <summary>
            /// One bit per column, telling whether that column's value from before the point has
            /// already been saved.
            /// </summary>
            public readonly BitArray _savedData = null;
            /// <summary>
            /// Maps a column index to its value before the first write; Contains tells a saved null
            /// apart from no saved value.
            /// </summary>
            private readonly Hashtable _dataValues = new Hashtable();
            public RestorePointData(InstanceRow currentInstance)
            {
                // A copy, so later dirty bit changes on the row do not alter the snapshot.
                DirtyFlags = new BitArray(currentInstance._dirtyFlags);
                _savedData = new BitArray(currentInstance._dirtyFlags.Length, false);
                State = currentInstance._state;
            }

            public void StoreReference(MetaField field, object theValue)
            {
                if (_references == null)
                {
                    _references = new Hashtable();
                }

                // The first value saved for a field wins, so later reassignments inside the same
                // restore point do not overwrite it.
                if (_references.Contains(field) == false)
                {
                    _references[field] = theValue;
                }
            }

            public void StoreRelation(MetaField field, InstanceRelation theValue)
            {
                if (_relations == null)
                {
                    _relations = new Hashtable();
                }

                // GetRestoreData is called only for the first store per field, so the relation's
                // contents from before the first change are kept.
                if (_relations.Contains(field) == false)
                {
                    _relations[field] = theValue.GetRestoreData();
                }
            }

            public object RelationValue(MetaField field)
            {
                if (_relations == null)
                    return null;

                return _relations[field];
            }

            public object ReferenceValue(MetaField field)
            {
                if (_references == null)
                    return null;

                return _references[field];
            }

            public void SetValue(int index, object value)
            {
                // Only the first write per column is saved. Example: SetValue(3, 10) followed by
                // SetValue(3, 20) keeps 10.
                if (!_savedData.Get(index))
                {
                    _dataValues[index] = value;
                    _savedData[index] = true;
                }
            }

            public bool ContainsValue(int index)
            {
                // Tells a saved null apart from a column that was never saved, which OriginalValue
                // relies on.
                return _dataValues.Contains(index);
            }

            public object GetValue(int index)
            {
                // Returns null both for a saved null and for an index that was never saved.
                return _dataValues[index];
            }

            public Hashtable DataValues
            {
                get { return _dataValues; }
            }
        }
    }
}
