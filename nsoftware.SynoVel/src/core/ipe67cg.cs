/*
 * Extends ipe67ef with an integer field a and a string field b.
 */
namespace nsoftware.core
{
	internal class ipe67cg : ipe67ef
	{
		public int a;

		public string b;
	}
}
