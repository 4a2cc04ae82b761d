/*
 * Presents an object or collection described by a MetaItem as a bindable list whose columns come
 * from the item's metadata rather than from reflection. Construction, or setting Instance, runs
 * UpdateDataList, which turns the instance into the backing list: a list-typed item wraps or
 * copies the collection, any other item becomes a one-element list, and null gives an empty list.
 * GetItemProperties builds one MetaItemPropertyDescriptor per item, and those descriptors return
 * new MapTypeBindingList objects for nested lists, so a grid can drill down level by level. Add,
 * Insert, Remove, RemoveAt and Clear pass through to the backing list and then raise ListChanged.
 */
#region
using System;
using System.ComponentModel;
using System.Collections;
using ixneVio.ClassLib.Maps;
#endregion

namespace ixneVio.GuiControls.Common
{
	public class MapTypeBindingList : ITypedList, IBindingList
	{
		/// <summary>
		/// Passed to every descriptor created here; when true, nested class references, not only
		/// lists, are also shown as child binding lists.
		/// </summary>
		private bool _ShowAsBindingList=false;

		private MetaItem _classMeta;
		private object _instance;
		private System.Type _classType;

		/// <summary>
		/// Backing store for every IList and ICollection member; it is set on construction because
		/// UpdateDataList assigns it on every path that does not throw.
		/// </summary>
		private IList _dataList;

		/// <summary>
		/// Uses a null instance, so the list starts empty until Instance is set.
		/// </summary>
		public MapTypeBindingList(MetaItem mi) : this(mi, null)
		{
		}

		public MapTypeBindingList(MetaItem mi, object instance)
		{
			if (!mi.HasSubItems)
			{
				if (mi.IsList)
				{
					_classType = mi.SubType;
				}
				else
				{
					_classType = mi.DataType;
				}
			}
			this._classMeta = mi;

			_instance = instance;
			UpdateDataList(_instance);
		}

		/// <summary>
		/// Unlike the two-argument form, this throws for an item without sub-items, and it sets the
		/// flag before the data list is built.
		/// </summary>
		public MapTypeBindingList(MetaItem mi, object instance, bool ShowAsBindingList)
		{
			if (!mi.HasSubItems) 
			{
				throw new Exception("MetaItem " + mi.Name + " is not a class type");

			}
			if (mi.IsList)
			{
				_classType = mi.SubType;

			}
			else
			{
				_classType = mi.DataType;
			}

			_classMeta = mi;

			_instance = instance;
			_ShowAsBindingList = ShowAsBindingList;
			UpdateDataList(_instance);
		}
        #region IBindingList Members

        /// <summary>
        /// Indexing, sorting and searching do nothing here, and SupportsSorting and
        /// SupportsSearching report false.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
        }

        public bool AllowNew
        {
            get { return true; }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
        }

        public PropertyDescriptor SortProperty
        {
            get { return null; }
        }

        #endregion

	 #region IBindingList Members 

	   public int Find(PropertyDescriptor property, object key) 
	   { 
	      return 0; 
	   } 
	 #endregion 

	 #region IBindingList Members 
	   public bool SupportsSorting 
	   { 
	      get { return false; } 
	   } 
	   public bool IsSorted 
	   { 
	      get { return false; } 
	   } 
	   public bool AllowRemove 
	   { 
	      get { return true; } 
	   }	 
	   public bool SupportsSearching 
	   { 
	      get { return false; } 
	   } 
	   public System.ComponentModel.ListSortDirection SortDirection 
	   { 
	      get { return ListSortDirection.Ascending; } 
	   }

		#region event - (ListChanged)

		private ListChangedEventHandler _ListChangedEventHandler; 

		private void OnListChanged(ListChangedType type, int index)
		{
			// The handler is copied to a local, so an unsubscribe between the null check and the
			// call cannot leave a null delegate to invoke.
			ListChangedEventHandler handler = _ListChangedEventHandler;
			if (handler != null)
			{
				handler(this, new ListChangedEventArgs(type, index));
			}
		}

		public event ListChangedEventHandler ListChanged
		{
			add
			{
				_ListChangedEventHandler += value;
			}
			remove
			{
				_ListChangedEventHandler -= value;
			}
		}
		#endregion

	   public bool SupportsChangeNotification 
	   { 
	      get { return true; } 
	   }   
	   public void RemoveSort() 
	   { } 
	   public object AddNew() 
	   { 
	      return null; 
	   } 


	   public bool AllowEdit 
	   { 
	      get { return true; } 
	   }

	   public void RemoveIndex(System.ComponentModel.PropertyDescriptor property) 
	   { }   

	 #endregion

        #region ITypedList Members

        /// <summary>
        /// With no accessors the columns are the class's own items. With accessors the last one
        /// picks the nested list, and its child properties become the columns; an item without
        /// sub-items, or any other descriptor type, yields an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
            if (listAccessors == null || listAccessors.Length == 0)
            {
                // Each descriptor carries the current flag, so nested reference items follow the
                // same display choice as this list.
                foreach (MetaItem mi in ClassMeta.Items)
                {
                    ret.Add(new MetaItemPropertyDescriptor(mi, _ShowAsBindingList));
                }
            }
            else
            {
                PropertyDescriptor prop = listAccessors[listAccessors.Length - 1];
                if (prop is MetaItemPropertyDescriptor)
                {
                    return (prop as MetaItemPropertyDescriptor).GetChildProperties(null, null) ?? ret;
                }
            }
            return ret;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            if (listAccessors != null && listAccessors.Length > 0)
            {
                return listAccessors[listAccessors.Length - 1].Description;
            }
            else
            {
                return _classMeta.Name;
            }
        }

        #endregion

        #region IList Members

        public bool IsReadOnly
        {
            get { return true; }
        }

        public object this[int index]
        {
            get
            {
                return _dataList[index];
            }
            set
            {
                // Replaces the element directly and raises no ListChanged event.
                _dataList[index] = value;
            }
        }

        public void RemoveAt(int index)
        {
            _dataList.RemoveAt(index);
            OnListChanged(ListChangedType.ItemDeleted, index);
        }

        public void Insert(int index, object value)
        {
            _dataList.Insert(index, value);
            OnListChanged(ListChangedType.ItemAdded, index);
        }

        public void Remove(object value)
        {
            // The position is taken before removal so the event reports where the item was; if the
            // value is absent, the index is -1 and no event is raised.
            int index = _dataList.IndexOf(value);
            _dataList.Remove(value);
            if (index >= 0)
            {
                OnListChanged(ListChangedType.ItemDeleted, index);
            }
        }

        public bool Contains(object value)
        {
            return _dataList.Contains(value);
        }

        public void Clear()
        {
            _dataList.Clear();
            // Reset with index -1 tells bound views to reload everything, since no single position
            // applies.
            OnListChanged(ListChangedType.Reset, -1);
        }

        public int IndexOf(object value)
        {
            return _dataList.IndexOf(value);
        }

        public int Add(object value)
        {
            int index = _dataList.Add(value);
            // IList.Add returns -1 when the value was not added; that case becomes a Reset with
            // index -1 instead of an ItemAdded at a bad position.
            OnListChanged(index >= 0 ? ListChangedType.ItemAdded : ListChangedType.Reset, index);
            return index;
        }

        #endregion

        #region ICollection Members

        public bool IsFixedSize
        {
            get 
            {
                // A non-list item is held as a one-element list, so only list items report a
                // variable size.
                if (_classMeta.IsList)
                {
                    return false;
                }
                return true;
            }
        }

        public bool IsSynchronized
        {
            get { return _dataList.IsSynchronized; }
        }

        public int Count
        {
            get { return _dataList.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            _dataList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return _dataList.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _dataList.GetEnumerator();
        }

        #endregion

		private void UpdateDataList(object instance)
		{
			if (instance != null)
			{
				if (_classMeta.IsList)
				{
					// The caller's list is wrapped by reference, so edits made here also change
					// it: adding one item to a source list of 3 leaves the source with 4.
					if (instance is System.Collections.IList)
					{
						_dataList = instance as System.Collections.IList;
					}
					else if (instance is System.Collections.ICollection)
					{
						// Other collections are copied into a new ArrayList, so changes here do
						// not reach the original collection.
						_dataList = new System.Collections.ArrayList(instance as System.Collections.ICollection);
					}
					else
					{
						throw new Exception("Unable to bind to list of type " + instance.GetType().FullName);
					}
				}
				else
				{
					// A single object becomes one row so that it can still be shown through the
					// list interface.
					_dataList = new System.Collections.ArrayList();
					_dataList.Add(instance);
				}
			}
			else
			{
				_dataList = new System.Collections.ArrayList();
			}
		}

		public object Instance
		{
			get
			{
				return _instance;
			}
			// Rebuilds the backing list from the new value; a list obtained earlier from DataList
			// still refers to the old data.
			set
			{
				_instance = value;
				UpdateDataList(_instance);
			}
		}

		public MetaItem ClassMeta
		{
			get
			{
				return _classMeta;
			}
		}

		public bool ShowAsBindingList
		{
			get
			{
				return _ShowAsBindingList;
			}
			set
			{
				_ShowAsBindingList = value;
			}
		}

		/// <summary>
		/// Changes made directly on this list skip ListChanged, because only this class's own IList
		/// methods raise it.
		/// </summary>
		public IList DataList
		{
			get
			{
				return _dataList;
			}
		}

	}
}
