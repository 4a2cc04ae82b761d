/*
 * Holds no state or behaviour, only a public parameterless constructor.
 */
namespace ixneVio.ClassLib
{
	public class RemoteableMessage
	{
		public RemoteableMessage()
		{
		}
	}
}
