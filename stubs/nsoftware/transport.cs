// Stand-ins for the vendor's transport and protocol-client bases and its POP3 and SMTP clients,
// missing from the tree; the socket, SSL, firewall and mail layers can't be had. Settings are
// accepted and dropped, readings give empty values, and every network operation refuses with
// Standin.Na(). Only the members the code calls are declared. Where the compiled classes use one
// name for a field and for methods (which C# can't express), the field stays on one level and the
// methods on the other, and the code reaches the hidden one through its usual (ipe67c3) casts.
using System.Net.Sockets;
using nsoftware.core.j2cs;
using static nsoftware.core.Standin;

namespace nsoftware.core {
  // The engines that can't be had refuse every operation with this error.
  internal static class Standin {
    internal static ipe67y Na() { return new ipe67y(0, ipe67d.a("Not available: this build has no transport, certificate or S/MIME engine.")); }
  }

  // TCP/SSL/firewall transport.
  internal class ipe67c3 : ipe67cq {
    public ipe67c3(object owner, object ctx) : base(ctx) { }
    public void a(bool ssl) { }
    public void a(byte[] v, int off, int len) { }
    public virtual void a(int direction, byte[] data) { }
    public void a(ipe67y e, object a, object b) { }
    public void a(ipe67d s, ipe67y e) { }
    public void b(byte[] v) { }
    public void b(byte[] v, int off, int len) { }
    public void b(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept) { }
    public void b(ipe67y e) { }
    public void bg(ipe67d message) { }
    public void c(byte[] v) { }
    public void c(ipe67y e) { }
    public void d(byte[] v) { }
    public void d(ipe67y e) { }
    public void d1() { throw Na(); }
    public void e(byte[] data, bool last) { throw Na(); }
    public void e(ipe67y e) { }
    public void f(ipe67y e) { }
    public void f(int v) { }
    public void g(int v) { }
    public void g(ipe67dh e) { }
    public void h(int v) { }
    public void i(int v) { }
    public void k(int port) { }
    public void l(int size) { }
    public void l(byte[] data) { throw Na(); }
    internal int m;
  }

  // Line/command protocol client over the transport (base of the HTTP, FTP and FTP-data clients).
  internal class ipe67c0 : ipe67c3 {
    internal ipe67d f = ipe67d.a(""), g = ipe67d.a(""), h = ipe67d.a("");
    internal long k;
    internal int ip;
    internal static byte[] iv = new byte[0], iw = new byte[0], cField = new byte[0];
    public ipe67c0(object owner, object ctx) : base(owner, ctx) { }
    public ipe67c0(object owner, Socket s, object ctx) : base(owner, ctx) { }
    // Starting an operation (a1) also records its thread, which the operation's end (cj) pops.
    internal override void ci() { base.ci(); a(System.Threading.Thread.CurrentThread); }
    // Callbacks the transport would raise.
    public virtual void a(byte[] data, bool lineEnd) { }
    internal virtual bool a(byte[] reply, bool flag, byte[][] response) { return false; }
    public virtual void a(long count, byte[] data) { }
    public virtual void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept) { }
    public virtual void i(ipe67d message) { }
    protected internal virtual void a7() { }
    public virtual void l(int v) { }
    public virtual void m(int v) { }
    public void m(byte[] v) { }
    public void m(ipe67d v) { }
    public virtual void a(ipe67d evt, int code, ipe67d text, ipe67d extra) { }
    public virtual void a(ipe67y error) { }
    public virtual void c(int code, ipe67d text) { }
    public virtual void b(int code, ipe67d text) { }
    // Settings and readings.
    public static ipe67d b(ipe67d headers) { return headers; }
    public void aa(int v) { }
    public void b(int v) { }
    public void b(long v) { }
    public void bb(ipe67d v) { throw Na(); }
    public void bc(ipe67d v) { }
    public void bd(ipe67d v) { }
    public void bf(ipe67d v) { }
    public void bf(string v) { }
    public void c(byte[] v, int off, int len) { }
    public void d(ipe67d v) { }
    public void e(int v) { }
    public void e(ipe67d v) { }
    public void i(bool v) { }
    public void i(int v) { }
    public void j(bool v) { }
    public void n(ipe67d v) { }
    public void o(ipe67d v) { }
    public void p(ipe67d v) { }
    public void q(ipe67d v) { }
    public void u(ipe67d v) { }
    public void w(int v) { }
    public void x(int v) { }
    public void am(ipe67d v) { }
    public byte[] a0() { return ipe67d9.b; }
    public byte[] am() { return ipe67d9.b; }
    public byte[] @as() { return ipe67d9.b; }
    public byte[] at() { return ipe67d9.b; }
    public byte[] dt() { return ipe67d9.b; }
    public ipe67d an() { return ef; }
    public ipe67d au() { return ef; }
    public ipe67d av() { return ef; }
    public ipe67d ax() { return ef; }
    public ipe67d ay() { return ef; }
    public ipe67d az() { return ef; }
    public ipe67d bb() { return ef; }
    public ipe67d br() { return ef; }
    public ipe67d d0() { return ef; }
    public ipe67d dc() { return ef; }
    public ipe67d dd() { return ef; }
    public ipe67d di() { return ef; }
    public int a9() { return 0; }
    public int ap() { return 0; }
    public int aq() { return 0; }
    public int ar() { return 0; }
    public int aw() { return 0; }
    public int dm() { return 0; }
    public int dn() { return 0; }
    public int @do() { return 0; }
    public int dq() { return 65536; }
    public int ds() { return 0; }
    public int dy() { return 0; }
    public bool ao() { return false; }
    // Network operations.
    public void a(bool graceful) { throw Na(); }
    public void a(byte[] data, int off, int len) { throw Na(); }
    public void a(byte[] data, byte[] more) { throw Na(); }
    public void a(byte[] data, int size, bool lines) { throw Na(); }
    public void a(int mode, bool binary) { throw Na(); }
    public void b(bool a, bool b) { throw Na(); }
    public void b(byte[] data, int mode) { throw Na(); }
    public void a(byte[] data, int mode) { throw Na(); }
    public void e(ipe67d command, ipe67d eol) { throw Na(); }
    public void da() { throw Na(); }
    public void de() { throw Na(); }
    public void df() { throw Na(); }
    public void dg() { throw Na(); }
    public void dh() { throw Na(); }
    public void du() { throw Na(); }
  }

  // POP3 client: mail server, user, message number/count/headers/text, retrieve and delete.
  internal class ipe67c2 : ipe67c0 {
    public ipe67c2(object owner, object ctx) : base(owner, ctx) { }
    public new void f(int v) { } public new void g(int v) { } public new void h(int v) { } public new void m(ipe67d v) { }
    public void b(byte[] v, int off, int len) { } public void c(ipe67d v) { } public void d(int v) { }
    public ipe67d a2() { return ef; } public ipe67d a3() { return ef; } public ipe67d aa() { return ef; } public ipe67d ac() { return ef; }
    public ipe67d ad() { return ef; } public ipe67d ah() { return ef; } public ipe67d ai() { return ef; } public ipe67d aj() { return ef; }
    public ipe67d al() { return ef; } public ipe67d t() { return ef; } public ipe67d z() { return ef; } public byte[] y() { return ipe67d9.b; }
    public int a6() { return 0; } public int ae() { return 0; } public int af() { return 0; }
    public void a4() { throw Na(); } public void ab() { throw Na(); } public void ag() { throw Na(); } public void i() { throw Na(); } public void s() { throw Na(); }
  }

  // SMTP client: server, from, to, subject, headers, body and send.
  internal class ipe67a : ipe67c0 {
    public ipe67a(object owner, object ctx) : base(owner, ctx) { }
    public new void f(int v) { } public new void g(int v) { } public new void h(int v) { } public new void m(ipe67d v) { }
    public void f(ipe67d v) { } public void g(ipe67d v) { } public void j(ipe67d v) { } public void k(ipe67d v) { } public void l(ipe67d v) { }
    public void s(ipe67d v) { } public void t(ipe67d v) { } public void v(int v) { } public void b(byte[] v, int off, int len) { }
    public new void a(byte[] body) { } public void a(byte[] v, int off, int len) { }
    public ipe67d ad() { return ef; } public int ap() { return 0; } public int db() { return 0; }
    public void aa() { throw Na(); }
  }
}
