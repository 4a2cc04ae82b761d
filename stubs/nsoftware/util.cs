// Stand-ins for the vendor's small core utilities, missing from the tree: the Config("name[=value]")
// parser ipe67fo, the charset/encoding helper ipe67b5, the digests ipe67ev, the URL holder ipe67f1,
// and two types that nothing uses at run time. Only the members the code calls; each does its work
// for real.
using System;
using System.Security.Cryptography;
using System.Text;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  // One configuration setting: "name" asks for a value, "name=value" sets it.
  internal class ipe67fo {
    private readonly string n, v;
    private readonly bool q;
    public ipe67fo(ipe67d setting) {
      string s = ipe67d.a(setting) ?? "";
      int eq = s.IndexOf('=');
      q = eq < 0;
      n = (q ? s : s.Substring(0, eq)).Trim();
      v = q ? "" : s.Substring(eq + 1).Trim();
    }
    public bool a(ipe67d name) { return string.Equals(n, ipe67d.a(name), StringComparison.OrdinalIgnoreCase); }
    public bool a() { return q; }
    public ipe67d f() { return ipe67d.a(v); }
    public ipe67d c() { return ipe67d.a(v); }
    public int b() { return int.Parse(v); }
    public bool d() { return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase); }
  }

  // Text and byte conversions in the component's charset (mode 0: one byte per character), plus
  // the base64 (1), MD5 (6) and hex (8) encodings and PEM armour.
  internal class ipe67b5 {
    public static ipe67d pg = ipe67d.a("\r\n");
    private int mode;
    private ipe67d charset = ipe67d.a("");
    public ipe67b5(bool unused) { }
    public void d(int m) { mode = m; }
    public int c() { return mode; }
    public void g(ipe67d cs) { charset = cs; }
    public ipe67d d() { return charset; }

    public static byte[] b(ipe67d s) { return s == null ? null : ipe67d.L1.GetBytes(ipe67d.a(s)); }
    public static byte[] a(ipe67d s) { return b(s); }
    public static ipe67d a(byte[] b) { return b == null ? null : new ipe67d(b); }
    public static ipe67d b(byte[] b, int off, int len) { return new ipe67d(b, off, len); }
    public static ipe67d b(byte[] b) { return a(b); }
    public static ipe67d a(byte[] b, int off, int len, ipe67d cs) {
      string name = ipe67d.a(cs);
      return ipe67d.a((string.IsNullOrEmpty(name) ? ipe67d.L1 : Encoding.GetEncoding(name)).GetString(b, off, len));
    }
    public static long a(string hex) { return Convert.ToInt64(hex, 16); }
    public ipe67d j(byte[] b) { return b == null ? null : new ipe67d(b); }
    public static byte[] d(byte[] b, int off, int len) { byte[] r = new byte[len]; Array.Copy(b, off, r, 0, len); return r; }
    public static byte[] h(byte[] b) { return b == null ? null : (byte[])b.Clone(); }
    public static ipe67d c(ipe67d s) { return s ?? ipe67d.a(""); }
    public static bool a(byte[] x, byte[] y) {
      if (x == null || y == null || x.Length != y.Length) return false;
      for (int i = 0; i < x.Length; i++) if (x[i] != y[i]) return false;
      return true;
    }
    // PEM: data in "-----BEGIN label-----" / "-----END label-----" lines (c), and back (b; data
    // without the armour is returned as it is).
    public static byte[] c(byte[] der, ipe67d label) {
      string l = ipe67d.a(label);
      return ipe67d.L1.GetBytes("-----BEGIN " + l + "-----\r\n" + Convert.ToBase64String(der, Base64FormattingOptions.InsertLineBreaks) + "\r\n-----END " + l + "-----\r\n");
    }
    public static byte[] b(byte[] pem, ipe67d label) {
      string s = ipe67d.L1.GetString(pem), begin = "-----BEGIN " + ipe67d.a(label) + "-----", end = "-----END " + ipe67d.a(label) + "-----";
      int from = s.IndexOf(begin, StringComparison.Ordinal), to = s.IndexOf(end, StringComparison.Ordinal);
      if (from < 0 || to < from) return pem;
      from += begin.Length;
      return Convert.FromBase64String(s.Substring(from, to - from));
    }
    // Base64 encode (MIME lines) and decode of byte arrays.
    public static byte[] f(byte[] b) { return ipe67d.L1.GetBytes(Convert.ToBase64String(b, Base64FormattingOptions.InsertLineBreaks)); }
    public static byte[] g(byte[] b) { return Convert.FromBase64String(ipe67d.L1.GetString(b)); }
    // Big-endian bytes of a number, width bytes long.
    public static byte[] a(int v, int width) { byte[] r = new byte[width]; for (int i = width - 1; i >= 0; i--, v >>= 8) r[i] = (byte)v; return r; }
    public static byte[] a(int encoding, byte[] b) {
      if (encoding == 1) return ipe67d.L1.GetBytes(Convert.ToBase64String(b));
      if (encoding == 6) using (MD5 h = MD5.Create()) return h.ComputeHash(b);
      if (encoding == 8) return ipe67d.L1.GetBytes(BitConverter.ToString(b).Replace("-", "").ToLowerInvariant());
      throw new ipe67y(202);
    }
    public static ipe67d a(int encoding, ipe67d s) { return a(a(encoding, b(s))); }
  }

  // The value of a TaggedValue (IPEVariant.cs), which nothing reads.
  internal struct ipe67a6 { }

  // SHA-1 (a) and MD5 (b) digests.
  internal static class ipe67ev {
    public static byte[] a(byte[] data) { using (SHA1 h = SHA1.Create()) return h.ComputeHash(data); }
    public static byte[] b(byte[] data) { using (MD5 h = MD5.Create()) return h.ComputeHash(data); }
  }

  // A parsed URL: scheme a, host b, port c (-1 when none), path d.
  internal class ipe67f1 {
    internal ipe67d a, b, d;
    internal int c = -1;
    public ipe67f1(UriBuilder u) {
      Uri uri = u.Uri;
      a = ipe67d.a(uri.Scheme); b = ipe67d.a(uri.Host); c = uri.IsDefaultPort ? -1 : uri.Port; d = ipe67d.a(uri.PathAndQuery);
    }
    public ipe67f1(ipe67d url) {
      string s = ipe67d.a(url) ?? "";
      int p = s.IndexOf("://", StringComparison.Ordinal);
      a = ipe67d.a(p < 0 ? "" : s.Substring(0, p));
      s = p < 0 ? s : s.Substring(p + 3);
      int slash = s.IndexOf('/');
      string host = slash < 0 ? s : s.Substring(0, slash);
      d = ipe67d.a(slash < 0 ? "" : s.Substring(slash));
      int colon = host.IndexOf(':');
      int port;
      if (colon >= 0 && int.TryParse(host.Substring(colon + 1), out port)) c = port;
      b = ipe67d.a(colon < 0 ? host : host.Substring(0, colon));
    }
    public ipe67f1(ipe67d scheme, ipe67d host, int port, ipe67d path) { a = scheme; b = host; c = port; d = path; }
  }
}
