// Stand-ins for the vendor's Java-runtime emulation nsoftware.core.j2cs, which is missing from the
// tree: string, buffer, list, tokenizer, file and stream wrappers over their .NET counterparts,
// with only the members the code calls.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.core.j2cs {
  // java.lang.String.
  internal class ipe67d {
    internal static readonly Encoding L1 = Encoding.GetEncoding(28591);
    private readonly string v;
    public ipe67d(string s) { v = s ?? ""; }
    public ipe67d(byte[] b) : this(b, 0, b.Length) { }
    public ipe67d(byte[] b, int off, int len) { v = L1.GetString(b, off, len); }
    public static ipe67d a(string s) { return s == null ? null : new ipe67d(s); }
    public static string a(ipe67d s) { return s == null ? null : s.v; }
    public static ipe67d a(ipe67d x, ipe67d y) { return new ipe67d(S(x) + S(y)); }
    public static ipe67d a(ipe67d x, string y) { return new ipe67d(S(x) + y); }
    public static ipe67d a(ipe67d x, ipe67d y, ipe67d z) { return new ipe67d(S(x) + S(y) + S(z)); }
    private static string S(ipe67d x) { return x == null ? "null" : x.v; }
    public string a() { return v; }
    public string a(int begin) { return v.Substring(begin); }
    public string a(int begin, int end) { return v.Substring(begin, end - begin); }
    public char b(int i) { return v[i]; }
    public int b(char c) { return v.IndexOf(c); }
    public bool b(string s) { return v.EndsWith(s, StringComparison.Ordinal); }
    /// <summary>
    /// Java's indexOf treats a negative start as 0 and a start past the end as no match (-1), but
    /// .NET's IndexOf throws ArgumentOutOfRangeException for both, here and in a(char, int) and
    /// b(ipe67d, int).
    /// </summary>
    public int b(string s, int from) { return v.IndexOf(s, from, StringComparison.Ordinal); }
    /// <summary>
    /// Java's trim strips every char up to U+0020, control chars included, while .NET Trim strips
    /// Unicode white space, so U+0001 stays and U+00A0 goes.
    /// </summary>
    public ipe67d b() { return new ipe67d(v.Trim()); }
    public bool c(string s) { return v == s; }
    public bool c(ipe67d s) { return s != null && v == s.v; }
    public int d() { return v.Length; }
    public string e() { return v.ToLowerInvariant(); }
    public bool e(string s) { return string.Equals(v, s, StringComparison.OrdinalIgnoreCase); }
    public bool e(ipe67d s) { return s != null && e(s.v); }
    public int d(string s) { return v.LastIndexOf(s, StringComparison.Ordinal); }
    public string g() { return v.ToUpperInvariant(); }
    public int a(char c, int from) { return v.IndexOf(c, from); }
    public int b(ipe67d s, int from) { return v.IndexOf(s.v, from, StringComparison.Ordinal); }
    public int f(string s) { return v.IndexOf(s, StringComparison.Ordinal); }
    public byte[] f() { return L1.GetBytes(v); }
    public bool g(string s) { return v.StartsWith(s, StringComparison.Ordinal); }
    public bool g(ipe67d s) { return g(s.v); }
    public override string ToString() { return v; }
    public override bool Equals(object o) { return o is ipe67d && ((ipe67d)o).v == v; }
    /// <summary>
    /// Java's hashCode is a fixed formula over the chars; .NET string hashes differ from it and, on
    /// .NET Core, change per process.
    /// </summary>
    public override int GetHashCode() { return v.GetHashCode(); }
  }

  // Byte array to .NET string and back, one byte per character.
  internal static class ipe67a {
    public static string a(byte[] b) { return b == null ? null : ipe67d.L1.GetString(b); }
    public static byte[] a(string s) { return s == null ? null : ipe67d.L1.GetBytes(s); }
  }

  // The string class under the other names some files give it, with their factory and converter
  // methods.
  internal class JavaString : ipe67d {
    private JavaString(string s) : base(s) { }
    public static JavaString From(string s) { return s == null ? null : new JavaString(s); }
  }
  internal class JString : ipe67d {
    private JString(string s) : base(s) { }
    public static JString FromString(string s) { return s == null ? null : new JString(s); }
  }
  internal class synovel : ipe67d {
    private synovel(string s) : base(s) { }
    public static synovel fromNETString(string s) { return s == null ? null : new synovel(s); }
    public static string toNETString(synovel s) { return a(s); }
  }

  // ipe67a under the other names some files give it.
  internal static class Bytes {
    public static string toNETString(byte[] b) { return ipe67a.a(b); }
    public static byte[] fromNETString(string s) { return ipe67a.a(s); }
  }
  internal static class ByteConverter { public static string ToText(byte[] b) { return ipe67a.a(b); } }
  internal static class StringConverter { public static byte[] ToBytes(string s) { return ipe67a.a(s); } }

  // java.util.Vector.
  internal class ipe67i {
    /// <summary>
    /// Vector's methods are synchronized in Java; this stub takes no lock.
    /// </summary>
    private readonly ArrayList l = new ArrayList();
    public void e(object o) { l.Add(o); }
    public object a(int i) { return l[i]; }
    public object d(int i) { return l[i]; }
    public int c() { return l.Count; }
    public int b(object o) { return l.IndexOf(o); }
    public void b(int size) { while (l.Count > size) l.RemoveAt(l.Count - 1); while (l.Count < size) l.Add(null); }
    public object c(int i) { object o = l[i]; l.RemoveAt(i); return o; }
    public void a(int i, object o) { l[i] = o; }
  }

  // java.lang.StringBuffer.
  internal class ipe67s {
    private readonly StringBuilder sb;
    public ipe67s() { sb = new StringBuilder(); }
    public ipe67s(string s) { sb = new StringBuilder(s); }
    public ipe67s a(string s) { sb.Append(s); return this; }
    /// <summary>
    /// Java appends the text "null" for a null string or object, but StringBuilder.Append appends
    /// nothing, here and in the object overload below.
    /// </summary>
    public ipe67s a(ipe67d s) { sb.Append(ipe67d.a(s)); return this; }
    public ipe67s a(char c) { sb.Append(c); return this; }
    public ipe67s a(object o) { sb.Append(o); return this; }
    public ipe67d b() { return ipe67d.a(sb.ToString()); }
  }

  // java.util.StringTokenizer.
  internal class ipe67b {
    private readonly string s;
    private string delims;
    private int p;
    public ipe67b(ipe67d text) : this(text, ipe67d.a(" \t\n\r\f")) { }
    public ipe67b(ipe67d text, ipe67d delimiters) { s = ipe67d.a(text); delims = ipe67d.a(delimiters); }
    private int Skip(int i) { while (i < s.Length && delims.IndexOf(s[i]) >= 0) i++; return i; }
    public bool f() { return Skip(p) < s.Length; }
    public bool a() { return f(); }
    public ipe67d d() {
      int start = Skip(p);
      // Java throws NoSuchElementException here.
      if (start >= s.Length) throw new InvalidOperationException();
      for (p = start; p < s.Length && delims.IndexOf(s[p]) < 0; p++) { }
      return ipe67d.a(s.Substring(start, p - start));
    }
    public ipe67d a(ipe67d delimiters) { delims = ipe67d.a(delimiters); return d(); }
    public int e() { int n = 0; for (int i = Skip(p); i < s.Length; i = Skip(i)) { n++; while (i < s.Length && delims.IndexOf(s[i]) < 0) i++; } return n; }
  }

  // java.io.InputStream; with no source it reads nothing.
  internal class ipe67w { public virtual int a(byte[] b, int off, int len) { return -1; } }

  // java.io.OutputStream over a .NET stream.
  internal class ipe67l {
    protected internal Stream s;
    public ipe67l() { }
    public ipe67l(Stream s) { this.s = s; }
    public virtual void b(int v) { s.WriteByte((byte)v); }
    public virtual void b(byte[] b, int off, int len) { s.Write(b, off, len); }
    public virtual void a(char c) { b(c); }
    public virtual void e() { s.Flush(); }
    public void c(long v) { b((int)v); }
  }

  // An input stream (ipe67q) and an output stream (ipe67u) as .NET streams; closing the .NET
  // stream closes the wrapped one.
  internal class ipe67q : Stream {
    private readonly ipe67w input;
    public ipe67q(ipe67w input) { this.input = input; }
    public override int Read(byte[] b, int off, int len) { int n = input.a(b, off, len); return n < 0 ? 0 : n; }
    protected override void Dispose(bool disposing) { if (disposing && input is IDisposable) ((IDisposable)input).Dispose(); base.Dispose(disposing); }
    public override bool CanRead { get { return true; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return false; } }
    public override long Length { get { throw new NotSupportedException(); } }
    public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
    public override void Flush() { }
    public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
    public override void SetLength(long value) { throw new NotSupportedException(); }
    public override void Write(byte[] b, int off, int len) { throw new NotSupportedException(); }
  }
  internal class ipe67u : Stream {
    private readonly ipe67l output;
    public ipe67u(ipe67l output) { this.output = output; }
    public override void Write(byte[] b, int off, int len) { output.b(b, off, len); }
    public override void Flush() { output.e(); }
    protected override void Dispose(bool disposing) { if (disposing && output is IDisposable) ((IDisposable)output).Dispose(); base.Dispose(disposing); }
    public override bool CanRead { get { return false; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return true; } }
    public override long Length { get { throw new NotSupportedException(); } }
    public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
    public override int Read(byte[] b, int off, int len) { throw new NotSupportedException(); }
    public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
    public override void SetLength(long value) { throw new NotSupportedException(); }
  }

  // java.io.ByteArrayOutputStream.
  internal class ipe67h : ipe67l {
    public ipe67h() : base(new MemoryStream()) { }
    public void a(byte[] b) { s.Write(b, 0, b.Length); }
    public byte[] a() { return ((MemoryStream)s).ToArray(); }
    public long b() { return s.Length; }
  }

  // java.io.File.
  internal class ipe67x {
    private readonly string p;
    public ipe67x(string path) { p = path; }
    public bool f() { return File.Exists(p) || Directory.Exists(p); }
    /// <summary>
    /// Java's delete also removes an empty directory; this stub deletes files only and gives false
    /// for a directory.
    /// </summary>
    public bool d() { if (!File.Exists(p)) return false; File.Delete(p); return true; }
    public long h() { return File.Exists(p) ? new FileInfo(p).Length : 0L; }
    public ipe67d g() { return ipe67d.a(p); }
    /// <summary>
    /// Java gives false when the directory already exists or can't be made; this stub gives true
    /// when it already exists and throws when creation fails.
    /// </summary>
    public bool i() { Directory.CreateDirectory(p); return true; }
    public static ipe67d a() { return ipe67d.a(Path.DirectorySeparatorChar.ToString()); }
  }

  // java.io.FileInputStream.
  internal class ipe67e {
    private readonly FileStream s;
    public ipe67e(string path) { s = new FileStream(path, FileMode.Open, FileAccess.Read); }
    public void c() { s.Close(); }
    public int a(byte[] b, int off, int len) { int n = s.Read(b, off, len); return n == 0 && len > 0 ? -1 : n; }
    public int f() { return (int)(s.Length - s.Position); }
    public int b(byte[] b) { return a(b, 0, b.Length); }
  }

  // java.io.FileOutputStream.
  internal class ipe67c {
    private readonly FileStream s;
    public ipe67c(string path) { s = new FileStream(path, FileMode.Create, FileAccess.Write); }
    public void a(byte[] b) { s.Write(b, 0, b.Length); }
    public void b(byte[] b, int off, int len) { s.Write(b, off, len); }
    public void c() { s.Close(); }
  }

  // java.lang.System.
  internal static class ipe67g {
    public static void a(Array src, int sp, Array dst, int dp, int len) { Array.Copy(src, sp, dst, dp, len); }
    public static long a() { return DateTime.UtcNow.Ticks / 10000 - 62135596800000L; }
  }

  // Object.notifyAll / Object.wait; the caller holds the monitor.
  internal static class ipe67r {
    public static void a(object o) { Monitor.PulseAll(o); }
    /// <summary>
    /// Java's wait(0) waits until notified, but Monitor.Wait with 0 only releases the lock and
    /// takes it back, so a zero timeout waits for no pulse here.
    /// </summary>
    public static void a(object o, int ms) { Monitor.Wait(o, ms); }
  }

  // java.net.ServerSocket.
  internal class ipe67t {
    private readonly TcpListener l;
    private int timeout;
    public ipe67t(int port, int backlog, IPAddress address) { l = new TcpListener(address ?? IPAddress.Any, port); l.Start(backlog); }
    /// <summary>
    /// Java's accept throws SocketTimeoutException, a subclass of InterruptedIOException; this stub
    /// throws plain ipe67v.
    /// </summary>
    public Socket c() { if (timeout > 0 && !l.Server.Poll(timeout * 1000, SelectMode.SelectRead)) throw new ipe67v(); return l.AcceptSocket(); }
    public int b() { return ((IPEndPoint)l.LocalEndpoint).Port; }
    public void a() { l.Stop(); }
    public void a(int ms) { timeout = ms; }
  }

  // java.net.InetAddress.
  internal static class ipe67m {
    public static IPAddress b(ipe67d host) { return Dns.GetHostAddresses(ipe67d.a(host))[0]; }
  }

  // java.io.InterruptedIOException.
  internal class ipe67v : IOException { }
}
