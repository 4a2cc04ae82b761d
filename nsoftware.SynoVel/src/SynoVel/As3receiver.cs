/*
 * Wraps an inner ipe67dp object, held in obj, as a .NET designer component for receiving AS3
 * messages; the wrapper keeps no copies of its settings. Most property getters read straight from
 * obj and convert the result to a string, byte array, number or enum, and setters convert the
 * other way and pass the value back. Setters and public methods rethrow ipe67y as
 * SynoVelAs3receiverException. The class also implements ipe67r: each ipe67r method copies its
 * arguments into an EventArgs object and raises the matching public event. The constructor builds
 * obj, loads starting values through the same inner calls the setters use, then validates a
 * license; Dispose releases that license before obj.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using nsoftware.core;
using j2cs = nsoftware.core.j2cs;

namespace nsoftware.SynoVel{
/// <summary>
/// LicenseManager.Validate, called in the constructor, reads LicenseProviderAttribute and uses
/// As3receiverExtraValues as the provider; DefaultEventAttribute makes OnSSLStatus the event a
/// designer opens by default.
/// </summary>
[DefaultEventAttribute("OnSSLStatus")]
[LicenseProviderAttribute(typeof(As3receiverExtraValues))]
public class As3receiver : System.ComponentModel.Component, ipe67r {
  /// <summary>
  /// Every setting, result and action goes through this one inner object, and both indexers hold
  /// the same reference; it is internal, so other types in the assembly can reach it as well.
  /// </summary>
  internal ipe67dp obj;

  //Events
  public delegate void OnConnectionStatusHandler(object sender, As3receiverConnectionStatusEventArgs e);
  /// <summary>
  /// Each event has a private backing delegate that stays null until a handler is added; the
  /// matching ipe67r method checks it for null and does nothing when no one is listening.
  /// </summary>
  private OnConnectionStatusHandler onConnectionStatus;
  public delegate void OnDirListHandler(object sender, As3receiverDirListEventArgs e);
  private OnDirListHandler onDirList;
  public delegate void OnEndTransferHandler(object sender, As3receiverEndTransferEventArgs e);
  private OnEndTransferHandler onEndTransfer;
  public delegate void OnErrorHandler(object sender, As3receiverErrorEventArgs e);
  private OnErrorHandler onError;
  public delegate void OnPITrailHandler(object sender, As3receiverPITrailEventArgs e);
  private OnPITrailHandler onPITrail;
  public delegate void OnStartTransferHandler(object sender, As3receiverStartTransferEventArgs e);
  private OnStartTransferHandler onStartTransfer;
  public delegate void OnTransferHandler(object sender, As3receiverTransferEventArgs e);
  private OnTransferHandler onTransfer;
  public delegate void OnSSLServerAuthenticationHandler(object sender, As3receiverSSLServerAuthenticationEventArgs e);
  private OnSSLServerAuthenticationHandler onSSLServerAuthentication;
  public delegate void OnSSLStatusHandler(object sender, As3receiverSSLStatusEventArgs e);
  private OnSSLStatusHandler onSSLStatus;

  /// <summary>
  /// All three short constructors chain to the two-argument one, so container registration, inner
  /// setup and license checking run on one path whatever overload is used.
  /// </summary>
  public As3receiver() : this(null, null) {}
  public As3receiver(System.ComponentModel.IContainer container) : this(container, null) {}
  public As3receiver(string initstr) : this(null, initstr) {}

  /// <summary>
  /// HttpContext.Current is null outside an ASP.NET request, so null here means "no web request"
  /// and steers the license branch in the constructor.
  /// </summary>
  private object GetHttpContextBase() {
    {
      object currentContext = System.Web.HttpContext.Current;
      return currentContext;
    }
  }

  /// <summary>
  /// Any exception from reading the context is swallowed and turned into null, so callers only ever
  /// need a null check.
  /// </summary>
  private object GetHttpContext() {
    try { return GetHttpContextBase(); } catch {}
    return null;
  }

  /// <summary>
  /// Treats the caller as local when the web request comes from this machine's first resolved
  /// address or from an address starting with "127.0.0."; with no HTTP context it returns false.
  /// </summary>
  private bool FromLocalHostBase() {
    object context = GetHttpContext();
    if (context != null) {
      try {
        System.Web.HttpContext ctx = (System.Web.HttpContext) context;
        string address = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString();
        if (ctx.Request.UserHostAddress.Equals(address)) return true;
        if (ctx.Request.UserHostAddress.StartsWith("127.0.0.")) return true;
      } catch (System.Exception) {}
    }
    return false;
  }

  /// <summary>
  /// A second catch wraps the first, so name resolution or request errors can never leave this
  /// method; every failure reads as "not local".
  /// </summary>
  private bool FromLocalHost() {
    try { return FromLocalHostBase(); } catch {}
    return false;
  }

  /// <summary>
  /// Holds the License returned by the default validation path only; the init-string, local-host
  /// and ASP.NET paths leave it null, and Dispose skips it then.
  /// </summary>
  private System.ComponentModel.License lob = null;

  public As3receiver(System.ComponentModel.IContainer container, string initstr) {
    string initString = initstr;

    // The component joins the container before anything else, so the container can dispose it
    // later even if license validation further down throws.
    if (container != null)
      container.Add(this);

    // If ipe67dp's constructor or any of the setup calls throws ipe67y, the rest are skipped and
    // the exception is dropped; the constructor then goes on to license checking.
    try {
      // The component itself is passed twice to the inner object.
      obj = new ipe67dp(this, this);
      // Both indexers are built from the freshly created obj, so they read through to the same
      // inner object as the properties.
      this.Attachment = new AttachmentIndexer(obj);
      this.AttachmentType = new AttachmentTypeIndexer(obj);
      // This is the inner call the AS3VersionOutgoing setter uses, so the outgoing version starts
      // at "1.0", matching that property's DefaultValueAttribute.
      obj.m(j2cs.ipe67d.a("1.0"));
      obj.f(ipe67b5.b(j2cs.ipe67d.a("MY")));
      // Same call as the CertStoreType setter, so the store type starts at 0.
      obj.o(0);
      // The next calls give each string setting its starting empty value: CertStorePassword here,
      // then CertSubject.
      obj.ad(j2cs.ipe67d.a(""));
      obj.w(j2cs.ipe67d.a(""));
      // obj.f is overloaded: f(int) here is the ErrorProcessingFlags setter, while f(ipe67d) two
      // lines below sets FirewallHost; the argument type alone picks the property.
      obj.f(0);
      // ErrorReportingFlags starts at 0.
      obj.n(0);
      obj.f(j2cs.ipe67d.a(""));
      // FirewallPassword starts empty.
      obj.e(j2cs.ipe67d.a(""));
      // b(int) is the FirewallPort call; b(bool) sets Connected and b(byte[]) sets
      // SSLAcceptServerCertB, so the overload decides which is touched.
      obj.b(0);
      // a(int) is the FirewallType call, so the firewall type starts at 0.
      obj.a(0);
      // FirewallUser starts empty, then LogDirectory.
      obj.g(j2cs.ipe67d.a(""));
      obj.ab(j2cs.ipe67d.a(""));
      // m(int) sets MDNMICAlgorithm, unlike m(ipe67d) above, which set the AS3 version.
      obj.m(0);
      // g(byte[]) is the MDNReceiptB setter, so the receipt starts as an empty array rather than
      // null.
      obj.g(new byte[] {});
      obj.x(j2cs.ipe67d.a(""));
      // h(int) sets MDNSendingMode; h(byte[]) a few lines below sets RequestB to an empty array.
      obj.h(0);
      obj.ae(j2cs.ipe67d.a(""));
      // a(bool) is the Passive setter, so passive mode starts off, matching its
      // DefaultValueAttribute(false).
      obj.a(false);
      // Password, ReceiptMessage, RemoteHost, RemotePath and RequestHeaders start empty in the
      // lines that follow.
      obj.t(j2cs.ipe67d.a(""));
      obj.z(j2cs.ipe67d.a(""));
      obj.j(j2cs.ipe67d.a(""));
      obj.p(j2cs.ipe67d.a(""));
      obj.h(new byte[] {});
      obj.y(j2cs.ipe67d.a(""));
      obj.c(ipe67b5.b(j2cs.ipe67d.a("MY")));
      // SSLCertStorePassword starts empty, followed by SSLCertStoreType at 0 and SSLCertSubject
      // empty.
      obj.r(j2cs.ipe67d.a(""));
      obj.c(0);
      obj.i(j2cs.ipe67d.a(""));
      // Same call as the SSLStartMode setter, so the start mode begins at 3, matching that
      // property's DefaultValueAttribute(3).
      obj.d(3);
      // User starts empty, which is the last starting value.
      obj.q(j2cs.ipe67d.a(""));
    } catch(ipe67y) { }

    // License handling takes exactly one of four branches: an init string, a local-host web
    // request (no check at all), a non-local ASP.NET request at run time, or the default
    // LicenseManager path.
    if(initString != null) {
      // The init string is handed to ipe67a2.a together with the type and 94; no License object is
      // kept, so lob stays null.
      ipe67a2.a(94, typeof (As3receiver), (string)initString);
    }
    else if(FromLocalHost()) {
    }
    else if(GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
      // Workaround for licensing issue in ASP.NET
      lock(typeof(System.ComponentModel.LicenseManager)) {
        // The current license context is saved first so the finally block can put it back whatever
        // Validate does.
        System.ComponentModel.LicenseContext context = System.ComponentModel.LicenseManager.CurrentContext;
        try {
          // Validate consults LicenseManager.CurrentContext, so swapping in an ipe67c8 instance
          // changes the context this one validation runs under.
          System.ComponentModel.LicenseManager.CurrentContext = new ipe67c8();
          // LockContext with the private key stops other code from changing CurrentContext until
          // UnlockContext is called with the same key.
          System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
          // The License returned here is not stored, so lob stays null on this path and Dispose
          // has nothing to release for it.
          System.ComponentModel.LicenseManager.Validate(typeof (As3receiver), this);
        }
        catch(System.Exception) {
          // Any validation failure falls back to ipe67a2.a with the type and 94; initResult is
          // passed by ref, but its value is never read afterward.
          int initResult = 0;
          ipe67a2.a(94, typeof (As3receiver), ref initResult);
        }
        finally {
          // Unlocking must come before restoring, because LicenseManager refuses to change
          // CurrentContext while it is locked.
          System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
          // Restores the saved context so later license checks in the process see the context that
          // was active before.
          System.ComponentModel.LicenseManager.CurrentContext = context;
        }
      }
    }
    else {
      // LicenseManager.Validate throws when no valid license is found, so the constructor fails on
      // this path; a returned License is kept in lob for Dispose.
      lob = System.ComponentModel.LicenseManager.Validate(typeof (As3receiver), this);
    }

}

/// <summary>
/// Static, so all instances share one key; the same object must be passed to LockContext and
/// UnlockContext for the unlock to succeed.
/// </summary>
private static readonly object licenseManagerLock = new object();
  protected override void Dispose(bool disposing) {

    // The license is released and the field cleared, so a second Dispose call skips this block.
    if (lob != null) {
      lob.Dispose();
      lob = null;
    }
    // The inner object is disposed after the license and before the base Component, which removes
    // the component from its container's site.
    obj.Dispose();
    base.Dispose(disposing);
  }

  [EditorAttribute(typeof(AboutAs3receiverTypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
  [ParenthesizePropertyNameAttribute(true)]
  public string About
  {
    // Always returns an empty string; the property exists so the designer shows it with the editor
    // named in EditorAttribute.
    get {
      string result = "";
      
      return result;
    }
    // Assignments are ignored, so setting About has no effect.
    set { }
  }

  // Events

  [DescriptionAttribute("Fired to indicate changes in connection state.")]
  public event OnConnectionStatusHandler OnConnectionStatus {
    // MethodImplOptions.Synchronized on an instance accessor locks the component instance, so adds
    // and removes on any event are serialized with each other.
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onConnectionStatus += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onConnectionStatus -= value; }
  }

  [DescriptionAttribute("Fired when a directory entry is received.")]
  public event OnDirListHandler OnDirList {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onDirList += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onDirList -= value; }
  }

  [DescriptionAttribute("Fired when a file completes downloading/uploading.")]
  public event OnEndTransferHandler OnEndTransfer {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onEndTransfer += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onEndTransfer -= value; }
  }

  [DescriptionAttribute("Information about errors during data delivery.")]
  public event OnErrorHandler OnError {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onError += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onError -= value; }
  }

  [DescriptionAttribute("Traces the commands sent to the server, and the respective replies.")]
  public event OnPITrailHandler OnPITrail {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onPITrail += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onPITrail -= value; }
  }

  [DescriptionAttribute("Fired when a file starts downloading/uploading.")]
  public event OnStartTransferHandler OnStartTransfer {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onStartTransfer += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onStartTransfer -= value; }
  }

  [DescriptionAttribute("Fired during file download/upload.")]
  public event OnTransferHandler OnTransfer {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onTransfer += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onTransfer -= value; }
  }

  [DescriptionAttribute("Fired after the server presents its certificate to the client.")]
  public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onSSLServerAuthentication += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onSSLServerAuthentication -= value; }
  }

  [DescriptionAttribute("Shows the progress of the secure connection.")]
  public event OnSSLStatusHandler OnSSLStatus {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { onSSLStatus += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { onSSLStatus -= value; }
  }

  void ipe67r.a(j2cs.ipe67d connectionEvent, int statusCode, j2cs.ipe67d description) {
    // Handlers receive strings: each ipe67d argument is converted with j2cs.ipe67d.a before the
    // args object is built.
    if(onConnectionStatus != null) {
      As3receiverConnectionStatusEventArgs e = new As3receiverConnectionStatusEventArgs();
      e._ConnectionEvent = j2cs.ipe67d.a(connectionEvent);
      e._StatusCode = statusCode;
      e._Description = j2cs.ipe67d.a(description);
      try {
        // An exception thrown by a handler is caught and dropped, so a failing handler cannot stop
        // the inner operation, and a later handler in the same invocation list is skipped.
        onConnectionStatus(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// The overloads of ipe67r.a are told apart by parameter lists only; this five-argument one feeds
  /// OnDirList, carrying the raw entry text and its parsed name, directory flag, size and time.
  /// </summary>
  void ipe67r.a(j2cs.ipe67d dirEntry, j2cs.ipe67d fileName, bool isDir, long fileSize, j2cs.ipe67d fileTime) {
    if(onDirList != null) {
      As3receiverDirListEventArgs e = new As3receiverDirListEventArgs();
      e._DirEntry = j2cs.ipe67d.a(dirEntry);
      e._FileName = j2cs.ipe67d.a(fileName);
      e._IsDir = isDir;
      e._FileSize = fileSize;
      e._FileTime = j2cs.ipe67d.a(fileTime);
      try {
        onDirList(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// The parameterless a() raises OnEndTransfer and b() raises OnStartTransfer; neither carries any
  /// data in its args.
  /// </summary>
  void ipe67r.a() {
    if(onEndTransfer != null) {
      As3receiverEndTransferEventArgs e = new As3receiverEndTransferEventArgs();
      try {
        onEndTransfer(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// Error code and description are copied into the args; as with the other events, nothing a
  /// handler does is read back.
  /// </summary>
  void ipe67r.a(int errorCode, j2cs.ipe67d description) {
    if(onError != null) {
      As3receiverErrorEventArgs e = new As3receiverErrorEventArgs();
      e._ErrorCode = errorCode;
      e._Description = j2cs.ipe67d.a(description);
      try {
        onError(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// The interface overload b(int, ipe67d) feeds OnPITrail; direction is passed on as a plain int,
  /// unchanged.
  /// </summary>
  void ipe67r.b(int direction, j2cs.ipe67d message) {
    if(onPITrail != null) {
      As3receiverPITrailEventArgs e = new As3receiverPITrailEventArgs();
      e._Direction = direction;
      e._Message = j2cs.ipe67d.a(message);
      try {
        onPITrail(this, e);
      }
      catch { }
    }
  }

  void ipe67r.b() {
    if(onStartTransfer != null) {
      As3receiverStartTransferEventArgs e = new As3receiverStartTransferEventArgs();
      try {
        onStartTransfer(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// The byte array is stored in the args as it arrives, with no string conversion, so the Transfer
  /// handler gets the raw bytes.
  /// </summary>
  void ipe67r.a(long bytesTransferred, byte[] text) {
    if(onTransfer != null) {
      As3receiverTransferEventArgs e = new As3receiverTransferEventArgs();
      e._BytesTransferred = bytesTransferred;
      e._TextB = text;
      try {
        onTransfer(this, e);
      }
      catch { }
    }
  }

  /// <summary>
  /// accept is a one-element array used as an in-and-out flag: its current value seeds the args and
  /// the handler's choice is written back.
  /// </summary>
  void ipe67r.a(byte[] certEncoded, j2cs.ipe67d certSubject, j2cs.ipe67d certIssuer, j2cs.ipe67d status, bool[] accept) {
    if(onSSLServerAuthentication != null) {
      As3receiverSSLServerAuthenticationEventArgs e = new As3receiverSSLServerAuthenticationEventArgs();
      e._CertEncodedB = certEncoded;
      e._CertSubject = j2cs.ipe67d.a(certSubject);
      e._CertIssuer = j2cs.ipe67d.a(certIssuer);
      e._Status = j2cs.ipe67d.a(status);
      // With no handler attached this method does nothing, so accept[0] keeps whatever the caller
      // put there.
      e._Accept = accept[0];
      try {
        onSSLServerAuthentication(this, e);
      }
      catch { }
      // The write-back runs even when the handler threw, so any change made to Accept before the
      // exception still takes effect.
      accept[0] = e._Accept;
    }
  }

  /// <summary>
  /// The single-ipe67d overload of a feeds OnSSLStatus, which the class attribute makes the
  /// designer's default event.
  /// </summary>
  void ipe67r.a(j2cs.ipe67d message) {
    if(onSSLStatus != null) {
      As3receiverSSLStatusEventArgs e = new As3receiverSSLStatusEventArgs();
      e._Message = j2cs.ipe67d.a(message);
      try {
        onSSLStatus(this, e);
      }
      catch { }
    }
  }

  //Properties
  ///<summary>The identity of the sending system.</summary>
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The identity of the sending system.")]
[CategoryAttribute("AS3Receiver")]
  public string AS3From {
    get {
        // Read-only: there is no setter, so the value only changes inside obj.
        string as3From = j2cs.ipe67d.a(obj.ao());
        return as3From;
    }

  }

  ///<summary>The identity of the receiving system.</summary>
[DescriptionAttribute("The identity of the receiving system.")]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string AS3To {
    get {
        // Like AS3From, this is read-only and converted from ipe67d on every read.
        string as3To = j2cs.ipe67d.a(obj.g());
        return as3To;
    }

  }

  ///<summary>The version of AS3 being used.</summary>
[BrowsableAttribute(true)]
[DefaultValueAttribute("1.0")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The version of AS3 being used.")]
[CategoryAttribute("AS3Receiver")]
  public string AS3VersionIncoming {
    get {
        // Incoming and outgoing versions are read from separate inner getters, so setting
        // AS3VersionOutgoing does not change this value.
        string as3VersionIncoming = j2cs.ipe67d.a(obj.an());
        return as3VersionIncoming;
    }

  }

/// <summary>
/// The only version property with a setter; the constructor seeds it with "1.0" through the same
/// inner call.
/// </summary>
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The version of AS3 being used.")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("1.0")]
  public string AS3VersionOutgoing {
    get {
        string as3VersionOutgoing = j2cs.ipe67d.a(obj.t());
        return as3VersionOutgoing;
    }

    // A string is converted to ipe67d before being passed in; any ipe67y the inner object raises
    // is rewrapped.
    set {
      try {
        obj.m(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// Set once by the constructor; because the property has a public setter, a caller can replace or
  /// null the indexer, and later reads then use that replacement.
  /// </summary>
  private AttachmentIndexer _Attachment;
  public AttachmentIndexer Attachment {
    get {
      return _Attachment;
    }
    set {
      _Attachment = value;
    }
  }

  /// <summary>
  /// Read-only, index-based view of the attachments, which reads through to the inner object on
  /// every access. Errors for bad indices come from the inner object and are rethrown as
  /// SynoVelAs3receiverException.
  /// </summary>
  public class AttachmentIndexer {
    private ipe67dp obj;

    internal AttachmentIndexer(object obj) {
      this.obj = (ipe67dp) obj;
    }

    public string this[int index] {
      get {
        try {
          // Each read converts the inner result to a string again; nothing is cached, so a read
          // after a new request reflects the new attachments.
          return j2cs.ipe67d.a(obj.p(index));
        }
        catch(ipe67y e) {
          throw new SynoVelAs3receiverException(e);
        }
      }
    }

  }

  ///<summary>The number of attachments received along with the EDI data.</summary>
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute(0)]
[DescriptionAttribute("The number of attachments received along with the EDI data.")]
[BrowsableAttribute(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public int AttachmentCount {
    get {
        // Read live from obj; the indexers do not consult it, so any range check on an index
        // happens inside the inner object, if anywhere.
        int attachmentCount = obj.b9();
        return attachmentCount;
    }

  }

  /// <summary>
  /// Paired with AttachmentIndexer: created in the constructor from the same obj and replaceable
  /// through the public setter.
  /// </summary>
  private AttachmentTypeIndexer _AttachmentType;
  public AttachmentTypeIndexer AttachmentType {
    get {
      return _AttachmentType;
    }
    set {
      _AttachmentType = value;
    }
  }

  /// <summary>
  /// Same shape as AttachmentIndexer, but each read goes through obj.k(index); an ipe67y for a bad
  /// index becomes SynoVelAs3receiverException.
  /// </summary>
  public class AttachmentTypeIndexer {
    private ipe67dp obj;

    internal AttachmentTypeIndexer(object obj) {
      this.obj = (ipe67dp) obj;
    }

    public string this[int index] {
      get {
        try {
          return j2cs.ipe67d.a(obj.k(index));
        }
        catch(ipe67y e) {
          throw new SynoVelAs3receiverException(e);
        }
      }
    }

  }

  ///<summary>The certificate store for your certificate.</summary>
[DescriptionAttribute("The certificate store for your certificate.")]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(false)]
  public byte[] CertStoreB {
    // The byte form; CertStore below reads the same inner value, so a change made through either
    // form shows in the other.
    get {
        byte[] certStore = obj.bq();
        return certStore;
    }

    set {
      try {
        obj.f(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

[BrowsableAttribute(true)]
[DescriptionAttribute("The certificate store for your certificate.")]
  public string CertStore {
    get {
        // j2cs.ipe67a.a converts between byte[] and string in both directions; this string view
        // shares storage with CertStoreB.
        string certStore = j2cs.ipe67a.a(obj.bq());
        return certStore;
    }

    set {
      try {
        obj.f(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// The array, offset and length are passed through unchanged; no bounds check is done here, so
  /// range errors, if any, come from the inner object.
  /// </summary>
  public void SetCertStore(byte[] value, int offset, int length) {
    try {
      obj.e(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The type of certificate store for CertStore .</summary>
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute(0)]
[DescriptionAttribute("The type of certificate store for CertStore .")]
  public As3receiverCertStoreTypes CertStoreType {
    get {
        // The inner int is cast straight to the enum; a value with no named member still casts
        // without error.
        As3receiverCertStoreTypes certStoreType = (As3receiverCertStoreTypes) obj.bn();
        return certStoreType;
    }

    set {
      try {
        // The enum is cast to int before passing it in; the constructor starts this at 0 through
        // the same call.
        obj.o((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The password for the certificate store (if any).</summary>
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[DescriptionAttribute("The password for the certificate store (if any).")]
[CategoryAttribute("AS3Receiver")]
  public string CertStorePassword {
    get {
        // Converted from ipe67d on every read; the constructor sets it to empty.
        string certStorePassword = j2cs.ipe67d.a(obj.b7());
        return certStorePassword;
    }

    set {
      try {
        obj.ad(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The subject of the your certificate.</summary>
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The subject of the your certificate.")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
  public string CertSubject {
    get {
        // Set and read through ad/bz-style inner members distinct from SSLCertSubject, so this and
        // the SSL subject are separate settings.
        string certSubject = j2cs.ipe67d.a(obj.bz());
        return certSubject;
    }

    set {
      try {
        obj.w(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The compression format used on the incoming message.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute(0)]
[DescriptionAttribute("The compression format used on the incoming message.")]
  public As3receiverCompressionFormats CompressionFormat {
    get {
        // Read-only and cast from the inner int; the value is whatever obj last recorded.
        As3receiverCompressionFormats compressionFormat = (As3receiverCompressionFormats) obj.ca();
        return compressionFormat;
    }

  }

  ///<summary>Shows whether the component is connected.</summary>
[BrowsableAttribute(false)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("Shows whether the component is connected.")]
  public bool Connected {
    get {
        // The getter reads via y() and the setter via b(bool), so assigning true or false asks the
        // inner object to act rather than storing a flag here.
        bool connected = obj.y();
        return connected;
    }

    set {
      try {
        obj.b(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The EDI data sent in Request .</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The EDI data sent in Request .")]
[BrowsableAttribute(false)]
[CategoryAttribute("AS3Receiver")]
  public byte[] EDIDataB {
    get {
        // Read-only byte form; EDIData below converts the same bytes to a string on each read.
        byte[] eDIDataB = obj.bi();
        return eDIDataB;
    }

  }

  ///<summary>The EDI data sent in Request .</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The EDI data sent in Request .")]
[BrowsableAttribute(true)]
  public string EDIData {
    get {
        string eDIData = j2cs.ipe67a.a(obj.bi());
        return eDIData;
    }

  }

  ///<summary>The type of EDI data received.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The type of EDI data received.")]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
  public string EDIType {
    get {
        // Read-only; the type string comes from obj unchanged apart from the ipe67d conversion.
        string eDIType = j2cs.ipe67d.a(obj.bm());
        return eDIType;
    }

  }

  ///<summary>The MIME type of the encrypted data.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute("")]
[DescriptionAttribute("The MIME type of the encrypted data.")]
[BrowsableAttribute(true)]
  public string EncryptionType {
    get {
        // Read-only, like SignatureType further down.
        string encryptionType = j2cs.ipe67d.a(obj.bx());
        return encryptionType;
    }

  }

  ///<summary>Flags controlling how errors affect ProcessRequest .</summary>
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("Flags controlling how errors affect ProcessRequest .")]
[DefaultValueAttribute(0)]
[BrowsableAttribute(true)]
  public int ErrorProcessingFlags {
    get {
        // Read via be() and written via f(int); the constructor starts it at 0.
        int errorProcessingFlags = obj.be();
        return errorProcessingFlags;
    }

    set {
      try {
        obj.f(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Flags controlling how errors affect the MDN .</summary>
[DescriptionAttribute("Flags controlling how errors affect the MDN .")]
[DefaultValueAttribute(0)]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
  public int ErrorReportingFlags {
    get {
        // Read via cd() and written via n(int); n(ipe67d) is a different overload used by
        // DeleteFile.
        int errorReportingFlags = obj.cd();
        return errorReportingFlags;
    }

    set {
      try {
        obj.n(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Name or IP address of firewall (optional).</summary>
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[CategoryAttribute("Firewall")]
[DescriptionAttribute("Name or IP address of firewall (optional).")]
  public string FirewallHost {
    get {
        // f(ipe67d) here shares a name with the CertStore and ErrorProcessingFlags setters; only
        // the argument type separates them.
        string firewallHost = j2cs.ipe67d.a(obj.am());
        return firewallHost;
    }

    set {
      try {
        obj.f(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>A password if authentication is to be used when connecting through the firewall.</summary>
[DescriptionAttribute("A password if authentication is to be used when connecting through the firewall.")]
[BrowsableAttribute(true)]
[CategoryAttribute("Firewall")]
[DefaultValueAttribute("")]
  public string FirewallPassword {
    get {
        // Write and read use different inner members, e(ipe67d) and al(), as for most pairs in
        // this class.
        string firewallPassword = j2cs.ipe67d.a(obj.al());
        return firewallPassword;
    }

    set {
      try {
        obj.e(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Port of the firewall to connect to.</summary>
[DescriptionAttribute("Port of the firewall to connect to.")]
[DefaultValueAttribute(0)]
[CategoryAttribute("Firewall")]
[BrowsableAttribute(true)]
  public int FirewallPort {
    get {
        // b(int) writes this value; the constructor starts it at 0, while its
        // DefaultValueAttribute is also 0.
        int firewallPort = obj.ak();
        return firewallPort;
    }

    set {
      try {
        obj.b(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Determines the type of firewall to connect through.</summary>
[CategoryAttribute("Firewall")]
[DefaultValueAttribute(0)]
[BrowsableAttribute(true)]
[DescriptionAttribute("Determines the type of firewall to connect through.")]
  public As3receiverFirewallTypes FirewallType {
    get {
        // The enum value is cast to int for a(int), which the constructor also calls with 0.
        As3receiverFirewallTypes firewallType = (As3receiverFirewallTypes) obj.ah();
        return firewallType;
    }

    set {
      try {
        obj.a((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>A user name if authentication is to be used connecting through a firewall.</summary>
[DescriptionAttribute("A user name if authentication is to be used connecting through a firewall.")]
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[CategoryAttribute("Firewall")]
  public string FirewallUser {
    get {
        // g(ipe67d) writes this; g(byte[]) is the MDNReceiptB setter.
        string firewallUser = j2cs.ipe67d.a(obj.aj());
        return firewallUser;
    }

    set {
      try {
        obj.g(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>An FTP command to be sent directly to the FTP server.</summary>
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("An FTP command to be sent directly to the FTP server.")]
[DefaultValueAttribute("")]
  public string FTPCommand {
    get {
        // The getter never reads obj and always returns an empty string, so a command once set
        // cannot be read back through this property.
        string fTPCommand = "";
        return fTPCommand;
    }

    set {
      try {
        // s(ipe67d) passes the command to the inner object; the parameterless s() is what Logoff
        // calls.
        obj.s(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The last reply from the FTP server.</summary>
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The last reply from the FTP server.")]
[DefaultValueAttribute("")]
  public string FTPLastReply {
    get {
        // Read-only; reflects whatever reply obj last stored.
        string fTPLastReply = j2cs.ipe67d.a(obj.ae());
        return fTPLastReply;
    }

  }

  ///<summary>The path to a directory for logging.</summary>
[DescriptionAttribute("The path to a directory for logging.")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute("")]
  public string LogDirectory {
    get {
        // The constructor sets this to empty through ab(ipe67d), the same call as the setter.
        string logDirectory = j2cs.ipe67d.a(obj.b0());
        return logDirectory;
    }

    set {
      try {
        obj.ab(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The log file written.</summary>
[DefaultValueAttribute("")]
[DescriptionAttribute("The log file written.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
  public string LogFile {
    get {
        // Read-only and separate from LogDirectory; it is read back from obj, not built from the
        // directory here.
        string logFile = j2cs.ipe67d.a(obj.by());
        return logFile;
    }

  }

  ///<summary>The MDN generated by the component.</summary>
[DescriptionAttribute("The MDN generated by the component.")]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(false)]
[DefaultValueAttribute("")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string MDN {
    get {
        // Settable as well as readable; the setter passes the string through aa(ipe67d).
        string mDN = j2cs.ipe67d.a(obj.bo());
        return mDN;
    }

    set {
      try {
        obj.aa(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The algorithm used to sign the outgoing MDN.</summary>
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DescriptionAttribute("The algorithm used to sign the outgoing MDN.")]
[DefaultValueAttribute(0)]
  public As3receiverMDNMICAlgorithms MDNMICAlgorithm {
    get {
        // Shares the m name with AS3VersionOutgoing's setter; the int overload is the one that
        // sets this algorithm.
        As3receiverMDNMICAlgorithms mDNMICAlgorithm = (As3receiverMDNMICAlgorithms) obj.b5();
        return mDNMICAlgorithm;
    }

    set {
      try {
        obj.m((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The Message Integrity Check(s) (one-way hash) of the incoming message.</summary>
[DescriptionAttribute("The Message Integrity Check(s) (one-way hash) of the incoming message.")]
[DefaultValueAttribute("")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
  public string MDNMICValue {
    get {
        // Read-only string, converted from ipe67d on each access.
        string mDNMICValue = j2cs.ipe67d.a(obj.bw());
        return mDNMICValue;
    }

  }

  ///<summary>The MDN-based receipt generated by the component.</summary>
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(false)]
[DescriptionAttribute("The MDN-based receipt generated by the component.")]
  public byte[] MDNReceiptB {
    get {
        // Byte form of the receipt; MDNReceipt converts the same bytes, and the constructor starts
        // both as an empty array.
        byte[] mDNReceiptB = obj.bk();
        return mDNReceiptB;
    }

    set {
      try {
        obj.g(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The MDN-based receipt generated by the component.</summary>
[BrowsableAttribute(true)]
[DescriptionAttribute("The MDN-based receipt generated by the component.")]
  public string MDNReceipt {
    get {
        string mDNReceipt = j2cs.ipe67a.a(obj.bk());
        return mDNReceipt;
    }

    set {
      try {
        // The string is converted to bytes with j2cs.ipe67a.a and stored through the same
        // g(byte[]) call as MDNReceiptB.
        obj.g(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// Passes array, offset and length to f(byte[], int, int) unchanged; any range checking happens
  /// in the inner object.
  /// </summary>
  public void SetMDNReceipt(byte[] value, int offset, int length) {
    try {
      obj.f(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The name of the user agent performing the disposition.</summary>
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[DescriptionAttribute("The name of the user agent performing the disposition.")]
[CategoryAttribute("AS3Receiver")]
  public string MDNReportingUA {
    get {
        string mDNReportingUA = j2cs.ipe67d.a(obj.cf());
        return mDNReportingUA;
    }

    set {
      try {
        // x(ipe67d) stores the name; the constructor starts it empty.
        obj.x(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The level of end user interaction involved in sending the MDN.</summary>
[DescriptionAttribute("The level of end user interaction involved in sending the MDN.")]
[BrowsableAttribute(true)]
[DefaultValueAttribute(0)]
[CategoryAttribute("AS3Receiver")]
  public As3receiverMDNSendingModes MDNSendingMode {
    get {
        // Cast from the inner int; h(int) in the setter is the same call the constructor makes
        // with 0.
        As3receiverMDNSendingModes mDNSendingMode = (As3receiverMDNSendingModes) obj.b4();
        return mDNSendingMode;
    }

    set {
      try {
        obj.h((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The URL for the Message Disposition Notification (MDN).</summary>
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The URL for the Message Disposition Notification (MDN).")]
[DefaultValueAttribute("")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string MDNTo {
    get {
        // Read-only; there is no way to set the MDN address through this class.
        string mDNTo = j2cs.ipe67d.a(obj.bu());
        return mDNTo;
    }

  }

  ///<summary>A warning to appear in the MDN .</summary>
[DefaultValueAttribute("")]
[DescriptionAttribute("A warning to appear in the MDN .")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
  public string MDNWarning {
    get {
        string mDNWarning = j2cs.ipe67d.a(obj.bh());
        return mDNWarning;
    }

    set {
      try {
        // The constructor clears this to empty through the same ae(ipe67d) call.
        obj.ae(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The message ID of the incoming message.</summary>
[DefaultValueAttribute("")]
[DescriptionAttribute("The message ID of the incoming message.")]
[BrowsableAttribute(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CategoryAttribute("AS3Receiver")]
  public string MessageId {
    get {
        // Read-only; converted from ipe67d on each read.
        string messageId = j2cs.ipe67d.a(obj.bf());
        return messageId;
    }

  }

  ///<summary>Controls whether to direct the server into passive mode.  Recommended if behind a firewall.</summary>
[DefaultValueAttribute(false)]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DescriptionAttribute("Controls whether to direct the server into passive mode.  Recommended if behind a firewall.")]
  public bool Passive {
    get {
        // a(bool) writes this flag; the a(int) overload sets FirewallType instead.
        bool passive = obj.au();
        return passive;
    }

    set {
      try {
        obj.a(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The password to login with.</summary>
[DefaultValueAttribute("")]
[DescriptionAttribute("The password to login with.")]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
  public string Password {
    get {
        // Read via c() and written via t(ipe67d); the constructor sets it empty.
        string password = j2cs.ipe67d.a(obj.c());
        return password;
    }

    set {
      try {
        obj.t(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The textual message to be included in the receipt.</summary>
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The textual message to be included in the receipt.")]
  public string ReceiptMessage {
    get {
        // z(ipe67d) stores the message; the parameterless z() is what Logon calls.
        string receiptMessage = j2cs.ipe67d.a(obj.br());
        return receiptMessage;
    }

    set {
      try {
        obj.z(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The protocol used to sign the outgoing MDN receipt.</summary>
[BrowsableAttribute(false)]
[DefaultValueAttribute(0)]
[CategoryAttribute("AS3Receiver")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The protocol used to sign the outgoing MDN receipt.")]
  public As3receiverReceiptSigningProtocols ReceiptSigningProtocol {
    get {
        // l(int) writes this value; l(ipe67d) is the GetFileTime call.
        As3receiverReceiptSigningProtocols receiptSigningProtocol = (As3receiverReceiptSigningProtocols) obj.cc();
        return receiptSigningProtocol;
    }

    set {
      try {
        obj.l((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The domain name or IP address of the FTP server.</summary>
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The domain name or IP address of the FTP server.")]
  public string RemoteHost {
    get {
        // j(ipe67d) writes the host; the constructor starts it empty.
        string remoteHost = j2cs.ipe67d.a(obj.e());
        return remoteHost;
    }

    set {
      try {
        obj.j(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The current path in the FTP server.</summary>
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute("")]
[DescriptionAttribute("The current path in the FTP server.")]
[BrowsableAttribute(true)]
  public string RemotePath {
    get {
        // p(ipe67d) writes the path, while the p(int) overload backs the Attachment indexer.
        string remotePath = j2cs.ipe67d.a(obj.ag());
        return remotePath;
    }

    set {
      try {
        obj.p(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The port for the FTP service (default is 21).</summary>
[DefaultValueAttribute(21)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The port for the FTP service (default is 21).")]
[BrowsableAttribute(false)]
[CategoryAttribute("AS3Receiver")]
  public int RemotePort {
    get {
        // e(int) writes the port. The constructor never sets it, so its starting value is whatever
        // obj holds, not necessarily the 21 in DefaultValueAttribute.
        int remotePort = obj.af();
        return remotePort;
    }

    set {
      try {
        obj.e(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The AS3 request to process.</summary>
[BrowsableAttribute(false)]
[DescriptionAttribute("The AS3 request to process.")]
[CategoryAttribute("AS3Receiver")]
  public byte[] RequestB {
    get {
        // Byte form of the request; Request and SetRequest write the same inner value.
        byte[] requestB = obj.b2();
        return requestB;
    }

    set {
      try {
        obj.h(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The AS3 request to process.</summary>
[BrowsableAttribute(true)]
[DescriptionAttribute("The AS3 request to process.")]
  public string Request {
    get {
        string request = j2cs.ipe67a.a(obj.b2());
        return request;
    }

    set {
      try {
        // The string is converted to bytes with j2cs.ipe67a.a and stored through the same
        // h(byte[]) call the constructor uses to start it empty.
        obj.h(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// The array, offset and length go to g(byte[], int, int) as given, without any check here.
  /// </summary>
  public void SetRequest(byte[] value, int offset, int length) {
    try {
      obj.g(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The Message Integrity Check algorithm(s) requested by the client, if any.</summary>
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The Message Integrity Check algorithm(s) requested by the client, if any.")]
  public string RequestedMICAlgorithms {
    get {
        // Read-only string from obj.
        string requestedMICAlgorithms = j2cs.ipe67d.a(obj.cg());
        return requestedMICAlgorithms;
    }

  }

  ///<summary>The signing protocol requested by the client, if any.</summary>
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[DescriptionAttribute("The signing protocol requested by the client, if any.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string RequestedSigningProtocol {
    get {
        // Read-only; RequestedMICAlgorithms and this are both produced by obj, not derived here.
        string requestedSigningProtocol = j2cs.ipe67d.a(obj.b3());
        return requestedSigningProtocol;
    }

  }

  ///<summary>The headers in the AS3 request.</summary>
[DefaultValueAttribute("")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The headers in the AS3 request.")]
  public string RequestHeaders {
    get {
        // Settable; the setter stores the string via y(ipe67d), the same call the constructor uses
        // to clear it.
        string requestHeaders = j2cs.ipe67d.a(obj.bs());
        return requestHeaders;
    }

    set {
      try {
        obj.y(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The result of invoking ParseRequest .</summary>
[DefaultValueAttribute(-1)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The result of invoking ParseRequest .")]
  public int ScanResult {
    get {
        // Read-only int passed through without conversion; DefaultValueAttribute records -1.
        int scanResult = obj.bl();
        return scanResult;
    }

  }

  ///<summary>The MIME type of the signature (if any).</summary>
[DescriptionAttribute("The MIME type of the signature (if any).")]
[BrowsableAttribute(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CategoryAttribute("AS3Receiver")]
[DefaultValueAttribute("")]
  public string SignatureType {
    get {
        // Read-only string from obj.
        string signatureType = j2cs.ipe67d.a(obj.bg());
        return signatureType;
    }

  }

  ///<summary>Your trading partner's certificate.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(false)]
[DescriptionAttribute("Your trading partner's certificate.")]
  public byte[] SignerCertB {
    get {
        // Byte form of the partner certificate; SignerCert and SetSignerCert reach the same inner
        // value through d overloads.
        byte[] signerCertB = obj.cb();
        return signerCertB;
    }

    set {
      try {
        // d(byte[]) is distinct from d(int), the SSLStartMode setter, which the constructor calls
        // with 3.
        obj.d(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Your trading partner's certificate.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("Your trading partner's certificate.")]
[BrowsableAttribute(false)]
  public string SignerCert {
    // String view of the same bytes, converted with j2cs.ipe67a.a each way.
    get {
        string signerCert = j2cs.ipe67a.a(obj.cb());
        return signerCert;
    }

    set {
      try {
        obj.d(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// Array, offset and length go to d(byte[], int, int) unchanged.
  /// </summary>
  public void SetSignerCert(byte[] value, int offset, int length) {
    try {
      obj.d(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(false)]
[DescriptionAttribute("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
  public byte[] SSLAcceptServerCertB {
    get {
        // Byte form; the string and offset forms below write the same inner value through b
        // overloads.
        byte[] sSLAcceptServerCertB = obj.ai();
        return sSLAcceptServerCertB;
    }

    set {
      try {
        obj.b(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(true)]
[DescriptionAttribute("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
  public string SSLAcceptServerCert {
    get {
        string sSLAcceptServerCert = j2cs.ipe67a.a(obj.ai());
        return sSLAcceptServerCert;
    }

    set {
      try {
        // b(byte[]) is shared by both forms of this property; b(int) and b(bool) set other
        // properties.
        obj.b(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// Array, offset and length are passed to a(byte[], int, int) as given.
  /// </summary>
  public void SetSSLAcceptServerCert(byte[] value, int offset, int length) {
    try {
      obj.a(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The SSL certificate (PEM/base64 encoded).</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(false)]
[CategoryAttribute("SSL")]
[DescriptionAttribute("The SSL certificate (PEM/base64 encoded).")]
  public byte[] SSLCertEncodedB {
    get {
        // Byte form; SSLCertEncoded and SetSSLCertEncoded reach the same value.
        byte[] sSLCertEncodedB = obj.at();
        return sSLCertEncodedB;
    }

    set {
      try {
        obj.a(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The SSL certificate (PEM/base64 encoded).</summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DescriptionAttribute("The SSL certificate (PEM/base64 encoded).")]
[BrowsableAttribute(false)]
  public string SSLCertEncoded {
    get {
        string sSLCertEncoded = j2cs.ipe67a.a(obj.at());
        return sSLCertEncoded;
    }

    set {
      try {
        // a(byte[]) here differs from a(int) and a(bool), which set FirewallType and Passive.
        obj.a(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// The slice arguments go through b(byte[], int, int) without checks here.
  /// </summary>
  public void SetSSLCertEncoded(byte[] value, int offset, int length) {
    try {
      obj.b(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The name of the certificate store for the client certificate.</summary>
[BrowsableAttribute(false)]
[DescriptionAttribute("The name of the certificate store for the client certificate.")]
[CategoryAttribute("SSL")]
  public byte[] SSLCertStoreB {
    get {
        // Byte form; SSLCertStore converts the same bytes to and from a string.
        byte[] sSLCertStoreB = obj.aa();
        return sSLCertStoreB;
    }

    set {
      try {
        obj.c(value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The name of the certificate store for the client certificate.</summary>
[BrowsableAttribute(true)]
[DescriptionAttribute("The name of the certificate store for the client certificate.")]
  public string SSLCertStore {
    get {
        string sSLCertStore = j2cs.ipe67a.a(obj.aa());
        return sSLCertStore;
    }

    set {
      try {
        // Written through c(byte[]), the same overload the constructor calls with the ipe67b5.b
        // result.
        obj.c(j2cs.ipe67a.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  /// <summary>
  /// Array, offset and length pass to c(byte[], int, int) unchanged.
  /// </summary>
  public void SetSSLCertStore(byte[] value, int offset, int length) {
    try {
      obj.c(value, offset, length);
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

  ///<summary>The password for the certificate store (if any).</summary>
[CategoryAttribute("SSL")]
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[DescriptionAttribute("The password for the certificate store (if any).")]
  public string SSLCertStorePassword {
    get {
        // Read via the parameterless a(); written via r(ipe67d), which the constructor calls with
        // an empty string.
        string sSLCertStorePassword = j2cs.ipe67d.a(obj.a());
        return sSLCertStorePassword;
    }

    set {
      try {
        obj.r(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The type of certificate store for the client certificate.</summary>
[DefaultValueAttribute(0)]
[DescriptionAttribute("The type of certificate store for the client certificate.")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
  public As3receiverSSLCertStoreTypes SSLCertStoreType {
    get {
        // Cast from the inner int; c(int) in the setter is the same call the constructor makes
        // with 0.
        As3receiverSSLCertStoreTypes sSLCertStoreType = (As3receiverSSLCertStoreTypes) obj.ap();
        return sSLCertStoreType;
    }

    set {
      try {
        obj.c((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The subject of the certificate used for client authentication.</summary>
[CategoryAttribute("SSL")]
[BrowsableAttribute(true)]
[DescriptionAttribute("The subject of the certificate used for client authentication.")]
[DefaultValueAttribute("")]
  public string SSLCertSubject {
    get {
        // Separate from CertSubject: this one is read via ac() and written via i(ipe67d).
        string sSLCertSubject = j2cs.ipe67d.a(obj.ac());
        return sSLCertSubject;
    }

    set {
      try {
        obj.i(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The server certificate for the last established connection.</summary>
[DescriptionAttribute("The server certificate for the last established connection.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[BrowsableAttribute(false)]
[CategoryAttribute("AS3Receiver")]
  public byte[] SSLServerCertB {
    get {
        // @as is needed because as is a C# keyword; the bytes are returned as they come from obj.
        byte[] sSLServerCertB = obj.@as();
        return sSLServerCertB;
    }

  }

  ///<summary>The server certificate for the last established connection.</summary>
[BrowsableAttribute(true)]
[DescriptionAttribute("The server certificate for the last established connection.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLServerCert {
    get {
        // String view of the same bytes, converted on each read.
        string sSLServerCert = j2cs.ipe67a.a(obj.@as());
        return sSLServerCert;
    }

  }

  ///<summary>The verification status of the server certificate for the last established connection.</summary>
[BrowsableAttribute(true)]
[DefaultValueAttribute("")]
[CategoryAttribute("AS3Receiver")]
[DescriptionAttribute("The verification status of the server certificate for the last established connection.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLServerCertStatus {
    get {
        // Read-only; converted from ipe67d on each read.
        string sSLServerCertStatus = j2cs.ipe67d.a(obj.i());
        return sSLServerCertStatus;
    }

  }

  ///<summary>Determines how the component starts the SSL negotiation. By default, SSL will not be used.</summary>
[CategoryAttribute("AS3Receiver")]
[BrowsableAttribute(true)]
[DescriptionAttribute("Determines how the component starts the SSL negotiation. By default, SSL will not be used.")]
[DefaultValueAttribute(3)]
  public As3receiverSSLStartModes SSLStartMode {
    get {
        // Read via ab() and written via d(int); the constructor's d(3) makes 3 the starting value.
        As3receiverSSLStartModes sSLStartMode = (As3receiverSSLStartModes) obj.ab();
        return sSLStartMode;
    }

    set {
      try {
        obj.d((int)value);
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  ///<summary>The user id to login as.</summary>
[DefaultValueAttribute("")]
[DescriptionAttribute("The user id to login as.")]
[BrowsableAttribute(true)]
[CategoryAttribute("AS3Receiver")]
  public string User {
    get {
        // q(ipe67d) writes the user; the constructor starts it empty.
        string user = j2cs.ipe67d.a(obj.ad());
        return user;
    }

    set {
      try {
        obj.q(j2cs.ipe67d.a(value));
      }
      catch(ipe67y e) {
        throw new SynoVelAs3receiverException(e);
      }
    }
  }

  //Methods
  public string Config(string configurationString) {
    // Every public method follows one rule: an ipe67y from the inner object is rethrown as
    // SynoVelAs3receiverException, and other exception types pass through unchanged.
    try {
      // Uses the bi(ipe67d) overload, which returns a result that is converted back to a string;
      // the parameterless bi() backs EDIDataB instead.
      return j2cs.ipe67d.a(obj.bi(j2cs.ipe67d.a(configurationString)));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void Abort() {
    try {
      // Only forwards to obj; this class holds no connection state of its own to reset.
      obj.aq();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void CreateMDNReceipt() {
    try {
      // Takes no arguments, so it works from whatever state obj already holds.
      obj.a2();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void DeleteFile(string fileName) {
    try {
      // n(ipe67d) takes the file name; the int overload n(int) sets ErrorReportingFlags.
      obj.n(j2cs.ipe67d.a(fileName));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  /// <summary>
  /// Returns nothing and reads nothing back from obj after the call.
  /// </summary>
  public void GetFileSize(string fileName) {
    try {
      obj.c(j2cs.ipe67d.a(fileName));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  /// <summary>
  /// Like GetFileSize, the method returns void.
  /// </summary>
  public void GetFileTime(string fileName) {
    try {
      obj.l(j2cs.ipe67d.a(fileName));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ListDirectory(string filesToList) {
    try {
      // o(ipe67d) takes the list pattern; o(int) is the CertStoreType setter.
      obj.o(j2cs.ipe67d.a(filesToList));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ListDirectoryLong(string filesToList) {
    try {
      // h(ipe67d) is a third h overload, next to h(int) for MDNSendingMode and h(byte[]) for
      // RequestB.
      obj.h(j2cs.ipe67d.a(filesToList));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void Logoff() {
    try {
      // The parameterless s() overload; s(ipe67d) is the FTPCommand setter.
      obj.s();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void Logon() {
    try {
      // The parameterless z() overload; z(ipe67d) stores ReceiptMessage.
      obj.z();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ParseHeaders() {
    try {
      // Forwards to obj with no arguments; headers are taken from what obj already holds, such as
      // RequestHeaders.
      obj.bv();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ParseRequest() {
    try {
      // No arguments; the request is whatever obj already holds, whether set through Request,
      // RequestB, SetRequest or ReadRequest.
      obj.ch();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ProcessRequest() {
    try {
      // Forwards with no arguments; ErrorProcessingFlags and ErrorReportingFlags are held in obj,
      // so their values when this runs are the ones that apply.
      obj.a3();
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void ReadRequest(string filename) {
    try {
      // b(ipe67d) takes the file name; b(int), b(bool) and b(byte[]) set other properties.
      obj.b(j2cs.ipe67d.a(filename));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }
  public void SendResponse(string filename) {
    try {
      // k(ipe67d) takes the file name, while k(int) backs the AttachmentType indexer.
      obj.k(j2cs.ipe67d.a(filename));
    }
    catch(ipe67y e) {
      throw new SynoVelAs3receiverException(e);
    }
  }

}

}
