/*
 * Exposes a mapped object, or a list of them, as a bindable list whose columns come from MetaItem
 * metadata rather than from the CLR type. MapTypeBindingList wraps one of three things: the
 * instance's own IList, a copy of a plain ICollection, or a one-element list holding a single
 * object. It forwards indexing, counting, enumeration and edits to that inner list. Its ITypedList
 * side builds MetaItemPropertyDescriptor objects from the MetaItem tree, and each descriptor reads
 * and writes values through its MetaItem. A list-valued item is wrapped in a new
 * MapTypeBindingList on every read, so nested lists bind recursively with their own columns.
 */
using System;
using System.ComponentModel;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;
using System.Collections;

namespace ixneVio.ClassLib.Jobs
{
	public class MapTypeBindingList : ITypedList, IBindingList
	{
		private MetaItem _classMeta = null;
		private object _instance = null;
		/// <summary>
		/// Row type chosen in the constructor: SubType for a list item, DataType otherwise.
		/// </summary>
		private Type _classType = null;
		/// <summary>
		/// Inner list behind every IList and ICollection member; UpdateDataList assigns it on every
		/// path or throws, so it is not null after construction.
		/// </summary>
		private IList _dataList = null;

		public MapTypeBindingList(MetaItem mi) : this(mi, null)
		{
		}
		/// <summary>
		/// Takes a class-like MetaItem (one with sub items) and an optional instance; a null
		/// instance yields an empty list.
		/// </summary>
		public MapTypeBindingList(MetaItem mi, object instance)
		{
			// Only an item with sub items can supply columns, so a scalar item is rejected before
			// any state is set.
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
			// Builds the inner list now, so Count and the indexer work straight after
			// construction.
			UpdateDataList(instance);
		}

		#region IBindingList Members

		public void AddIndex(System.ComponentModel.PropertyDescriptor property)
		{
		}

		public bool AllowNew
		{
			get
			{
				return true;
			}
		}

		public void ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
		{
		}

		public System.ComponentModel.PropertyDescriptor SortProperty
		{
			get
			{
				return null;
			}
		}

		public int Find(System.ComponentModel.PropertyDescriptor property, object key)
		{
			return 0;
		}

		public bool SupportsSorting
		{
			get
			{
				return false;
			}
		}

		public bool IsSorted
		{
			get
			{
				return false;
			}
		}

		public event System.ComponentModel.ListChangedEventHandler ListChanged;

		public bool AllowRemove
		{
			get
			{
				return true;
			}
		}

		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}


		public System.ComponentModel.ListSortDirection SortDirection
		{
			get
			{
				return System.ComponentModel.ListSortDirection.Ascending;
			}
		}

		public bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		public void RemoveSort()
		{
		}

		public object AddNew()
		{
			return null;
		}

		public bool AllowEdit
		{
			get
			{
				return true;
			}
		}

		public void RemoveIndex(System.ComponentModel.PropertyDescriptor property)
		{
		}

		#endregion

		#region ITypedList Members

		/// <summary>
		/// With no accessors, returns one descriptor per entry of ClassMeta.Items as the top-level
		/// columns. When a grid navigates into a child list, the last accessor is that child's
		/// descriptor, and its sub items become the columns. An accessor of another descriptor
		/// type, or a leaf item that returns null, falls back to the empty collection.
		/// </summary>
		public PropertyDescriptorCollection GetItemProperties(
			PropertyDescriptor[] listAccessors)
		{
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
			if (listAccessors == null || listAccessors.Length == 0)
			{
				foreach (MetaItem mi in ClassMeta.Items)
				{
					pdc.Add(new MetaItemPropertyDescriptor(mi));
				}
			}
			else
			{
				PropertyDescriptor p = listAccessors[listAccessors.Length-1];
				if (p is MetaItemPropertyDescriptor)
				{
					return (p as MetaItemPropertyDescriptor).GetChildProperties(null,  null) ?? pdc;
				}
			}
			return pdc;
		}

		public string GetListName(
			PropertyDescriptor[] listAccessors)
		{
			// For a nested list the name is the last accessor's Description; at the top level it
			// is the class item's name.
			if (listAccessors != null && listAccessors.Length > 0)
			{
				return listAccessors[listAccessors.Length-1].Description;
			}
			return _classMeta.Name;
		}
		#endregion
		#region IList Members

		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public object this[int index]
		{
			get
			{
				return _dataList[index];
			}
			set
			{
				_dataList[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
			_dataList.RemoveAt(index);
		}

		public void Insert(int index, object value)
		{
			_dataList.Insert(index, value);
		}

		public void Remove(object value)
		{
			_dataList.Remove(value);
		}

		public bool Contains(object value)
		{
			return _dataList.Contains(value);
		}

		public void Clear()
		{
			_dataList.Clear();
		}

		public int IndexOf(object value)
		{
			return _dataList.IndexOf(value);
		}

		public int Add(object value)
		{
			return _dataList.Add(value);
		}

		public bool IsFixedSize
		{
			get
			{
				// A list-backed item can grow; a single wrapped object is presented as a fixed
				// one-row list.
				if (_classMeta.IsList)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return _dataList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return _dataList.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			_dataList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return _dataList.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _dataList.GetEnumerator();
		}

		#endregion

		#region public Dependcy Properties
		/// <summary>
		/// An existing IList is used directly, so edits made here reach the instance. A plain
		/// ICollection is copied into an ArrayList, so edits stay in the copy. Any other list value
		/// throws. A non-list item becomes a one-element list, and null becomes an empty list.
		/// </summary>
		private void UpdateDataList(object instance)
		{
			if (instance != null)
			{
				if (_classMeta.IsList)
				{
					if (instance is IList)
					{
						_dataList = instance as IList;
					}
					else if (instance is ICollection)
					{
						_dataList = new ArrayList(instance as ICollection);
					}
					else
					{
						throw new Exception("Unable to bind to list of type " + instance.GetType().FullName);
					}
				}
				else
				{
					_dataList = new ArrayList();
					_dataList.Add(instance);
				}
			}
			else
			{
				_dataList = new ArrayList();
			}
		}
		public object Instance
		{
			get
			{
				return _instance;
			}
			set
			{
				// Rebuilds the inner list so that it follows the new instance.
				_instance = value;
				UpdateDataList(_instance);
			}
		}
		public MetaItem ClassMeta
		{
			get{return _classMeta;}
		}
		public IList DataList
		{
			get{return _dataList;}
		}
		#endregion
	}

	/// <summary>
	/// Describes one MetaItem as a bindable property named after the item, with no attributes
	/// attached.
	/// </summary>
	public class MetaItemPropertyDescriptor : PropertyDescriptor
	{

		MetaItem _metaItem = null;
		public MetaItemPropertyDescriptor(MetaItem mi)
			: base(mi.Name, null)
		{
			_metaItem = mi;
		}

		#region PropertyDescriptor Members

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get
			{
				// The component type is the parent item's data type, so the item needs a Parent
				// before this is read.
				return _metaItem.Parent.DataType;
			}
		}

		public override object GetValue(object component)
		{
			// List items come back as a fresh MapTypeBindingList on every read, which gives nested
			// rows their metadata-driven columns; other items return the raw value.
			if (_metaItem.IsList)
			{
				return new MapTypeBindingList(_metaItem, _metaItem.GetInstanceValue(component));
			}
			else
			{
				return _metaItem.GetInstanceValue(component);
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				// Items flagged to be skipped on write are shown as read-only.
				return _metaItem.IgnoreOnWrite;
			}
		}

		public override Type PropertyType
		{
			get
			{
				// Matches GetValue: list items report the wrapper type instead of their data type.
				if (_metaItem.IsList)
				{
					return typeof(MapTypeBindingList);
				}
				return _metaItem.DataType;
			}
		}

		public override void ResetValue(object component)
		{
			throw new NotImplementedException();
		}

		public override void SetValue(object component, object value)
		{
			_metaItem.SetInstanceValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		/// <summary>
		/// Child columns come from SubItems; the instance and filter arguments do not affect the
		/// result. A leaf item returns null, which GetItemProperties turns into an empty
		/// collection.
		/// </summary>
		public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
		{
			if (_metaItem.HasSubItems)
			{

				PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
				foreach (MetaItem mi in _metaItem.SubItems)
				{	
					pdc.Add(new MetaItemPropertyDescriptor(mi));
				}
				return pdc;
			}
			else
			{
				return null;
			}
		}

		#endregion

	}
}
