using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core.Persistence
{
	public interface IQuerySet : 
		ISet,
		IReadSet,
		ICloneable,
		ICollection,
		IEnumerable
	{
		/// <summary>
		/// Returns the query that this querySet preforms
		/// </summary>
		Query Query{get;}
		
		/// <summary>
		/// Number of results, computable without loading the objects.
		/// </summary>
		int CountOnly{get;}

		/// <summary>
		/// Whether or not the query has been executed
		/// Calling Refresh() resets this status
		/// </summary>
		bool IsExecuted{get;}

		/// <summary>
		/// The only result; MandatoryResult additionally requires one to exist.
		/// </summary>
		object SingleResult{get;}
		
		object MandatoryResult{get;}
	}
}
