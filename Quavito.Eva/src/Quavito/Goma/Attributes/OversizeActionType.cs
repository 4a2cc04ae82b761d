/*
 * Lists what to do with an oversized value: cut it or throw an exception.
 */
namespace Quavito.Goma.Attributes
{
	public enum OversizeActionType
	{
		Cut,

		ThrowException
	}
}
