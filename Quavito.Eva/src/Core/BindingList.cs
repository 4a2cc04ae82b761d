/*
 * Exposes a set of model instances to .NET data binding through IBindingList and ITypedList, with
 * one column per meta field visible in the current visibility context. The constructor subscribes
 * to the meta class's instance events, and Dispose unsubscribes. In between, change, refresh and
 * delete notifications drop the affected row's cached values and are turned into ListChanged
 * events. The ICellCache side keeps, per element instance, an array of display values whose slots
 * line up with ElementFields and with the descriptor indexes from
 * InternalCreatePropertyDescriptors. Setting VisibilityContext rebuilds that column set and
 * discards descriptors and cached rows.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Quavito.Collections;

namespace Quavito.Eva.Core
{
    /// <summary>
    /// The list is read-mostly for binding clients: the indexer setter, Insert, AddNew, Find and
    /// the index methods throw NotSupportedException, so elements enter only through Add and
    /// AddRange.
    /// </summary>
    public class BindingList :
        IBindingList,
        ITypedList,
        IDisposable,
        ICellCache
    {
        #region Attributes

        /// <summary>
        /// Backing store, replaced wholesale by AddRange, InternalSort and Clear; it becomes null
        /// only in Dispose, and IsDisposed uses that null as its flag.
        /// </summary>
        private ISet _dataSet = new Set();

        /// <summary>
        /// Cleared in Dispose so that nothing raised during teardown or afterwards reaches
        /// ListChanged subscribers.
        /// </summary>
        private bool _allowEvents = true;
        private bool _allowEdit = true;
        /// <summary>
        /// Affects only the scanning branch of IndexOf used by Add and Remove; Contains(value,
        /// false) always compares references.
        /// </summary>
        private bool _useEqualsForCompare = false;

        /// <summary>
        /// Sort state is set by ApplySort and reset by RaiseListChanged; IsSorted is derived from
        /// whether the property is non-null.
        /// </summary>
        private PropertyDescriptor _sortProperty = null;
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Lazily built descriptor collection, set back to null whenever the visibility context
        /// changes so the next GetItemProperties rebuilds it.
        /// </summary>
        private PropertyDescriptorCollection _properties = null;

        /// <summary>
        /// Value fields visible in the current context; position i here is slot i of every cache
        /// line and the index given to each MetaFieldDescriptor.
        /// </summary>
        private IMetaFieldCollection _elementFields;
        
        private IMetaClass _elementClass;

        private string _visibility;
        /// <summary>
        /// Maps an element instance to its object[] of display values, one per element field.
        /// </summary>
        private Hashtable _cacheLines = new Hashtable();
        private bool _isCacheEnabled = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The chained constructor runs first, subscribing to events and setting the visibility
        /// context, and AddRange then replaces the empty set and raises Reset.
        /// </summary>
        public BindingList(IObjectSet elements, string visibilityContext) :
            this(elements.MetaClass, visibilityContext)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }

            AddRange(elements);
        }

        public BindingList(IObjectSet elements) :
            this(elements, "Default")
        { }

        /// <summary>
        /// VisibilityContext is assigned through the property rather than the field so that the
        /// element fields, descriptors and cache get initialised. The event subscriptions keep this
        /// list referenced from the meta class until Dispose removes them.
        /// </summary>
        public BindingList(IMetaClass elementClass, string visibilityContext)
        {
            if (elementClass == null)
            {
                throw new ArgumentNullException("elementClass");
            }

            _elementClass = elementClass;
            VisibilityContext = visibilityContext;

            _elementClass.InstanceChanged += new InstanceChangedEventHandler(OnInstanceChanged);
            _elementClass.InstanceDeleted += new InstanceEventHandler(OnInstanceDeleted);
            _elementClass.InstanceRefreshed += new InstanceEventHandler(OnInstanceRefreshed);
        }

        public BindingList(IMetaClass elementClass) :
            this(elementClass, "Default")
        { }
        
        #endregion

        #region Destructors

        /// <summary>
        /// Dispose(false) releases nothing, so event handlers are detached only by an explicit
        /// Dispose call.
        /// </summary>
        ~BindingList()
        {
            Dispose(false);
        }
        
        #endregion

        #region Properties

        public Application Application
        {
            get { return _elementClass.Application; }
        }

        public IMetaClass ElementClass
        {
            get { return _elementClass; }
        }
        
        /// <summary>
        /// Gets an instance of <see cref="Type" /> representing the model
        /// object type contained in this BindingList instance.
        /// </summary>
        public Type ElementType
        {
            get { return _elementClass.Type; }
        }

        public IMetaFieldCollection ElementFields
        {
            get { return _elementFields; }
        }

        public string VisibilityContext
        {
            get { return _visibility; }
            // A new context can change the number and order of columns, so the descriptor cache
            // and all cached lines are discarded before the field list is recomputed.
            // RaiseListChanged then clears sort state and tells bound controls to reload.
            set
            {
                _visibility = value;
                _properties = null;
                _cacheLines = new Hashtable();
                _elementFields = _elementClass.MetaFields.GetValueFieldsByVisibility(_visibility);
                RaiseListChanged();
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the current contents rather than appending to them. When ElementType implements
        /// IComparable, the values are sorted and kept in a SortedSet ordered by
        /// ComparableComparer; otherwise a plain Set is used. In both cases a Reset is raised and
        /// the sort state is cleared.
        /// </summary>
        public void AddRange(IReadSet values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            if (typeof(IComparable).IsAssignableFrom(ElementType))
            {
                values = values.Sort();
                _dataSet = new SortedSet(values, new ComparableComparer());
            }
            else
            {
                _dataSet = new Set(values);
            }

            RaiseListChanged();
        }

        [Conditional("DEBUG")]
        private void CheckTypeCompatibility(IReadSet elements)
        {
            foreach (object element in elements)
            {
            }
        }

        /// <summary>
        /// Compiled in only for DEBUG builds; throws InvalidOperationException when the element's
        /// runtime type cannot be assigned to ElementType.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckTypeCompatibility(object element)
        {
            if (!ElementType.IsAssignableFrom(element.GetType()))
            {
                string instanceTypeName = element.GetType().FullName;
                string listTypeName = ElementType.FullName;
                throw new InvalidOperationException("Instance of type " + instanceTypeName +
                    " can not be inserted into BindingList of type " + listTypeName + ".");
            }
        }

        /// <summary>
        /// Works only when called with true on a list that is not yet disposed. Events are switched
        /// off first so that Clear raises nothing, the handlers are detached, and elements are left
        /// undisposed. Nulling _dataSet last is what makes IsDisposed true, so a second call skips
        /// the block.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose && !IsDisposed)
            {
                _allowEvents = false;

                _elementClass.InstanceChanged -= new InstanceChangedEventHandler(OnInstanceChanged);
                _elementClass.InstanceDeleted -= new InstanceEventHandler(OnInstanceDeleted);
                _elementClass.InstanceRefreshed -= new InstanceEventHandler(OnInstanceRefreshed);

                Clear(false, false);

                _elementClass = null;
                _cacheLines = null;
                _dataSet = null;
            }

            GC.SuppressFinalize(this);
        }

        protected bool IsDisposed
        {
            get { return _dataSet == null; }
        }

        public bool UseEqualsForCompare
        {
            get { return _useEqualsForCompare; }
            set { _useEqualsForCompare = value; }
        }

        #endregion

        #region ListChanged Monitoring

        /// <summary>
        /// Raises a whole-list Reset with index -1 and resets sort state, so IsSorted reports false
        /// after any reset raised here. ApplySort raises its own Reset directly to keep the sort
        /// state it has just set.
        /// </summary>
        protected void RaiseListChanged()
        {
            _sortDirection = ListSortDirection.Ascending;
            _sortProperty = null;
            InternalRaiseListChanged(ListChangedType.Reset, -1);
        }

        protected void RaiseItemAdded(int index)
        {
            InternalRaiseListChanged(ListChangedType.ItemAdded, index);
        }

        protected void RaiseItemChanged(int index)
        {
            InternalRaiseListChanged(ListChangedType.ItemChanged, index);
        }

        protected void RaiseItemRemoved(int index)
        {
            InternalRaiseListChanged(ListChangedType.ItemDeleted, index);
        }

        /// <summary>
        /// The set's Sort result replaces the backing store, so subsequent indexes follow the new
        /// order.
        /// </summary>
        protected void InternalSort(IComparer comparer)
        {
            _dataSet = _dataSet.Sort(comparer);
        }

        /// <summary>
        /// Events are raised only while allowed and only when at least one handler is attached.
        /// </summary>
        private void InternalRaiseListChanged(ListChangedType changeType, int index)
        {
            if (_allowEvents && ListChanged != null)
            {
                ListChangedEventArgs ev = new ListChangedEventArgs(changeType, index);
                ListChanged(this, ev);
            }
        }
        #endregion

        #region IBindingList Members

        public virtual void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }
        public virtual bool AllowNew
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The descriptor is resolved by name in the current ElementFields, so it must name a field
        /// visible in this context. Ascending maps to SortType.Ascending and any other direction to
        /// Descending. The comparer comes from the meta class, and after reordering the sort state
        /// is stored before the Reset is raised.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            IMetaField field = ElementFields[property.Name];
            ClassComparer comparer = ElementClass.CreateComparer();
            comparer.Sort(field,
                (direction == ListSortDirection.Ascending) ? SortType.Ascending : SortType.Descending);

            InternalSort(comparer);
            _sortDirection = direction;
            _sortProperty = property;
            InternalRaiseListChanged(ListChangedType.Reset, -1);
        }
        public PropertyDescriptor SortProperty
        {
            get
            {
                return _sortProperty;
            }
        }

        public virtual int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }
        public bool SupportsSorting
        {
            get
            {
                return true;
            }
        }
        public bool IsSorted
        {
            get
            {
                return _sortProperty != null;
            }
        }

        public virtual bool AllowRemove
        {
            get
            {
                return false;
            }
        }

        public virtual bool SupportsSearching
        {
            get
            {
                return false;
            }
        }
        
        public ListSortDirection SortDirection
        {
            get
            {
                return _sortDirection;
            }
        } 

        public event ListChangedEventHandler ListChanged;
        public bool SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }

        public virtual void RemoveSort()
        {
            throw new NotSupportedException();
        }        

        public virtual object AddNew()
        {
            throw new NotSupportedException();
        }

        public virtual bool AllowEdit
        {
            get
            {
                return _allowEdit;
            }
            set
            {
                _allowEdit = value;
            }
        }

        public virtual void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IList Members

        /// <summary>
        /// An inverted view of the same flag that AllowEdit reads and writes; setting IsReadOnly
        /// true makes AllowEdit false.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return !_allowEdit;
            }
            set
            {
                _allowEdit = !value;
            }
        }

        /// <summary>
        /// Reads delegate to positional access on the backing set; writes are rejected.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return _dataSet[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The element is read before removal because the set removes by value; listeners get
        /// ItemDeleted with the original index.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            object value = this[index];
            _dataSet.Remove(value);
            RaiseItemRemoved(index);
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The position comes from the scanning IndexOf, which matches by reference or by Equals
        /// according to UseEqualsForCompare. A value that is not found is ignored, and no event is
        /// raised.
        /// </summary>
        public virtual void Remove(object value)
        {
            int nIndex = IndexOf(value, false);
            if (nIndex != -1)
            {
                _dataSet.Remove(value);
                RaiseItemRemoved(nIndex);
            }
        }

        public bool Contains(object value)
        {
            return Contains(value, true);
        }

        /// <summary>
        /// With doNative the set's own Contains decides; otherwise the list is scanned for the
        /// identical reference. A null value throws in both modes.
        /// </summary>
        protected bool Contains(object value, bool doNative)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            bool result = false;

            if (!doNative)
            {
                foreach (object innerValue in _dataSet)
                {
                    if (ReferenceEquals(innerValue, value))
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                result = _dataSet.Contains(value);
            }
            return result;
        }

        public void Clear()
        {
            Clear(false, true);
        }

        /// <summary>
        /// Elements are disposed before the set is replaced, because DisposeElements enumerates the
        /// current set. The cache is emptied together with the data. Dispose passes false for the
        /// event so that teardown stays silent.
        /// </summary>
        public void Clear(bool disposeElements, bool raiseChangedEvent)
        {
            if (disposeElements)
            {
                DisposeElements();
            }

            _cacheLines = new Hashtable();
            _dataSet = new Set();

            if (raiseChangedEvent)
            {
                RaiseListChanged();
            }
        }

        public virtual int IndexOf(object value)
        {
            return IndexOf(value, true);
        }

        /// <summary>
        /// The scanning branch counts enumeration positions: for contents [a, b, c] and a value
        /// identical to c it returns 2, and with no match it returns -1. The native branch defers
        /// to the set's IndexOf.
        /// </summary>
        protected int IndexOf(object value, bool doNative)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            int result = -1;

            if (!doNative)
            {
                int index = 0;
                foreach (object innerValue in _dataSet)
                {
                    if (_useEqualsForCompare)
                    {
                        if (value.Equals(innerValue))
                        {
                            result = index;
                            break;
                        }
                        ++index;
                    }
                    else
                    {
                        if (ReferenceEquals(value, innerValue))
                        {
                            result = index;
                            break;
                        }
                        ++index;
                    }
                }
            }
            else
            {
                result = _dataSet.IndexOf(value);
            }

            return result;
        }

        /// <summary>
        /// The position is looked up after insertion rather than assumed to be Count - 1, so the
        /// ItemAdded index is where the set actually placed the value.
        /// </summary>
        public virtual int Add(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _dataSet.Insert(value);
            int index = IndexOf(value, false);

            RaiseItemAdded(index);
            return index;
        }

        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// This member, Count, CopyTo and SyncRoot tolerate a disposed list, falling back to false,
        /// 0, no copy and the list itself.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                bool result = false;
                if (_dataSet != null)
                {
                    result = _dataSet.IsSynchronized;
                }
                return result;
            }
        }

        public int Count
        {
            get
            {
                int result = 0;
                if (_dataSet != null)
                {
                    result = _dataSet.Count;
                }
                return result;
            }
        }

        public void CopyTo(Array array, int index)
        {
            if (_dataSet != null)
            {
                _dataSet.CopyTo(array, index);
            }
        }

        public object SyncRoot
        {
            get
            {
                object result = this;
                if (_dataSet != null)
                {
                    result = _dataSet.SyncRoot;
                }
                return result;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Unlike Count, this dereferences the set directly.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _dataSet.GetEnumerator();
        }

        #endregion

        #region ITypedList Members

        /// <summary>
        /// listAccessors is ignored; the collection is built once per visibility context and
        /// reused.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(
            PropertyDescriptor[] listAccessors)
        {
            if (_properties == null)
            {
                _properties = InternalCreatePropertyDescriptors();
            }

            return _properties;
        }

        /// <summary>
        /// Each descriptor receives the list and its field position i, the same position
        /// FillCacheLine uses for the cached value.
        /// </summary>
        protected virtual PropertyDescriptorCollection InternalCreatePropertyDescriptors()
        {
            ArrayList properties =
                new ArrayList(ElementFields.Count);

            for (int i = 0; i < ElementFields.Count; i++)
            {
                IMetaField field = ElementFields[i];
                PropertyDescriptor prop = new MetaFieldDescriptor(field, this, i);
                properties.Add(prop);
            }

            return new PropertyDescriptorCollection(
                (PropertyDescriptor[]) properties.ToArray(typeof(PropertyDescriptor)));
        }

        /// <summary>
        /// The meta class name is returned for every accessor path.
        /// </summary>
        public string GetListName(
            PropertyDescriptor[] listAccessors)
        {
            return ElementClass.Name;
        }

        #endregion

        #region IDisposable Memebers

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when ElementType itself implements IDisposable, so every element can be cast
        /// in the foreach; a disposed list, whose set is null, is skipped.
        /// </summary>
        public void DisposeElements()
        {
            if (typeof(IDisposable).IsAssignableFrom(ElementType) &&
                _dataSet != null)
            {
                foreach (IDisposable value in _dataSet)
                {
                    value.Dispose();
                }
            }
        }
        #endregion

        #region ICellCache Methods

        /// <summary>
        /// Only instances found in this list through the native IndexOf are handled. A null
        /// MetaField counts as a change to the whole instance; otherwise only changes to a field
        /// visible here matter. The cached line is dropped before ItemChanged, so handlers that
        /// read the row see rebuilt values.
        /// </summary>
        private void OnInstanceChanged(object sender, InstanceChangedEventArgs e)
        {
            if (!IsDisposed)
            {
                int index = IndexOf(e.Instance);
                if (index != -1)
                {
                    if (e.MetaField == null || ElementFields.Contains(e.MetaField.Name))
                    {
                        ClearLine(e.Instance);
                        RaiseItemChanged(index);
                    }
                }
            }
        }

        /// <summary>
        /// A refresh invalidates the row whatever fields were affected.
        /// </summary>
        private void OnInstanceRefreshed(object sender, InstanceEventArgs e)
        {
            if (!IsDisposed)
            {
                int index = IndexOf(e.Instance);
                if (index != -1)
                {
                    ClearLine(e.Instance);
                    RaiseItemChanged(index);
                }
            }
        }

        /// <summary>
        /// The instance is located by the scanning IndexOf, and that index goes to RemoveAt, which
        /// removes the element and raises ItemDeleted.
        /// </summary>
        private void OnInstanceDeleted(object sender, InstanceEventArgs e)
        {
            if (!IsDisposed)
            {
                int index = IndexOf(e.Instance, false);
                if (index != -1)
                {
                    ClearLine(e.Instance);
                    RemoveAt(index);
                }
            }
        }

        public bool IsCacheEnabled
        {
            get { return _isCacheEnabled; }
            set { _isCacheEnabled = value; }
        }

        /// <summary>
        /// Mirrors IsCacheEnabled; Rank, below, equals the field count and therefore the length of
        /// every cache line.
        /// </summary>
        bool ICellCache.IsEnabled
        {
            get { return IsCacheEnabled; }
        }

        int ICellCache.Rank
        {
            get { return ElementFields.Count; }
        }

        /// <summary>
        /// Allocates an array sized to the current field count, fills it, and stores it under the
        /// instance. Any earlier line for the same instance is overwritten.
        /// </summary>
        object[] ICellCache.CacheLine(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            object[] values = new object[ElementFields.Count];
            FillCacheLine(line, values);
            _cacheLines[line] = values;

            return values;
        }

        void ICellCache.ClearLine(object line)
        {
            ClearLine(line);
        }

        /// <summary>
        /// Removing an instance with no cached line leaves the table unchanged.
        /// </summary>
        private void ClearLine(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            else
            {
                _cacheLines.Remove(line);
            }
        }

        /// <summary>
        /// Refills the existing array in place, so callers already holding it see the new values.
        /// The line must already be cached, otherwise the lookup yields null and FillCacheLine
        /// throws ArgumentNullException for values.
        /// </summary>
        void ICellCache.UpdateLine(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            object[] values = (object[]) _cacheLines[line];
            FillCacheLine(line, values);
        }

        /// <summary>
        /// Returns null for an instance that has no cached line.
        /// </summary>
        object[] ICellCache.GetLineValues(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            return (object[]) _cacheLines[line];
        }

        /// <summary>
        /// Returns false whenever caching is disabled; otherwise the decision falls to
        /// CanCacheLine, which accepts every line unless overridden.
        /// </summary>
        bool ICellCache.CanCache(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            bool result = false;
            if (IsCacheEnabled)
            {
                result = CanCacheLine(line);
            }
            return result;
        }

        bool ICellCache.IsCached(object line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            return _cacheLines.ContainsKey(line);
        }

        protected virtual bool CanCacheLine(object line)
        {
            return true;
        }

        /// <summary>
        /// Slot i receives the value for ElementFields[i], so the array must have at least as many
        /// slots as there are fields.
        /// </summary>
        protected virtual void FillCacheLine(object line, object[] values)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            for (int i = 0; i < ElementFields.Count; i++)
            {
                values[i] = GetLineValue(ElementFields[i], line);
            }
        }

        /// <summary>
        /// Boolean and String fields, as well as Image-typed fields, return the raw value, and an
        /// Icon is converted with ToBitmap, with null staying null. Any other object type and every
        /// other type code go through the field's Formatter in Display mode, which is passed the
        /// whole line; an Int32 field, for instance, falls to the default branch and is formatted.
        /// </summary>
        protected virtual object GetLineValue(IMetaField metaField, object line)
        {
            if (metaField == null)
            {
                throw new ArgumentNullException("metaField");
            }

            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            object result = null;

            switch (Type.GetTypeCode(metaField.Type))
            {
                case TypeCode.Boolean:
                case TypeCode.String:
                    result = metaField.GetValue(line);
                    break;
                case TypeCode.Object:
                    if (typeof(Image).IsAssignableFrom(metaField.Type))
                    {
                        result = metaField.GetValue(line);
                    }
                    else if (typeof(Icon).IsAssignableFrom(metaField.Type))
                    {
                        Icon icon = (Icon) metaField.GetValue(line);
                        if (icon != null)
                        {
                            result = icon.ToBitmap();
                        }
                    }
                    else
                    {
                        result = metaField.Formatter.Format(FormatType.Display, line);
                    }
                    break;
                default:
                    result = metaField.Formatter.Format(FormatType.Display, line);
                    break;
            }
            return result;
        }
        #endregion
    }
}
