using System;
using System.Collections;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// Class Columns.
    /// </summary>
    public class Columns : IEnumerable
    {
        #region Members

        /// <summary>
        /// variable containing hash table
        /// </summary>
        Hashtable columns_ = new Hashtable();

        /// <summary>
        /// variable containing column
        /// </summary>
        Column[] colArray_ = new Column[0];

        #endregion

        #region Methods

        /// <summary>
        /// Method Attach
        /// </summary>
        /// <param name="column"> Column Parameter </param>
		internal void Attach(Column column)
		{
			// Array size needed to hold this column. For example, Index 3 requires length 4.
			int index = column.Index + 1;

			// Names must be unique. The check runs before any change, so a duplicate leaves the
			// collection untouched.
			if (columns_.Contains(column.Name))
				throw new Exception(ExceptionType.Error, "Column with name '" + column.Name + "' is already registered");

			// The array grows only to the index needed. Slots skipped by a gap stay null and also
			// appear during enumeration.
			if (colArray_.Length < index)
			{
				Column [] ca = colArray_;
				colArray_ = new Column[index];
				ca.CopyTo(colArray_, 0);
			}

			colArray_[column.Index] = column;
			columns_.Add(column.Name, column);
		}

        /// <summary>
        /// The function returns the  GetEnumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
		{
			return colArray_.GetEnumerator();
		}

        #endregion

        #region Properties

        /// <summary>
        /// Property  Column Returns one column instance.
        /// </summary>
        public Column this[int index]
		{
			get { return colArray_[index];}
		}

        /// <summary>
        /// Property Column Returns one column instance.
        /// </summary>
		public Column this[string fieldName]
		{
			// An unknown name gives null, not an exception.
			get {return columns_[fieldName] as Column;}
		}

        /// <summary>
        /// The function returns the columns as an array,
        /// ordered by their index.
        /// </summary>
        /// <returns> Column array. </returns>
		public Column[] Array()
		{
			// Returns the internal array itself, so changes to it affect this collection.
			return colArray_;
		}

        /// <summary>
        /// Returns the number of column
        /// </summary>
		public int Count {get { return columns_.Count; }}

        #endregion
    }

}
