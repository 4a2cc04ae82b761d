/*
 * Defines an exception type for FTP errors that maps codes 141 to 147 to fixed message texts when
 * a() is called. It follows the same pattern as the certificate exception: the code goes to the
 * base type, and the text is chosen lazily.
 */
namespace nsoftware.core 
{
	internal class FtpException : ipe67y 
	{
		internal FtpException(int code, nsoftware.core.j2cs.ipe67d message) 
			: base(code, message)
		{
		}

		/// <summary>
		/// The cast to ipe67d selects the base constructor overload for the null argument.
		/// </summary>
		internal FtpException(int code) 
			: base(code, (nsoftware.core.j2cs.ipe67d)null)
		{
		}

		public override nsoftware.core.j2cs.ipe67d a()
		{
			if (na == null)
			{
				switch (mz)
				{
					case  141:
						na = nsoftware.core.j2cs.ipe67d.a("FTP protocol error.");
						break;
					case  142:
						na = nsoftware.core.j2cs.ipe67d.a("Communication error.");
						break;
					case  143:
						na = nsoftware.core.j2cs.ipe67d.a("Busy performing current action.");
						break;
					case  144:
						na = nsoftware.core.j2cs.ipe67d.a("Local file error.");
						break;
					case  145:
						na = nsoftware.core.j2cs.ipe67d.a("Can't open LocalFile for reading.");
						break;
					case  146:
						na = nsoftware.core.j2cs.ipe67d.a("No remote file.");
						break;
					case  147:
						na = nsoftware.core.j2cs.ipe67d.a("Data interface error.");
						break;
					// Any other code goes to base.a(), and the method then returns na as it
					// stands.
					default:
						base.a();
						break;
				}
			}
			nsoftware.core.j2cs.ipe67d message = na;
			return message;
		}
	}
}
