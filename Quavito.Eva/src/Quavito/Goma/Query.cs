using System;

using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Goma
{
	/// <summary>
	/// When using the Goma API the IQuery interface is used to perform queries.
	/// Instances are either directly created by calling <code>type.GetObjectsByType()</code> or
	/// indirectly by using the <code>Compose()</code> method.
	/// </summary>
	public interface Query
	{
		/// <summary>
		/// Wraps an element in parentheses so it combines as one unit.
		/// </summary>
		QueryElement Bracket(QueryElement embeddedElement);

		/// <summary>
		/// Gets or Sets the criterion for this query.
		/// Since the Goma API currently doesn't provide an "and" or "or" expression,
		/// this is the mostly used method to express simple query criteria.
		/// </summary>
		QueryElement Criterion {get; set;}
        
		/// <summary>
		/// Starts a criterion on the named attribute.
		/// </summary>
		Quavito.Eva.Core.Persistence.Criterions.Criterion Field(string attribute);

		MetaClass MetaClass {get;}

		/// <summary>
		/// If Cached is set to true, the query will preform a cache lookup if
		/// the type's CacheStrategy allows it. When executing a query on the cache, order and functionType will be disregarded.
		/// </summary>
		bool Cached {get;set;}

		/// <summary>
		/// Executes the query with the parameters set on this query instance
		/// </summary>
		/// <returns>A set of type IQuerySet, with the results</returns>
		IQuerySet Execute();

		/// <summary>
		/// Executes the query with the parameters set on this query instance
		/// </summary>
		/// <param name="immediately">
		/// If immediately is false, the query will be executed the first ime one tries to
		/// read the results. F.e. when calling query.Execute().Count the query will be executed immediately.
		/// When calling query.Execute(false).Count, the query will recognize that the result are not needed
		/// immediately and therefore will be executed lazily.
		/// </param>
		/// <returns>A set of type IQuerySet, with the results</returns>
		IQuerySet Execute(bool immediately);
	}
}
