/*
 * Deletes stale lookup entries, and each entry's ValueEntry, from every lookup table under one
 * lookup table type chosen by name, and offers a list of type names for the property editor. Run
 * turns NumberDays into a cutoff time and calls RemoveOldLookupEntries. That method finds the type
 * and goes through its tables one by one, querying each table's entries last requested before the
 * cutoff. Deletions are committed in batches of about 500 and again at the end of each table, with
 * a new write transaction opened each time. A failure stops the remaining tables, is posted as an
 * ExecutionFailed task and makes the step return ActionState.Error.
 */
using System;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.Data;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Eva.Core;
using ixneVio.Api;

namespace ixneVio.ClassLib.Jobs
{
    /// <summary>
    /// JobStep queried the database for <see cref="LookupEntry"/> objects and when <see cref="LookupEntry.LastRequested"/>
    /// is lder than ... days the entries are removed
    /// </summary>
    [Serializable]
    public class RemoveTableTypesLookupEntries : JobStep
    {
        #region Properties

        /// <summary>
        /// Run subtracts this from the current time. With 10, a run at noon deletes entries last
        /// requested before noon ten days earlier, and 0 puts the cutoff at the moment of the run.
        /// </summary>
        int _numberDays = 10;
        [Description("Remove LookupEntries Older than ...Days")]
        public int NumberDays
        {
            get
            {
                return _numberDays;
            }
            set
            {
                _numberDays = value;
            }
        }
        /// <summary>
        /// Compared for equality with LookupTableType.Name. If no type has that name, the step ends
        /// with ActionState.Error.
        /// </summary>
        string _lookupTableTypeName;
        [TypeConverter(typeof(LookupTableTypeListTypeConverter))]
        [Description("The LookupTableType where the Lookuptables are")]
        public string LookupTableTypeName
        {
            get
            {
                return _lookupTableTypeName;
            }
            set
            {
                _lookupTableTypeName = value;
            }

        }

        #endregion

        #region Log handling
        [NonSerialized]
        LogContext _lc;

        [Browsable(false)]
        protected LogContext lc
        {
            get
            {
                if (_lc == null)
                {
                    // Uses the same context name as RemoveLookupEntries, so log lines from both
                    // steps share that label. Job.Environment must be set first.
                    _lc = Job.Environment.CreateLogContext("RemoveLookupEntries", "");
                }
                return _lc;
            }
        }
        #endregion

        /// <summary>
        /// Execute this instance.
        /// Creates a <see cref="DateTime">DateTime</see>. If
        /// <see cref="LookupEntry.LastRequested"/>
        /// is less then DateTime <see cref="LookupEntry"/> objects will
        /// be removed
        /// </summary>
        /// <returns>The result of the execution</returns>
        public override ActionState Run()
        {
            // Example: NumberDays 3 on the 5th at 14:00 gives a cutoff of the 2nd at 14:00.
            DateTime dt = DateTime.Now.AddDays(-_numberDays);
            string scStepName = "RemoveLookupTableTypes LookupTable Entries";
            ActionState rc = ActionState.Ok;
            lc.Enter("Run");

            lc.Action = scStepName;
            lc.Info("Starting {0}", scStepName);
            // rc is passed by ref so the helper can change it to Error. Otherwise it stays Ok.
            RemoveOldLookupEntries(ref rc, dt);
            lc.Info("Process {0} ended. ", scStepName);
            lc.Leave();
            return (rc);
        }

        /// <summary>
        /// Remove old lookup entries from database
        /// </summary>
        /// <param name="rc">The execution state of this instance</param>
        /// <param name="d">DateTime to bew used to remove <see cref="LookupEntry"/> objects</param>
        private void RemoveOldLookupEntries(ref ActionState rc, DateTime d)
        {
            string strMessage = string.Format("Removing LookupTableTypes LookupTable Entries older than {0} days"
                            , _numberDays);
            // Opened before the try, so the finally block can always reach the transaction that is
            // current.
            ITransaction tx = App.WriteTransaction();
            IReadSet set = null;
            IReadSet rsEntries = null;
            try
            {
                lc.Info(strMessage);

                Query q = App.CreateQuery(typeof(LookupTableType));
                q.Criterion = q.Field("Name") == _lookupTableTypeName; //load lookuptable type
                set = q.Execute();
                LookupTableType node = null;
                // If several types share the name, only the first row returned is used.
                if (set.Count > 0)
                    node = set[0] as LookupTableType;
                else
                {
                    // Caught just below and turned into a logged error, a task and
                    // ActionState.Error.
                    throw new Exception("No LookupTableType selected in JobStep " + "RemoveTableTypesLookupEntries" + ".");
                }
                if (node != null)
                {
                    // Tables are handled in the order the type lists them. An exception stops the
                    // loop, so later tables are left untouched.
                    foreach (LookupTable lk in node.LookupTables)
                    {
                        Query qEntries = App.CreateQuery(typeof(LookupTableEntry));
                        qEntries.Criterion = qEntries.Field("LastRequested") < d;
                        // Strictly less than, and limited to the current table lk.
                        qEntries.Criterion &= qEntries.Field("LookupTable") == lk;

                        rsEntries = qEntries.Execute();
                        // The batch counter restarts for each table. This matches the per-table
                        // commit below, which leaves an empty transaction.
                        int count = 0;
                        int iAll = rsEntries.Count;
                        foreach (LookupTableEntry entry in rsEntries)
                        {
                            if (entry.ValueEntry != null)
                            {
                                App.DeleteInstance(entry.ValueEntry);
                                count++;
                            }
                            App.DeleteInstance(entry);
                            count++;
                            // count includes deleted ValueEntry objects, so a batch can close at
                            // 501. For example, with count at 499, an entry with a value adds two.
                            if (count >= 500)
                            {
                                count = 0;
                                CommitDisposeClearCache(ref tx);
                                tx = App.WriteTransaction();
                            }
                        }
                        // Commits the rest of this table's deletions before it is logged. The new
                        // transaction opened after the last table is committed empty by the
                        // finally block.
                        if (!tx.IsCompleted)
                        {
                            CommitDisposeClearCache(ref tx);
                            tx = App.WriteTransaction();
                        }
                        // iAll counts matched entries in this table, not their ValueEntry objects.
                        strMessage = string.Format("{0} LookupEntries older than {1} days removed from LookupTable {2}. ", iAll, _numberDays, lk.Name);
                        lc.Info(strMessage);                
                    }
                }
            }
            catch (Exception ex)
            {

                // Tables already finished and batches already committed stay deleted. The finally
                // block also commits the open transaction.
                strMessage = ex.Message + " Could not remove all LookupEntries.";
                lc.Exception(ex);
                rc = ActionState.Error;
                Job.Environment.AddTask(TaskMessage.ExecutionFailed, strMessage);
            }
            finally
            {
                // Commits whatever the current transaction holds, on both the normal and the error
                // path.
                if (!tx.IsCompleted)
                {
                    CommitDisposeClearCache(ref tx);
                }
            }
        }
        /// <summary>
        /// To complete the current transaction, dispose it and
        /// to clear the caches.
        /// </summary>
        /// <param name="tx">The current transaction</param>
        private void CommitDisposeClearCache(ref ITransaction tx)
        {
            // Commit must precede Dispose. Clearing the caches after each batch drops objects
            // loaded so far.
            tx.Commit();
            tx.Dispose();
            App.ClearCaches();

        }

    }

    #region LookupTableTypeListTypeConverter

    /// <summary>
    /// Create a list of all available <see cref="LookuTables"/>
    /// and add it to the list.
    /// </summary>
    public class LookupTableTypeListTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {

            // false lets the user type a type name that is not offered.
            return false;
        }

        public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            WorkflowBox wb = context.Instance as WorkflowBox;

            if (wb == null)
            {
                // Returning null gives no list when the edited object is not a workflow box.
                return null;
            }
            System.Collections.Specialized.StringCollection strCol = new System.Collections.Specialized.StringCollection();
            // Needs wb.Job with LocalApp and JobDef.Node set. JobDef is not serialized, so it must
            // be assigned at runtime.
            Quavito.Eva.Core.Application app = wb.Job.LocalApp;
            using (app.ReadTransaction())
            {

                // Lists the name of each lookup table type of the job's node, read inside one read
                // transaction.
                foreach (LookupTableType node in wb.Job.JobDef.Node.LookupTableTypes)
                    strCol.Add(node.Name);
            }

            return new StandardValuesCollection(strCol);
        }


    }
    #endregion
}
