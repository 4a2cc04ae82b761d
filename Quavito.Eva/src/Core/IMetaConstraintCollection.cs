/*
 * Declares a collection of meta constraints that can be read by position or by name, with add,
 * remove and lookup by name or by instance.
 */
using System.Collections;

namespace Quavito.Eva.Core
{
	public interface IMetaConstraintCollection : ICollection, IEnumerable
	{
		IMetaConstraint this[int index]{get;}

		IMetaConstraint this[string name]{get;}

		void Add(IMetaConstraint constraint);

		void Remove(IMetaConstraint constraint);

		bool Contains(string name);

		bool Contains(IMetaConstraint constraint);
	}
}
