// Stand-ins for the certificate side of the vendor's S/MIME engine, which can't be had: the
// certificate-holder base ipe67du (of ipe67at) and, for the CryptoAPI code left out of the build
// (ipe67f7, ipe67b0: Windows certificate stores), the members that ipe67at, cryptography.cs and
// IPEHandle.cs call. Certificate operations refuse with Standin.Na().
using System;
using nsoftware.core.j2cs;
using static nsoftware.core.Standin;

namespace nsoftware.core {
  // Certificate holder: headers vx and body vz of the entity, MIME parts vv, recipient count vw.
  internal abstract class ipe67du : ipe67cq {
    internal ipe67fe vv = new ipe67fe(null, null);
    internal byte[] vz = new byte[0], wc, wd;
    internal ipe67d vx = ipe67d.a(""), we = ipe67d.a(""), wf = ipe67d.a("");
    internal int vw, wg;
    internal bool vs, vt, wa, wb;
    public ipe67du(object owner, object ctx) : base(ctx) { }
    public static byte[] b(byte[] cert) { return cert; }
    public static byte[] a(byte[] data) { return data; }
    public ipe67d f() { return vx; }
    public byte[] d() { return vz; }
    internal void d(int index) { if (index < 1 || index > vw) throw new ipe67bz(191); }
    internal void k(byte[] data) { }
    internal void an() { } internal void al() { } internal void ao() { } internal void aj() { }
    internal bool am() { return false; }
    internal virtual void c() { } public virtual void a(int v) { } internal virtual void e() { } public virtual void a(int i, byte[] cert) { }
    protected internal virtual byte[] d(byte[] data) { throw Na(); } protected internal virtual void g() { } protected internal virtual void s() { }
    protected internal virtual byte[] a(byte[] data, byte[] extra) { throw Na(); } protected internal virtual void c(byte[] cert) { throw Na(); } public virtual void i() { throw Na(); }
  }
  // CryptoAPI certificate manager.
  internal class ipe67f7 {
    public ipe67f7(object owner, object ctx) { }
    public void a(int v) { throw Na(); } public int ae() { throw Na(); } public void b(byte[] v) { throw Na(); } public byte[] ai() { throw Na(); }
    public void c(string v) { throw Na(); } public void c(ipe67d v) { throw Na(); } public void c(byte[] v) { throw Na(); } public string ar() { throw Na(); }
    public ipe67d an() { throw Na(); } public byte[] al() { throw Na(); } public byte[] ao() { throw Na(); } public string au() { throw Na(); } public string af() { throw Na(); }
  }
  // CryptoAPI interop: the store-enumeration callback type and the RSA key-blob reader.
  internal class ipe67b0 {
    internal delegate IntPtr ec(IntPtr context, uint flags, IntPtr info, IntPtr reserved);
    internal static ipe67gk a(byte[] blob, int length) { throw Na(); }
  }
}
