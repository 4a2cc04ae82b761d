// Stand-ins for the vendor's S/MIME engine ipe67dg, MIME multipart engine ipe67fe and MDN mailer
// ipe67de, missing from the tree and not to be had: settings are accepted and dropped, readings
// give empty values, and signing, encryption, MIME encoding/decoding and sending refuse with
// Standin.Na(). Also the XML reader of the InSitu test files (ipe67e3, over System.Xml) and the
// socket wrappers of the unused socket core ipe67dk, which do their work for real.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using nsoftware.core.j2cs;
using static nsoftware.core.Standin;

namespace nsoftware.core {
  // S/MIME: sign, encrypt, compress; decrypt, verify, decompress; MIC.
  internal class ipe67dg : ipe67cq {
    public ipe67dg(object owner, object ctx) : base(ctx) { }
    protected internal override ipe67d a(ipe67fo setting) { return b(setting); }
    public ipe67d b(ipe67fo setting) { return ef; }
    public void a(bool v) { } public void a(byte[] v) { } public void a(int v) { } public void a(int i, byte[] v) { }
    public void b(bool v) { } public void b(byte[] v) { } public void b(int v) { } public void b(ipe67d v) { }
    public void c(byte[] v) { } public void c(ipe67d v) { } public void d(byte[] v) { } public void d(ipe67d v) { }
    public void e(bool v) { } public void e(ipe67d v) { } public void f(bool v) { } public void f(ipe67d v) { } public void g(bool v) { }
    public ipe67d a() { return ef; } public ipe67d ae() { return ef; } public ipe67d ah() { return ef; } public ipe67d y() { return ef; }
    public byte[] ab() { return null; } public byte[] z() { return null; } public byte[] aj() { return ipe67d9.b; }
    public byte[] c(int i) { return ipe67d9.b; } public byte[] e() { return ipe67d9.b; } public byte[] g() { return ipe67d9.b; }
    public int af() { return 0; } public int i() { return 0; }
    public bool ai() { return false; } public bool t() { return false; }
    public void aa() { throw Na(); } public void ac() { throw Na(); } public void ad() { throw Na(); }
    public void ag() { throw Na(); } public new void c() { throw Na(); } public new void s() { throw Na(); }
  }

  // MIME multipart: parts with headers, content type, name and data.
  internal class ipe67fe {
    public ipe67fe(object owner, object ctx) { }
    public void a(bool v) { } public void a(byte[] v) { } public void a(byte[] v, int off, int len) { } public void a(int i, byte[] v) { }
    public void b(int i, int encoding) { } public void c(int i, ipe67d v) { } public void d(int i, ipe67d v) { } public void e(int i, ipe67d v) { }
    public void f(int i, ipe67d v) { } public void f(ipe67d v) { } public void h(ipe67d v) { } public void t(int v) { } public void u(int v) { }
    public ipe67d m(int i) { return ipe67d.a(""); } public ipe67d p(int i) { return ipe67d.a(""); } public ipe67d v(int i) { return ipe67d.a(""); }
    public ipe67d y() { return ipe67d.a(""); } public ipe67d y(int i) { return ipe67d.a(""); }
    public byte[] q(int i) { return new byte[0]; } public byte[] r(int i) { return new byte[0]; } public byte[] t() { return new byte[0]; }
    public int z() { return 0; }
    // Clears the parts.
    public void ab() { }
    public void ac() { throw Na(); } public void i() { throw Na(); }
  }

  // Mails an asynchronous MDN to a mailto: address.
  internal class ipe67de {
    public ipe67de(object owner, object ctx) { }
    public void a(byte[] body) { } public void g(ipe67d subject) { } public void k(ipe67d from) { } public void s(ipe67d to) { } public void u(ipe67d server) { }
    public void aa() { throw Na(); }
  }

  // XML reader for the InSitu test files. Paths are absolute ("/A/B"); a step "[i]" is the i-th
  // child element (from 1). Attributes are numbered from 1.
  internal class ipe67e3 {
    private XmlDocument doc;
    private XmlElement cur;
    public ipe67e3(object owner, object ctx) { }
    public void ab() { doc = null; cur = null; }
    public void f(bool buildDom) { }
    public void h(ipe67d file) { doc = new XmlDocument(); doc.Load(ipe67d.a(file)); cur = doc.DocumentElement; }
    public void g(ipe67d path) {
      XmlNode node = doc;
      foreach (string step in ipe67d.a(path).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
        XmlNode next = null;
        int n = step.StartsWith("[") ? int.Parse(step.Trim('[', ']')) : 0;
        foreach (XmlNode c in node.ChildNodes)
          if (c is XmlElement && (n > 0 ? --n == 0 : c.Name == step)) { next = c; break; }
        node = next ?? throw new ipe67y(0, ipe67d.a("XPath not found: " + ipe67d.a(path)));
      }
      cur = (XmlElement)node;
    }
    public int ae() { int n = 0; foreach (XmlNode c in cur.ChildNodes) if (c is XmlElement) n++; return n; }
    public ipe67d af() { return ipe67d.a(cur.Name); }
    public ipe67d ad() { return ipe67d.a(cur.InnerText); }
    public int aa() { return cur.Attributes.Count; }
    public ipe67d c(int i) { return ipe67d.a(cur.Attributes[i - 1].Name); }
    public ipe67d b(int i) { return ipe67d.a(cur.Attributes[i - 1].Value); }
  }

  // Socket wrapper of the socket core ipe67dk.
  internal class ipe67em {
    private readonly Socket s;
    internal object vc;
    public ipe67em(Socket socket) { s = socket; vc = socket.Handle; }
    public bool a() { return s.Connected; }
    public EndPoint n() { return s.RemoteEndPoint; }
    public void a(IPEndPoint local) { s.Bind(local); }
    public void a(IPEndPoint remote, AsyncCallback cb, ipe67em state) { s.BeginConnect(remote, cb, state); }
    public void b(IAsyncResult r) { s.EndConnect(r); }
    public void a(byte[] b, int off, int len, SocketFlags f, AsyncCallback cb, ipe67em state) { s.BeginReceive(b, off, len, f, cb, state); }
    public int a(IAsyncResult r) { return s.EndReceive(r); }
    public void b(byte[] b, int off, int len, SocketFlags f, AsyncCallback cb, ipe67em state) { s.BeginSend(b, off, len, f, cb, state); }
    public void c(IAsyncResult r) { s.EndSend(r); }
    public int a(byte[] b, int off, int len, SocketFlags f) { return s.Send(b, off, len, f); }
    public bool a(int micros, SelectMode mode) { return s.Poll(micros, mode); }
    public void a(SocketOptionLevel l, SocketOptionName n, int v) { s.SetSocketOption(l, n, v); }
    public void a(SocketOptionLevel l, SocketOptionName n, LingerOption v) { s.SetSocketOption(l, n, v); }
    public object a(SocketOptionLevel l, SocketOptionName n) { return s.GetSocketOption(l, n); }
    public void a(SocketShutdown how) { s.Shutdown(how); }
    public void b() { s.Close(); }
    public void c(bool blocking) { s.Blocking = blocking; }
  }

  // An operation that completed at once.
  internal class ipe67d3 : IAsyncResult {
    private readonly object state;
    private readonly bool sync;
    public ipe67d3(ipe67em state, bool completed, bool sync) { this.state = state; this.sync = sync; }
    public object AsyncState { get { return state; } }
    public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
    public bool CompletedSynchronously { get { return sync; } }
    public bool IsCompleted { get { return true; } }
  }

  // A read waiting for data: target flag, buffer size and the bytes received.
  internal class ipe67am {
    private readonly MemoryStream data = new MemoryStream();
    private bool flag;
    private int size;
    public void a(bool v) { flag = v; }
    public void b(int v) { size = v; }
    public void a(byte[] b, int off, int len) { data.Write(b, off, len); }
  }
}
