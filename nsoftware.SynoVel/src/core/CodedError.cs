/*
 * Passes an integer code and an ipe67d value unchanged to the ipe67y base.
 */
using nsoftware.core.j2cs;
namespace nsoftware.core
{
	internal class CodedError : ipe67y
	{

		internal CodedError(int A_0, nsoftware.core.j2cs.ipe67d A_1) : base (A_0, A_1)
		{
			
		}
	}
}
