/*
 * Deletes stale entries from one lookup table chosen by name, together with each entry's
 * ValueEntry, and offers a list of lookup table names for the property editor. Run turns
 * NumberDays into a cutoff time and passes it to RemoveOldLookupEntries. That method finds the
 * table and queries entries last requested before the cutoff. It deletes them in batches of about
 * 500, and each batch is committed in its own write transaction. Any failure is logged and posted
 * as an ExecutionFailed task, and the step then returns ActionState.Error.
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
    public class RemoveLookupEntries : JobStep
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
        /// Compared for equality with LookupTable.Name. If no table has that name, the step ends
        /// with ActionState.Error.
        /// </summary>
        string _lookupTableName;
        [TypeConverter(typeof(LookupTableListTypeConverter))]
        [Description("The LookupTable where the Entries are")]
        public string LookupTableName
        {
            get
            {
                return _lookupTableName;
            }
            set
            {
                _lookupTableName = value;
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
                    // Needs Job and Job.Environment to be set. Job.Run assigns the step's Job
                    // before calling Run.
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
            // Example: NumberDays 10 on the 20th at 08:00 gives a cutoff of the 10th at 08:00.
            DateTime dt = DateTime.Now.AddDays(-_numberDays);
            string scStepName = "RemoveLookupEntries";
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
            string strMessage = string.Format("Removing LookupEntries older than {0} days"
                            , _numberDays);
            // Opened before the try, so the finally block can always reach the transaction that is
            // current.
            ITransaction tx = App.WriteTransaction();
            IReadSet set = null;
            IReadSet rsEntries = null;
            try
            {
                lc.Info(strMessage);

                Query q = App.CreateQuery(typeof(LookupTable));
                q.Criterion = q.Field("Name") == _lookupTableName; //load lookuptable
                
                set = q.Execute();
                LookupTable node = null;
                // If several tables share the name, only the first row returned is used.
                if (set.Count > 0)
                    node = set[0] as LookupTable;
                else
                {
                    // Caught just below, so this becomes a logged error and a task rather than
                    // escaping Run.
                    throw new Exception("No Lookuptable selected in JobStep " + "RemoveLookupEntries" + ".");
                }
                if (node != null)
                {
                    Query qEntries = App.CreateQuery(typeof(LookupTableEntry));
                    // Strictly less than: an entry requested exactly at the cutoff is kept.
                    qEntries.Criterion = qEntries.Field("LastRequested") < d;
                    qEntries.Criterion &= qEntries.Field("LookupTable") == node;

                    rsEntries = qEntries.Execute();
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
                        // count includes deleted ValueEntry objects, so a batch can close at 501.
                        // For example, with count at 499, an entry with a value adds two. After
                        // the commit a fresh transaction takes the next batch.
                        if (count >= 500)
                        {
                            count = 0;
                            CommitDisposeClearCache(ref tx);
                            tx = App.WriteTransaction();
                        }
                    }
                    // iAll counts matched entries only, not their ValueEntry objects.
                    strMessage = string.Format("{0} LookupEntries older than {1} days removed. ", iAll, _numberDays);
                    lc.Info(strMessage);
                }
            }
            catch (Exception ex)
            {

                // Batches committed before the failure stay deleted, and the finally block still
                // commits the open transaction.
                strMessage = ex.Message + " Could not remove all LookupEntries.";
                lc.Exception(ex);
                rc = ActionState.Error;
                Job.Environment.AddTask(TaskMessage.ExecutionFailed, strMessage);
            }
            finally
            {
                // Commits the last, partial batch on both the normal and the error path.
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
    
    #region LookupTableListTypeConverter

    /// <summary>
    /// Create a list of all available <see cref="LookuTables"/>
    /// and add it to the list.
    /// </summary>
    public class LookupTableListTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {

            // false lets the user type a name that is not in the offered list.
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
                
                // Tables from every lookup table type of the job's node go into one list, so a
                // name used in two types appears twice.
                foreach(LookupTableType node in wb.Job.JobDef.Node.LookupTableTypes)
                {
                    foreach (LookupTable table in node.LookupTables)
                        strCol.Add(table.Name);
                }
            }

            return new StandardValuesCollection(strCol);
        }

        
    }
    #endregion
}
