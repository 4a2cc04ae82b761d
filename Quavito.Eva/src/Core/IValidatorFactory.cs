/*
 * Declares creation of validators on behalf of a requesting class or field.
 */
namespace Quavito.Eva.Core
{
	public interface IValidatorFactory : IApplicationBoundObject
	{
		void Instantiate(IMetaClass requester);

		void Instantiate(IMetaField requester);
	}
}
