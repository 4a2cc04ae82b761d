/*
 * Keeps signing settings in the ipe67fk wx, one encoded certificate in ww and up to 128 recipient
 * certificates in wv, and hands them to ipe67ak in d, a, c and i. Certificates go through
 * ipe67du.b and are then parsed by the ipe67f7 in wy before being stored, so unparsable input
 * raises error 10280. aa runs vx and vz through ipe67ah and replaces vx with a compressed-data
 * MIME header, and a reverses that. Each ipe67fc member forwards to the public method of matching
 * type.
 */
#pragma warning disable 1591

using System;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67at : ipe67du, ipe67fc {
  /// <summary>
  /// Recipient n, counted from 1, lives in wv[n - 1]; a null slot means no certificate.
  /// </summary>
  internal byte[][] wv = new byte[128][];
  internal byte[] ww = null;
  internal ipe67fk wx = new ipe67fk();
  internal ipe67f7 wy = null;

  public ipe67at(object owner, object unused) : base(owner,unused) {
    an();
    this.wy = new ipe67f7(null, unused);
  }

  internal override void c() {
  }

  /// <summary>
  /// Clamps the count into 0..128, the length of wv: 200 becomes 128, -3 becomes 0.
  /// </summary>
  public override void a(int maxBufferSize) {
    if (maxBufferSize >= 128) {
      maxBufferSize = 128;
    }

    if (maxBufferSize < 0) {
      maxBufferSize = 0;
    }

    vw = maxBufferSize;
  }

  internal override void e() {
    ww = null;
  }

  public void b(nsoftware.core.j2cs.ipe67d value) {
    wx.a(nsoftware.core.j2cs.ipe67d.a(value));
  }

  void ipe67fc.c(nsoftware.core.j2cs.ipe67d value) {
    b(value);
  }
  public nsoftware.core.j2cs.ipe67d z() {
    nsoftware.core.j2cs.ipe67d retVal = nsoftware.core.j2cs.ipe67d.a(wx.i());
    return retVal;
  }

  nsoftware.core.j2cs.ipe67d ipe67fc.c() {
    return z();
  }

  public void c(int value) {
    wx.a(value);
  }

  public int y() {
    int retVal = wx.f();
    return retVal;
  }

  int ipe67fc.cInt() {
    return y();
  }

  public void b(byte[] value) {
    wx.b(value);
  }

  void ipe67fc.c(byte[] value) {
    b(value);
  }

  public byte[] t() {
    byte[] retVal = wx.g();
    return retVal;
  }

  byte[] ipe67fc.cBytes() {
    return t();
  }

  public void s(nsoftware.core.j2cs.ipe67d value) {
    wx.b(nsoftware.core.j2cs.ipe67d.a(value));
  }
  public nsoftware.core.j2cs.ipe67d ab() {
    nsoftware.core.j2cs.ipe67d retVal = nsoftware.core.j2cs.ipe67d.a(wx.b());
    return retVal;
  }

  nsoftware.core.j2cs.ipe67d ipe67fc.s() {
    return ab();
  }

  /// <summary>
  /// e() clears ww before decoding, so if f throws, ww is left null rather than holding the
  /// previous certificate.
  /// </summary>
  public void a(byte[] certEncoded) {
    e();
    certEncoded = ipe67du.b(certEncoded);
    f(certEncoded);
    ww = certEncoded;
  }

  void ipe67fc.s(byte[] value) {
    a(value);
  }

  public byte[] ac() {
    byte[] retVal;
    if (ww == null) {
      retVal = ipe67d9.b;
    } else {
      retVal = ww;
    }

    return retVal;
  }

  byte[] ipe67fc.sBytes() {
    return ac();
  }

  /// <summary>
  /// A rejected index (ipe67y from d) and an empty slot both return ipe67d9.b instead of throwing.
  /// </summary>
  public byte[] b(int recipientIndex) {
    try {
      d(recipientIndex);
    } catch (ipe67y) {
      return ipe67d9.b;
    }

    byte[] certevalue = wv[recipientIndex - 1];
    return certevalue == null ? ipe67d9.b : certevalue;
  }

  byte[] ipe67fc.c(int recipientIndex) {
    return b(recipientIndex);
  }

  /// <summary>
  /// Here a rejected index throws ipe67bz 191; an empty array is turned into null before ipe67du.b
  /// and f, and the result is stored in slot recipientIndex - 1.
  /// </summary>
  public override void a(int recipientIndex, byte[] certEncoded) {
    try {
      d(recipientIndex);
    } catch (ipe67y) {
      throw new ipe67bz(191, nsoftware.core.j2cs.ipe67d.a("Bad recipient index."));
    }

    if (certEncoded != null && certEncoded.Length == 0) {
      certEncoded = null;
    }

    certEncoded = ipe67du.b(certEncoded);
    f(certEncoded);
    this.wv[recipientIndex - 1] = certEncoded;
  }

  /// <summary>
  /// wy parses the bytes only as a check; any ipe67y from it is replaced by code 10280 with a fixed
  /// message.
  /// </summary>
  public void f(byte[] encoded) {
    try {
      this.wy.c(encoded);
    } catch (ipe67y) {
      throw new ipe67y(10280, nsoftware.core.j2cs.ipe67d.a("Error decoding certificate."));
    }

  }

  protected internal override byte[] d(byte[] data) {
    byte[] retVal = ipe67ak.a(data, this.wv, this.vw, this.we, this.wg);
    return retVal;
  }

  protected internal override void g() {
    if (!wx.e()) {
      throw new ipe67bz(222, nsoftware.core.j2cs.ipe67d.a("No digital id was specified."));
    }

  }

  protected internal override void s() {
    if (wv[0] == null) {
      throw new ipe67bz(199, nsoftware.core.j2cs.ipe67d.a("An encryption certificate was not specified."));
    }

  }

  protected internal override byte[] a(byte[] data, byte[] extra) {
    wx.h();
    byte[] retVal = ipe67ak.a(data, wx.j(), wx.c(), wx.d(), wf, vt, vs, extra);
    return retVal;
  }

  /// <summary>
  /// Builds a separate ipe67f7 from the four wx settings, parses its af text through ipe67ej with
  /// radix argument 16, and passes that with the au text and certEncoded to ipe67ak.a, whose output
  /// replaces vz.
  /// </summary>
  protected internal override void c(byte[] certEncoded) {
    ipe67f7 certMgr = new ipe67f7(null, this);
    certMgr.a(wx.f());
    certMgr.c(wx.i());
    certMgr.b(wx.g());
    certMgr.c(nsoftware.core.j2cs.ipe67d.a(wx.b()));
    nsoftware.core.j2cs.ipe67d issuer = nsoftware.core.j2cs.ipe67d.a(certMgr.au());
    nsoftware.core.j2cs.ipe67d serialText = nsoftware.core.j2cs.ipe67d.a(certMgr.af());
    ipe67ej serial = new ipe67ej(nsoftware.core.j2cs.ipe67d.a(serialText), 16);
    vz = ipe67ak.a(certEncoded, wx.j(), wx.c(), issuer, serial.d());
  }

  /// <summary>
  /// After vv receives vz and vx, a vv.z() of at most 1 means all of vz is decoded as the
  /// signature; otherwise vv.m(0), ipe67d9.k and vv.q(0) are joined as signed content and vv.r(1)
  /// is decoded as the signature.
  /// </summary>
  public override void i() {
    vv.t(5);
    vv.h(nsoftware.core.j2cs.ipe67d.a(""));
    vv.a(vz);
    vv.f(vx);
    vv.t(2);
    byte[] signature = null;
    byte[] signedContent = null;
    byte[] cert = ac();
    if (vv.z() <= 1) {
      signature = ipe67du.a(vz);
    } else {
      signedContent = new ipe67b3().a(ipe67b5.a(vv.m(0))).e(ipe67d9.k).e(vv.q(0)).f();
      // The header text of part 1 must contain pkcs7-signature as written, or ipe67y stops the
      // check.
      if (vv.p(1).e().IndexOf("pkcs7-signature") == -1) {
        throw new ipe67y(0, nsoftware.core.j2cs.ipe67d.a("Unrecognized format for signed data."));
      }

      signature = ipe67du.a(vv.r(1));
    }

    ipe67ax info = new ipe67ax();
    // info.c carries the current certificate in, and whatever ipe67ak.a leaves there is copied
    // into ww.
    info.c = cert;
    vz = ipe67ak.a(signature, signedContent, info);
    ww = info.c;
    // An info.b matching ipe67ee.k sets wa and stores info.a in wc; one matching ipe67ee.j sets wb
    // and stores it in wd; any other value leaves wa to wd unchanged.
    if (info.b != null) {
      if (info.b.c(nsoftware.core.j2cs.ipe67d.a(ipe67ee.k))) {
        wa = true;
        wb = false;
        wc = info.a;
        wd = null;
      }

      if (info.b.c(nsoftware.core.j2cs.ipe67d.a(ipe67ee.j))) {
        wa = false;
        wb = true;
        wd = info.a;
        wc = null;
      }

    }

    al();
  }

  /// <summary>
  /// The header, ipe67d9.k and vz go to k between ao and aj, then in the same order to ipe67ah,
  /// whose output replaces vz and passes through ipe67b5.f when am() is true; any exception becomes
  /// ipe67y code 0.
  /// </summary>
  public void aa() {
    ipe67ah compressor;
    try {
      ao();
      k(ipe67b5.a(vx));
      k(ipe67d9.k);
      k(vz);
      aj();
      compressor = new ipe67ah();
      compressor.a((ipe67cq) this);
      compressor.b();
      compressor.a(ipe67b5.a(vx));
      compressor.a(ipe67d9.k);
      compressor.a(vz);
      vz = compressor.a();
      if (am()) {
        vz = ipe67b5.f(vz);
      }

    } catch (Exception ex) {
      throw new ipe67y(0, ipe67y.a(ex));
    }

    vx = nsoftware.core.j2cs.ipe67d.a("Content-Type: application/pkcs7-mime; smime-type=compressed-data; name=\"smime.p7z\"\r\nContent-Disposition: attachment; filename=smime.p7z\r\n");
    vx = nsoftware.core.j2cs.ipe67d.a(vx, nsoftware.core.j2cs.ipe67d.a(am() ? "Content-Transfer-Encoding: base64\r\n" : "Content-Transfer-Encoding: binary\r\n"));
  }

  void ipe67fc.cVoid() {
    aa();
  }

  /// <summary>
  /// The two words are searched separately in the header text, so base64 anywhere in it runs
  /// ipe67b5.g on d() before ipe67ah.b reads vz; its e and d fields then become vz and vx.
  /// </summary>
  public void a() {
    if (f().e().IndexOf("content-transfer-encoding") != -1 && f().e().IndexOf("base64") != -1) {
      vz = ipe67b5.g(d());
    }

    ipe67ah decompressor = new ipe67ah();
    decompressor.a((ipe67cq) this);
    decompressor.b(vz);
    vz = decompressor.e;
    vx = decompressor.d;
    try {
      ao();
      k(ipe67b5.a(vx));
      k(vz);
      aj();
    } catch (Exception ex) {
      throw new ipe67y(0, ipe67y.a(ex));
    }

  }

  void ipe67fc.sVoid() {
    a();
  }

}
}
