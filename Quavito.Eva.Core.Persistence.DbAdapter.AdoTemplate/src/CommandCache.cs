using System;
using System.Collections;
using System.Text;
using Quavito.Eva.Core.Persistence;

using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Services;


namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
    /// <summary>
    /// Caches inserters per table for one connection. Disposing removes every cached inserter from
    /// its cache.
    /// </summary>
    public class CommandCache : IDisposable
    {
        class CachePerTable : IDisposable 
        {
            private readonly ITable _table;
            private Hashtable _insertCommands = new Hashtable();
            private const int MaxLong = 64;

            public CachePerTable(ITable table)
            {
                _table = table;
            }



            /// <summary>
            /// A new deletor is created on every call; deletors are not cached.
            /// </summary>
            public IDeletor GetCreateDeletor(Connection dbConnection, QueryElement whereClauses)
            {
              return new Deletor(dbConnection, _table, whereClauses, true);
            } //GetCreateDeletor


            /// <summary>
            /// Inserters are keyed by the set of active columns. Columns must arrive in ascending
            /// Index order with no duplicates; otherwise the key no longer identifies the set.
            /// </summary>
            public IInserter GetCreateInserter(Connection dbConnection,
                ICollection columns)
            {
                Inserter inserter = null;

                //  for small number of columns we use a long for all fields,
                //  for larger numbers we use a string consisting of 0s & 1s, the 1s represent
                //  the active columns.
                //  This is needed because the inserter is based on the active columns, commands
                //  for the same table but with different active columns are not equal and have
                //  to be re-created

                int nTotalColumns = _table.Columns.Count;

                // With at most 64 columns, each column takes one bit of a ulong. The first column
                // is the highest bit and the key is padded to the table's column count. Example
                // with 3 columns and active indexes 0 and 2: 101, which is 5.
                if (nTotalColumns <= MaxLong)
                {
                    //  this is the fast case

                    //  count position, this is required to generate a hash key
                    int nPosition = 0;

                    ulong nHashKey = 0;

                    foreach (Column column in columns)
                    {
                        // Each skipped index shifts in a zero bit.
                        for (; column.Index > nPosition; nPosition++)
                        {
                            nHashKey <<= 1;
                        } //for

                        nHashKey <<= 1;
                        nHashKey |= 1;
                        nPosition++;
                    } //foreach

                    // Trailing zeros make keys that share the same leading columns still differ by
                    // position.
                    for (; nTotalColumns > nPosition; nPosition++)
                    {
                        nHashKey <<= 1;
                    } //for

                    // Numeric and string keys never mix in one table, since the column count
                    // decides which kind is used.
                    inserter = _insertCommands[nHashKey] as Inserter;

                    if (inserter == null)
                    {
                        inserter = CreateInserter(dbConnection, columns);

                        _insertCommands[nHashKey] = inserter;
                    }
                }
                else
                {
                    //  this is the default case, normal confluence is slow

                    //  calculate hash key for StringBuilder
                    StringBuilder builder = new StringBuilder();

                    // For wider tables the key is a string of '0' and '1' characters. Trailing
                    // inactive columns are not padded, which is harmless because every key for a
                    // table comes from the same column count. Indexes 0 and 2 give "101".
                    int nPosition = 0;
                    foreach (Column column in columns)
                    {
                        if (column.Index > nPosition)
                        {
                            builder.Append('0', column.Index - nPosition);
                            nPosition = column.Index;
                        }

                        builder.Append('1');

                        nPosition++;
                    } //foreach

                    string sHashKey = builder.ToString();

                    //  lookup
                    inserter = _insertCommands[sHashKey] as Inserter;

                    if (inserter == null)
                    {
                        inserter = CreateInserter(dbConnection, columns);

                        _insertCommands[sHashKey] = inserter;
                    }
                }
 
                return inserter;
            }


            public void Dispose()
            {
              foreach (Inserter inserter in _insertCommands.Values)
              {
                // Each inserter is removed from the cache before the table is cleared.
                inserter.RemoveFromCache();
              }
              _insertCommands.Clear();
            }


            private Inserter CreateInserter(Connection dbConnection,
                ICollection columns)
            {
                return new Inserter(dbConnection, _table, columns, true);
            }
        }

        readonly private Hashtable _inserterCache = new Hashtable();
        readonly private Connection _dbConnection;

        public CommandCache( Connection dbConnection )
        {
            _dbConnection = dbConnection;

        }

        #region IDisposable Members

        public void Dispose()
        {
            //  this removes all commands for this table in the cache
            foreach (CachePerTable cachePerTable in _inserterCache.Values)
            {
                cachePerTable.Dispose();
            }
            _inserterCache.Clear();
        }

        #endregion


        /// <summary>
        /// This method requires the dbConnection because dataSets cannot adapt well
        /// to changing commands.  Ideally a new adapter would be created whenever
        /// there is a new connection. 
        /// </summary>
        public IDeletor GetCreateDeletor(ITable table,
            QueryElement whereClauses)
        {
            CachePerTable cachePerTable;

            // A per-table cache is created on first use. Tables are looked up by ITable key
            // equality.
            if (!_inserterCache.Contains(table))
            {
                cachePerTable = new CachePerTable(table);
                _inserterCache[table] = cachePerTable;
            }
            else
            {
                cachePerTable = (CachePerTable) _inserterCache[table];
            }

            //  lookup
            return cachePerTable.GetCreateDeletor(_dbConnection,
                whereClauses);
        } //method GetCreateDeletor
       

        public IInserter GetCreateInserter(ITable table,
              ICollection insertColumns)
        {
            CachePerTable cachePerTable;

            if (!_inserterCache.Contains(table))
            {
                cachePerTable = new CachePerTable(table);
                _inserterCache[table] = cachePerTable;
            }
            else
            {
              cachePerTable = (CachePerTable) _inserterCache[table];
            }

            //  lookup
            return cachePerTable.GetCreateInserter(_dbConnection, 
                insertColumns);
        } //method GetCreateInserter

    }
}
