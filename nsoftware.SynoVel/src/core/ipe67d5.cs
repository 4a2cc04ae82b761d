/*
 * Event sink whose message and certificate callbacks do nothing, leaving accept as given.
 */
using nsoftware.core.j2cs;

namespace nsoftware.core
{
	internal class ipe67d5 : ipe67gh
	{
		public void a(ipe67d message)
		{
		}

		public void a(byte[] certificate, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept)
		{
		}
	}
}
