/*
 * Sends a built message by uploading it as a file over the ipe67gg transport, and reads receipts
 * back either by downloading a named file or from content already supplied. Most other members
 * pass settings and calls straight to that transport. Each transfer goes through a temp file whose
 * name ipe67az builds from the log target q. That file is deleted afterwards only when q reports
 * no active log. Transport events reach this class through ipe67ca and ipe67gh, and are relayed on
 * only if the owner implemented ipe67fp at construction; otherwise they are dropped.
 */
using nsoftware.core.j2cs;
using System;

namespace nsoftware.core
{
	/// <summary>
	/// Sends messages and reads receipts over ipe67gg, passing its events on to the owner only when
	/// the owner implements ipe67fp.
	/// </summary>
	internal class ipe67bi : ipe67au, ipe67ca, ipe67gh
	{
		/// <summary>
		/// Assigned only in the constructor, after the base constructor has returned, so any
		/// override reached before then sees null. j(int), c(bool) and several other setters test
		/// for this and skip the call when it is null.
		/// </summary>
		private ipe67gg transport;

		/// <summary>
		/// Null when the owner is not an ipe67fp. In that case every relay method below returns
		/// without doing anything.
		/// </summary>
		private ipe67fp events;

		/// <summary>
		/// When true, y records an abort in abortPending instead of calling the transport.
		/// </summary>
		private bool busy;

		/// <summary>
		/// Set by y in place of aborting the transport at once.
		/// </summary>
		private bool abortPending;

		/// <summary>
		/// Passes a fresh ipe67d5 and the settings to the base, then creates the transport with
		/// this object as its callback target, so transport events land in the relay methods of
		/// this class.
		/// </summary>
		public ipe67bi(object owner, object settings) : base(new ipe67d5(), settings)
		{
			ap(ipe67d.a("1.0"));
			this.transport = new ipe67gg(this, settings);
			// Any failure while setting up the transport is ignored so that construction still
			// completes.
			try
			{
				// These setup calls are grouped in one try so that a failure in any of them skips
				// the rest without stopping construction.
				this.transport.e(2);
				this.transport.f(3);
				((ipe67cq)this).j(((ipe67cq)this).b);
			}
			catch (System.Exception)
			{
			}
			// The owner's type is tested rather than required, so an owner of any other type still
			// gets a working object whose events are dropped.
			if (owner is ipe67fp)
			{
				this.events = (ipe67fp)owner;
			}
		}

		/// <summary>
		/// Sets the header names before the base setup runs, so that setup sees them.
		/// </summary>
		protected internal override void ab()
		{
			this.lo = ipe67d.a("AS3-From");
			this.lp = ipe67d.a("AS3-To");
			this.lq = ipe67d.a("AS3-Version");
			base.ab();
		}

		/// <summary>
		/// With a filename, the receipt is downloaded and the connection is opened first if needed.
		/// Without one, it uses the ld content already supplied.
		/// </summary>
		public void x(ipe67d fileName)
		{
			// c("") is true for an empty name, so a non-empty name selects the download path and
			// an empty one selects the supplied content.
			if (!fileName.c(""))
			{
				// The connection is opened only when ao reports it closed, so an existing session
				// is reused.
				if (!transport.ao())
				{
					transport.aa();
				}
				// Only the remote name is recorded on the transport here; this branch starts no
				// transfer itself.
				transport.j(fileName);
			}
			else
			{
				// Without a file name there must be content in ld, otherwise error 901 is thrown
				// before any parsing.
				if (ld == null)
				{
					throw new ipe67ap(901, ipe67d.a("You must specify ReceiptContent or a filename."));
				}
				// Raw ld is split into headers and body only when headers were not set separately,
				// which stops the body from being split twice.
				if (base.x == null || base.x.c(""))
				{
					ipe67b7 parsed = new ipe67b7(ld);
					base.x = parsed.mo;
					ld = parsed.b;
				}
			}
			// Both branches end in the base b2, with either the transport's file name set or x and
			// ld filled in.
			b2();
		}

		/// <summary>
		/// Downloads the receipt through a temp file and stores its parsed headers and body.
		/// </summary>
		protected internal override void ac()
		{
			if (!transport.ao())
			{
				transport.aa();
			}
			// A log directory in r replaces q with a new "-received-mdn" log, so the downloaded
			// receipt is kept next to the other logs.
			if (!base.r.c(""))
			{
				base.q = new ipe67cd(ipe67d.a("-received-mdn"));
				base.q.c(base.r);
			}
			// The temp name ends in .as3-mdn and is built from q, so it follows the log location
			// when one was set just above.
			ipe67d tempFile = ipe67az.a(base.q, ipe67d.a(".as3-mdn"));
			// The transport is pointed at the temp file before ak runs, and the file is read back
			// only after ak returns.
			transport.bc(tempFile);
			transport.ak();
			byte[] data = null;
			ipe67e reader;
			try
			{
				reader = new ipe67e(ipe67d.a(tempFile));
				// The checked cast throws an OverflowException for a negative length, or one above
				// the uint range, instead of allocating from a wrapped value.
				data = new byte[checked((uint)reader.f())];
				reader.a(data, 0, data.Length);
				reader.c();
				// The downloaded copy stays on disk whenever a log is active, so the received
				// receipt is kept with the logs.
				if (!base.q.e())
				{
					new ipe67x(ipe67d.a(tempFile)).d();
				}
			}
			catch (System.IO.IOException)
			{
				// Only IOException becomes error 902; other exceptions from the reader pass
				// through unchanged.
				throw new ipe67ap(902, ipe67d.a("Could not read temporary file."));
			}
			// The whole download is split the same way as supplied content: headers go to base.x
			// and the body to ld.
			ipe67b7 parsed = new ipe67b7(data);
			base.x = parsed.mo;
			ld = parsed.b;
		}

		/// <summary>
		/// Uploads the built message, written as headers, the ipe67d9.k separator and then the body
		/// a1.
		/// </summary>
		public void w(ipe67d remoteFile)
		{
			// An empty remote name is rejected with error 903 before any message is built or any
			// connection is opened.
			if (remoteFile.c(""))
			{
				throw new ipe67ap(903, ipe67d.a("You must specify the remote filename."));
			}
			try
			{
				// bo must run before the headers ly and the body a1 are written.
				bo();
				// c() calls transport.aa, so the connection is opened here only when it is not
				// already open.
				if (!transport.ao())
				{
					c();
				}
				// The temp name ends in .as3 and is derived from q, so a logged run keeps the
				// uploaded file next to its logs.
				ipe67d tempFile = ipe67az.a(base.q, ipe67d.a(".as3"));
				try
				{
					ipe67c writer = new ipe67c(ipe67d.a(tempFile));
					// Header text is converted to bytes first, then the separator is written, then
					// the body, so the file holds one header block followed by the payload.
					writer.a(ipe67b5.b(ly));
					writer.a(ipe67d9.k);
					writer.a(a1);
					writer.c();
				}
				catch (System.IO.IOException)
				{
					throw new ipe67ap(904, ipe67d.a("Could not write temporary file."));
				}
				// The transport is given the local temp file and the remote name before ad starts
				// the upload.
				transport.bc(tempFile);
				transport.j(remoteFile);
				transport.ad();
				// The temp file is deleted only when no log is active.
				if (!base.q.e())
				{
					new ipe67x(ipe67d.a(tempFile)).d();
				}
			}
			catch (ipe67y ex)
			{
				// Each failure is added to lm as one line ending in CRLF, so several failures
				// build up in order.
				lm = ipe67d.a(lm, ipe67d.a(ipe67d.a(ipe67d.a("[AS3Sender] ERROR: "), (ex.a()), ipe67d.a("\r\n"))));
				// The failure is written to the .log and .err files only when q has an active log;
				// the exception is rethrown either way.
				if (base.q.e())
				{
					base.q.a((ipe67d.a(".log")), (ipe67d.a(ipe67d.a("\r\n\r\nFAILURE: "), (ex.a()))));
					base.q.a((ipe67d.a(".err")), (ipe67d.a(ipe67d.a("FAILURE: "), (ex.a()))));
				}
				throw ex;
			}
		}

		public void e(ipe67d value)
		{
			ap(value);
		}

		public ipe67d s()
		{
			ipe67d result = base.b0();
			return result;
		}

		public ipe67d g()
		{
			ipe67d result = base.b3();
			return result;
		}

		public void r(ipe67d value)
		{
			ak(value);
		}

		public void d(ipe67d value)
		{
			ah(value);
		}

		public void k(ipe67d value)
		{
			af(value);
		}

		/// <summary>
		/// Each relay below forwards one transport event to the owner's ipe67fp with the same
		/// arguments, or does nothing when events is null.
		/// </summary>
		public void a(ipe67d name, int code, ipe67d text)
		{
			if (this.events != null)
			{
				this.events.a(name, code, text);
			}
		}

		public void d(int code, ipe67d message)
		{
			if (this.events != null)
			{
				this.events.a(code, message);
			}
		}

		/// <summary>
		/// Explicit ipe67ca member that routes to the public d, so both entry points share one null
		/// check.
		/// </summary>
		void ipe67ca.a(int code, ipe67d message)
		{
			this.d(code, message);
		}

		public ipe67d t()
		{
			ipe67d result = base.ca();
			return result;
		}

		public ipe67d aa()
		{
			ipe67d result = base.cb();
			return result;
		}

		public void v(ipe67d value)
		{
			transport.h(value);
		}

		/// <summary>
		/// Sets the remote name on the transport before asking ac, so the answer is for fileName.
		/// That name stays set for later calls.
		/// </summary>
		public long l(ipe67d fileName)
		{
			transport.j(fileName);
			long result = this.transport.ac();
			return result;
		}

		public ipe67d s(ipe67d fileName)
		{
			transport.j(fileName);
			ipe67d result = this.transport.y();
			return result;
		}

		public ipe67d e()
		{
			ipe67d result = this.transport.dc();
			return result;
		}

		public ipe67d i()
		{
			ipe67d result = this.transport.al();
			return result;
		}

		public void t(ipe67d value)
		{
			transport.l(value);
		}

		/// <summary>
		/// Abort requests made during busy work are deferred through abortPending.
		/// </summary>
		public void y()
		{
			if (busy)
			{
				abortPending = true;
			}
			else
			{
				transport.aj();
			}
		}

		public void b(ipe67d value)
		{
			transport.g(value);
		}

		/// <summary>
		/// As in l and s, the file name is set first and left set after the transport call.
		/// </summary>
		public void c(ipe67d fileName)
		{
			transport.j(fileName);
			transport.af();
		}

		public void j(ipe67d fileName)
		{
			transport.j(fileName);
			transport.t();
		}

		public void c()
		{
			transport.aa();
		}

		public void a()
		{
			transport.z();
		}

		protected internal override ipe67d a(ipe67fo setting)
		{
			// Settings are resolved by the transport, not by the base class.
			ipe67d result = ((ipe67d9)(this.transport)).a(setting);
			return result;
		}

		public bool ao()
		{
			bool result = transport.ao();
			return result;
		}

		public void a(bool value)
		{
			transport.a(value);
		}

		public ipe67d ae()
		{
			ipe67d result = this.transport.ah();
			return result;
		}

		public void f(ipe67d value)
		{
			this.transport.k(value);
		}

		public ipe67d ad()
		{
			ipe67d result = this.transport.ab();
			return result;
		}

		public void g(ipe67d value)
		{
			this.transport.f(value);
		}

		public ipe67d bb()
		{
			ipe67d result = this.transport.bb();
			return result;
		}

		public void u(ipe67d value)
		{
			this.transport.u(value);
		}

		public int a9()
		{
			int result = transport.a9();
			return result;
		}

		public void k(int value)
		{
			this.transport.k(value);
		}

		/// <summary>
		/// The null test covers calls made before the constructor has created the transport.
		/// </summary>
		public override void j(int value)
		{
			if (this.transport != null)
			{
				this.transport.j(value);
			}
		}

		/// <summary>
		/// The flag goes to both the base class and the transport so the two stay in step.
		/// </summary>
		public override void c(bool value)
		{
			base.c(value);
			if (this.transport != null)
			{
				((ipe67d9)(this.transport)).c(value);
			}
		}

		public void a(ipe67d name, ipe67d value, bool flag, long length, ipe67d text)
		{
			if (this.events != null)
			{
				this.events.a(name, value, flag, length, text);
			}
		}

		public void z()
		{
			if (this.events != null)
			{
				this.events.a();
			}
		}

		void ipe67ca.a()
		{
			this.z();
		}

		public void a(int code, ipe67d message)
		{
			if (this.events != null)
			{
				this.events.b(code, message);
			}
		}

		void ipe67ca.b(int code, ipe67d message)
		{
			this.a(code, message);
		}

		public void ag()
		{
			if (this.events != null)
			{
				this.events.b();
			}
		}

		void ipe67ca.b()
		{
			this.ag();
		}

		public void a(long bytesTransferred, byte[] text)
		{
			if (this.events != null)
			{
				this.events.a(bytesTransferred, text);
			}
		}

		public void i(ipe67d message)
		{
			if (this.events != null)
			{
				this.events.a(message);
			}
		}

		void ipe67gh.a(ipe67d message)
		{
			this.i(message);
		}

		/// <summary>
		/// The accept array is shared with the owner, so an owner that sets its element to approve
		/// the certificate changes what the transport sees.
		/// </summary>
		public void a(byte[] certificate, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept)
		{
			if (this.events != null)
			{
				this.events.a(certificate, subject, issuer, status, accept);
			}
		}

		public void o(ipe67d value)
		{
			if (this.transport != null)
			{
				this.transport.o(value);
			}
		}

		public ipe67d ay()
		{
			ipe67d result = this.transport.ay();
			return result;
		}

		public void i(int value)
		{
			if (this.transport != null)
			{
				this.transport.i(value);
			}
		}

		public int aw()
		{
			int result = this.transport.aw();
			return result;
		}

		public void n(ipe67d value)
		{
			if (this.transport != null)
			{
				this.transport.n(value);
			}
		}

		public ipe67d av()
		{
			ipe67d result = this.transport.av();
			return result;
		}

		public void m(ipe67d value)
		{
			if (this.transport != null)
			{
				this.transport.m(value);
			}
		}

		public ipe67d ax()
		{
			ipe67d result = this.transport.ax();
			return result;
		}

		public void h(int value)
		{
			if (this.transport != null)
			{
				this.transport.h(value);
			}
		}

		public int aq()
		{
			int result = this.transport.aq();
			return result;
		}

		public void b(bool value)
		{
			if (this.transport != null)
			{
				this.transport.b(value);
			}
		}

		public bool af()
		{
			bool result = this.transport.ag();
			return result;
		}

		/// <summary>
		/// Reaches d through the ipe67c3 view of the transport.
		/// </summary>
		public void d(byte[] value)
		{
			((ipe67c3)(this.transport)).d(value);
		}

		public void c(byte[] buffer, int offset, int length)
		{
			this.transport.c(buffer, offset, length);
		}

		public byte[] @as()
		{
			byte[] result = this.transport.@as();
			return result;
		}

		public void b(byte[] value)
		{
			((ipe67c3)(this.transport)).b(value);
		}

		public void a(byte[] buffer, int offset, int length)
		{
			this.transport.a(buffer, offset, length);
		}

		public byte[] am()
		{
			byte[] result = this.transport.am();
			return result;
		}

		public void c(byte[] value)
		{
			((ipe67c3)(this.transport)).c(value);
		}

		public void b(byte[] buffer, int offset, int length)
		{
			this.transport.b(buffer, offset, length);
		}

		public byte[] a0()
		{
			byte[] result = this.transport.a0();
			return result;
		}

		public ipe67d az()
		{
			ipe67d result = this.transport.az();
			return result;
		}

		public void p(ipe67d value)
		{
			this.transport.p(value);
		}

		public int ar()
		{
			int result = this.transport.ar();
			return result;
		}

		public void g(int value)
		{
			this.transport.g(value);
		}

		public ipe67d au()
		{
			ipe67d result = this.transport.au();
			return result;
		}

		public void q(ipe67d value)
		{
			this.transport.q(value);
		}

		public byte[] at()
		{
			byte[] result = this.transport.at();
			return result;
		}

		public ipe67d an()
		{
			ipe67d result = this.transport.an();
			return result;
		}

		public int ap()
		{
			int result = this.transport.ap();
			return result;
		}

		public void f(int value)
		{
			this.transport.f(value);
		}
	}
}
