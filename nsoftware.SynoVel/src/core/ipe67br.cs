/*
 * Computes an Adler-32 checksum: aam starts at 1 and c at 0, both kept modulo 65521, and a()
 * combines them as c << 16 plus aam.
 */
namespace nsoftware.core {
#pragma warning disable 1591
internal class ipe67br:ipe67o {
	public ipe67br() {
		aam = 1;
		c = 0;
	}

	public void a(byte[] buffer, int offset, int count) {
		for (int i = offset; i < offset + count; i++) {
			aam = (aam + (buffer[i] & 255)) % aal;
			c = (c + aam) % aal;
		}
	}

	public long a() {
		long checksum = ((long) c << 16) + aam;
		return checksum;
	}

	public byte[] b() {
		long checksum = (this).a();
		var result = new byte[4];
		for (int i = 0; i < 4; i++) {
			// Writes the checksum most significant byte first, so 0x11E60398 becomes 0x11, 0xE6,
			// 0x03, 0x98.
			result[i] = (byte) ((checksum >> (24 - 8 * i)) & 0xFF);
		}
		return result;
	}

	internal int aam;
	internal int aal = 65521;
	internal int c;
}
}
