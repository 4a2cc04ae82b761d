/*
 * Declares an application-bound object that carries a collection of tagged values.
 */
namespace Quavito.Eva.Core
{
	public interface ITaggedValueContainer : IApplicationBoundObject
	{
		TaggedValueCollection TaggedValues{get;}
	}
}
