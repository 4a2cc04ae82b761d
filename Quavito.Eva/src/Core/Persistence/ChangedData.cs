using System;
using System.Collections;
using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Rdb;
using Quavito.Eva.Core.Persistence.Rdb.ChangeLog;
using Quavito.Services.Exceptions;
using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence
{
	internal class ChangedData
	{
		private ChangedData _parentChangedData;
        private ChangedDataManager _changedDataManager;
		private IDeletor _deletor;
		private IChangeLog _changeLog = new Quavito.Eva.Core.Persistence.Rdb.ChangeLog.ChangeLog();
		private Transaction _transaction;
		
		private Hashtable _cacheableItem = new Hashtable();
		private Hashtable _addedData = new Hashtable();
		private Hashtable _createdData = new Hashtable();
		private Hashtable _changedData = new Hashtable();
		private Hashtable _deletedData = new Hashtable();

		private ArrayList _createdDataListForCallbacks = new ArrayList();
		private ArrayList _changedDataListForCallbacks = new ArrayList();
		private Hashtable _changedDuringCallback = null;
		private Hashtable _createdDuringCallback = null;
		private Data _currentCallbackCall = null;

		// Changed mapping tables during the transaction.
		private Hashtable _changeMappingTables = new Hashtable();

		// Created mapping rows during the transaction.
		private Hashtable _createdMappingRows = new Hashtable();

		// Deleted mapping rows during the transaction.
		private Hashtable _deletedMappingRows = new Hashtable();

		// Queries to delete data.
		private Hashtable _deleteQueries = new Hashtable();

		public ChangedData(ChangedDataManager changeDataManager, ChangedData parent) 
		{
			_parentChangedData = parent;
            _changedDataManager = changeDataManager;
            _deletor = new Deletor(changeDataManager.Context);
		}

		public bool IsEmptyWithParents
		{
			get
			{
				// True only when this level and every enclosing level hold nothing except objects
				// created and then deleted again.
				return IsEmpty && (_parentChangedData == null || _parentChangedData.IsEmptyWithParents);
			}
		}
		public bool IsEmpty
		{
			get
			{
				// An object that was created and deleted in the same transaction leaves nothing to
				// write, so it does not count as a change.
				foreach(Data data in _addedData.Values)
				{
					if(data.State != DataState.DeletingCreated)
					{
						return false;
					}
				}
				return true;
			}
		}
	
		public void AddData(DataState requestedState, Hashtable requestedData)
		{
			Hashtable data = null;

			switch(requestedState)
				{
				// Other states have no set here, and requestedData is left as it was. Entries are
				// copied only when the object's current state still matches the requested one.
				case DataState.Created : data = _createdData;			 break;
				case DataState.Changed : 	data = _changedData;			 break;
				case DataState.Deleting: 	data = _deletedData;				 break;
			}

			  if (data != null)
			  {
				foreach(Data d in data.Values)
				  {
					  if(requestedState == d.State)
						  requestedData[d] = d;
				  }
			  }
		}

		internal IChangeLog ChangeLog
		{ 
			get
			{ 
				return _changeLog;
			}
		}

		internal Transaction TopMostTransaction
		{
			get
			{
				// Walks up only through parents that still have an open transaction. The highest
				// such level's transaction is returned.
				if (_parentChangedData != null && _parentChangedData.Transaction != null)
					return _parentChangedData.TopMostTransaction;

				return _transaction;
			}
		}

		#region Commits

		public void Commit(Transaction transaction)
		{
			Exception cbException = null;

			if(_transaction != transaction)
				throw new Exception(ExceptionType.Persistence, 7, "Unexpected transaction");

            // A nested level writes nothing to the database. Its changes, cache references and
            // change log pass to the parent, which commits them later.
            if (_parentChangedData != null)
            {
                CopyChangesToParent();
                _changedDataManager.Commit(this, _parentChangedData);
            }
            else
            {
                if (GomaTrace.CommitDataSwitch.TraceInfo)
                    GomaTrace.WriteLine("Begin commit");
                CommitToDb(transaction);

                if (GomaTrace.CommitDataSwitch.TraceVerbose)
                    GomaTrace.WriteLine("Change data manager commit");

                _changedDataManager.Commit(this, _parentChangedData);

                if (GomaTrace.CommitDataSwitch.TraceVerbose)
                    GomaTrace.WriteLine("update deleted and create data");

                // Created objects are marked loaded and registered with their meta class only
                // after CommitToDb succeeds. A failed write leaves them in their created state so
                // they can be rolled back.
                foreach (Data data in _createdData.Values)
                {
                    data.State = DataState.Loaded;
                    data.MetaClass.AddLoadedData(data);

                    // Cannot clear dirty flag until transaction is committed.
                    // The commit may cause an a trigger or a function 
                    // in the database to compute the data value for the column.
                    // So the data value will exist in memory, but not in the database
                    // (because it will be set after the commit). In such a case, 
                    // rollback is not possible.
                    data.Commit();

                    data.RemoveRestorePoint(false);
                    data.DecrCacheCount();
                }

                foreach (Data data in _deletedData.Values)
                {
                    data.State = DataState.Deleted;
                    data.Commit();

                    data.RemoveRestorePoint(false);
                    data.DecrCacheCount();
                }

                // A failing after-commit event must not stop the remaining cleanup, since the
                // database write is already done. Its exception is kept and thrown after the cache
                // counts are released.
                try
                {
                    if (GomaTrace.CommitDataSwitch.TraceVerbose)
                        GomaTrace.WriteLine("Call after commit events");

                    CallAfterCommitEvents();
                }
                catch (Exception e)
                {
                    cbException = e; // the exception will be thrown at the end of this method.
                }

                if (GomaTrace.CommitDataSwitch.TraceVerbose)
                    GomaTrace.WriteLine("Remove restore points");

                foreach (CacheableItem data in _cacheableItem.Values)
                {
                    data.DecrCacheCount();
                }

                foreach (Data data in _changedData.Values)
                {
                    data.State = DataState.Loaded;

                    // Cannot clear dirty flag until transaction is committed.
                    // The commit may cause an a trigger or a function 
                    // in the database to compute the data value for the column.
                    // So the data value will exist in memory, but not in the database
                    // (because it will be set after the commit), In such a case, 
                    // rollback is not possible.
                    data.Commit();

                    data.RemoveRestorePoint(false);
                    data.DecrCacheCount();

                }
            }
			// The transaction is cleared before the saved callback exception is thrown, so this
			// level counts as closed even when the caller sees an error.
			_transaction = null;

            if (cbException != null)
                throw cbException;

            if (GomaTrace.CommitDataSwitch.TraceInfo)
                GomaTrace.WriteLine("Commit done");
        }

		public void Rollback(Transaction transaction)
		{
            bool wasChangeSet = false;
			// Emptiness is recorded before anything is rolled back, so the change-set notification
			// at the end fires only when this rollback turns a non-empty state into an empty one.
			if (_changedDataManager.ChangeSet != null)
				// Check after all commits and rollbacks on this level.
                wasChangeSet = IsEmptyWithParents;

            if (GomaTrace.TransactionChangeSetSwitch.TraceInfo)
                GomaTrace.WriteLine(_changedDataManager.Context, "ChangedData.Rollback");

			// A level whose transaction is already gone has nothing left to roll back. A second
			// rollback does nothing.
			if (_transaction == null)
				return;

			if (_transaction != transaction)
				throw new Exception(ExceptionType.Persistence, 7, "Unexpected transaction");

			_transaction = null;
            _changedDataManager.Rollback(this, _parentChangedData);

			foreach (CacheableItem data in _cacheableItem.Values)
			{
				data.DecrCacheCount();
			}
			
			foreach (MappingTable mappingTable in _changeMappingTables.Values)
			{
				mappingTable.Rollback();
			}

			foreach (Data data in _addedData.Values)
			{
				data.RemoveRestorePoint(true);
				data.DecrCacheCount();
			}

			foreach (MappingRow mappingRow in _createdMappingRows.Values)
			{
				mappingRow.SetState(RowState.Invalid);
			}

			// Only the outermost level restores objects and raises rollback events. A nested level
			// has handed nothing to a parent, so it only releases its own restore points and
			// references.
			if (_parentChangedData == null)
			{
				foreach (Data data in _createdData.Values)
				{
					// In case of commit and rollback in the same transaction.
					data.State = DataState.Deleted;
					
					data.Rollback();
                    // A rolled-back object is removed from the cache so its state is not read from
                    // memory again.
                    _changedDataManager.Context.CacheManagement.RemoveEntry(data);
				}

				foreach (Data data in _deletedData.Values)
				{
					// In case of delete and rollback in the same transaction.
					// The data may become deleted and modified. In such case,
					// "_deleted" will be false while the object is really deleted.
					data.State = DataState.Loaded;

					data.Rollback();

                    _changedDataManager.Context.CacheManagement.RemoveEntry(data);
				}

				foreach (Data data in _changedData.Values)
				{
					data.State = DataState.Loaded;

					data.Rollback();

                    _changedDataManager.Context.CacheManagement.RemoveEntry(data);
				}

				// Rollback listener failures are swallowed so a listener cannot stop the rollback
				// from finishing.
				try
				{
					CallAfterRollbackEvents();
				}
				catch (Exception)
				{
				}
			}
			
            if (_changedDataManager.ChangeSet != null && !wasChangeSet &&
                _parentChangedData != null && _parentChangedData.IsEmptyWithParents)
                // Check after all commits and rollbacks on this level.
                _changedDataManager.Context.RaiseChangeSetChanged(this, _changedDataManager.ChangeSet);
		}



		public ChangedDataManager ChangedDataManager
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return _changedDataManager; }
		}
	
		
		public Transaction Transaction
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return _transaction; }
			set { _transaction = value; }
		}
		
		public ArrayList GetDeleteQuery(MetaClass metaClass)
		{
			return _deleteQueries[metaClass] as ArrayList;
		}
			
		#endregion Commits

		#region Log Change to Data

		public void AddChangedRelation(Data data, MetaField metaField, Data newValue, Data oldValue, 
			RelationChangeType changeType)
		{
			_changeLog.AddChangeRelation(data, metaField, newValue, oldValue, changeType);

			AddChangedData(data, false);
		}

		public void AddChangedValue(Data data, MetaField metaField)
		{
			_changeLog.AddChangeValue(data, metaField);

			AddChangedData(data, false);
		}

		#endregion Log Change to Data

		#region Registration of change

		internal void AddCachedItem(
			object key, CacheableItem cacheableItem, bool copyFromChild)
		{
			if (!_cacheableItem.Contains(key))
			{
				_cacheableItem[key] = cacheableItem;
				cacheableItem.IncrCacheCount();
			}

			// Make sure the reference count is back to the value it was
			// before calling this function.
			if(copyFromChild)
				cacheableItem.DecrCacheCount();
		}

		private void AddChangedData(Data data, bool copyFromChild)
		{
			if (!_addedData.Contains(data))
			{
				_addedData[data] = data;
				if (!copyFromChild)
				{
					data.SetRestorePoint(); // Do not copy from child transaction.
				}

				data.IncrCacheCount();

				_changedData[data] = data;

				// An object is not queued for another callback round because of a change its own
				// callback made, which stops it from triggering itself.
				if (_currentCallbackCall != data)
					_changedDataListForCallbacks.Add(data);
			}
			else
			{
				// A parent that already holds a restore point for this object keeps its older one,
				// so the restore point the child set is dropped.
				if (copyFromChild)
				{
					data.RemoveRestorePoint(false);
				}

				// This object was already added earlier. It is queued again only while callbacks
				// run, only when another object's callback changed it, and only once per round.
				// Objects created in the same round are skipped, since they already have a create
				// callback pending.
				if (_changedDuringCallback != null && 
					_currentCallbackCall != data && 
					!_changedDuringCallback.Contains(data) &&
					!_createdDuringCallback.Contains(data))
				{
					_changedDuringCallback[data] = data;
					_changedDataListForCallbacks.Add(data);
				}
			}
		}

		public void AddCreated(Data data, bool copyFromChild)
		{
			if (GomaTrace.TraceCreatedObjectNumber > 0)
			{
				int traceNumber = GomaTrace.TraceCreatedObjectNumber;
				// Integer division makes this true whenever the count is a multiple of the trace
				// number. With a trace number of 100 it fires at 0, 100, 200 and so on.
				if (_createdData.Count / traceNumber * traceNumber == _createdData.Count)
				{
					string message = "Of meta class " +
						data.MetaClass.Name + ". " +
						_createdData.Count.ToString(
						System.Globalization.CultureInfo.CurrentCulture) +
						" objects are created in the current transaction.";
					GomaTrace.WriteLine(message, "Create object");
				}
			}

			_addedData[data] = data;
			_createdData[data] = data;

			_createdDataListForCallbacks.Add(data);
			if (_createdDuringCallback != null)
			{
				_createdDuringCallback[data] = data;
			}

			data.IncrCacheCount();
		}

		public void AddDeleted(Data data, bool copyFromChild)
		{
			if (!_addedData.Contains(data))
			{
				_addedData[data] = data;
				if (!copyFromChild)
				{
					data.SetRestorePoint(); // Do not copy from child transaction.
				}

				data.IncrCacheCount();
			}
			else
			{			
				if (copyFromChild)
				{
					data.RemoveRestorePoint(false);
				}

				// Deleting an object this level already tracks replaces its created or changed
				// entry. A delete must never also be inserted or updated.
				_createdData.Remove(data);
				_changedData.Remove(data);
			}

			_deletedData[data] = data;
		}

		internal bool ContainsDeleted(Data data)
		{
			return _deletedData.Contains(data);
		}

		public void EvalWithDeletor(Data data, bool deleteLogical)
		{
			_deletor.DeleteLogical = deleteLogical;
			_deletor.DeleteObject(data);
		}

		public void RemoveCreated(Data data)
		{
			if (_addedData.Contains(data))
			{
				_addedData.Remove(data);
				_createdData.Remove(data);
			}
		}
		#endregion Registration of Changes

		#region Callbacks
		private void CallAfterRollbackEvents()
		{
			if (0 < _createdData.Count || 0 < _deletedData.Count || 0 < _changedData.Count)
			{
				// Events run inside a read transaction, which is always rolled back here, so
				// handlers cannot write changes during rollback.
				Transaction tr = _changedDataManager.Context.ReadTransaction();						
				try
				{
					// Created and deleted objects can disappear by query, i.e. the mapping object is deleted, but not the referring objects.
					foreach (Data d in _createdData.Values)
						d.RaiseDeleted();

					foreach (Data d in _deletedData.Values)
						d.RaiseRolledBack(this);

					foreach (Data d in _changedData.Values)
						d.RaiseRolledBack(this);
				}
				finally
				{
					tr.Rollback();
				}
			}
		}

		private void CallAfterCommitEvents()
		{
			if (_deletedData.Count > 0 || _changedData.Count > 0)
			{
				// The event read transaction is committed. It is entered only when there are
				// deleted or changed objects, yet only changed objects raise events.
				Transaction tr = _changedDataManager.Context.ReadTransaction();
				try
				{
					// Created and deleted objects can disappear by query, i.e. the mapping object is deleted, but not the referring objects.
					foreach (Data d in _changedData.Values)
						d.RaiseChangeCommitted(this);
				}
				finally
				{
					tr.Commit();
				}
			}
		}

		#endregion Callbacks

		#region Commit

		private void CopyChangesToParent()
		{
			// Insert the created mapping rows into the parent transaction.
			foreach (MappingRow mappingRow in _createdMappingRows.Values)
			{
				_parentChangedData.AddMappingRow(mappingRow);
			}

			// Copy cached items to parent transaction.
			foreach (object key in _cacheableItem.Keys)
			{
				CacheableItem cacheableItem = _cacheableItem[key] as CacheableItem;
				_parentChangedData.AddCachedItem(key, cacheableItem, true);
			}

			// Copy changed mapping tables to parent transaction.
			foreach (MappingTable mappingTable in _changeMappingTables.Values)
			{
				_parentChangedData.AddChangedMappingTable(mappingTable);
			}

			// Copy created and changed objects to parent transaction.
			foreach (Data data in _createdData.Values)
			{
				_parentChangedData.AddCreated(data, true);
				data.DecrCacheCount();
			}
			foreach (Data data in _changedData.Values)
			{
				_parentChangedData.AddChangedData(data, true);
				data.DecrCacheCount();
			}
			foreach (Data data in _deletedData.Values)
			{
				_parentChangedData.AddDeleted(data, true);
				data.DecrCacheCount();
			}

			// Copy change log
			_changeLog.CopyTo(_parentChangedData._changeLog);
		}
			
		private void CommitToDb(Transaction transaction)
		{
			bool changes = _changeMappingTables.Count > 0 ||
				_deletedData.Count > 0 || _createdData.Count > 0 ||
				_changedData.Count > 0;

			Context context = _changedDataManager.Context;

			// With nothing to write, only the read-only committing phase is raised. Callbacks and
			// the change-log write are skipped.
			if (!changes)
			{
				context.SetState(ContextState.Committing);
				context.RaiseCommitting(CommitPhaseMode.ReadTransaction, transaction);
				return;
			}

            if (GomaTrace.CommitDataSwitch.TraceInfo)
            {
                string message = "Commit : ";
                message += _createdData.Count + " created objects : ";
                message += _changedData.Count + " changed objects : ";
                message += _deletedData.Count + " deleted objects ";
                GomaTrace.WriteLine(message);
            }

			// Started from NetGoma 6.1
			// If PreCallback event is not raised by the user, the events are up to goma.
			// PreCallback -> PostCallback -> AfterPostCallbackReadOnly
			// The events are raised in this point on the program execution.
			// Because if we raised a PreCallback event and then executed a call back,
			// only AfterPostCallbackReadOnly event would be raised when performing an update.
			// This would make analyzing the commit actions very difficult for the user.

			// DESIGN PROBLEM:
			// If the user wants to prevent something to commit during callbacks
			// or prevent the call to callback has to either write redundant code to handle both cases
			// or use leak of NetGoma events.

			context.SetState(ContextState.Committing);

            if (GomaTrace.CommitDataSwitch.TraceInfo)            
                GomaTrace.WriteLine("Raise committing - PreCallback");
			context.RaiseCommitting(CommitPhaseMode.PreCallback, transaction);

            if (GomaTrace.CommitDataSwitch.TraceInfo)            
                GomaTrace.WriteLine("Call callbacks");
			// Note. NetGoma 1.7.
			// The Goma server may raise callback call which could change the object
			// this means that they may appear in created or changed list. It would
			// also mean that the other objects added to this list by the callbacks
			// could be removed from the list too early.
			CallCallbacks();

            if (GomaTrace.CommitDataSwitch.TraceInfo)
            {
                string message = "Commit count after call callbacks : ";
                message += _createdData.Count + " created objects : ";
                message += _changedData.Count + " changed objects : ";
                message += _deletedData.Count + " deleted objects ";
                GomaTrace.WriteLine(message);
            }
			
            if (GomaTrace.CommitDataSwitch.TraceInfo)
                GomaTrace.WriteLine("Raise committing - PostCallback");
			context.RaiseCommitting(CommitPhaseMode.PostCallback, transaction);

			_transaction.SetCommitMode();
            // Queries are cached only while the commit phases run. The finally block turns caching
            // off even when a phase throws.
            context.CacheAllQueries = true; // Only while the commit lasts.
			try
			{
                if (GomaTrace.CommitDataSwitch.TraceInfo)
                    GomaTrace.WriteLine("Raise committing - AfterPostCallbackReadOnly");
				context.RaiseCommitting(CommitPhaseMode.AfterPostCallbackReadOnly, transaction);

                if (GomaTrace.CommitDataSwitch.TraceInfo)
                    GomaTrace.WriteLine("Prepare commit");
				_changedDataManager.PrepareCommit();
					
				// Commit may not equal dirty flag if a data is created and loaded in the call back.
				// It can also not require commit if it is in the cache from the transaction begin.

				// Check insert / update and for both cases remove loaded column values.
				foreach(Data data in _createdData.Values)
					data.CheckForInsertUpdate();
			
				foreach(Data data in _changedData.Values)
				{
					// An object could be created and changed in the transaction.
					// Following the creation, the $created_at and $changed_at field values
					// The $changed_at value will not be included in a later update.
					data.CheckForInsertUpdate();
				}

                if (GomaTrace.CommitDataSwitch.TraceInfo)
                    GomaTrace.WriteLine("Begin Commit data");
				CommitChangeLog(transaction);
                if (GomaTrace.CommitDataSwitch.TraceInfo)
                    GomaTrace.WriteLine("Commit data done");

			}
			finally
			{
                context.CacheAllQueries = false;
			}
		}
			
		private void CommitChangeLog(Transaction transaction)
		{
			IChangeLogEvaluator evaluator = new ChangeLogEvaluator(transaction);
			evaluator.Commit((ChangeLog)_changeLog);
		}

		private void CallCallbacks()
		{
			try
			{
				_changedDuringCallback = new Hashtable();
				_createdDuringCallback = new Hashtable();

				ArrayList newCreatedObjectList	= _createdDataListForCallbacks;
				_createdDataListForCallbacks	= new ArrayList();

				ArrayList newChangedObjectList	= _changedDataListForCallbacks;
				_changedDataListForCallbacks	= new ArrayList();

				int round = 0;

				while (true)
				{					
					// Bounds the callback rounds at 20: a callback that changes an object queues
					// it for another round, so two callbacks that keep changing each other's
					// objects would otherwise loop forever.
					if(++round > 20)
					{
						string message = "Stop calling callbacks after " + 20 +
							" recursive calls (e.g. callback on instance A changes instance B and the " +
							"callback on instance B changes instance A and this 20 times).";
						throw new Exception(message);
					}

					// All objects handled in one round get the same timestamp, so created-at and
					// changed-at values match across the round; the next round takes a fresh time.
					DateTime cbTime = DateTime.Now;

					// Perform callback for created objects
					// Note. At least Delphi Goma did only copy columns that has changed.
					foreach (Data data in newCreatedObjectList)
					{
						if (!_deletedData.Contains(data))
						{
							MetaClass metaClass = data.MetaClass;
							_currentCallbackCall = data;
							for (int i = 0; i < metaClass.ChangedAtFields.Count; i++)
							{
								data[(MetaField)metaClass.ChangedAtFields[i]] = cbTime;
							}
							for (int i = 0; i < metaClass.CreatedAtFields.Count; i++)
							{
								data[(MetaField)metaClass.CreatedAtFields[i]] = cbTime;
							}
							if (metaClass.CallbackHandler.HasInsertCallbacks)
							{
								metaClass.CallbackHandler.Execute(
									data, Goma.CallbackType.BeforeCreate);
							}
							metaClass.EvaMetaClass.CommitInstance(data.Instance);
						}
					}

					// Perform callback for changed objects
					foreach (Data data in newChangedObjectList)
					{
						if (!_deletedData.Contains(data))
						{
							MetaClass metaClass = data.MetaClass;
							_currentCallbackCall = data;
							for (int i = 0; i < metaClass.ChangedAtFields.Count; i++)
							{
								data[(MetaField)metaClass.ChangedAtFields[i]] = cbTime;
							}
							metaClass.CallbackHandler.Execute(data, Goma.CallbackType.BeforeUpdate);
							metaClass.EvaMetaClass.CommitInstance(data.Instance);
						}
					}

					// Swaps in the objects queued by callbacks in this round, so the next round
					// runs only on those. The loop ends when a round queues nothing.
					newCreatedObjectList = _createdDataListForCallbacks;
					_createdDataListForCallbacks = new ArrayList();

					newChangedObjectList = _changedDataListForCallbacks;
					_changedDataListForCallbacks = new ArrayList();

					// The "during callback" sets apply to one round only, so an object changed
					// again in a later round can be queued again.
					_changedDuringCallback.Clear();
					_createdDuringCallback.Clear();

					if (newCreatedObjectList.Count == 0 && 
						newChangedObjectList.Count == 0)
						break;
				}
			}
			finally	
			{
				// The callback bookkeeping is reset even when a callback throws. Otherwise
				// AddChangedData would keep filling _changedDuringCallback after the commit ends.
				_currentCallbackCall = null;
				_changedDuringCallback = null;
				_createdDuringCallback = null;
			}
		}
		#endregion Commit

		#region MappingTables
		internal void AddChangedMappingTable(MappingTable mappingTable)
		{
			_changeMappingTables[mappingTable] = mappingTable;
			((ChangeLog)_changeLog).AddMappingTable(mappingTable);
		}

		internal void AddMappingRow(MappingRow mappingRow)
		{
			// Only inserted and deleted rows are tracked. Rows in any other state are ignored.
			switch (mappingRow.State)
			{
				case RowState.Insert:
					_createdMappingRows[mappingRow] = mappingRow;
					break;
				case RowState.Delete:
					_deletedMappingRows[mappingRow] = mappingRow;
					break;
				case RowState.Update:
					break;
				default:
					break;
			}
		}
		#endregion
	}
}
