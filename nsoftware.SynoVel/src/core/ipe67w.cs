/*
 * Subclass of ipe67eb that ipe67ez reports as a checksum error with code 0.
 */
namespace nsoftware.core {
internal class ipe67w:ipe67eb {
	public ipe67w(j2cs.ipe67d message):base(message) {
	}
}
}
