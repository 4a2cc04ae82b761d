/*
 * Defines an exception type whose message text is chosen on demand from a fixed table of
 * certificate-related codes between 10270 and 10284. Both constructors hand the code to the base
 * type ipe67y, the second with a null message. Later calls to a() fill na from the switch, keyed
 * on mz, only while na is still null.
 */
namespace nsoftware.core 
{
	internal class CertificateException : ipe67y 
	{
		internal CertificateException(int code, nsoftware.core.j2cs.ipe67d message) 
			: base(code, message)
		{
		}

		/// <summary>
		/// The cast to ipe67d tells the compiler which base constructor overload should take the
		/// null argument.
		/// </summary>
		internal CertificateException(int code) 
			: base(code, (nsoftware.core.j2cs.ipe67d)null)
		{
		}

		public override nsoftware.core.j2cs.ipe67d a()
		{
			// A text is picked only while na is null, so a value that is already set comes back
			// unchanged.
			if (na == null)
			{
				switch (mz)
				{
					case  10270:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10271:
						na = nsoftware.core.j2cs.ipe67d.a("The certificate store could not be opened.");
						break;
					case  10272:
						na = nsoftware.core.j2cs.ipe67d.a("The certificate could not be found.");
						break;
					case  10273:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10274:
						na = nsoftware.core.j2cs.ipe67d.a("Can't get certificate chain");
						break;
					case  10275:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10276:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10283:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10284:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10279:
						na = nsoftware.core.j2cs.ipe67d.a("to implement");
						break;
					case  10280:
						na = nsoftware.core.j2cs.ipe67d.a("The certificate could not be decoded");
						break;
					case  10281:
						na = nsoftware.core.j2cs.ipe67d.a("Cannot find the security provider.");
						break;
					// Codes outside this table go to base.a(), and whatever na holds afterwards is
					// returned.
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
