/*
 * Holds one meta class's cached Data objects as a reference-counted set, with a lazy lookup by OID
 * and optional per-field CacheIndex objects; Add and Remove invalidate both. CalcCachedData
 * narrows a query through an index when two conditions hold: a criterion that every result must
 * meet has an indexed field, and all objects are marked cached. Otherwise it returns everything
 * cached.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	using Quavito.Eva.Core.Persistence.Common;

	using System;
	using System.Collections;
	using Quavito.Eva.Core.Persistence.Criterions;
	
	/// <summary>
	/// </summary>
	internal class MetaClassCache
	{
		/// <summary>
		/// Keyed by the Data object itself, with itself as the value, so the table acts as a set.
		/// </summary>
		private Hashtable _hashtableOfCachedData = new Hashtable();
		Hashtable _objectsByOid = null;
		
		Hashtable _cacheIndices = null;
		bool _cacheIndicesLoaded = false;

		bool _allObjectsCached = false;

		internal MetaClassCache()
		{
		}

		internal bool CheckIndex(MetaField field, Object value, ref ICollection instances)
		{
			bool indexUsed = false;
			// Indices are consulted only while all objects are marked cached, since a result drawn
			// from the cache alone could otherwise miss instances.
			if (_cacheIndices != null && _allObjectsCached)
			{
				CacheIndex index = _cacheIndices[field] as CacheIndex;
				if (index != null)
				{
					if (GomaTrace.CacheAccessQuerySwitch.TraceVerbose)
						GomaTrace.WriteLine(field.Context, "Use index on field: " + field.Name,GomaTrace.AdapterAccessTag );
				
					instances = index.CheckIndex(_hashtableOfCachedData, value);
					_cacheIndicesLoaded = true;
					// An empty list keeps a miss distinct from null, which CalcCachedData takes as
					// "no index used" and answers with all cached data.
					if (instances == null)
						instances = new ArrayList();
					indexUsed = true;
				}
			}
			return indexUsed;
		}

		internal void CreateCacheIndex(MetaField field)
		{
			if (_cacheIndices == null)
				_cacheIndices = new Hashtable();
			_cacheIndices[field] = new CacheIndex(field);
		}

		internal void ClearCacheIndices()
		{
			_cacheIndices = null;
		}
		
		public void Add(Data data)
		{
			_objectsByOid = null;
			_hashtableOfCachedData[data] = data;
			data.IncrCacheCount();

			if (_cacheIndices != null && _cacheIndicesLoaded)
			{
				_cacheIndicesLoaded = false;
				foreach (CacheIndex index in _cacheIndices.Values)
					index.Clear();
			}
		}
		
		public Data this[Object oid]
		{
			get
			{
				if (_objectsByOid == null)
				{
					_objectsByOid = new Hashtable();
					foreach(Data data in _hashtableOfCachedData.Values)
					{
						if (data.OidValue != null)
							_objectsByOid[data.OidValue] = data;
					}
				}
				return _objectsByOid[oid] as Data ;
			}
		}
		
		
		public void Remove(Data data)
		{
			_objectsByOid = null;
			_allObjectsCached = false;
			// The entry is dropped only when DecrCacheCount reaches 0, so after two Adds a single
			// Remove leaves it cached.
			if (data.DecrCacheCount() == 0)
				_hashtableOfCachedData.Remove(data);
			if (_cacheIndices != null && _cacheIndicesLoaded)
			{
				_cacheIndicesLoaded = false;
				foreach (CacheIndex index in _cacheIndices.Values)
					index.Clear();
			}
		}

		private void PossibleLookupColumns(QueryElement queryElement, OperatorType prevType, ArrayList criterions)
		{
			if (queryElement != null)
			{
				CriterionOperator op = queryElement as CriterionOperator ; 
				Criterion crit = queryElement as Criterion ;
				
				bool entry = false;
				if (op != null)
				{
					// The operator type passed down stays And only while every ancestor is And;
					// once another operator appears, its type sticks for the whole subtree. A
					// criterion is collected only when reached under And alone, so for A AND (B OR
					// C) only A is taken.
					OperatorType type = prevType == OperatorType.And ? op.OperatorType : prevType;
					PossibleLookupColumns(op.RightSide, type, criterions);
					PossibleLookupColumns(op.LeftSide, type, criterions); 
				}
				else if (prevType == OperatorType.And)
				{
					entry = true;
				}
			
				if (entry && !ReferenceEquals(crit, null))
				{
					criterions.Add(crit);
				}
			}
			
		}

		public ICollection CalcCachedData(QueryElement queryElement)
		{
			ICollection instances = null;
			
			if (_cacheIndices != null)
			{
				ArrayList criterions = new ArrayList();
				PossibleLookupColumns(queryElement, OperatorType.And, criterions);

				foreach (Criterion crit in criterions)
				{
					if (CheckIndex(crit.Field, crit.Value, ref instances))
						break;
				}

			}
			if (instances == null)
				return _hashtableOfCachedData.Values;
			
			return instances;
		}

		public ICollection CachedData 
		{
			get
			{
				return _hashtableOfCachedData.Values;
			}
		}

		internal void SetAllObjectsCached(bool value)
		{
			_allObjectsCached = value;
		}

		public bool AllObjectsCached
		{
			get
			{
				return _allObjectsCached;
			}
		}
	}
}
