/*
 * Declares generating a value for a given meta class.
 */
namespace Quavito.Eva.Core.Persistence
{
	public interface IGenerator
	{
		object Generate(MetaClass metaClass);
	}
}
