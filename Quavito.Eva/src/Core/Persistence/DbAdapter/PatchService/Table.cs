/*
 * Named table holding its own copy of the column array, so later changes to the caller's array do
 * not reach it. Columns returns a fresh array on each call.
 */
using System.Collections.Generic;

namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{
    public class Table : ITable
    {
        private List<IColumn> _columns;
        private string _name;

        public Table(string name, IColumn[] columns)
        {
            _name = name;
            _columns = new List<IColumn>(columns);
        }
        #region ITable Members

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public IColumn[] Columns
        {
            get 
            {
                return _columns.ToArray();
            }
        }

        /// <summary>
        /// Linear scan using case-sensitive ordinal ==; returns the first match, or null when no
        /// column has that name.
        /// </summary>
        public IColumn GetColumnByName(string name)
        {
            IColumn retVal = null;
            foreach (IColumn col in _columns)
            {
                if (col.Name == name)
                {
                    retVal = col;
                    break;
                }
            }
            return retVal;
        }

        #endregion
    }
}
