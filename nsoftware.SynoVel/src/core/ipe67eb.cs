/*
 * IOException subtype that ipe67ez reports as a corrupt zip or wrong password, with code 101.
 */
namespace nsoftware.core {
internal class ipe67eb:System.IO.IOException {
	public ipe67eb(j2cs.ipe67d message):base(j2cs.ipe67d.a(message)) {
	}

	public ipe67eb():base() {
	}
}
}
