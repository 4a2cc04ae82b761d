/*
 * Immutable pair of column name and type string implementing IColumn; both values are stored as
 * given, including null.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{
    public class Column : IColumn
    {
        private string _name;
        private string _type;

        public Column(string name, string type)
        {
            _name = name;
            _type = type;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
        }
    }
}
