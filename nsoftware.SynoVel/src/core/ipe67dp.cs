/*
 * Wraps an ipe67gg helper (mp) to fetch a receipt file and to send back a reply. b sets a remote
 * name and lets mp run with a temporary local file. It then reads that file into a8 and calls bv.
 * a2 builds mdnData from the serialized fn headers followed by ft, and k writes that to a
 * temporary file before handing it to mp. fs, pointed at the directory in fq when that is set,
 * decides where temporary files go and, through e(), whether they are deleted after use. Most
 * remaining members pass values to or from mp, or forward callbacks to the owner when it is an
 * ipe67r.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{
	internal class ipe67dp : ipe67fg, ipe67ca, ipe67gh, ipe67c9
	{
		/// <summary>
		/// Created in the constructor from this instance and the settings; almost every public
		/// member below delegates to it.
		/// </summary>
		internal ipe67gg mp = null;

		/// <summary>
		/// Filled only by a2 and read by k, so a2 must have run before k or k fails on a null
		/// array.
		/// </summary>
		private byte[] mdnData = null;

		/// <summary>
		/// When true, aq only records the abort in abortPending instead of calling mp.
		/// </summary>
		private bool busy = false;

		private bool abortPending = false;

		/// <summary>
		/// Set when b points fs at fq; reported by ax and cleared by a3.
		/// </summary>
		private bool usedLogDirectory = false;

		/// <summary>
		/// Owner cast to ipe67r; stays null for any other owner type, which turns every event
		/// forward into a no-op.
		/// </summary>
		private ipe67r events = null;

		public ipe67dp(object owner, object settings) : base(new ipe67d5(), settings)
		{
			if (owner is ipe67r)
			{
				this.events = (ipe67r)owner;
			}
			this.mp = new ipe67gg(this, settings);
			// Initial mp options are applied inside a try; an ipe67y thrown here is swallowed so
			// construction still completes.
			try
			{
				this.mp.b(true);
				this.mp.e(2);
			}
			catch (ipe67y)
			{
			}
			this.bc = ipe67d.a("AS3-From");
			this.bd = ipe67d.a("AS3-To");
			this.gc = ipe67d.a("AS3-Version");
		}

		protected internal override bool ax()
		{
			bool result = usedLogDirectory;
			return result;
		}

		public void b(ipe67d fileName)
		{
			// An empty name fails with code 1001 before anything is transferred.
			if (fileName.c(""))
			{
				throw new ipe67ap(1001, ipe67d.a("You must set the request filename first."));
			}
			mp.j(fileName);
			// A nonempty fq resets fs and points it at that directory, so ipe67az builds the
			// temporary path there.
			if (!fq.c(""))
			{
				fs.c();
				fs.c(fq);
				usedLogDirectory = true;
			}
			ipe67d tempFile = ipe67az.a(fs, ipe67d.a(".as3"));
			mp.bc(tempFile);
			// mp.ak runs with the temporary file set as its local file, and the whole file is then
			// read back into data.
			mp.ak();
			byte[] data = null;
			try
			{
				ipe67e reader = new ipe67e(ipe67d.a(tempFile));
				// The checked cast throws OverflowException instead of allocating when the
				// reported length is negative.
				data = new byte[checked((uint)reader.f())];
				reader.a(data, 0, data.Length);
				reader.c();
				// With fs.e() false the temporary file is deleted once read; otherwise it is left
				// in place.
				if (!fs.e())
				{
					new ipe67x(ipe67d.a(tempFile)).d();
				}
			}
			catch (System.IO.IOException)
			{
				// Only IOException maps to this code 0 error; other exceptions pass through
				// unchanged.
				throw new ipe67ap(0, ipe67d.a("Could not read file."));
			}
			a8 = data;
			bv();
		}

		public override void a3()
		{
			// The base resets first, then the flag is cleared, so ax reports false until b runs
			// again.
			base.a3();
			usedLogDirectory = false;
		}

		public override void a2()
		{
			base.a2();
			byte[] headers = ipe67b5.b(fn);
			// The sum is computed unchecked and then cast checked, so an int overflow to a
			// negative value throws OverflowException. Example: 120 header bytes and 300 ft bytes
			// give 420 bytes, with ft copied at offset 120.
			mdnData = new byte[checked((uint)unchecked(headers.Length + ft.Length))];
			ipe67g.a(headers, 0, mdnData, 0, headers.Length);
			ipe67g.a(ft, 0, mdnData, headers.Length, ft.Length);
		}

		public void k(ipe67d remoteFile)
		{
			if (remoteFile.c(""))
			{
				// An empty remote name fails with code 903 before anything is written.
				throw new ipe67ap(903, ipe67d.a("You must specify a remote file."));
			}
			// If fs reports false from e() but fq is set, fs is replaced by a fresh ipe67cd
			// pointed at fq.
			if (!fs.e() && !fq.c(""))
			{
				fs = new ipe67cd(ipe67d.a(""));
				fs.c(fq);
			}
			ipe67d tempFile = ipe67d.a("");
			try
			{
				// The reply is written to a temporary ".as3-mdn" file before the request and
				// connection checks below are made.
				tempFile = ipe67az.a(fs, ipe67d.a(".as3-mdn"));
				ipe67c writer = new ipe67c(ipe67d.a(tempFile));
				writer.b(mdnData, 0, mdnData.Length);
				writer.c();
			}
			catch (System.IO.IOException)
			{
				throw new ipe67ap(0, ipe67d.a("Could not write file."));
			}
			// An empty bu() means no reply was requested, giving code 1002.
			if (bu().c(""))
			{
				throw new ipe67ap(1002, ipe67d.a("A response was not requested."));
			}
			// mp.ao() is the same test y() exposes; an unconnected mp is refused here.
			if (!mp.ao())
			{
				throw new ipe67ap(0, ipe67d.a("You must connect before."));
			}
			// The local temporary file and the remote name are both set on mp before mp.ad runs.
			mp.bc(tempFile);
			mp.j(remoteFile);
			mp.ad();
			// Deleted afterwards unless fs reports e(), matching the cleanup in b.
			if (!fs.e())
			{
				new ipe67x(ipe67d.a(tempFile)).d();
			}
		}

		public ipe67d an()
		{
			ipe67d result = bp();
			return result;
		}

		public ipe67d t()
		{
			ipe67d result = bj();
			return result;
		}

		public void m(ipe67d value)
		{
			ac(value);
		}

		/// <summary>
		/// Every event forward checks events first, so with a non-ipe67r owner these callbacks are
		/// dropped silently.
		/// </summary>
		public void a(ipe67d name, int code, ipe67d text)
		{
			if (this.events != null)
			{
				this.events.a(name, code, text);
			}
		}

		/// <summary>
		/// Explicit interface members either call the public forwards or go straight to events,
		/// sharing the same null check.
		/// </summary>
		void ipe67c9.c(int code, ipe67d message)
		{
			if (this.events != null)
			{
				this.events.a(code, message);
			}
		}

		public ipe67d ao()
		{
			ipe67d result = bt();
			return result;
		}

		public ipe67d g()
		{
			ipe67d result = b8();
			return result;
		}

		public void s(ipe67d value)
		{
			this.mp.h(value);
		}

		public long c(ipe67d fileName)
		{
			// c, l, o and h each store fileName on mp with j first, the same call b and k use for
			// the remote name. c then returns mp.ac() as a long.
			this.mp.j(fileName);
			long result = this.mp.ac();
			return result;
		}

		public ipe67d l(ipe67d fileName)
		{
			this.mp.j(fileName);
			ipe67d result = this.mp.y();
			return result;
		}

		public ipe67d ae()
		{
			ipe67d result = this.mp.dc();
			return result;
		}

		public ipe67d ag()
		{
			ipe67d result = this.mp.al();
			return result;
		}

		public void p(ipe67d value)
		{
			this.mp.l(value);
		}

		public void aq()
		{
			// While busy, the abort is only recorded in abortPending; otherwise mp.aj() runs at
			// once.
			if (this.busy)
			{
				this.abortPending = true;
			}
			else
			{
				this.mp.aj();
			}
		}

		public void n(ipe67d value)
		{
			this.mp.g(value);
		}

		public void o(ipe67d fileName)
		{
			this.mp.j(fileName);
			this.mp.af();
		}

		public void h(ipe67d fileName)
		{
			this.mp.j(fileName);
			this.mp.t();
		}

		public void z()
		{
			this.mp.aa();
		}

		public void s()
		{
			this.mp.z();
		}

		protected internal override ipe67d a(ipe67fo setting)
		{
			// Settings are read through mp viewed as ipe67d9, and the cast throws
			// InvalidCastException if mp is not one.
			ipe67d result = ((ipe67d9)(this.mp)).a(setting);
			return result;
		}

		public bool y()
		{
			bool result = this.mp.ao();
			return result;
		}

		public void b(bool value)
		{
			this.mp.a(value);
		}

		public ipe67d ad()
		{
			ipe67d result = this.mp.ah();
			return result;
		}

		public void q(ipe67d value)
		{
			this.mp.k(value);
		}

		public ipe67d c()
		{
			ipe67d result = this.mp.ab();
			return result;
		}

		public void t(ipe67d value)
		{
			this.mp.f(value);
		}

		public ipe67d e()
		{
			ipe67d result = this.mp.bb();
			return result;
		}

		public void j(ipe67d value)
		{
			this.mp.u(value);
		}

		public int af()
		{
			int result = this.mp.a9();
			return result;
		}

		public void e(int value)
		{
			this.mp.k(value);
		}

		public void a(ipe67d name, ipe67d value, bool flag, long length, ipe67d text)
		{
			if (this.events != null)
			{
				this.events.a(name, value, flag, length, text);
			}
		}

		public void ar()
		{
			if (this.events != null)
			{
				this.events.a();
			}
		}

		void ipe67ca.a()
		{
			this.ar();
		}

		public void b(int code, ipe67d message)
		{
			if (this.events != null)
			{
				this.events.b(code, message);
			}
		}

		public void av()
		{
			if (this.events != null)
			{
				this.events.b();
			}
		}

		void ipe67ca.b()
		{
			this.av();
		}

		public void a(long bytesTransferred, byte[] text)
		{
			if (this.events != null)
			{
				this.events.a(bytesTransferred, text);
			}
		}

		public void d(ipe67d message)
		{
			if (this.events != null)
			{
				this.events.a(message);
			}
		}

		void ipe67gh.a(ipe67d message)
		{
			this.d(message);
		}

		/// <summary>
		/// accept is an array passed through by reference, so an element set by the owner's handler
		/// is visible to the caller; with no owner it is left as given.
		/// </summary>
		public void a(byte[] certificate, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept)
		{
			if (this.events != null)
			{
				this.events.a(certificate, subject, issuer, status, accept);
			}
		}

		public void f(ipe67d value)
		{
			// This and the next few setters skip the call when mp is null, while the getters
			// beside them dereference mp directly.
			if (this.mp != null)
			{
				this.mp.o(value);
			}
		}

		public ipe67d am()
		{
			ipe67d result = this.mp.ay();
			return result;
		}

		public void b(int value)
		{
			if (this.mp != null)
			{
				this.mp.i(value);
			}
		}

		public int ak()
		{
			int result = this.mp.aw();
			return result;
		}

		public void g(ipe67d value)
		{
			if (this.mp != null)
			{
				this.mp.n(value);
			}
		}

		public ipe67d aj()
		{
			ipe67d result = this.mp.av();
			return result;
		}

		public void e(ipe67d value)
		{
			if (this.mp != null)
			{
				this.mp.m(value);
			}
		}

		public ipe67d al()
		{
			ipe67d result = this.mp.ax();
			return result;
		}

		public void a(int value)
		{
			if (this.mp != null)
			{
				this.mp.h(value);
			}
		}

		public int ah()
		{
			int result = this.mp.aq();
			return result;
		}

		public void a(bool value)
		{
			if (this.mp != null)
			{
				this.mp.b(value);
			}
		}

		public bool au()
		{
			bool result = this.mp.ag();
			return result;
		}

		public void b(byte[] value)
		{
			((ipe67c3)(this.mp)).d(value);
		}

		public void a(byte[] buffer, int offset, int length)
		{
			this.mp.c(buffer, offset, length);
		}

		public byte[] ai()
		{
			byte[] result = this.mp.@as();
			return result;
		}

		public void a(byte[] value)
		{
			((ipe67c3)(this.mp)).b(value);
		}

		public void b(byte[] buffer, int offset, int length)
		{
			this.mp.a(buffer, offset, length);
		}

		public byte[] at()
		{
			byte[] result = this.mp.am();
			return result;
		}

		public void c(byte[] value)
		{
			((ipe67c3)(this.mp)).c(value);
		}

		public void c(byte[] buffer, int offset, int length)
		{
			this.mp.b(buffer, offset, length);
		}

		public byte[] aa()
		{
			byte[] result = this.mp.a0();
			return result;
		}

		public ipe67d a()
		{
			ipe67d result = this.mp.az();
			return result;
		}

		public void r(ipe67d value)
		{
			this.mp.p(value);
		}

		public int ap()
		{
			int result = this.mp.ar();
			return result;
		}

		public void c(int value)
		{
			this.mp.g(value);
		}

		public ipe67d ac()
		{
			ipe67d result = this.mp.au();
			return result;
		}

		public void i(ipe67d value)
		{
			this.mp.q(value);
		}

		public byte[] @as()
		{
			byte[] result = this.mp.at();
			return result;
		}

		public ipe67d i()
		{
			ipe67d result = this.mp.an();
			return result;
		}

		public int ab()
		{
			int result = this.mp.ap();
			return result;
		}

		public void d(int value)
		{
			this.mp.f(value);
		}
	}
}
