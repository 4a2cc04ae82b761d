/*
 * Static integer values 1, 2, 3 and 1, 2, inherited by ipe67cg.
 */
namespace nsoftware.core
{
	internal class ipe67ef
	{
		public static int a = 1;

		public static int b = 2;

		public static int c = 3;

		public static int d = 1;

		public static int e = 2;
	}
}
