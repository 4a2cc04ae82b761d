/*
 * Backs the ipe67du certificate holder with Windows CryptoAPI: the current certificate and up to
 * 128 recipient certificates are unmanaged ipe67cc pointers, created with
 * CertCreateCertificateContext and released with CertFreeCertificateContext through ipe67b0. Store
 * name k (first set from "My"), subject j, password and store type are plain fields, and changing
 * k or j calls n.a with this, k and j. Getters copy encoded bytes from a context into managed
 * arrays. The two void ipe67fc members throw SystemException, and ck calls d(false) before base.ck
 * in a finally.
 */
#pragma warning disable 1591

using System;
using System.Runtime.CompilerServices;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67e2 : ipe67du, ipe67a0, ipe67fc {
  private unsafe ipe67cc *certContext = null;
  /// <summary>
  /// Holding the delegate in a field keeps it alive as long as this object.
  /// </summary>
  private ipe67b0.ec certCallback;
  private string certSubject;
  private string certIssuer;
  private string certSerial;

  /// <summary>
  /// z() and af() wrap this pointer, so g() throws ipe67bz 222 while it is null.
  /// </summary>
  internal unsafe ipe67cc *l = null;

  [MethodImpl(MethodImplOptions.Synchronized)]
  private void addCertCallback(ipe67b0.ec value) {
    certCallback += value;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  private void removeCertCallback(ipe67b0.ec value) {
    certCallback -= value;
  }
  public nsoftware.core.j2cs.ipe67d ag() {
    nsoftware.core.j2cs.ipe67d retVal = nsoftware.core.j2cs.ipe67d.a(storePassword);
    return retVal;
  }

  nsoftware.core.j2cs.ipe67d ipe67fc.c() {
    return ag();
  }

  public int ab() {
    int retVal = storeType;
    return retVal;
  }

  int ipe67fc.cInt() {
    return ab();
  }

  public nsoftware.core.j2cs.ipe67d ah() {
    nsoftware.core.j2cs.ipe67d retVal = ag();
    return retVal;
  }

  nsoftware.core.j2cs.ipe67d ipe67a0.a() {
    return ah();
  }

  public int aa() {
    int retVal = ab();
    return retVal;
  }

  int ipe67a0.aInt() {
    return aa();
  }

  public void b(nsoftware.core.j2cs.ipe67d value) {
    storePassword = nsoftware.core.j2cs.ipe67d.a(value);
  }

  void ipe67fc.c(nsoftware.core.j2cs.ipe67d value) {
    b(value);
  }

  public void c(int value) {
    storeType = value;
  }

  /// <summary>
  /// Every recipient slot starts null and vw starts 0; vv is created with this as its second
  /// argument, and an() runs only after all fields are set.
  /// </summary>
  internal unsafe ipe67e2(Object owner, Object unused) : base(owner,unused) {
    recipientContexts = new ipe67cc*[128];
    reservedString = "";
    storePassword = "";
    storeType = 0;
    j = "";
    k = ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("My"));
    hasCertificate = false;
    n = new ipe67b0();
    notSupportedMessage = "This functionality is not supported with the CAPI configuration option.";
    certCallback = new ipe67b0.ec(certCallbackHandler);
    vw = 0;
    for (int i = 0; i < 128; i++) {
      recipientContexts[i] = null;
    }

    certContext = null;
    vv = new ipe67fe(null, this);
    vv.a(true);
    an();
  }

  private unsafe ipe67cc *[] recipientContexts;
  private string reservedString;
  private string storePassword;
  private int storeType;
  internal string j;
  internal byte[] k;
  private bool hasCertificate;
  internal ipe67b0 n;
  private string notSupportedMessage;

  /// <summary>
  /// With no context it returns at once, leaving the subject, issuer and serial text as they were.
  /// </summary>
  internal override unsafe void e() {
    if ((void *) certContext == null) {
      return;
    }

    certSubject = "";
    certIssuer = "";
    certSerial = "";
    ipe67b0.CertFreeCertificateContext(new IntPtr(certContext));
    certContext = null;
  }

  internal override void c() {
    a(IntPtr.Zero);
  }

  /// <summary>
  /// After clamping to 0..128, every slot from vw upward is freed and nulled: shrinking from 5 to 2
  /// releases slots 2 to 4, that is recipients 3 to 5, and keeps the first two.
  /// </summary>
  public override unsafe void a(int maxBufferSize) {
    if (maxBufferSize >= 128) {
      maxBufferSize = 128;
    }

    if (maxBufferSize < 0) {
      maxBufferSize = 0;
    }

    vw = maxBufferSize;
    for (int i = vw; i < 128; i++) {
      if ((void *) recipientContexts[i] != null) {
        ipe67b0.CertFreeCertificateContext(new IntPtr(recipientContexts[i]));
        recipientContexts[i] = null;
      }
    }
  }

  public void h(byte[] value) {
    i(value);
  }

  void ipe67fc.c(byte[] value) {
    h(value);
  }
  public byte[] ad() {
    byte[] retVal = ac();
    return retVal;
  }

  byte[] ipe67fc.cBytes() {
    return ad();
  }

  public void s(nsoftware.core.j2cs.ipe67d value) {
    a(nsoftware.core.j2cs.ipe67d.a(value));
  }
  public nsoftware.core.j2cs.ipe67d ae() {
    nsoftware.core.j2cs.ipe67d retVal = nsoftware.core.j2cs.ipe67d.a(t());
    return retVal;
  }

  nsoftware.core.j2cs.ipe67d ipe67fc.s() {
    return ae();
  }

  internal void a(object handle) {
    b(handle);
  }

  internal IntPtr z() {
    IntPtr retVal = (IntPtr) (af());
    return retVal;
  }

  /// <summary>
  /// Null becomes ipe67d9.b; j goes to n.a by reference, so that call may rewrite it.
  /// </summary>
  public void i(byte[] value) {
    k = value == null ? ipe67d9.b : value;
    n.a((ipe67a0) this, k, ref j, true);
  }

  public byte[] ac() {
    byte[] retVal = k;
    return retVal;
  }

  public void a(string value) {
    j = value == null ? "" : value;
    n.a((ipe67a0) this, k, ref j, true);
  }

  public string t() {
    string retVal = j;
    return retVal;
  }

  public unsafe Object af() {
    Object retVal = new IntPtr(l);
    return retVal;
  }

  /// <summary>
  /// Returns ipe67d9.b with no context or a null d field; otherwise copies c bytes from address b
  /// into a new array, so the result stays valid after the context is freed.
  /// </summary>
  public unsafe byte[] ai() {
    if ((void *) certContext == null) {
      return ipe67d9.b;
    } else {
      ipe67d8 *pbData = (*certContext).d;
      if ((void *) pbData == null) {
        return ipe67d9.b;
      } else {
        byte[] retVal = new byte[(*certContext).c];
        fixed (byte *pbDataPtr = retVal) {
          ipe67ce.RtlMoveMemory(pbDataPtr, (*certContext).b, retVal.Length);
        }

        return retVal;
      }

    }

  }

  byte[] ipe67fc.sBytes() {
    return ai();
  }

  /// <summary>
  /// Any previous context is freed first; null or empty input after ipe67du.b leaves none, and a
  /// null result from CertCreateCertificateContext throws ipe67a8 10280.
  /// </summary>
  public unsafe void g(byte[] encoded) {
    e();
    encoded = ipe67du.b(encoded);
    hasCertificate = (encoded != null) && (encoded.Length != 0);
    if (hasCertificate) {
      fixed (byte *encodedPtr = encoded) {
        certContext = (ipe67cc *) (void *) ipe67b0.CertCreateCertificateContext(65537, encodedPtr, encoded.Length);
        if ((void *) certContext == null) {
          throw new ipe67a8(10280, nsoftware.core.j2cs.ipe67d.a(" (error 0x%x)."));
        }

      }

    }

  }

  void ipe67fc.s(byte[] value) {
    g(value);
  }

  /// <summary>
  /// Any exception from d, or an empty slot, yields ipe67d9.b; otherwise the slot's bytes are
  /// copied as in ai.
  /// </summary>
  public unsafe byte[] b(int recipientIndex) {
    try {
      d(recipientIndex);
    } catch {
      return ipe67d9.b;
    }

    if ((void *) recipientContexts[recipientIndex - 1] == null) {
      return ipe67d9.b;
    } else {
      ipe67d8 *pbData = (*recipientContexts[recipientIndex - 1]).d;
      if ((void *) pbData == null) {
        return ipe67d9.b;
      } else {
        byte[] retVal = new byte[(*recipientContexts[recipientIndex - 1]).c];
        fixed (byte *pbDataPtr = retVal) {
          ipe67ce.RtlMoveMemory(pbDataPtr, (*recipientContexts[recipientIndex - 1]).b, retVal.Length);
        }

        return retVal;
      }

    }

  }

  byte[] ipe67fc.c(int recipientIndex) {
    return b(recipientIndex);
  }

  /// <summary>
  /// True at the first byte above 127; an empty array gives false.
  /// </summary>
  internal static bool f(byte[] data) {
    for (int i = 0; i < data.Length; i++) {
      if (data[i] > 127) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Scans at most the first 5000 bytes; a byte below '+' (43) other than space, CR, LF or tab, or
  /// above 'z' (122), returns the input unchanged, else it goes to a. A 0x82 byte keeps the input;
  /// bytes past 5000 are not checked.
  /// </summary>
  internal static byte[] b(byte[] data) {
    int limit = 5000;
    if (data.Length < 5000) {
      limit = data.Length;
    }

    for (int index = 0; index < limit; index++) {
      if ((data[index] < 43 && (data[index] != 32 && (data[index] != 13 && (data[index] != 10 && data[index] != 9)))) || data[index] > 122) {
        return data;
      }

    }

    return a(data);
  }

  internal static byte[] a(byte[] data) {
    ipe67bb decoder = new ipe67bb(null, new Object());
    decoder.b(data);
    decoder.e(1);
    decoder.d(3);
    byte[] retVal = decoder.aa();
    return retVal;
  }

  protected internal override void g() {
    if (z() == IntPtr.Zero) {
      throw new ipe67bz(222);
    }

  }

  protected internal override unsafe void s() {
    if ((void *) recipientContexts[0] == null) {
      throw new ipe67bz(199);
    }

  }

  private unsafe ipe67cc *certCallbackHandler(void *pbCertEncoded, uint cbCertEncoded, ipe67d8 *pPrivateKey, IntPtr hWinStore) {
    ipe67cc *context = (ipe67cc *)pbCertEncoded;
    return context;
  }

  /// <summary>
  /// callInherited is not read; a(0) dispatches to the override above and frees every recipient
  /// slot, then e() frees the current context.
  /// </summary>
  internal override void d(bool callInherited) {
    a(IntPtr.Zero);
    ((ipe67du)this).a(0);
    e();
  }

  protected override void ck() {
    try {
      this.d(false);
    } finally {
      base.ck();
    }

  }

  public void a() {
    throw new SystemException(notSupportedMessage);
  }

  void ipe67fc.cVoid() {
    a();
  }

  public void y() {
    throw new SystemException(notSupportedMessage);
  }

  void ipe67fc.sVoid() {
    y();
  }

}
}
