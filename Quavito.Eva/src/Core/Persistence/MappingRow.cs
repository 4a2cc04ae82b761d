/*
 * A row of a mapping table: one value per column, addressed by the column's Index, plus a RowState
 * that the table's commit logic reads.
 */
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// Summary description for MappingRow.
    /// </summary>
    public class MappingRow : IRow
    {
        private readonly MappingTable _table;
        private readonly object[] _values;
        private RowState _state = RowState.Invalid;

        /// <summary>
        /// The value array is sized from the table's column count and then filled by Update, which
        /// also sets the state; passing more values than there are columns fails on the array
        /// bound.
        /// </summary>
        internal MappingRow(MappingTable table, object[] values, RowState state)
        {
            _values = new object[table.Columns.Count];
            _table = table;
            Update(values, state);
        }

        /// <summary>
        /// Always false, whatever the column.
        /// </summary>
        public bool IsModified(Column column)
        {
            return false;
        }

        public object[] Values
        {
            get { return _values; }
        }

        public bool IsNull(Column column)
        {
            return _values[column.Index] == null;
        }

        public object this[Column column]
        {
            get { return _values[column.Index]; }
            set { _values[column.Index] = value; }
        }

        public Column[] Columns()
        {
            return _table.Columns.Array();
        }

        public ITable Table
        {
            get { return _table; }
        }

        public int Dimension
        {
            get { return _values.Length; }
        }

        public RowState State
        {
            get { return _state; }
        }

        internal void SetState(RowState state)
        {
            _state = state;
        }

        /// <summary>
        /// Any live state becomes Delete, including a row already in Delete; an Invalid row, which
        /// is the field's initial state, throws.
        /// </summary>
        protected internal void Remove()
        {
            switch (_state)
            {
                case RowState.Insert:
                case RowState.Update:
                case RowState.Delete:
                case RowState.Actual:
                    _state = RowState.Delete;
                    break;
                default:
                    throw new Exception(
                        ExceptionType.Kernel,
                        "Invalid mapping row state for remove operation."
                        );
            }
        }

        /// <summary>
        /// Copies values by position; a shorter array leaves the remaining slots unchanged.
        /// </summary>
        internal void Update(object[] values, RowState state)
        {
            for (int i = 0; i < values.Length; i++)
            {
                _values[i] = values[i];
            }
            _state = state;
        }
    }
}
