/*
 * Builds a temporary file path with the given extension appended to a base path. When logFile.e()
 * is true, the base is logFile's own d(). Otherwise the base is the system temp folder, then a
 * backslash, then ipe67cd.b().
 */
using nsoftware.core.j2cs;
using System.IO;

namespace nsoftware.core
{
	internal class ipe67az
	{
		public static ipe67d a(ipe67cd logFile, ipe67d extension)
		{
			ipe67d path;
			if (logFile.e())
			{
				path = ipe67d.a(logFile.d(), extension);
			}
			else
			{
				path = ipe67d.a(ipe67d.a(ipe67d.a((Path.GetTempPath()) + "\\"), (ipe67cd.b())), extension);
			}
			return path;
		}
	}
}
