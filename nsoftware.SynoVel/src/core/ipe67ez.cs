/*
 * Wraps an IOException as an ipe67y whose code and message prefix depend on the exception's
 * runtime type. GetErrorCode and BuildMessage test the types in the same order, so the code and
 * text match. Anything unmatched becomes code 150 with a generic I/O prefix.
 */
using System;

namespace nsoftware.core {
internal class ipe67ez:ipe67y {
	private static j2cs.ipe67d BuildMessage(System.IO.IOException exception) {
		j2cs.ipe67d detail = ipe67y.a((Exception) exception);
		j2cs.ipe67d message;
		if (exception is ipe67df) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("An internal error has occurred: "), detail);
		} else if (exception is ipe67w) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("The checksum is incorrect: "), detail);
		} else if (exception is ipe67bp) {
			// ipe67bp keeps its own message with no prefix added.
			message = detail;
		} else if (exception is ipe67eb) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("The zip file is corrupt, or the password is incorrect: "), detail);
		} else if (exception is ipe67av) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("The gzip file is corrupt or of a nonsupported format: "), detail);
		} else if (exception is ipe67ed) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("The tar file is corrupt or of a nonsupported format: "), detail);
		} else if (exception is System.IO.FileNotFoundException) {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("File access error: "), detail);
		} else {
			message = j2cs.ipe67d.a(j2cs.ipe67d.a("An I/O error has occurred: "), detail);
		}
		return message;
	}

	private static int GetErrorCode(System.IO.IOException exception) {
		int code;
		if (exception is ipe67df) {
			code = 199;
		} else if (exception is ipe67w) {
			code = 0;
		} else if (exception is ipe67bp) {
			code = 105;
		} else if (exception is ipe67eb) {
			code = 101;
		} else if (exception is ipe67av) {
			code = 102;
		} else if (exception is ipe67ed) {
			code = 103;
		} else if (exception is System.IO.FileNotFoundException) {
			code = 111;
		} else {
			code = 150;
		}
		return code;
	}

	public ipe67ez(System.IO.IOException exception):base(ipe67ez.GetErrorCode(exception), ipe67ez.BuildMessage(exception)) {
	}
}
}
