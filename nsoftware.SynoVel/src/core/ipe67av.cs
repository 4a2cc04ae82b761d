/*
 * IOException subtype that ipe67ez reports as a corrupt or unsupported gzip file, with code 102.
 */
namespace nsoftware.core {
#pragma warning disable 1591
internal class ipe67av:System.IO.IOException {
	public ipe67av(j2cs.ipe67d message):base(j2cs.ipe67d.a(message)) {
	}
}
}
