/*
 * Grants named locks, each bound to an ordered list of string keys, and indexes the locks by key
 * so that UnlockByKey can release every lock sharing a key. The public methods lock on the manager
 * instance, and the private helpers expect that lock to be held already. Lock succeeds when the id
 * is free, or when it is already held with the same non-empty keys in the same order, so a holder
 * can repeat the call.
 */
using System;
using System.Collections;

namespace ixneVio.Server
{
	public class LockManager
	{
		private Hashtable _lockObjects;
		private Hashtable _keys;

		public LockManager()
		{
			_lockObjects = new Hashtable();
			_keys = new Hashtable();
		}

		/// <summary>
		/// Example: Lock("a","k1","k2") followed by Lock("a","k1","k2") returns true both times,
		/// while Lock("a","k2","k1") or Lock("a") then returns false. A lock taken with no keys can
		/// never be confirmed again.
		/// </summary>
		public bool Lock(string lockId, params string[] keys)
		{
			lock(this)
			{
				object lockObject = _lockObjects[lockId];
				if (lockObject == null)
				{
					// create new LockObject
					AddLock(lockId, keys);
					return true;
				}
				return CheckLock(lockId, keys);
			}
		}

		public bool Unlock(string lockId)
		{
			lock(this)
			{
				if (_lockObjects[lockId] != null)
				{
					RemoveLock(lockId);
					return true;
				}
			}
			return false ;
		}

		/// <summary>
		/// Returns the number of locks released, and zero when no lock uses the key.
		/// </summary>
		public int UnlockByKey(string key)
		{
			lock(this)
			{
				if (_keys[key] != null)
				{
					return RemoveLockByKey(key);
				}
			}
			return 0 ;
		}

		private int RemoveLockByKey(string key)
		{
			int count = 0;
			LockKeyHolder lockKeyHolder = _keys[key] as LockKeyHolder;
			 
			if (lockKeyHolder != null)
			{
				// Iterates a copy, because RemoveLock removes the holder from this same list.
				foreach (LockObjectHolder holder in (lockKeyHolder.LockHolders.Clone() as ArrayList))
				{
					RemoveLock(holder.LockObjectId);
					count++;
				}
			}
			return count;
		}

		private void RemoveLock(string lockObjectId)
		{
			LockObjectHolder holder = _lockObjects[lockObjectId] as LockObjectHolder;
			_lockObjects.Remove(lockObjectId);
			foreach (string key in holder.Keys)
			{
				LockKeyHolder keyHolder = _keys[key] as LockKeyHolder;
				if (keyHolder != null)
				{
					keyHolder.RemoveHolder(holder);
					// A key's entry is dropped once its last lock is gone, so UnlockByKey then
					// returns zero for that key.
					if (keyHolder.IsEmtpy)
					{
						_keys.Remove(key);
					}
				}
			}
		}

		private void AddLock(string lockObjectId, params string[] keys)
		{
			LockObjectHolder holder = new LockObjectHolder(lockObjectId, keys);
			_lockObjects[lockObjectId] = holder;
			foreach (string key in keys)
			{
				LockKeyHolder keyHolder = _keys[key] as LockKeyHolder;
				if (keyHolder == null)
				{
					keyHolder = new LockKeyHolder(key);
					_keys[key] = keyHolder;
				}
				keyHolder.AddHolder(holder);
			}
		}

		private bool CheckLock(string lockObjectId, params string[] keys)
		{
            LockObjectHolder holder = _lockObjects[lockObjectId] as LockObjectHolder;
			if (keys.Length > 0 && keys.Length == holder.Keys.Length)
			{
				for (int i = 0; i < keys.Length; i++)
				{
					if (keys[i] != holder.Keys[i]) 
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}

	internal class LockObjectHolder
	{
		private string _lockObjectId;
		private string[] _keys;
		public LockObjectHolder(string lockObjectId, params string[] keys)
		{
			_lockObjectId = lockObjectId;
			_keys = keys;
		}

		public string[] Keys
		{
			get {return _keys;}
		}
		public string LockObjectId
		{
			get {return _lockObjectId;}
		}
	}

	internal class LockKeyHolder
	{
		private string _key;
		private ArrayList _lockObjectHolders;

		public LockKeyHolder(string key)
		{
			_key = key;
			_lockObjectHolders = new ArrayList();
		}

		/// <summary>
		/// A lock that lists the same key twice is stored only once under that key.
		/// </summary>
		public void AddHolder(LockObjectHolder holder)
		{
			if (! _lockObjectHolders.Contains(holder))
			{
				_lockObjectHolders.Add(holder);
			}
		}

		public ArrayList LockHolders
		{
			get {return _lockObjectHolders;}
		}

		public void RemoveHolder(LockObjectHolder holder)
		{
			int idx = _lockObjectHolders.IndexOf(holder);
			if (idx != -1)
			{
				_lockObjectHolders.RemoveAt(idx);
			}
		}

		public bool IsEmtpy
		{
			get {return _lockObjectHolders.Count == 0;}
		}
	}
}
