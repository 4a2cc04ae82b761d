/*
 * Wraps a stream in a reader or writer chosen by the format in d, which a(int) sets beforehand:
 * value c (2) uses ipe67c6 or ipe67ea, aao (1) uses ipe67by or ipe67fv, and aan (0) uses ipe67fr
 * or ipe67d. Writers also receive option and the level 4; an unmatched format wraps a null reader
 * or writer.
 */
namespace nsoftware.core {
internal partial class ipe67c7:ipe67cq {
	public static int aan = 0;
	public static int aao = 1;
	public static int c = 2;
	public int d = 0;

	public ipe67c7(object component, object parent):base(parent) {
	}

	public void a(int format) {
		d = format;
	}

	public System.IO.Stream b(System.IO.Stream source) {
		var input = new j2cs.ipe67l(source);

		ipe67fr reader = null;
		try {
			if (d == ipe67c7.c) {
				reader = new ipe67c6(input);
				((ipe67c6) reader).g();
			} else if (d == ipe67c7.aao) {
				reader = new ipe67by(input);
			} else if (d == ipe67c7.aan) {
				reader = new ipe67fr(input);
			}

			if (reader != null)
				reader.a(option);
			return new j2cs.ipe67q(reader);

		} catch (System.IO.IOException ex) {
			// IOException from building the reader is converted into ipe67ez, which picks an error
			// code from the exception type.
			throw new ipe67ez(ex);
		}
	}

	public System.IO.Stream a(System.IO.Stream target) {
		var output = new j2cs.ipe67l(target);

		ipe67d writer = null;
		if (d == ipe67c7.c) {
			writer = new ipe67ea(output);
		} else if (d == ipe67c7.aao) {
			writer = new ipe67fv(output);
		} else if (d == ipe67c7.aan) {
			writer = new ipe67d(output);
		}
		
		if (writer != null) {
			writer.a(option);
			writer.c(level);
		}

		return new j2cs.ipe67u(writer);
	}

	private int level = 4;
	private bool option = false;
}
}
