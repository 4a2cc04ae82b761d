/*
 * Public cache that callers fill and empty explicitly. Each instance is resolved to a MetaClass,
 * either the one fixed at construction or the one the context maps to its runtime type. It is then
 * converted to its Data through that meta class and handed to a private Cache. The CheckedAdd
 * result and its clearing flag are ignored, so no timed clearing is scheduled. Dispose only
 * clears, so a using block empties the cache on exit.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	 
	using Quavito.Eva.Core.Persistence.Common;
	using System;
	using System.Collections;
	
	/// <summary>
	/// </summary>
	public class UserCache: IUserCache, IDisposable   
	{
		readonly Cache _cache =  new Cache();
		readonly MetaClass _metaClass;
		readonly Context _context;
		
		internal UserCache(Context context, MetaClass metaClass)
		{
			if (GomaTrace.CachingUserCacheSwitch.TraceVerbose)
			    GomaTrace.WriteLine(_context,
			                        "Create cache [" + GetHashCode() + "]", GomaTrace.CachingUserCacheSwitch.Category);
			_metaClass = metaClass;
			_context = context;
		}

		/// <summary>
		/// Sealing keeps subclasses from changing the identity shown in trace messages.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Variant without a fixed meta class; each instance's meta class is looked up from its
		/// runtime type.
		/// </summary>
		internal  UserCache(Context context)
		{
			_cache = new Cache();
			if (GomaTrace.CachingUserCacheSwitch.TraceVerbose) 
			    GomaTrace.WriteLine(_context, 
			                        "Create cache [" + GetHashCode() + "]", GomaTrace.CachingUserCacheSwitch.Category);
			_context = context;
		}

		public void Remove(IEnumerable instances)
		{
			// The collection is walked one instance at a time, so a null element stops the loop
			// with ArgumentNullException from Remove(object) after earlier elements were already
			// removed.
			if (instances == null)
				throw new ArgumentNullException("instances", "instance is not set");
			foreach (Object instance in instances)
			{
				Remove(instance);
			}
		}

		public void Remove(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance", "instance is not set");
			MetaClass  metaClass;
			if (_metaClass != null)
				metaClass = _metaClass;
			else
				metaClass = _context.Classes[instance.GetType()];
			InternalRemove(instance, metaClass);
		}

		public  void Add(IEnumerable instances)
		{
			foreach (Object instance in instances)
			{
				Add(instance);
			}
		}

		public  void Add(object instance)
		{
			MetaClass  metaClass;
			if (_metaClass != null)
				metaClass = _metaClass;
			else
				metaClass = _context.Classes[instance.GetType()];
			InternalAdd(instance, metaClass);
		}

		public void Clear()
		{
			if (GomaTrace.CachingUserCacheSwitch.TraceVerbose) 
			    GomaTrace.WriteLine(_context, 
			                        "ClearCache [" + GetHashCode() + ']', GomaTrace.CachingUserCacheSwitch.Category);
			_cache.Clear();
		}


		public void Dispose()
		{
			Clear();
		}

		private void InternalRemove(Object instance,  MetaClass metaClass)
		{
			Data data = metaClass.GetData(instance);
			if (GomaTrace.CachingUserCacheSwitch.TraceVerbose)
			{
			    string msg = "Remove Instance [" + GetHashCode() + "]: ";
				if (data.OidValue != null)
			        msg +=data.OidValue.ToString();
				else
			        msg += "<oid not set>";
				msg +=  " of mc: " + metaClass.Name;
			    GomaTrace.WriteLine(_context, 
			                        msg, GomaTrace.CachingUserCacheSwitch.Category);
			}
			_cache.Remove(data);
		}

		private void InternalAdd(Object instance,  MetaClass metaClass)
		{
			Data data = metaClass.GetData(instance);
			if (GomaTrace.CachingUserCacheSwitch.TraceVerbose)
			{
			    string msg = "Add Instance [" + GetHashCode() + "]: ";
				if (data.OidValue != null)
			        msg += data.OidValue.ToString();
				else
				    msg += "<oid not set>";
				msg +=  " of mc: " + metaClass.Name;
			    GomaTrace.WriteLine(_context, 
			                        msg, GomaTrace.CachingUserCacheSwitch.Category);
			}
			
			bool addToClearCall = false;
			// The flag is required by the signature but not used afterwards.
			_cache.CheckedAdd(data, metaClass.DataCache, ref addToClearCall );
		}
	}
}
