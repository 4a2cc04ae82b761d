/*
 * Data holder pairing one ipe67cg with one ipe67aq, both null by default.
 */
namespace nsoftware.core
{
	internal class ipe67er
	{
		public ipe67cg a = null;

		public ipe67aq b = null;
	}
}
