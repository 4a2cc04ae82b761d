/*
 * Error type storing a numeric code and message in mz and na.
 */
using nsoftware.core.j2cs;

namespace nsoftware.core
{
	internal class ipe67ap : ipe67y
	{
		public ipe67ap(int code, ipe67d message)
		{
			mz = code;
			na = message;
		}
	}
}
