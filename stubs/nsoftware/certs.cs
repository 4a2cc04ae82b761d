// Stand-ins for the certificate side of the vendor's S/MIME engine, which can't be had: the
// certificate-holder base ipe67du (of ipe67at and ipe67e2), and for the CryptoAPI code (ipe67b0,
// ipe67e2, ipe67f7: Windows certificate stores) its structures, its kernel32 helper and the missing
// parts of ipe67b0 and ipe67f7. Certificate operations refuse with Standin.Na().
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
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
    protected virtual void ck() { }
    // Sets the certificate context handle; none can be had, so only clearing it is done.
    internal void b(object handle) { if (handle != null && (IntPtr)handle != IntPtr.Zero) throw Na(); }
  }

  // The CryptoAPI structures that ipe67b0, ipe67e2 and ipe67f7 use, laid out as in wincrypt.h
  // (fields named as the code names them): a byte blob ipe67eh (cbData a, pbData b), a bit blob,
  // an algorithm identifier ipe67e4, the public key info ipe67cb, the certificate info ipe67d8,
  // the certificate context ipe67cc and the certificate request info ipe67bh. Those the code only
  // passes by pointer (SChannel credentials ipe67dt, buffer descriptions ipe67fs, the chain
  // context ipe67cm, key provider info ipe67af and the verify parameters ipe67fb) are opaque.
  internal struct ipe67eh { internal int a; internal IntPtr b; }
  internal unsafe struct CRYPT_BIT_BLOB { internal int a; internal byte* b; internal int c; }
  internal struct ipe67e4 { internal IntPtr a; internal ipe67eh b; }
  internal struct ipe67cb { internal ipe67e4 a; internal CRYPT_BIT_BLOB b; }
  internal struct ipe67d8 {
    internal int a; internal ipe67eh b; internal ipe67e4 c; internal ipe67eh d; internal long e, f; internal ipe67eh g; internal ipe67cb h;
    internal CRYPT_BIT_BLOB i, j; internal int k; internal IntPtr l;
  }
  internal unsafe struct ipe67cc { internal int a; internal byte* b; internal int c; internal ipe67d8* d; internal IntPtr e; }
  internal struct ipe67bh { internal int a; internal ipe67eh b; internal ipe67cb c; internal int d; internal IntPtr e; }
  internal struct ipe67dt { } internal struct ipe67fs { } internal struct ipe67cm { } internal struct ipe67af { } internal struct ipe67fb { }
  // The private-key blob's headers (BLOBHEADER ipe67bu, RSAPUBKEY ipe67bn: magic a, bit length b).
  internal struct ipe67bu { internal byte a, b; internal short c; internal int d; }
  internal struct ipe67bn { internal int a, b, c; }

  // kernel32 helpers: memory copy, the last Win32 error and its text.
  internal static class ipe67ce {
    public static unsafe void RtlMoveMemory(void* target, void* source, int length) { Buffer.MemoryCopy(source, target, length, length); }
    public static int GetLastError() { return Marshal.GetLastWin32Error(); }
    public static string a() { return new Win32Exception(GetLastError()).Message; }
  }

  // The part of the store helper ipe67b0 missing from the tree: the file error ipe67x, and the
  // store operations, of which closing is done and opening a PFX blob or picking a certificate
  // from a store refuse. ipe67x and the CRYPT_OID_INFO ipe67i are nested here, as in nsoftware.core
  // they would take the place of java File and Vector (j2cs.ipe67x, j2cs.ipe67i) in the other files.
  internal partial class ipe67b0 {
    // CRYPT_OID_INFO: size a, OID b, name c, group d.
    internal unsafe struct ipe67i { internal uint a; internal sbyte* b; internal char* c; internal uint d; }
    internal class ipe67x : ipe67y { public ipe67x(int code, ipe67d m) : base(code, m) { } }
    internal IntPtr a(byte[] pfx, string password, bool readOnly) { throw Na(); }
    internal void a(IntPtr store) { CertCloseStore(store, 0); }
    internal void a(ipe67a0 certificate, IntPtr store, ref string name) { throw Na(); }
  }

  // The part of the certificate manager ipe67f7 missing from the tree: its file error ipe67x and
  // CryptoAPI error ipe67l (code, text), and the operations on a certificate context, which can't
  // be had: no context is ever loaded, so clearing one does nothing, readings of the (absent)
  // certificate are empty, and loading, listing, building and signing refuse.
  internal unsafe partial class ipe67f7 {
    internal class ipe67x : ipe67b0.ipe67x { public ipe67x(int code, ipe67d m) : base(code, m) { } }
    internal class ipe67l : ipe67y { public ipe67l(int code, string m) : base(code, ipe67d.a(m)) { } }
    internal void b(object handle) { if (handle != null && (IntPtr)handle != IntPtr.Zero) throw Na(); }
    internal void c(byte[] encoded) { b((object)null); if (encoded != null && encoded.Length > 0) throw Na(); }
    internal string au() { return ""; }
    internal void a(ipe67d storeName, int storeType, bool readOnly) { throw Na(); }
    internal void e(int listing) { throw Na(); }
    internal ipe67d8 a(ipe67eh subject, long serialNumber) { throw Na(); }
    internal byte[] a(ipe67d8 info) { throw Na(); }
  }

  // The encoding component that turns a certificate given as text into bytes: data b, format e
  // (1: base64), mode d; aa gives the decoded data. Other formats refuse.
  internal class ipe67bb {
    private byte[] data;
    private int format;
    public ipe67bb(object owner, object ctx) { }
    public void b(byte[] v) { data = v; }
    public void e(int v) { format = v; }
    public void d(int mode) { }
    public byte[] aa() { if (format != 1) throw Na(); return ipe67b5.g(data); }
  }
}
