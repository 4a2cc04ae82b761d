/*
 * Represents one row as values keyed by column name, built from parallel arrays of columns and
 * values that must have equal lengths. Both indexers look a value up by name, so an unknown name
 * yields null. Columns returns a new array copied from the internal list on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{
    public class RowData : Quavito.Eva.Core.Persistence.DbAdapter.PatchService.IRowData
    {
        private Hashtable _values = new Hashtable();
        private List<IColumn> _cols = new List<IColumn>();
        
        public RowData(IColumn[] cols, object[] values)
        {
            if (cols.Length != values.Length)
                throw new ArgumentException("both arrays have to be of same length", "cols");

            _cols = new List<IColumn>(cols);
            // If two columns share a name, the later value overwrites the earlier one while both
            // columns stay in Columns.
            for (int i=0;i<values.Length;i++)
                _values[cols[i].Name] = values[i];
        }

        #region IRowData Members

        public object this[string columnName]
        {
            get { return _values[columnName]; }
        }
        
        public object this[IColumn column]
        {
            get { return this[column.Name]; }
        }

        object IRowData.this[IColumn column]
        {
            get { return _values[column.Name]; }
        }

        public IColumn[] Columns
        {
            get
            {
                return _cols.ToArray();
            }
        }

        #endregion
    }
}
