/*
 * Represents the link table behind a relationship, with one oid column for each side, and tracks
 * pending link rows before they reach the database. Rows live in knownRows_, keyed by the string
 * GetID builds from their two oids. insert stages a row as Insert, AddExisting records one as
 * Actual, and each row's state decides what Commit does with it. Commit sends all Delete rows
 * first, then all Insert rows, and then clears the dictionary; Rollback clears it without writing.
 * CommitDeleted sends only the deletes and marks them Invalid. The two DeleteDataInDB overloads
 * delete at once and then keep matching pending inserts from being written.
 */
using System;
using System.Text;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Criterion = Quavito.Eva.Core.Persistence.Criterions.Criterion;
using t = System.Diagnostics.Trace;

namespace Quavito.Eva.Core.Persistence
{
    /// <summary>
    /// Summary description for MappingTable.
    /// </summary>
    public class MappingTable : ITable
    {
        private readonly MetaRelationship relationship_;
        private readonly RowDictionary knownRows_;
        private readonly string name_;
        /// <summary>
        /// Equality on both oid columns, built once in the constructor and used for every two-key
        /// delete.
        /// </summary>
        private readonly QueryElement keyClause_;
        private readonly Columns columns_ = new Columns();

        internal MappingTable(MetaRelationship relationship, string name)
        {
            this.relationship_ = relationship;
            this.name_ = name;

            InstanceTable table1 = this.relationship_.FirstClass.Table;
            InstanceTable table2 = this.relationship_.SecondClass.Table;

            string name1, name2;
            // A relationship from a class to itself needs two distinct column names. A table named
            // Person gives Person_1oid and Person_2oid, while tables Order and Item give Order_oid
            // and Item_oid.
            if (table1 == table2)
            {
                name1 = table1.Name + "_1oid";
                name2 = table2.Name + "_2oid";
            }
            else
            {
                name1 = table1.Name + "_oid";
                name2 = table2.Name + "_oid";
            }

            // The new Column objects are not kept in locals; the loop below reads them back from
            // columns_, and the rest of the class treats index 0 as the first class's oid and
            // index 1 as the second's.
            new Column(this, name1, table1.PrimaryKey);
            new Column(this, name2, table2.PrimaryKey);

            // Chains one Equal criterion per column with &=, so the key clause matches a row only
            // on both oids.
            foreach (Column column in this.columns_)
            {
                var criterion = new Criterion(column);
                criterion.CriterionType = CriterionType.Equal;
                if (this.keyClause_ == null)
                {
                    keyClause_ = criterion;
                }
                else
                {
                    this.keyClause_ &= criterion;
                }
            }

            // The table registers itself in the context's table list once its columns and key
            // clause are ready.
            this.knownRows_ = new RowDictionary(this);
            this.Context.Tables.Attach(this);
        }

        public void PostBuild(MetaClass metaClass)
        {
		}

        /// <summary>
        /// Sends every row in the Delete state in one batch and marks each one Invalid. A following
        /// Commit picks up only Delete and Insert rows, so it neither deletes these rows again nor
        /// inserts them.
        /// </summary>
        internal void CommitDeleted()
        {
            IConnection connection = this.Context.Session.Connection;
            RowCollection deleteRows = new RowCollection(this);
            foreach (MappingRow mappingRow in this.knownRows_)
            {
                RowState state = mappingRow.State;

                switch (state)
                {
                    case RowState.Delete:
                        deleteRows.insert(mappingRow);
                        mappingRow.SetState(RowState.Invalid);
                        break;
                }
            }

            // When no row is in the Delete state, nothing is sent and no access event is raised.
            if (deleteRows.Count > 0)
            {
                DbAdapter.IDeletor deletor = connection.CreateDeletor(this, this.KeyClause);
                if (this.Context.AccessAdapterRegistered)
                {
                    var args = new AdapterAccessEventArgs(AdapterAccessType.Delete, "MappingTable");
                    this.Context.RaiseAccessAdapter(this, args);
                }
                if (GomaTrace.AdapterAccessDeleteSwitch.TraceVerbose)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Delete in mapping table ");
                    builder.Append(this.name_);
                    builder.Append("' with criterion : ");
                    this.KeyClause.TraceInfo(builder);
                    GomaTrace.WriteLine(builder.ToString());
                }
                deletor.Execute(deleteRows);
            }
        }

        /// <summary>
        /// Deletes go out before inserts, and Actual, Invalid and Update rows are written by
        /// neither pass. Afterwards all tracked rows are dropped whatever their state, so the
        /// dictionary starts empty for the next round.
        /// </summary>
        public void Commit()
        {
            IConnection connection = this.Context.Session.Connection;
            RowCollection insertRows = new RowCollection(this);
            RowCollection deleteRows = new RowCollection(this);
            foreach (IRow mappingRow in this.knownRows_)
            {
                RowState state = mappingRow.State;
                switch (state)
                {
                    case RowState.Delete:
                        deleteRows.insert(mappingRow);
                        break;
                }
            }

            if (deleteRows.Count > 0)
            {
                DbAdapter.IDeletor deletor = connection.CreateDeletor(this, this.KeyClause);
                if (this.Context.AccessAdapterRegistered)
                {
                    var args = new AdapterAccessEventArgs(AdapterAccessType.Delete, "MappingTable");
                    this.Context.RaiseAccessAdapter(this, args);
                }
                if (GomaTrace.AdapterAccessDeleteSwitch.TraceVerbose)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Delete in mapping table ");
                    builder.Append(this.name_);
                    builder.Append("' with criterion : ");
                    this.KeyClause.TraceInfo(builder);
                    GomaTrace.WriteLine(builder.ToString());
                }
                deletor.Execute(deleteRows);
            }

            foreach (MappingRow mappingRow in this.knownRows_)
            {
                RowState state = mappingRow.State;
                switch (state)
                {
                    case RowState.Insert:
                        insertRows.insert(mappingRow);
                        break;
                    case RowState.Actual:
                    case RowState.Delete:
                        break;
                    case RowState.Invalid:
                    case RowState.Update:
                        break;
                }
            }

            if (insertRows.Count > 0)
            {
                IInserter inserter = connection.CreateInserter(this, this.Columns.Array());
                if (this.Context.AccessAdapterRegistered)
                {
                    var args = new AdapterAccessEventArgs(AdapterAccessType.Read, "MappingTable");
                    this.Context.RaiseAccessAdapter(this, args);
                }
                if (GomaTrace.AdapterAccessInsertSwitch.TraceVerbose)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Insert of MappingTable");
                    builder.Append("' with query: ");
                    this.KeyClause.TraceInfo(builder);
                    GomaTrace.WriteLine(builder.ToString(), GomaTrace.AdapterAccessTag);
                }
                inserter.Execute(insertRows, true);
            }
            this.knownRows_.clear();
        }

        /// <summary>
        /// Discards staged rows without touching the database.
        /// </summary>
        public void Rollback()
        {
            this.knownRows_.clear();
        }

        internal RowDictionary Rows
        {
            get { return this.knownRows_; }
        }

        /// <summary>
        /// Records a link already known to exist, placing the given data's oid in its own column as
        /// chosen by dataIsFirst. A row already tracked under the same id keeps its current state,
        /// such as Insert or Delete.
        /// </summary>
        internal void AddExisting(Data data, object OidValue, bool dataIsFirst)
        {
            object[] values;
            if (dataIsFirst)
            {
                values = new object[] {data.OidValue, OidValue};
            }
            else
            {
                values = new object[] {OidValue, data.OidValue};
            }
            // The id is the two oids' strings, each prefixed with its length, so different pairs
            // give different ids.
            string id = GetID(values);
            MappingRow row = this.knownRows_[id] as MappingRow;
            if (row == null)
            {
                row = new MappingRow(this, values, RowState.Actual);
                this.knownRows_.insert(id, row);
            }
        }

        /// <summary>
        /// Stages a new link; if the pair is already tracked, its row is switched to Insert
        /// whatever state it had. The table then registers with the context's changed-data manager.
        /// </summary>
        internal void insert(Data firstData, Data secondData)
        {
            object[] values = new object[] {firstData.OidValue, secondData.OidValue};
            string id = GetID(values);
            MappingRow row = knownRows_[id] as MappingRow;
            if (row == null)
            {
                row = new MappingRow(this, values, RowState.Insert);
                this.knownRows_.insert(id, row);
            }
            else
            {
                row.Update(values, RowState.Insert);
            }
            Context.TxCheck(TXType.Read);
            this.Context.ChangedDataManager.AddChangedMappingTable(this);
        }

        /// <summary>
        /// Deletes at once every link row whose column for this side (index 0 for the first member,
        /// 1 otherwise) holds the object's oid. The row built here carries that oid, with null on
        /// the other side, as the values for the single-column criterion.
        /// </summary>
        internal void DeleteDataInDB(Data data, bool firstMember)
        {
            object[] values;
            if (firstMember)
            {
                values = new object[] {data.OidValue, null};
            }
            else
            {
                values = new object[] {null, data.OidValue};
            }
            MappingRow row = new MappingRow(this, values, RowState.Delete);
            Criterion criterion;
            if (firstMember)
            {
                criterion = new Criterion(this.columns_[0]);
            }
            else
            {
                criterion = new Criterion(this.columns_[1]);
            }
            criterion.CriterionType = CriterionType.Equal;
            using (DbAdapter.IDeletor deletor = this.Context.Session.Connection.CreateDeletor(this, criterion))
            {
                if (this.Context.AccessAdapterRegistered)
                {
                    var args = new AdapterAccessEventArgs(AdapterAccessType.Delete, "MappingTable");
                    this.Context.RaiseAccessAdapter(this, args);
                }
                if (GomaTrace.AdapterAccessDeleteSwitch.TraceVerbose)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Delete in mapping table ");
                    builder.Append(this.name_);
                    builder.Append("' with criterion : ");
                    criterion.TraceInfo(builder);
                    GomaTrace.WriteLine(builder.ToString());
                }
                // The transaction is checked for writing just before the delete is executed.
                this.Context.TxCheck(TXType.Write);
                deletor.Execute(row);
            }
            int i;
            if (firstMember)
            {
                i = 0;
            }
            else
            {
                i = 1;
            }

            // Pending Insert rows for this side's oid are marked Invalid so that the next Commit
            // does not write them back.
            foreach (MappingRow mappingRow in this.knownRows_)
            {
                RowState state = mappingRow.State;
                switch (state)
                {
                    case RowState.Insert:
                        if (mappingRow[this.Columns[i]] == data.OidValue)
                        {
                            mappingRow.SetState(RowState.Invalid);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Deletes one link. A tracked row is first removed from the dictionary, and if it was only
        /// staged as Insert, nothing is sent to the database. An untracked pair gets a fresh Delete
        /// row to carry its two oids for the key clause.
        /// </summary>
        internal void DeleteDataInDB(Data firstData, Data secondData)
        {
            bool existInDB = true;
            object[] values = {firstData.OidValue, secondData.OidValue};
            string id = GetID(values);
            MappingRow row = this.knownRows_[id] as MappingRow;
            if (row != null)
            {
                this.knownRows_.remove(id);
                if (row.State == RowState.Insert)
                {
                    existInDB = false;
                }
            }
            else
            {
                row = new MappingRow(this, values, RowState.Delete);
            }

            if (existInDB)
            {
                DbAdapter.IDeletor deletor = this.Context.Session.Connection.CreateDeletor(this, this.KeyClause);
                if (this.Context.AccessAdapterRegistered)
                {
                    var args = new AdapterAccessEventArgs(AdapterAccessType.Delete, "MappingTable");
                    this.Context.RaiseAccessAdapter(this, args);
                }
                if (GomaTrace.AdapterAccessDeleteSwitch.TraceVerbose)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Delete in mapping table ");
                    builder.Append(this.name_);
                    builder.Append("' with criterion : ");
                    this.KeyClause.TraceInfo(builder);
                    GomaTrace.WriteLine(builder.ToString());
                }
                deletor.Execute(row);
            }
            foreach (MappingRow mappingRow in this.knownRows_)
            {
                RowState state = mappingRow.State;
                switch (state)
                {
                    case RowState.Insert:
                        if (mappingRow[this.Columns[0]] == firstData &&
                            mappingRow[this.Columns[1]] == secondData)
                        {
                            mappingRow.SetState(RowState.Invalid);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Joins each value's string form as length, colon, text. Oids 12 and 7 give 2:121:7, while
        /// 1 and 27 give 1:12:27, so the two pairs differ. A null value throws at ToString.
        /// </summary>
        private static string GetID(object[] values)
        {
            StringBuilder builder = new StringBuilder(64);
            foreach (object obj in values)
            {
                string text = obj.ToString();
                builder.Append(text.Length).Append(':').Append(text);
            }
            return builder.ToString();
        }

        protected internal MetaRelationship MetaRelationship
        {
            get { return this.relationship_; }
        }

        public QueryElement KeyClause
        {
            get { return this.keyClause_; }
        }

        public Columns Columns
        {
            get { return this.columns_; }
        }

        public string Name
        {
            get { return this.name_; }
        }

        /// <summary>
        /// The context comes from the relationship, not from a field of this table.
        /// </summary>
        public Context Context
        {
            get { return this.relationship_.Context; }
        }
    }
}
