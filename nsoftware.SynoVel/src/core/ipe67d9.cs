/*
 * Base disposable component that holds shared CR/LF byte and string constants, a lock object t
 * supplied by the owner, and a charset helper s. Settings flow through bi, which wraps a name in
 * ipe67fo and dispatches to the virtual a. This class answers charset and charsetmode and throws
 * error 202 for anything else, so subclasses override a and defer to it here. Dispose and the
 * finalizer both route to the virtual d.
 */
using System;
using System.Net.Sockets;
using System.Text;
using nsoftware.core.j2cs;
using System.Web;
using System.Windows.Forms;
using System.Configuration;

namespace nsoftware.core
{
/// <exclude/>
	///<summary>This is the base class from which all IPWorks components derive.</summary>
	internal class ipe67d9 :IDisposable {	
		protected internal object t;
		public static byte[] b = new byte[0];
		public static char[] ee = new char[0];
		public static ipe67d ef;
		public static ipe67d e;
		public static ipe67d f;
		public static ipe67d g;
		public static ipe67d h;
		public static byte[] i = new byte[1];
		public static byte[] j = new byte[1];
		public static byte[] k = new byte[2];
		public static byte[] l = new byte[4];
		public static string m = "\r\n";
		public static byte[] n = new byte[2];
		public static string o;
		public static ipe67d p;
		public static ipe67d q;
		public static ipe67d r;

		static  ipe67d9() {
			ef = ipe67d.a("");
			e = ipe67d.a("\r");
			f = ipe67d.a("\n");
			g = ipe67d.a(e, f);
			h = ipe67d.a(":");
			// i holds CR and j holds LF; k and n each hold one CR LF pair, and l holds CR LF CR
			// LF.
			i[0] = 13;
			j[0] = 10;
			k[0] = 13;
			k[1] = 10;
			l[0] = 13;
			l[1] = 10;
			l[2] = 13;
			l[3] = 10;
			n[0] = 13;
			n[1] = 10;
			o = "\\";
			p = ipe67d.a("");
			q = ipe67d.a("*");
			r = ipe67d.a("SunX509*SunX509");
			try {
				// Any failure while reading configuration at type load is ignored, so the static
				// constructor does not fail because of it.
				System.Configuration.ConfigurationSettings.GetConfig("");
			}
			catch(System.Exception) {
			}
		}

		protected internal ipe67b5 s;
		public bool ed = false;

		internal ipe67d9(object A_0) {
			s = new ipe67b5(false);
			t = A_0;
			// Charset mode 1 is chosen when the default ANSI code page is 932, and mode 0
			// otherwise.
			if (System.Text.Encoding.Default.CodePage == 932) {
				ac(1);
			}
			else {
				ac(0);
			}
		}

		~ipe67d9() {
			d(false);
		}

// must inherit from IDisposable so that user can call our destructor
		public void Dispose() {
			d(true);
		}

		internal virtual void d(bool A_0) {
		}

		public virtual void c(bool A_0) {
		}

		///<summary>Determines how character data is to be interpreted.</summary>
		public virtual void ac(int A_0) {
			s.d(A_0);
		}

		public virtual int d6() {
			int u;
			u = s.c();
			return u;
		}

		public virtual void bh(ipe67d A_0) {
			s.g(A_0);
		}

		public virtual ipe67d d8() {
			ipe67d u;
			u = s.d();
			return u;
		}

		protected internal virtual ipe67d a(ipe67fo A_0) {
			ipe67d u;
			if (A_0.a(ipe67d.a("charset"))) {
				// When A_0.a() is false, the value is applied and ef is returned; when it is true,
				// the current value is returned instead.
				if (!A_0.a()) {
					this.bh(A_0.f());
					u = ef;
				}
				else {
					u = this.d8();
				}
			}
			else if (A_0.a(ipe67d.a("charsetmode"))) {
				if (!A_0.a()) {
					this.ac(A_0.b());
					u = ef;
				}
				else {
					// The mode number is returned as text by appending it to ef.
					u = ipe67d.a(ipe67d.a(ef) + this.d6());
				}
			}
			else {
				throw new ipe67y(202);
			}
			return u;
		}

		public ipe67d bi(ipe67d A_0) {
			ipe67d u;
			u = this.a(new ipe67fo(A_0));
			return u;
		}
	}
}
