/*
 * Wraps one outermost ChangedData scope, opened by ChangedDataManager.CreateChangeSet, and commits
 * or rolls it back through a write Transaction over that data. Commit and Rollback each raise a
 * pre-event inside the transaction, finish the transaction, drop the optional read cache and then
 * raise a post-event. The Created, Changed, Deleted and IsEmpty views read from the manager, so
 * they cover every open scope, not only this one.
 */
using System;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Caching;

namespace Quavito.Eva.Core.Persistence
{
	public class ChangeSet
	{
		private ChangedDataManager		_changedDataManager;
		private ChangedData				_changedData;
		private Boolean					_cacheReads = false;
		private Caching.Cache			_cache = null;
		private CacheManager			_cacheManager;

		public void Commit() 
		{
			// Holds an ApplicationException thrown by a Committing handler so the transaction
			// still commits; it is rethrown only after the using block has disposed the
			// transaction.
			System.Exception exception = null;

			if (GomaTrace.TraceSwitch.TraceInfo)
				System.Diagnostics.Trace.WriteLine("ChangeSet.Commit: Enter");

			using (Transaction tx = new Transaction(_cacheManager, TXType.Write, _changedData, true)) 
			{
				try 
				{
					// raise event//
					if (_committing != null)
						_committing(this, new ChangeSetEventArgs(this));
				}
				catch (System.ApplicationException e) 
				{
					exception = e;
				}

				// Reached even when a Committing handler threw an ApplicationException; any other
				// exception type leaves the block without this call.
				tx.Commit();
			}

			// When a handler failed, this rethrow skips both the cache removal and the Committed
			// event.
			if (exception != null)
				throw exception;

			if (_cache != null) 
			{
				_cacheManager.Remove(_cache);
				_cache = null;
			}

			// raise event//
			if (_committed != null)
				_committed(this, new ChangeSetEventArgs(this));
		}

		public void Rollback() 
		{
			// Unlike Commit, the cache is released before a captured handler exception is
			// rethrown, so a failed RollingBack handler still drops the read cache but suppresses
			// RolledBack.
			System.Exception exception = null;

			using (Transaction tx = new Transaction(_cacheManager, TXType.Write, _changedData, true)) 
			{
				try 
				{
					// raise event//
					if (_rollingBack != null)
						_rollingBack(this, new ChangeSetEventArgs(this));
				}
				catch (System.ApplicationException e) 
				{
					exception = e;
				}

				tx.Rollback();
			}

			if (_cache != null) 
			{
				_cacheManager.Remove(_cache);
				_cache = null;
			}

			if (exception != null)
				throw exception;

			// raise event//
			if (_rolledBack != null)
				_rolledBack(this, new ChangeSetEventArgs(this));
		}

		public bool IsEmpty { get { return _changedDataManager.IsEmpty; } }

		public Data[] Created { get { return _changedDataManager.GetData(DataState.Created); } }
		public Data[] Changed { get { return _changedDataManager.GetData(DataState.Changed); } }
		/// <summary>
		/// Deleted maps to DataState.Deleting; each of these three properties builds a fresh array
		/// on every call.
		/// </summary>
		public Data[] Deleted { get { return _changedDataManager.GetData(DataState.Deleting); } }

		public bool CacheReads 
		{
			get 
			{
				return _cacheReads;
			}
			set 
			{
				// Acting only on a change keeps repeated true assignments from registering a
				// second TransactionCache with the cache manager.
				if (value != _cacheReads) 
				{
					_cacheReads = value;
					if (_cacheReads) 
					{
						_cache = new TransactionCache();
						_cacheManager.Add(_cache);
					} 
					else 
					{
						_cacheManager.Remove(_cache);
						_cache = null;
					}
				}
			}
		}

		public Context Context { get { return _changedDataManager.Context; } }

		#region Events/Delegates
		public event ChangeSetEventHandler Committed 
		{
			// Synchronized locks the instance while the handler list is updated; raising the event
			// reads the field without this lock.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				_committed += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  
			{
				_committed -= value;
			}
		}

		public event ChangeSetEventHandler RollingBack 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				_rollingBack += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  
			{
				_rollingBack -= value;
			}
		}

		public event ChangeSetEventHandler RolledBack 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				_rolledBack += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  
			{
				_rolledBack -= value;
			}
		}

		public event ChangeSetEventHandler Committing 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				_committing += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  
			{
				_committing -= value;
			}
		}

		private ChangeSetEventHandler				_committed;
		private ChangeSetEventHandler				_rollingBack;
		private ChangeSetEventHandler				_rolledBack;
		private ChangeSetEventHandler				_committing;
		#endregion

		/// <summary>
		/// Instances come from ChangedDataManager.CreateChangeSet, which passes the ChangedData it
		/// has just pushed as the outermost scope.
		/// </summary>
		internal ChangeSet(CacheManager cacheManager, ChangedDataManager changedDataManager, ChangedData changedData ) 
		{
			_changedDataManager = changedDataManager;
			_changedData = changedData;
			_cacheManager = cacheManager;
		}

		internal ChangedData ChangedData
		{
			get 
			{
				return _changedData;
			}
		}
	}

	public class ChangeSetEventArgs : EventArgs 
	{
		public ChangeSetEventArgs( ChangeSet changeSet ) 
		{
			_changeSet = changeSet;
		}

		public ChangeSet ChangeSet { get { return _changeSet; } }

		/// <summary>
		/// Reports the emptiness of the whole manager, not only of this change set's ChangedData.
		/// </summary>
		public bool IsEmpty { get { return _changeSet.IsEmpty; } }

		private ChangeSet _changeSet;
	}
}
