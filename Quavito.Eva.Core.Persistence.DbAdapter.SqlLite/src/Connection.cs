/*
 * Adapts the ADO template persistence layer to SQLite through the Finisar provider. Connection
 * opens the SQLite connection and starts one read-write transaction on demand before the first
 * insert, update, delete or raw command, so writes collect until Commit or Rollback.
 * SqLiteCriterionBuilder rewrites the select text produced by the SQL Server builder into SQLite
 * syntax, and SqLiteTypeConverter reads byte values itself. SQLite errors are turned into the
 * framework Exception with the offending field and object attached. PatchService reads table
 * layouts by parsing the CREATE statements kept in sqlite_master, and renames tables by copy and
 * drop inside the connection's transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;

using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;

using Finisar.SQLite;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence.DbAdapter.PatchService;

namespace Quavito.Eva.Core.Persistence.DbAdapter.SqLite
{
    /// <summary>
    /// Builds and throws an Exception carrying an error number, the field involved and the
    /// persistent object, from a SQLite error raised while writing a row.
    /// </summary>
    class ExceptionEvaluator
    {
        /// <summary>
        /// Only SQLite errors that come with both a row and a command are converted; anything else
        /// returns normally so the caller can go on with its own handling.
        /// </summary>
        public static void Eval(System.Exception ex, IRow currentRow, string command, IDbCommand sqlCommand)
        {
            if (ex is Finisar.SQLite.SQLiteException && currentRow != null && sqlCommand != null)
            {
                Eval((Finisar.SQLite.SQLiteException)ex, currentRow, command, sqlCommand);
            }
        }

        /// <summary>
        /// Never returns normally: every path ends in the throw at the bottom.
        /// </summary>
        public static void Eval(Finisar.SQLite.SQLiteException ex, IRow currentRow, string command, IDbCommand sqlCommand)
        {
            Exception exception = null;
            using (Quavito.Services.Tracing.ScopeTrace st = new Quavito.Services.Tracing.ScopeTrace(AdapterTraces.Adapter.TraceVerbose, AdapterTraces.Adapter.Category + "ConvertToGOMAException(SqlException, IRow, string)"))
            {
                // The lowercased message must contain "unique" after its first character; a match
                // at index 0 does not count.
                if (ex.Message.ToLower().IndexOf("unique") > 0)
                {
                    exception = new Exception("Unique violation. (" + command + ")", ex);
                    exception.Number = ExceptionNumber.UniqueViolation;
                    foreach (Column column in currentRow.Columns())
                    {
                        if (column.MetaField != null)
                        {
                            object metaClass = column.MetaField.MetaClass;
                        }
                        break;
                    }
                }

                else
                {
                    exception = new Exception(ex.Message + " (" + command + ")", ex);
                    exception.Number = ExceptionNumber.DatabaseError;
                    // Non-key columns are tried first, so a message naming both a data column and
                    // the key points at the data column. The name match is case-sensitive and must
                    // also fall after the first character. Example: message "t.email may not be
                    // NULL" with columns id (key) and email gives Field = email's MetaField.
                    foreach (Column column in currentRow.Columns())
                    {
                        if (!column.PrimaryKey &&
                            ex.Message.IndexOf(column.Name) > 0)
                        {
                            exception.Field = column.MetaField;
                            break;
                        }
                    }

                    // Key columns are only tried when no other column name was found in the
                    // message.
                    if (exception.Field == null)
                    {
                        foreach (Column column in currentRow.Columns())
                        {
                            if (column.PrimaryKey &&
                                ex.Message.IndexOf(column.Name) > 0)
                            {
                                exception.Field = column.MetaField;
                                break;
                            }
                        }
                    }
                }

                // Only an InstanceRow has an object to attach; for other rows PersistentObject
                // stays unset.
                InstanceRow instanceRow = currentRow as InstanceRow;

                if (instanceRow != null)
                    exception.PersistentObject = instanceRow.Instance;

                exception.DatabaseException = true;
                exception.ExceptionType = Quavito.Services.Exceptions.ExceptionType.System;
                st.WriteLine("Exception: " + exception.ToString());
            }

            // Thrown after the using block, so the trace scope is closed before the exception
            // leaves.
            throw exception;
        }
    }

    /// <summary>
    /// Transactions are implicit here: the public BeginTransaction does nothing, and writes open
    /// one through StartTransaction.
    /// </summary>
    public class Connection : AdoTemplate.Connection
    {
        private readonly CriterionBuilder _builder = new SqLiteCriterionBuilder();

        public override CriterionBuilder Builder
        {
            get { return _builder; }
        }

        protected override Capabilities CreateCapabilities()
        {
            Capabilities capabilities = new Capabilities();
            capabilities.SupportsDefaultValues = true;
            capabilities.CaseSensitiveStringCompare = true;
            return capabilities;
        }

        protected override System.Data.IDbConnection DoConnect(string connectString)
        {
            System.Data.IDbConnection dbConn = new Finisar.SQLite.SQLiteConnection(connectString);
            // The connection is returned already open.
            dbConn.Open();
            return dbConn;
        }

        public override DbAdapter.PatchService.IPatchService GetPatchService()
        {
            return new PatchService(this);
        }

        /// <summary>
        /// Creating an inserter, deletor or updater opens a transaction if none is open, so all
        /// writes share it until Commit or Rollback.
        /// </summary>
        public override IInserter CreateInserter(ITable table, ICollection insertColumns)
        {
            this.StartTransaction();
            return base.CreateInserter(table, insertColumns);
        }

        public override IDeletor CreateDeletor(ITable table, QueryElement whereClauses)
        {
            this.StartTransaction();
            return base.CreateDeletor(table, whereClauses);
        }

        public override IUpdater CreateUpdater(ITable table)
        {
            this.StartTransaction();
            return base.CreateUpdater(table);
        }

        /// <summary>
        /// With no open transaction, Rollback and Commit do nothing instead of reaching the base.
        /// </summary>
        public override void Rollback()
        {
            if (DbTransaction != null)
                base.Rollback();
        }

        public override void Commit()
        {
            if (DbTransaction != null)
                base.Commit();
        }

        protected override void PostConnect()
        {
            // Replaces the base converter with one that reads Byte targets through Convert.ToByte.
            base.TypeConverter = new SqLiteTypeConverter();
        }

        public override IQueryResult ExecuteFunctionQuery(FunctionQuery query)
        {
            return base.ExecuteFunctionQuery(query);
        }

        /// <summary>
        /// Ignores every public request, read-only included; only StartTransaction begins a
        /// transaction, by calling the base method directly.
        /// </summary>
        public override void BeginTransaction(bool readOnly)
        {
        }

        public override IQueryResult ExecuteQuery(BaseQuery query)
        {
            return base.ExecuteQuery(query);
        }

        /// <summary>
        /// Raw commands also run inside the on-demand transaction, so a later Rollback undoes them
        /// too; PatchService.RenameTable depends on this.
        /// </summary>
        public override void Execute(string commandString, bool suppressException)
        {
            StartTransaction();
            base.Execute(commandString, suppressException);
        }

        /// <summary>
        /// When the evaluator recognises a SQLite error it throws, and the base handling is not
        /// reached; otherwise the base handling runs.
        /// </summary>
        public override  void EvalException(System.Exception ex, IRow currentRow, string command, IDbCommand sqlCommand)
        {
            ExceptionEvaluator.Eval(ex, currentRow, command, sqlCommand);
            base.EvalException(ex, currentRow, command, sqlCommand);
        }

        /// <summary>
        /// Opens a read-write transaction only when DbTransaction is null, so repeated calls reuse
        /// the open one.
        /// </summary>
        private void StartTransaction()
        {
            if (DbTransaction == null)
                base.BeginTransaction(false);
        }
    }

    /// <summary>
    /// The SQL Server builder's text in SQLite's dialect: "SELECT TOP n ..." becomes "SELECT ... LIMIT n"
    /// and "CONVERT(char, col)" becomes "CAST(col AS TEXT)".
    /// </summary>
    public class SqLiteCriterionBuilder : SqlCriterionBuilder
    {
        private const string Top = "SELECT TOP ";

        public override string BuildSelect(BaseQuery baseQuery, IHostVariableContainer hostVariableContainer)
        {
            return TopToLimit(base.BuildSelect(baseQuery, hostVariableContainer));
        }

        public override void VisitSubQuery(SubQuery subQuery)
        {
            // Only the text this subquery appends is converted: its start offset is kept, that
            // tail is cut off and the converted text appended, so earlier text of the outer
            // statement is left for BuildSelect to convert.
            int start = Builder.Length;
            base.VisitSubQuery(subQuery);
            string sql = TopToLimit(Builder.ToString(start, Builder.Length - start));
            Builder.Length = start;
            Builder.Append(sql);
        }

        public override void VisitIsLikeCriterion(IsLikeCriterion isLikeCriterion)
        {
            int start = Builder.Length;
            base.VisitIsLikeCriterion(isLikeCriterion);
            string column = isLikeCriterion.Column.Name;
            // The replacement is limited to the range this criterion appended, so the same column
            // elsewhere in the statement is untouched.
            Builder.Replace("CONVERT(char, " + column + ")", "CAST(" + column + " AS TEXT)", start, Builder.Length - start);
        }

        /// <summary>
        /// The LIMIT goes to the end of its select: the end of the text, or the bracket that closes
        /// the sub-select.
        /// </summary>
        private static string TopToLimit(string sql)
        {
            int start;
            // Each pass removes one TOP, so the loop ends when none are left; nested selects are
            // handled one per pass.
            while ((start = sql.IndexOf(Top)) >= 0)
            {
                int count = start + Top.Length;
                // count is the index of the number after TOP, end the index of the space that
                // follows it.
                int end = sql.IndexOf(" ", count);
                int depth = 0;
                int close = end;
                // Scans forward from the number counting brackets; the first ')' that takes depth
                // below zero closes the sub-select and close stays on it, otherwise close reaches
                // the end of the text.
                while (close < sql.Length && depth >= 0)
                {
                    if (sql[close] == '(')
                        depth++;
                    else if (sql[close] == ')')
                        depth--;
                    if (depth >= 0)
                        close++;
                }
                // Keeps "SELECT " (seven characters), moves the count to the end. Example: "x IN
                // (SELECT TOP 1 id FROM t)" becomes "x IN (SELECT id FROM t LIMIT 1)".
                sql = sql.Substring(0, start + 7) + sql.Substring(end + 1, close - end - 1)
                    + " LIMIT " + sql.Substring(count, end - count) + sql.Substring(close);
            }
            return sql;
        }
    }

    public class SqLiteTypeConverter : TypeConverter
    {
        public override object DbToSystemType(object dbValue, System.Type targetType)
        {
            object newObj;
            // Byte targets are converted here; every other type goes to the base converter.
            if (System.Type.GetTypeCode(targetType) == TypeCode.Byte)
                newObj = Convert.ToByte(dbValue);
            else
                newObj = base.DbToSystemType(dbValue, targetType);
            return newObj;
        }
    }

    /// <summary>
    /// Reads and changes the schema through the SQLite connection it was created with.
    /// </summary>
    public class PatchService : IPatchService
    {
        private Connection _conn;

        public PatchService(Connection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// Copies the rows into a new table and drops the old one, then returns the table read back
        /// under the new name, or null if it is not found.
        /// </summary>
        public DbAdapter.PatchService.ITable RenameTable(DbAdapter.PatchService.ITable table, string newName)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("CREATE TABLE [");
            sql.Append(EscapeIdentifier(newName));
            sql.Append("] AS SELECT * FROM [");
            sql.Append(EscapeIdentifier(table.Name));
            sql.Append("];DROP TABLE [");
            sql.Append(EscapeIdentifier(table.Name));
            sql.Append("]");

            // In the connection's transaction, so that a rollback takes the rename back.
            _conn.Execute(sql.ToString(), false);

            return ReadTable(newName);
        }

        public DbAdapter.PatchService.ITable[] GetTables()
        {
            ArrayList tables = new ArrayList();
            // Lists every table in sqlite_master and builds one Table for each from its stored
            // CREATE text.
            SQLiteCommand cmd = _conn.DbConnection.CreateCommand() as SQLiteCommand;
            cmd.CommandText = "SELECT name, sql FROM sqlite_master WHERE type='table'";
            using (SQLiteDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    tables.Add(ReadTable(dr["name"] as string, dr["sql"] as string));
                }
                dr.Close();
            }
            return (DbAdapter.PatchService.ITable[])tables.ToArray(typeof(DbAdapter.PatchService.ITable));
        }

        public void ForeachRow(DbAdapter.PatchService.ITable table, DbAdapter.PatchService.ProcessRowMethod processor)
        {
        }

        private DbAdapter.PatchService.ITable ReadTable(string name)
        {
            DbAdapter.PatchService.ITable table = null;
            SQLiteCommand cmd = _conn.DbConnection.CreateCommand() as SQLiteCommand;
            // The name is escaped as a quoted literal, since it is placed inside the query text.
            cmd.CommandText = "SELECT sql FROM sqlite_master WHERE type='table' AND name='" + EscapeLiteral(name) + "'";
            using (SQLiteDataReader dr = cmd.ExecuteReader())
            {
                // Stays null when no table has that name.
                if (dr.Read())
                    table = ReadTable(name, (string)dr["sql"]);

                dr.Close();
            }
            return table;
        }

        private DbAdapter.PatchService.ITable ReadTable(string name, string sql)
        {
            return new DbAdapter.PatchService.Table(name, GetColumnsFromSQL(sql));
        }

        private DbAdapter.PatchService.IColumn[] GetColumnsFromSQL(string sql)
        {
            DbAdapter.PatchService.IColumn[] columns = null;
            // The column list lies between the first '(' and the last ')'; with no '(' after
            // position 0, or no ')' after it, the result is null.
            int start = sql.IndexOf("(");
            int end = sql.LastIndexOf(")");

            if ((start > 0) && (end > start))
            {
                ArrayList cols = new ArrayList();
                string colSql = sql.Substring(start + 1, end - start - 1);
                // Tabs become spaces and line breaks are dropped, so a definition written over
                // several lines is read as one.
                colSql = colSql.Replace('\t', ' ');
                colSql = colSql.Replace("\r", "");
                colSql = colSql.Replace("\n", "");

                ReadNextColumn(cols, colSql.Trim());

                columns = (DbAdapter.PatchService.IColumn[])cols.ToArray(typeof(DbAdapter.PatchService.IColumn));
            }

            return columns;
        }

        private void ReadNextColumn(ArrayList columns, string sql)
        {
            if (sql.Length == 0)
                return;

            // The name ends at the first space, or at the comma or end of a column written without
            // a type (as SQLite records BLOB columns of a copied table). Quotes are not part of it.
            int pos = sql.IndexOfAny(new char[] { ' ', ',' });
            if (pos == -1)
                pos = sql.Length;

            string colName = sql.Substring(0, pos);
            // A table constraint, matched without regard to case, is skipped as a whole up to its
            // next top-level comma.
            if (colName.ToLower() == "constraint")
            {
                ReadNextColumn(columns, this.EatConstraint(sql));
            }
            else
            {
                // Example: "a, b INTEGER" gives name "a" and rest ", b INTEGER"; the next overload
                // then reads an empty type for a and carries on with "b INTEGER".
                ReadNextColumn(columns, colName.Trim('"', '[', ']', '`'), sql.Substring(pos).Trim());
            }
        }

        private void ReadNextColumn(ArrayList columns, string colName, string sql)
        {
            // The type ends at a space or bracket, the definition at the next comma outside
            // brackets, so DECIMAL(10,3) is read as the type DECIMAL.
            int pos = sql.IndexOfAny(new char[] { ' ', '(' });
            int comma = EndOfDefinition(sql);
            // A result equal to the length means this is the last definition.
            if (comma == sql.Length)
                comma = -1;
            int end = -1;

            if (pos > -1)
            {
                if (comma > -1)
                {
                    // Example: "DECIMAL(10,3) NOT NULL, qty INT" gives the type "DECIMAL"; the
                    // rest of this definition is dropped and "qty INT" is read next.
                    end = (pos < comma) ? pos : comma;
                }
                else
                {
                    end = pos;
                }
            }
            else if (comma > -1)
            {
                end = comma;
            }
            else
            {
                // With no space, bracket or comma, the whole rest is the type.
                end = sql.Length;
            }
            string colProps = sql.Substring(0, end);

            columns.Add(new DbAdapter.PatchService.Column(colName, colProps));

            if (comma > -1)
            {
                // Recurses once per remaining definition, so the depth of the call stack grows
                // with the number of columns.
                ReadNextColumn(columns, sql.Substring(comma + 1).Trim());
            }
        }

        private string EatConstraint(string sql)
        {
            // Returns what follows the constraint's top-level comma, or an empty string when the
            // constraint is the last definition.
            int pos = EndOfDefinition(sql);
            string rest = "";

            if (pos < sql.Length)
            {
                rest = sql.Substring(pos + 1);
            }
            return rest.Trim();
        }

        /// <summary>
        /// Returns the index of the first comma outside brackets, or of a ')' that closes more
        /// brackets than were opened, or the length when there is neither.
        /// </summary>
        private static int EndOfDefinition(string sql)
        {
            int pos = 0;
            bool done = false;
            int parens = 0;

            while (pos < sql.Length && !done)
            {
                if (sql[pos] == '(')
                {
                    parens++;
                }
                else if (sql[pos] == ')')
                {
                    parens--;
                }
                else if (sql[pos] == ',' && parens <= 0)
                {
                    done = true;
                }

                if (parens < 0)
                {
                    done = true;
                }

                if (!done)
                    pos++;
            }
            return pos;
        }

        private static string EscapeIdentifier(string name)
        {
            // Doubles ']' so the name stays inside the square-bracket quoting; null stays null.
            return name == null ? null : name.Replace("]", "]]");
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL string; null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
