/*
 * Answers a received message with a disposition notification. The class wraps two helper objects:
 * gr gets the POP server and port settings and supplies the incoming message's data, and gs sends
 * the reply over SMTP. aw must run before ay, because aw fills gv and gw from gr and ay addresses
 * the reply with them. Most setters push the same value into both gr and gs, while getters read
 * only from gr. Events from either helper go to an optional sink, and configuration keys read or
 * write the host, port and credential fields.
 */
using nsoftware.core.j2cs;


namespace nsoftware.core {
    internal class ipe67gi : ipe67fg, ipe67ch, ipe67eg, ipe67gh, ipe67c9 {
        // ************************************************************************
        // Fields
        // ************************************************************************
        internal ipe67c2 gr = null;
        /// <summary>
        /// Carries the outgoing reply in ay; SMTPAuthMechanism is read from and written to it
        /// directly rather than stored in a field here.
        /// </summary>
        internal ipe67a gs = null;
        /// <summary>
        /// Stays null unless the constructor's first argument is an ipe67c5, in which case every
        /// event invoker below forwards to it.
        /// </summary>
        private ipe67c5 eventSink = null;
        /// <summary>
        /// Fallback host used by ay when gy is empty and by a6 when gx is empty.
        /// </summary>
        public ipe67d gu = ipe67d.a("");
        /// <summary>
        /// Holds the reply's To address; aw overwrites any value set through c() with gr.a2().
        /// </summary>
        public ipe67d gv = ipe67d.a("");
        /// <summary>
        /// Holds the reply's From address; aw overwrites any value set through l() with gr.a3().
        /// </summary>
        public ipe67d gw = ipe67d.a("");
        public ipe67d gx = ipe67d.a("");
        /// <summary>
        /// When gy is set through the SMTPServer key, ay connects to it instead of gu.
        /// </summary>
        public ipe67d gy = ipe67d.a("");
        /// <summary>
        /// ay sends gz and ha to gs only when they are non-empty, so leaving both empty skips those
        /// calls.
        /// </summary>
        public ipe67d gz = ipe67d.a("");
        public ipe67d ha = ipe67d.a("");
        /// <summary>
        /// hb is the POPPort value and is only applied in a6; hc is the SMTPPort value and is only
        /// applied in ay.
        /// </summary>
        public int hb = 110;
        public int hc = 25;

        public ipe67gi(object A_0, object A_1) : base(new ipe67d5(), A_1) {
            // Any other object type is ignored, so all events become no-ops.
            if (A_0 is ipe67c5) {
                eventSink = (ipe67c5) A_0;
            }

            gr = new ipe67c2(this, A_1);
            gs = new ipe67a(this, A_1);

            // Errors from this initial call on gr and gs are swallowed so construction still
            // completes.
            try {
                gr.f(3);
                gs.f(3);
            } catch (ipe67y) { }

            bc = ipe67d.a("");
            bd = ipe67d.a("");
            gc = ipe67d.a("");
        }

        public void aw() {

            // The log is reset and given fq only when fq is non-empty; otherwise fs keeps its
            // current state.
            if (!fq.c("")) {
                fs.c();
                fs.c(fq);
            }

            gr.ag();

            // Prepare tracing for MDNs	
            base.a8 = gr.y();
            base.a7 = gr.aj();

            bv();

            // Reverse sender/receiver to comply with MDN RFC
            gv = gr.a2();
            gw = gr.a3();
        }

        // Transaction log for the outgoing MDN
        private void logResponse() {
            fs.a(ipe67d.a(".log"), ipe67d.a("---BEGIN RESPONSE---\r\n"));
            fs.a(ipe67d.a(".log"), ipe67d.a(ipe67d.a(ipe67d.a("From: "), gw), ipe67d.a("\r\n")));
            fs.a(ipe67d.a(".log"), ipe67d.a(ipe67d.a(ipe67d.a("To: "), gv), ipe67d.a("\r\n")));
            fs.a(ipe67d.a(".log"), ipe67d.a(ipe67d.a(ipe67d.a("Subject: Message Disposition Notification for "), bf()), ipe67d.a("\r\n")));
            fs.a(ipe67d.a(".log"), ipe67d.a("<Note: this is not the complete list of SMTP headers.>"));
            fs.a(ipe67d.a(".log"), ipe67d.a("\r\n\r\n"));
            fs.a(ipe67d.a(".log"), ft);
            fs.a(ipe67d.a(".log"), ipe67d.a("\r\n---END RESPONSE---\r\n"));
        }

        // Send MDN
        public override void ay() {
            // If the log is not active but fq names one, a fresh log object is created so the
            // reply can still be traced.
            if (!fs.e() && !fq.c("")) {
                fs = new ipe67cd(ipe67d.a(""));
                fs.c(fq);
            }

            // An empty fg means the sender asked for no notification, so nothing is sent and only
            // a log line is written.
            if (fg.c("")) {
                fs.a(ipe67d.a(".log"), ipe67d.a("No response was requested. Finished!"));
            } else {
                try {
                    // connect to server
                    if (!gy.c("")) {
                        gs.j(gy);
                    } else {
                        gs.j(gu);
                    }

                    gs.e(hc);

                    // send mail
                    if (!gz.c("")) {
                        gs.f(gz);
                    }

                    if (!ha.c("")) {
                        gs.l(ha);
                    }

                    gs.k(gw);
                    gs.s(gv);
                    gs.g(ipe67d.a(ipe67d.a("Message Disposition Notification for "), bf()));
                    gs.d(ipe67d.a("*"));
                    gs.t(fn);
                    gs.a(ft);

                    // The log is written before gs.aa(), so if sending fails the response text is
                    // already in the log ahead of the FAILURE line.
                    if (fs.e()) {
                        logResponse();
                    }

                    gs.aa();
                } catch (ipe67y e) {
                    // The failure goes to both .log and .err when logging is on, and the exception
                    // is always rethrown to the caller.
                    if (fs.e()) {
                        fs.a(ipe67d.a(".log"), ipe67d.a(ipe67d.a("\r\n\r\nFAILURE: "), e.a()));
                        fs.a(ipe67d.a(".err"), ipe67d.a(ipe67d.a("FAILURE: "), e.a()));
                    }
                    throw (e);
                }
            }
        }

        // ************************************************************************
        // Protected Methods
        // ************************************************************************
        protected internal override ipe67d az() {
            return gv;
        }

        protected internal override ipe67d a0() {
            return gw;
        }

        // ************************************************************************
        // Eventhandler Invokers
        // ************************************************************************
        void ipe67c9.c(int A_0, ipe67d A_1) {
            if (eventSink != null) {
                eventSink.b(A_0, A_1);
            }
        }

        public void a(ipe67d status_code, int peer_status_code, ipe67d status_description) {
            if (eventSink != null) {
                eventSink.a(status_code, peer_status_code, status_description);
            }
        }

        /// <summary>
        /// Each key branch reads when A_0.a() is true, returning the current value as text, and
        /// otherwise stores A_0.b() or A_0.f() and returns an empty string. Example: reading
        /// SMTPPort with hc at 25 returns "25". Keys that match no branch go to the base class.
        /// </summary>
        protected internal override ipe67d a(ipe67fo A_0) {
            ipe67d retval;

            if (A_0.a(ipe67d.a("SMTPPort"))) {
                if (A_0.a()) {
                    retval = ipe67d.a("" + hc);
                } else {
                    hc = A_0.b();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("POPPort"))) {
                if (A_0.a()) {
                    retval = ipe67d.a("" + hb);
                } else {
                    hb = A_0.b();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("SMTPServer"))) {
                if (A_0.a()) {
                    retval = ipe67d.a(ipe67d.a(""), gy);
                } else {
                    gy = A_0.f();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("POPServer"))) {
                if (A_0.a()) {
                    retval = ipe67d.a(ipe67d.a(""), gx);
                } else {
                    gx = A_0.f();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("SMTPUser"))) {
                if (A_0.a()) {
                    retval = ipe67d.a(ipe67d.a(""), gz);
                } else {
                    gz = A_0.f();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("SMTPPassword"))) {
                if (A_0.a()) {
                    retval = ipe67d.a(ipe67d.a(""), ha);
                } else {
                    ha = A_0.f();
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a("SMTPAuthMechanism"))) {
                if (A_0.a()) {
                    retval = ipe67d.a("" + gs.db());
                } else {
                    gs.v(A_0.b());
                    retval = ipe67d.a("");
                }

            } else if (A_0.a(ipe67d.a(""))) {
                if (A_0.a()) {
                    retval = ipe67d.a("" + gs.ap());
                } else {
                    gs.f(A_0.b());
                    retval = ipe67d.a("");
                }
            } else {
                retval = base.a(A_0);
            }

            return retval;
        }
        public void c(ipe67d A_0) { gv = A_0; }
        public ipe67d i() { return gv; }
        public void l(ipe67d A_0) { gw = A_0; }
        public ipe67d a9() { return gw; }
        public ipe67d ae() { return gr.t(); }
        public int t() { return gr.a6(); }
        public ipe67d ap() { return gr.z(); }
        public ipe67d ao() { return gr.a2(); }
        public ipe67d c() { return gr.aj(); }
        /// <summary>
        /// gr.i() runs only if gr.ao() reports true after the value is set.
        /// </summary>
        public void e(int A_0) { gr.d(A_0); if (gr.ao()) { gr.i(); } }
        public int aq() { return gr.ae(); }
        public ipe67d au() { return gr.ah(); }
        public int @as() { return gr.af(); }
        public ipe67d e() { return gr.ai(); }
        public ipe67d ar() { return gr.ac(); }
        public ipe67d ba() { return gr.a3(); }
        public ipe67d ag() { return gr.ad(); }
        public void j(ipe67d A_0) { gr.e(A_0); }
        public ipe67d ad() { return gr.al(); }
        public void m(ipe67d A_0) { gr.d(A_0); }
        public ipe67d s() { return gr.aa(); }

        /// <summary>
        /// Connects gr using gx, or gu when gx is empty, on port hb, then calls gr.ab(). A positive
        /// value from gr.a6() is passed back to gr.d and followed by gr.i(); zero or a negative
        /// value skips both.
        /// </summary>
        public void a6() {
            if (!gx.c("")) {
                gr.c(gx);
            } else {
                gr.c(gu);
            }

            gr.b(hb);
            gr.ab();
            int length = gr.a6();
            if (length > 0) {
                gr.d(length);
                gr.i();
            }
        }

        public void af() { gr.s(); }
        public bool a7() { return gr.ao(); }
        public void a(bool A_0) { ((ipe67c3) gr).a(A_0); }
        public void aa() { gr.a4(); }
        public ipe67d av() { return gu; }
        public void i(ipe67d A_0) { gu = A_0; }


        /// <summary>
        /// Applies the flag to the base and then to both helpers; the null checks cover calls made
        /// before the constructor has assigned gr and gs.
        /// </summary>
        public override void c(bool A_0) {
            base.c(A_0);
            if (gr != null) { ((ipe67d9) gr).c(A_0); }
            if (gs != null) { ((ipe67d9) gs).c(A_0); }
        }

        public void a(ipe67d message, ipe67d file) {
            if (eventSink != null) {
                eventSink.a(message, file);
            }
        }

        public void a(int A_0, ipe67d A_1, int A_2) {
        }

        public void b(ipe67d A_0) {}
        void ipe67eg.a(ipe67d A_0) { b(A_0); }

        public virtual void b(int A_0, ipe67d A_1) {
            if (eventSink != null) {
                eventSink.a(A_0, A_1);
            }
        }

        public virtual void a4() {
            if (eventSink != null) {
                eventSink.a();
            }
        }

        /// <summary>
        /// The ipe67ch and ipe67eg callbacks both route to a4 and a5, so the sink receives the same
        /// event whichever helper raised it.
        /// </summary>
        void ipe67ch.b() { a4(); }

        void ipe67eg.b() { a4(); }

        public virtual void a(long A_0) {
            if (eventSink != null) {
                eventSink.a(A_0);
            }
        }

        /// <summary>
        /// Only the long argument reaches the sink; the byte array and flag are not forwarded.
        /// </summary>
        public virtual void a(long A_0, byte[] A_1, bool A_2) {
            if (eventSink != null) {
                eventSink.a(A_0);
            }
        }

        public virtual void a5() {
            if (eventSink != null) {
                eventSink.b();
            }
        }

        void ipe67ch.a() { a5(); }

        void ipe67eg.a() { a5(); }

        public void d(ipe67d A_0) {
            if (eventSink != null) {
                eventSink.a(A_0);
            }
        }

        void ipe67gh.a(ipe67d A_0) { d(A_0); }

        public void a(byte[] A_0, ipe67d A_1, ipe67d A_2, ipe67d A_3, bool[] A_4) {
            if (eventSink != null) {
                eventSink.a(A_0, A_1, A_2, A_3, A_4);
            }
        }
        /// <summary>
        /// Setters of this form give gr and gs the same setting, and each helper is updated only if
        /// it is non-null.
        /// </summary>
        public void f(ipe67d A_0) {
            if (gr != null) {
                gr.o(A_0);
            }

            if (gs != null) {
                gs.o(A_0);
            }
        }
        public ipe67d am() { return gr.ay(); }
        public void b(int A_0) {
            if (gr != null) {
                gr.i(A_0);
            }

            if (gs != null) {
                gs.i(A_0);
            }
        }

        public int ak() { return gr.aw(); }

        public void g(ipe67d A_0) {
            if (gr != null) {
                gr.n(A_0);
            }

            if (gs != null) {
                gs.n(A_0);
            }
        }

        public ipe67d aj() { return gr.av(); }

        public void e(ipe67d A_0) {
            if (gr != null) {
                gr.m(A_0);
            }

            if (gs != null) {
                gs.m(A_0);
            }
        }

        public ipe67d al() { return gr.ax(); }

        public void a(int A_0) {
            if (gr != null) {
                gr.h(A_0);
            }

            if (gs != null) {
                gs.h(A_0);
            }
        }

        public int ah() { return gr.aq(); }
        /// <summary>
        /// Unlike the string setters above, the byte-array and int setters from here on call both
        /// helpers without null checks.
        /// </summary>
        public void b(byte[] A_0) {
            ((ipe67c3) gr).d(A_0);
            ((ipe67c3) gs).d(A_0);
        }
        public void a(byte[] A_0, int A_1, int A_2) {
            gr.c(A_0, A_1, A_2);
            gs.c(A_0, A_1, A_2);
        }
        public byte[] ai() { return gr.@as(); }
        /// <summary>
        /// gs is updated before gr here and in b(byte[], int, int); the other paired setters update
        /// gr first.
        /// </summary>
        public void a(byte[] A_0) {
            ((ipe67c3) gs).b(A_0);
            ((ipe67c3) gr).b(A_0);
        }

        public void b(byte[] A_0, int A_1, int A_2) {
            gs.a(A_0, A_1, A_2);
            ((ipe67c3) gr).a(A_0, A_1, A_2);
        }

        public byte[] a8() { return gr.am(); }

        public void c(byte[] A_0) {
            ((ipe67c3) gr).c(A_0);
            ((ipe67c3) gs).c(A_0);
        }

        public void c(byte[] A_0, int A_1, int A_2) {
            gr.b(A_0, A_1, A_2);
            gs.b(A_0, A_1, A_2);
        }

        public byte[] z() { return gr.a0(); }
        public ipe67d g() { return gr.az(); }

        public void k(ipe67d A_0) {
            gr.p(A_0);
            gs.p(A_0);
        }

        public int at() { return gr.ar(); }

        public void c(int A_0) {
            gr.g(A_0);
            gs.g(A_0);
        }

        public ipe67d ac() { return gr.au(); }

        public void h(ipe67d A_0) {
            gr.q(A_0);
            gs.q(A_0);
        }

        public byte[] an() { return gr.at(); }
        public ipe67d y() { return gr.an(); }
        public int ab() { return gr.ap(); }

        /// <summary>
        /// d(int) calls f on both helpers, the same call the constructor makes with 3, but here
        /// exceptions are not caught.
        /// </summary>
        public void d(int A_0) {
            gr.f(A_0);
            gs.f(A_0);
        }
    }
}
