/*
 * Declares a list of value tests that can be attached, detached and read by position.
 */
using System.Collections;

namespace Quavito.Eva.Core
{
	public interface IValueCriterionCollection : IApplicationBoundObject, IEnumerable
	{
		IValueCriterion this[int index] {get;}

		int Count {get;}

		int Attach(IValueCriterion criterion);

		void Detach(IValueCriterion criterion);
	}
}
