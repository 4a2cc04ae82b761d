/*
 * Declares a single test that accepts or rejects a value.
 */
namespace Quavito.Eva.Core
{
	public interface IValueCriterion : IApplicationBoundObject
	{
		bool Accept(object value);
	}
}
