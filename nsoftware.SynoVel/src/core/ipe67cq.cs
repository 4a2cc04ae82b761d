/*
 * Adds timeout, error-latching and wait handling on top of the base component. The wait routine z
 * sleeps in slices of at most 20 on the shared lock object t, can pump Windows Forms messages, and
 * throws any error recorded in eg. ci starts the timer in ei, ab restarts it after activity unless
 * the absolute-timeout flag eh is set, and d4 waits for the time left before b seconds expire.
 * Disposal goes through bd, which latches error 301 so the next wait throws. A thread stack lets a
 * and cj swap the tracked thread e in and out.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using nsoftware.core.j2cs;
using System.Web;
using System.Windows.Forms;
namespace nsoftware.core
{
/// <exclude/>
	///<summary>IPWorks base. Contains code common to all IPWorks component classes.</summary>
	internal class ipe67cq :ipe67d9 ,ipe67b {
		protected internal ipe67y eg;
		protected internal int b;
		protected internal bool eh;
		protected internal long ei;
		protected internal Thread e;

		private ipe67i threadStack;
		private bool trackThreads = true;
		private bool runDoEvents = false;

		internal ipe67cq(object A_0) : base(A_0) {
			threadStack = new ipe67i();
			try {
				c(true);
			}
			catch(ipe67y) {
			}
		}

		internal void a(Thread A_0) {
			if (trackThreads) {
				// Saves the previously tracked thread before replacing it, so that cj can restore
				// it from the stack's last element.
				threadStack.e( e );
				e = A_0;
			}
		}

		internal void cj() {
			if (trackThreads) {
				e = (Thread)threadStack.c(threadStack.c() - 1);
			}
		}

		protected internal override ipe67d a(ipe67fo A_0) {
			ipe67d u;
			// Handles the AbsoluteTimeout setting. Other names fall through to the base class,
			// which handles the charset settings and rejects anything else with error 202.
			if (A_0.a(ipe67d.a("AbsoluteTimeout"))) {
				if (!A_0.a()) {
					this.k(A_0.d());
					u = ef;
				}
				else {
					// A read returns the flag as text, built by concatenating it onto ef.
					u = ipe67d.a(ipe67d.a(ef) + this.d5());
				}
			}
			else {
				u = base.a(A_0);
			}
			return u;
		}
		///<summary>Only applies when timeout &gt; 0.</summary>
		public virtual void k(bool A_0) {
			eh = A_0;
		}

		///<summary>Only applies when {@link #j} &gt; 0.</summary>
		public virtual bool d5() {
			bool u;
			u = eh;
			return u;
		}

		public virtual void j(int A_0) {
			object lockObject;
			System.Threading.Monitor.Enter(lockObject = t);
			try {
				b = A_0;
				// Called on t while the lock is still held, after the new timeout has been stored.
				j2cs.ipe67r.a(t);
			}
			finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		///<summary>Timeout in seconds.</summary>
		public virtual int bc() {
			int u;
			u = b;
			return u;
		}

		internal void a1() {
			object lockObject;
			System.Threading.Monitor.Enter(lockObject = t);
			try {
				ci();
				eg = null;
			}
			finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		internal virtual void ci() {
			// A zero timeout leaves ei at 0, which d4 and ab read as "no timer running".
			ei = (b == 0 ? 0L : ipe67g.a());
		}

		internal virtual void bd() {
			object lockObject;
			System.Threading.Monitor.Enter(lockObject = t);
			try {
				// g keeps only the first error, so an earlier pending error survives and 301 is
				// dropped; in either case the next z call throws.
				this.g(new ipe67y(301));
				j2cs.ipe67r.a(t);
			}
			finally {
			  System.Threading.Monitor.Exit(lockObject);
			}
		}

		internal override void d(bool A_0) {
			this.bd();
		}

		///<summary>Sets the specified exception as an encountered error condition.</summary>
		///<remarks>This function is intended to be called only by derived component classes.  
		///<br />
		///New errors will not be set until the condition is cleared.</remarks>
		///<exception>Note that a 'null' situation will forcibly remove an encountered error condition.</exception>
		internal void g(ipe67y A_0) {
			// The first error wins: a new error is stored only when none is pending, while null
			// always clears it.
			if (( A_0 == null ) || ( eg == null )) {
				eg = A_0;
			}
		}

		public override void c(bool A_0) {
			object lockObject;
			System.Threading.Monitor.Enter(lockObject = t);
			try {
				runDoEvents = A_0;
				if (A_0) {
					Object context = null;
					try {
						context = HttpContext.Current;
					}
					catch(System.Exception) {
					}
					// Message pumping stays off inside an ASP.NET request. If reading
					// HttpContext.Current throws, the context counts as absent and pumping stays
					// on.
					runDoEvents = (context == null);
				}
			}
			finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		public bool d3() {
			bool u;
			u = runDoEvents;
			return u;
		}

		public void ab(int A_0) {
			// With eh clear, the timeout measures inactivity, because each call restarts the
			// timer. With eh set, the deadline stays fixed from when the timer was started.
			if (( !eh ) && ( ei != 0L )) {
				ci();
			}
		}

		public void d2() {
			object lockObject;
			System.Threading.Monitor.Enter(lockObject = t);
			try {
				this.z(50);
			}
			finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		internal void d4() {
			// Example: b = 30, ei = 1000 and ipe67g.a() = 25000 give 1000 + 30000 - 25000 = 6000.
			// Once the deadline has passed, the value is negative and z throws 201.
			int delay = ((ei == 0L) ? 100 : ((int)(ei + b * 1000 - ipe67g.a())));
			this.z(delay);
		}

		internal virtual void z(int A_0) {
			if (A_0 < 0) {
				throw new ipe67y(201);
			}
			if (eg != null) {
				throw eg;
			}
			if (runDoEvents && Application.MessageLoop) {
				Application.DoEvents();
			}
			if (A_0 > 0) {
				try {
					// Waits at most 20 per call so that pending errors and message pumping are
					// checked often; exceptions from the wait are ignored.
					j2cs.ipe67r.a(t, (A_0 > 20) ? 20 : A_0);
				}
				catch(System.Exception) {
				}
			}
			// Checked again because bd or another thread may record an error during the wait.
			if (eg != null) {
				throw eg;
			}
		}
	}
}
