/*
 * Extends BindingList so a DevExpress grid can read, write and sort rows of meta objects by row
 * and column index. Column indexes and sort-column property names both resolve through
 * ElementFields. Reads go through the ICellCache view of the list when one is present, filling
 * cached lines on a miss. Writes parse the incoming text and run in a write transaction. Sorting
 * builds a ClassComparer inside a read transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters.Utilities
{
	public class XtraList : BindingList, IXtraList, IXtraSortableEx
	{
        #region Protected SortInfoCollection Property
        private  SortColumnInfoCollection _sortInfoCollection = new SortColumnInfoCollection(new SortColumnInfo[0]);
        #endregion

        #region Protected Invalidate Object
        /// <summary>
        /// A private sentinel that marks "no value found yet", so a cached null is not mistaken for
        /// a cache miss.
        /// </summary>
        private readonly object _invalid = new object();
        #endregion

        #region Public Methods
        public XtraList(IObjectSet elements, string visibilityContext) : base(elements, visibilityContext)
		{}
		public XtraList(IObjectSet elements) : base(elements)
		{}
		public XtraList(IMetaClass elementClass, string visibilityContext) : base(elementClass, visibilityContext)
		{}
		public XtraList(IMetaClass elementClass) : base(elementClass)
		{}
		/// <summary>
		/// Only elementary fields are written; for any other field the call returns without a
		/// change. A non-null value is converted to text and parsed in external format before
		/// SetValue, and the transaction is committed only if parsing and setting succeed.
		/// </summary>
		public void SetRowValue(int rowIndex, int columnIndex, object value)
		{
			IMetaField metaField = ElementFields[columnIndex];
			object row = GetRow(rowIndex);
			if (metaField.IsElementary)
			{
				using (ITransaction transaction = Application.WriteTransaction())
				{
					if (value != null && metaField.Parser != null)
					{
						ParserContext parserContext = new ParserContext(row, FormatType.External);
						value = metaField.Parser.Parse(parserContext, value.ToString());
					}
					metaField.SetValue(row, value);
					transaction.Commit();
				}
			}
			return;
		}
		public object GetRow(int rowIndex)
		{
			return this[rowIndex];
		}
		#endregion
		#region IXtraList Implementation
		public object GetRowValue(int rowIndex, int columnIndex)
		{
			object value = _invalid;
			IMetaField metaField = ElementFields[columnIndex];
			object instance = GetRow(rowIndex);
			if (this is ICellCache)
			{
				ICellCache cache = this;
				if (cache.IsEnabled)
				{
					// The cache is consulted only while enabled, and a null line means the row has
					// not been cached yet.
					object[] values = cache.GetLineValues(instance);
					if (values != null)
						value = values[columnIndex];
				}
				if (value == _invalid)
				{
					using (ITransaction transaction = Application.ReadTransaction())
					{
						// On a miss the whole row is cached when allowed, and the requested column
						// is taken from it; otherwise only this field is read.
						if (cache.CanCache(instance))
						{
							object[] line = cache.CacheLine(instance);
							value = line[columnIndex];
						}
						else
						{
							value = GetLineValue(metaField, instance);
						}
					}
				}
			}
			return value;
		}
		#endregion
		#region IList Overrides
		public PropertyDescriptorCollection GetColumns()
		{
			return GetItemProperties(null);
		}
		#endregion
		#region IXtraSortableEx Implementation
		public SortColumnInfoCollection SortCollection
		{
            get { return _sortInfoCollection; }
			set
			{
				// The comparison is by reference, so assigning the same collection again does not
				// re-sort. An empty collection is stored but triggers no sort, so rows keep their
				// current order.
				if (_sortInfoCollection != value)
				{
					_sortInfoCollection = value;
					if (_sortInfoCollection.Count > 0)
					{
						using (ITransaction transaction = Application.ReadTransaction())
						{
							ClassComparer comparer = ElementClass.CreateComparer();
							foreach (SortColumnInfo columnInfo in value)
							{
								IMetaField columnField = ElementFields[columnInfo.PropertyDescriptor.Name];
								// Sort keys are added in collection order, and any order other
								// than Ascending or Descending adds no key for that column.
								switch (columnInfo.Order)
								{
									case ColumnSortOrder.Ascending:
										comparer.Sort(columnField, SortType.Ascending);
										break;
									case ColumnSortOrder.Descending:
										comparer.Sort(columnField, SortType.Descending);
										break;
								}
							}
							InternalSort(comparer);
						}
					}
				}
			}
		}
		public bool CanSortColumn(PropertyDescriptor p)
		{
			IMetaField field = ElementFields[p.Name];
			// A column is sortable only if its field type implements IComparable, e.g. string or
			// int.
			return typeof(IComparable).IsAssignableFrom(field.Type);
		}
		#endregion
	}
}
