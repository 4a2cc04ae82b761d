/*
 * Extends ipe67cg with one more integer field.
 */
namespace nsoftware.core
{
	internal class ipe67aq : ipe67cg
	{
		public int a;
	}
}
