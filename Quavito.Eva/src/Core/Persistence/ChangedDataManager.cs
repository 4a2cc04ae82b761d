/*
 * Keeps a stack of ChangedData scopes for one Context: CreateTransaction and CreateChangeSet push
 * a scope whose parent is the current one, and Commit and Rollback pop it, allowing this only for
 * the current top. Change notifications go into the current scope, reset the registered queries,
 * queue the data for the per-meta-class map and move the Context between Idle and Pending while
 * raising ChangeSetChanged. The Session's database transaction starts lazily, on the first TxCheck
 * or at once for TXMode.Immediately, and is committed or rolled back when a popped scope has no
 * parent transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quavito.Eva.Core.Persistence.Common;

using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Caching;

namespace Quavito.Eva.Core.Persistence
{
	internal class ChangedDataManager
	{
		#region QueryCache

		/// <summary>
		/// Queries registered through AddQueryExecuted; DataAddChanged, DataAddCreated,
		/// DataRemoveCreated and EvalWithDeletor call ResetQuery on each and empty the list, while
		/// DataAddChangedRelation does not.
		/// </summary>
		private readonly ArrayList _queryCache = new ArrayList();

		public void RemoveQueryCache()
		{
			ResetQueries();
		}

		public void AddQueryExecuted( Query query )
		{
			if (_queryCache != null)
				_queryCache.Add( query );
		}

		private void ResetQueries()
		{
			foreach (Query query in _queryCache)
				query.ResetQuery();

			_queryCache.Clear();
		}
		#endregion

		public bool IsEmpty
		{
			get
			{
				// Empty means every open scope is empty; with no scope open the loop does not run
				// and the result is true.
				foreach (ChangedData cd in _changedDatas)
					if (!cd.IsEmpty)
						return false;

				return true;
			}
		}


        /// <summary>
        /// Set once TxCheck has requested the database transaction, so later checks skip
        /// CheckStartDbTransaction; cleared when a pop leaves no current transaction.
        /// </summary>
        private bool _dbTransactionRunning = false;

        /// <summary>
        /// Every open scope, outermost first, since scopes are only appended when pushed; Commit
        /// and Rollback remove the popped entry.
        /// </summary>
        private ArrayList _changedDatas = new ArrayList();
        /// <summary>
        /// Data queued by AddChange4MetaClass and folded into _changedDataMap on the next
        /// ChangedData(MetaClass) lookup.
        /// </summary>
        private readonly ArrayList _notAddedToChangeMap = new ArrayList();
        /// <summary>
        /// Maps a MetaClass to a Hashtable of its changed Data; cleared only when the outermost
        /// scope ends, so entries gather across nested scopes.
        /// </summary>
        private readonly Hashtable _changedDataMap = new Hashtable();

        public ChangedDataManager( Context context )
        {
            _context = context;
            _session = _context.Session;
        }

        public Data[] GetData( DataState state )
        {
            // Each scope adds its data for the state into one shared table, and the array is
            // copied from the table's values, so its order follows Hashtable enumeration rather
            // than the order of change.
            Hashtable table = new Hashtable();

            foreach (ChangedData cd in _changedDatas)
                cd.AddData( state, table );

            Data[] data = new Data[ table.Count ];
            table.Values.CopyTo( data, 0 );
            return data;
        }

        public ChangeSet CreateChangeSet()
        {
            // A change set can only be the outermost scope: with any scope current the call fails,
            // naming a change set if one is open and a transaction otherwise.
            if (_currentChangedData != null)
            {
                if (_changeSet != null)
                    throw new Exception( ExceptionType.Warn, "Could not create change set during running change set." );
                else
                    throw new Exception( ExceptionType.Warn, "Could not create change set during running transaction." );
            }

            // _currentChangedData is null here, so the new scope has no parent.
            ChangedData transactionData = new ChangedData( this, _currentChangedData );
            _currentChangedData = transactionData;
            _changedDatas.Add( transactionData );
            _changeSet = new ChangeSet(_context.CacheManager, this, transactionData);

            return _changeSet;
        }

        #region TransactionOpening
        public Transaction CreateTransaction( TXMode openMode, TXType mode )
        {
            Transaction transaction = null;
            lock (this)
            {
                // A sub-transaction under a Read parent must itself be Read; parents of any other
                // type accept any mode.
                if (_currentChangedData != null)
                {
                    if (_currentChangedData.Transaction != null)
                    {
                        TXType parentType = _currentChangedData.Transaction.TransactionType;

                        if (parentType == TXType.Read && mode != TXType.Read)
                            throw new Exception( ExceptionType.Info, "Invalid sub transaction. The parent transaction is a read-transaction and the sub transaction is a " + mode + "-transaction." );
                    }
                }
                else if (GomaTrace.TransactionChangeSetSwitch.TraceInfo)
                {
                    string message = "ChanageDataManager.CreateTransaction (Open top most txn in " + openMode + " mode as " + mode + ")";
                    GomaTrace.WriteLine( _context, message );
                }

                // The scope is pushed before the Transaction is built, and _currentTransaction is
                // then read back from the scope rather than from the local.
                ChangedData changedData = new ChangedData( this, _currentChangedData );
                _currentChangedData = changedData;
                _changedDatas.Add( changedData );

                try
                {
                    transaction = new Transaction( _context.CacheManager, mode, changedData, false );
                    _currentTransaction = _currentChangedData.Transaction;

                    // Immediately starts the database transaction now; other modes leave it to the
                    // first TxCheck.
                    if (openMode == TXMode.Immediately)
                        CheckStartDbTransaction();
                }
                catch
                {
                    // If starting the database transaction fails, the new Transaction is disposed
                    // before the exception is rethrown.
                    if (transaction != null)
                        transaction.Dispose();

                    throw;
                }
            }

            return transaction;
        }

        public TransactionMissingEventResult TxCheck( TXType access )
        {
            TransactionMissingEventResult eventResult = null;
            lock (this)
            {
                // With no transaction, TransactionMissing handlers get a chance to open one; the
                // flag tells them whether only read access is needed, and the second check sees
                // any transaction they set.
                if (_currentTransaction == null)
                {
                    eventResult = _context.RaiseTransactionMissing( ( access == TXType.Read ) );
                }

                if (_currentTransaction == null)
                {
                    string mode;

                    if (access == TXType.Write)
                        mode = "change";
                    else
                        mode = "access";

                    throw new Exception( ExceptionType.Warn, "Try to " + mode + " an object without a running transaction." );
                }

                if (_currentChangedData == null)
                    throw new Exception(ExceptionType.Error, 1, "changed data does not exists");

                // The database transaction is requested on the first check only; the flag stays
                // set until a pop leaves no current transaction.
                if (!_dbTransactionRunning)
                {
                    CheckStartDbTransaction();
                    _dbTransactionRunning = true;
                }

                // Write access is refused in Read, UpgradeRead and CommitValidate transactions;
                // Write transactions accept both, and any other type throws.
                switch (_currentTransaction.TransactionType)
                {
                    case TXType.Read:
                    case TXType.UpgradeRead:
                        if (access == TXType.Write)
                            throw new Exception( ExceptionType.Warn, 2, Exception.Warn_2_TransactionIsReadOnly );

                        break;

                    case TXType.Write:
                        break;
                    case TXType.CommitValidate:
                        if (access == TXType.Write)
                            throw new Exception( ExceptionType.Warn, 2, "Try to change data in a commit validate phase" );
                        break;

                    default:
                        throw new Exception( ExceptionType.Warn, 2, "Invalid transaction mode: " + _currentTransaction.TransactionType );
                }
            }

            // Null unless TransactionMissing was raised.
            return eventResult;
        }

        public void DataAddChangedRelation( Data data, MetaField metaField, Data oldValue, Data newValue, RelationChangeType changeType )
        {
            // Relation changes are queued for the meta-class map but reset no queries and leave
            // the Context state alone.
            AddChange4MetaClass( data );
            _currentChangedData.AddChangedRelation( data, metaField, oldValue, newValue, changeType );
        }

        public void DataAddChanged( Data data, MetaField metaField )
        {
            // oldHasChanged stores IsEmptyWithParents from before the change and is read only when
            // HasChangeSetChanged is true.
            bool oldHasChanged = false;

            bool hasChangeSet = _context.HasChangeSetChanged;

            if (_queryCache.Count > 0)
                ResetQueries();

            if (hasChangeSet)
                oldHasChanged = _currentChangedData.IsEmptyWithParents;

            // Created data is queued by DataAddCreated instead.
            if (data.State != DataState.Created)
                AddChange4MetaClass( data );

            _currentChangedData.AddChangedValue( data, metaField );

            if (hasChangeSet)
            {
                // Pending is set and ChangeSetChanged raised only when the change flips the scope
                // chain between empty and non-empty; a change that leaves emptiness unchanged does
                // nothing here.
                if (oldHasChanged != _currentChangedData.IsEmptyWithParents)
                {
                    _context.SetState( ContextState.Pending );

                    if (_changeSet != null)
                        _context.RaiseChangeSetChanged( this, _changeSet );
                }
            }
            else
            {
                if (_context.State != ContextState.Pending)
                    _context.SetState( ContextState.Pending );
            }
        }

        public ArrayList GetDeleteQueries( MetaClass metaClass )
        {
            // While a change set is open its own scope answers, even when a nested transaction is
            // current.
            if (_changeSet != null)
                return _changeSet.ChangedData.GetDeleteQuery( metaClass );

            return _currentChangedData.GetDeleteQuery( metaClass );
        }

        public void DataAddCreated( Data data )
        {
            AddChange4MetaClass( data );

            bool oldHasChanged = false;

            bool hasChangeSet = _context.HasChangeSetChanged;

            if (_queryCache.Count > 0)
                ResetQueries();

            if (hasChangeSet)
                oldHasChanged = _currentChangedData.IsEmptyWithParents;

            _currentChangedData.AddCreated( data, false );

            _currentChangedData.ChangeLog.AddInsert( data );

            if (hasChangeSet)
            {
                // Here the event fires only when the chain was empty before the insert, e.g. the
                // first created Data in an otherwise empty chain; creating into a non-empty chain
                // raises nothing.
                if (oldHasChanged)
                {
                    _context.SetState( ContextState.Pending );

                    if (_changeSet != null)
                        _context.RaiseChangeSetChanged( this, _changeSet );
                }
            }
            else
            {
                if (_context.State != ContextState.Pending)
                    _context.SetState( ContextState.Pending );
            }
        }

        /// <summary>
        /// Undoes a creation without a transaction check, Context state change or event.
        /// </summary>
        public void DataRemoveCreated( Data data )
        {
            if (_queryCache.Count > 0)
                ResetQueries();

            _currentChangedData.RemoveCreated( data );
        }

        public void EvalWithDeletor( Data data, bool deleteLogical )
        {
            if (_queryCache.Count > 0)
                ResetQueries();

            // Only data not in Created state needs a running write transaction; a Data still in
            // Created state passes without one.
            if (data.State != DataState.Created)
                TxCheck( TXType.Write );

            bool oldHasChanged = _currentChangedData.IsEmptyWithParents;

            AddChange4MetaClass( data );

            _currentChangedData.EvalWithDeletor( data, deleteLogical );

            bool hasChanged = _currentChangedData.IsEmptyWithParents;

            // Unlike the add paths this runs whether or not HasChangeSetChanged is set: a chain
            // that became empty returns the Context to Idle, and one that became non-empty goes
            // Pending.
            if (oldHasChanged != hasChanged)
            {
                if (hasChanged)
                    _context.SetState( ContextState.Idle );
                else
                    _context.SetState( ContextState.Pending );

                if (_changeSet != null)
                    _context.RaiseChangeSetChanged( this, _changeSet );
            }
        }

        #endregion

        #region Abort
        public void Rollback( ChangedData removeThis, ChangedData parent )
        {
            Quavito.Services.Exceptions.Exception exception = null;

            lock (this)
            {
                // Only the current top scope may be removed; popping out of order throws.
                if (_currentChangedData != removeThis)
                    throw new Exception( ExceptionType.Error, 7,
                                         "Unexpected RemoveChangedData" );

                // No parent transaction means the outermost transaction is ending, so the Context
                // goes through RollingBack and any running database transaction is rolled back.
                if ((parent == null) || (parent.Transaction == null))
                {
                    Context.SetState( ContextState.RollingBack );

                    // raise event rollbacking
                    Context.RaiseRollingBack();

                    if (GomaTrace.TransactionChangeSetSwitch.TraceInfo)
                        GomaTrace.WriteLine( _context, "ChanageDataManager.Rollback (Rollback top most transaction)" );

                    if (_session.DbTransactionIsRunning)
                    {
                        try
                        {
                            _session.RollbackDbTransaction();
                        }
                        catch
                        {
                            throw;
                        }
                    }

                    try
                    {
                        // An exception from the RolledBack handlers is held so the stack below is
                        // still unwound before it is rethrown.
                        Context.SetState( ContextState.Idle );

                        // raise event rollbacked
                        Context.RaiseRolledBack();

                    }
                    catch (Quavito.Services.Exceptions.Exception ex)
                    {
                        // rethrown at the end of the method
                        exception = ex;
                    }
                }

                // Without a parent every piece of per-scope state is reset; otherwise the parent
                // becomes current again and the database flag is cleared if it carries no
                // transaction.
                if (parent == null)
                {
                    _changeSet = null;
                    _changedDataMap.Clear();
                    _notAddedToChangeMap.Clear();
                    _currentTransaction = null;
                    _dbTransactionRunning = false;
                    _currentChangedData = null;
                }
                else
                {
                    _currentChangedData = parent;
                    _currentTransaction = _currentChangedData.Transaction;

                    if (_currentTransaction == null)
                        _dbTransactionRunning = false;
                }

                _changedDatas.Remove( removeThis );

                if (exception != null)
                    throw exception;
            }
        }
        #endregion

        #region Commit

        /// <summary>
        /// Makes sure the database transaction is open before a commit; like
        /// CheckStartDbTransaction it expects a current scope with a Transaction.
        /// </summary>
        public void PrepareCommit()
        {
            CheckStartDbTransaction();
        }

        public void Commit( ChangedData removeThis, ChangedData parent )
        {
            lock (this)
            {
                if (_currentChangedData != removeThis)
                    throw new Exception( ExceptionType.Error, 7,
                                         "Unexpected RemoveChangedData" );

                // The database transaction is committed when no parent transaction remains, but
                // Idle and Committed are reached only when no parent scope exists at all, so a
                // scope whose parent has no transaction commits database work without raising
                // Committed.
                if ((parent == null) || (parent.Transaction == null))
                {
                    if (GomaTrace.TransactionChangeSetSwitch.TraceInfo)
                        GomaTrace.WriteLine( _context, "ChanageDataManager.Commit (Commit top most transaction)" );

                    if (_session.DbTransactionIsRunning)
                        _session.CommitDbTransaction();

                    if (parent == null)
                    {
                        Context.SetState( ContextState.Idle );
                        Context.RaiseCommitted();
                    }
                }

                if (parent == null)
                {
                    _changeSet = null;
                    _changedDataMap.Clear();
                    _notAddedToChangeMap.Clear();
                    _currentChangedData = null;
                    _currentTransaction = null;
                    _dbTransactionRunning = false;
                }
                else
                {
                    _currentChangedData = parent;
                    _currentTransaction = _currentChangedData.Transaction;

                    if (_currentTransaction == null)
                        _dbTransactionRunning = false;
                }

                _changedDatas.Remove( removeThis );
            }
        }

        #endregion

        public void AddChangedMappingTable( MappingTable mappingTable )
        {
            // Mapping-table changes need a current scope that carries a Transaction.
            if ((_currentChangedData == null) || (_currentChangedData.Transaction == null))
                throw new Exception( ExceptionType.Error, 7, "Internal Error: No transaction running" );

            _currentChangedData.AddChangedMappingTable( mappingTable );
        }

        /// <summary>
        /// Read from the current scope, so it can differ from _currentTransaction, which
        /// SetCurrentTransaction replaces directly.
        /// </summary>
        public Transaction CurrentTransaction
        {
            get
            {
                if (_currentChangedData != null)
                    return _currentChangedData.Transaction;
                else
                    return null;
            }
        }

        internal Hashtable ChangedData( MetaClass metaClass )
        {
            // Queued data is folded lazily: each Data is filed under its own MetaClass in an inner
            // table keyed by the Data itself, so repeats collapse; the lookup returns null when
            // the class has no changes.
            if (_notAddedToChangeMap.Count > 0)
            {
                foreach (Data data in _notAddedToChangeMap)
                {
                    MetaClass dataMetaClass = data.MetaClass;

                    Hashtable table = _changedDataMap[dataMetaClass] as Hashtable;
                    if (table == null)
                    {
                        table = new Hashtable();
                        _changedDataMap[dataMetaClass] = table;
                    }
                    table[data] = data;
                }

                _notAddedToChangeMap.Clear();
            }

            return _changedDataMap[metaClass] as Hashtable;
        }

        internal void AddChange4MetaClass( Data data )
        {
            _notAddedToChangeMap.Add( data );
        }


        internal void SetCurrentTransaction( Transaction transaction )
        {
            _currentTransaction = transaction;
        }

        internal ChangeSet ChangeSet
        {
            get
            {
                return _changeSet;
            }
        }

        public Context Context
        {
            get
            {
                return _context;
            }
        }

        #region Members
        private Context _context;
        private Session _session;
        /// <summary>
        /// Top of the scope stack; null when no transaction or change set is open.
        /// </summary>
        private ChangedData _currentChangedData;
        private Transaction _currentTransaction;
        /// <summary>
        /// Set by CreateChangeSet and cleared when the outermost scope ends.
        /// </summary>
        private ChangeSet _changeSet;

        #endregion 

        internal ChangedData CurrentChangedData
        {
            get
            {
                return _currentChangedData;
            }
        }

        /// <summary>
        /// Expects CurrentTransaction to be set; it passes whether that transaction is Read, e.g.
        /// true for Read and false for UpgradeRead.
        /// </summary>
        private void CheckStartDbTransaction()
        {
            if (!_session.DbTransactionIsRunning)
            {
                if (GomaTrace.TransactionChangeSetSwitch.TraceInfo)
                    GomaTrace.WriteLine( _context, "ChangeDataManager Start db transaction" );

                _session.BeginDbTransaction( CurrentTransaction.TransactionType == TXType.Read );
            }
        }
    }

}
