/*
 * Data holder linking one ipe67aq and four ipe67cg references, all null by default.
 */
namespace nsoftware.core
{
	internal class ipe67a9 : ipe67cg
	{
		public ipe67cg a = null;

		public ipe67aq b = null;

		public ipe67cg c = null;

		public ipe67cg d = null;

		public ipe67cg e = null;
	}
}
