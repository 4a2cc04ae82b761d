/*
 * Wraps an inner ipe67au object as a designer-friendly component and exposes its settings as
 * properties, its callbacks as events and its operations as methods. The constructor creates that
 * object, loads a default for most settings, and then runs license validation unless an init
 * string was given or the current web request comes from the local machine. Property getters read
 * from obj and setters write to it, so the settings live in obj and not in fields of this class.
 * Callbacks from obj arrive through the explicit ipe67es members, which fill an event-args object
 * and raise the matching public event. Dispose releases the license before obj and the base
 * component.
 */
namespace nsoftware.SynoVel {
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.ComponentModel.Design.Serialization;
  using System.Drawing.Design;
  using System.Threading;
  using System.Web;
  using System.Net;
  using nsoftware.core;

  /// <summary>
  /// OnSSLServerAuthentication is the event a designer selects by default, and As2senderExtraValues
  /// is the provider that LicenseManager.Validate consults for this type.
  /// </summary>
  [System.ComponentModel.DefaultEvent("OnSSLServerAuthentication")]
  [System.ComponentModel.LicenseProvider(typeof(As2senderExtraValues))]
  public class As2sender : System.ComponentModel.Component, nsoftware.core.ipe67es {

    /// <summary>
    /// HttpContext.Current is null whenever the code is not running inside an ASP.NET request, and
    /// the caller treats that null as "not a web request".
    /// </summary>
    static private object GetHttpContextBase() {
    object context = System.Web.HttpContext.Current;
    return context;
    }

    /// <summary>
    /// The System.Web access sits in its own method, so an exception raised while that method is
    /// loaded or run is caught here; any failure becomes null, which callers read the same way as
    /// having no request.
    /// </summary>
    static private Object GetHttpContext() {
    try {
    return GetHttpContextBase();
    } catch {
    return null;
    }
    }

    static private bool FromLocalHostBase() {
    Object context = GetHttpContext();
    if (context != null) {
    try {
    System.Web.HttpContext httpContext = (System.Web.HttpContext)context;
    // Only entry 0 of the resolved address list is compared, so other addresses of the same
    // machine do not count as local.
    string loopback = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString();
    if (httpContext.Request.UserHostAddress.Equals(loopback)) return true;
    if (httpContext.Request.UserHostAddress.StartsWith("127.0.0.")) return true;
    } catch (Exception e) {
    }
    }
    return false;
    }

    /// <summary>
    /// A second guard around FromLocalHostBase: any exception, including one raised while that
    /// method is prepared, yields false, which sends the constructor on to license validation.
    /// </summary>
    static private bool FromLocalHost() {
    try {
    return FromLocalHostBase();
    } catch {
    }
    return false;
    }



    /// <summary>
    /// The inner object that holds every setting and does the work; it is created in the
    /// constructor, shared with AttachmentFileIndexer, and disposed in Dispose.
    /// </summary>
    internal nsoftware.core.ipe67au obj;

    /// <summary>
    /// Holds the License returned by the direct LicenseManager.Validate call; the web-request and
    /// init-string paths leave it null, and Dispose releases it when set.
    /// </summary>
    System.ComponentModel.License lob = null;

    /// <summary>
    /// The three shorter constructors forward to the full one, passing null for the container or
    /// init string they omit.
    /// </summary>
    public As2sender() : this(null, null) { }
    public As2sender(System.ComponentModel.IContainer container) : this(container, null) { }
    public As2sender(String initstr) : this(null, initstr) { }
    public As2sender(System.ComponentModel.IContainer container, String initstr) {

      String s = initstr;

      // Adding the component to a container lets that container dispose it together with its other
      // components.
      if (container != null) container.Add(this);

      try {
        // obj has to exist before AttachmentFile is built, because the indexer keeps a reference
        // to this same object.
        obj = new nsoftware.core.ipe67au(this, this);
AttachmentFile = new AttachmentFileIndexer(obj);

        // Most of these defaults match the DefaultValue attributes on the properties, e.g.
        // AS2Version "1.1", EDIType "application/edi-x12", EncryptingAlgorithm "3DES", Timeout 60
        // and ProxyPort 80, so a designer writes a property to code only when it differs from
        // them.
        obj.ah(nsoftware.core.j2cs.ipe67d.a(""));
        obj.af(nsoftware.core.j2cs.ipe67d.a(""));
        obj.ap(nsoftware.core.j2cs.ipe67d.a("1.1"));
        // obj.d(0) is the AttachmentCount setter and obj.n(0) the CompressionFormat setter; both
        // start at zero.
        obj.d(0);
        obj.n(0);
        obj.h(new byte[0]);
        obj.ai(nsoftware.core.j2cs.ipe67d.a(""));
        obj.an(nsoftware.core.j2cs.ipe67d.a("application/edi-x12"));
        obj.ad(nsoftware.core.j2cs.ipe67d.a("3DES"));
        obj.o(nsoftware.core.j2cs.ipe67d.a(""));
        obj.m(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67c3)obj).i(0);
        ((nsoftware.core.ipe67c3)obj).h(0);
        // This string overload of obj.n is the FirewallUser setter, separate from the integer
        // obj.n used for CompressionFormat above.
        obj.n(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67eq)obj).g(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67eq)obj).f(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67cq)obj).j(60);
        obj.au(nsoftware.core.j2cs.ipe67d.a(""));
        obj.u(80);
        obj.a0(nsoftware.core.j2cs.ipe67d.a(""));
        // The integer obj.q sets ProxySSL to 0, while the string obj.q further down sets
        // SSLCertSubject.
        obj.q(0);
        obj.a1(nsoftware.core.j2cs.ipe67d.a(""));
        obj.aa(nsoftware.core.j2cs.ipe67d.a(""));
        obj.ao(nsoftware.core.j2cs.ipe67d.a(""));
        // The MDNOptions default asks, as optional, for a pkcs7-signature signed receipt with sha1
        // or md5 as the MIC algorithm.
        obj.aj(nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5"));
        obj.ab(nsoftware.core.j2cs.ipe67d.a(""));
        obj.z(nsoftware.core.j2cs.ipe67d.a(""));
        obj.g(new byte[0]);
        obj.aq(nsoftware.core.j2cs.ipe67d.a(""));
        obj.f(new byte[0]);
        obj.ak(nsoftware.core.j2cs.ipe67d.a(""));
        // SigningCertStore and, a few calls below, SSLCertStore both default to the store named
        // "MY", passed as bytes through ipe67b5.b.
        obj.i(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("MY")));
        obj.am(nsoftware.core.j2cs.ipe67d.a(""));
        obj.e(0);
        obj.ae(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67c3)obj).c(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("MY")));
        obj.p(nsoftware.core.j2cs.ipe67d.a(""));
        ((nsoftware.core.ipe67c3)obj).g(0);
        obj.q(nsoftware.core.j2cs.ipe67d.a(""));
        obj.al(nsoftware.core.j2cs.ipe67d.a(""));
        obj.av(nsoftware.core.j2cs.ipe67d.a(""));
        obj.a4(nsoftware.core.j2cs.ipe67d.a("IP*Works! V6 EDI Component - www.componentvendor.example"));
      } catch (nsoftware.core.ipe67y) {
      }

      // Licensing takes one of three paths: a non-null init string is handed to ipe67a2.a with
      // this type; otherwise, unless the request is local, LicenseManager validates the type,
      // under a temporary ipe67c8 context at runtime inside a web request or directly elsewhere. A
      // local web request skips validation altogether.
      if (s != null) nsoftware.core.ipe67a2.a(91, typeof(As2sender), s);
      else if (!FromLocalHost()) {

      // The context swap happens only at runtime inside a web request; at design time, or with no
      // current request, the plain Validate call in the else branch runs and its License is kept
      // in lob.
      if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
      System.ComponentModel.LicenseContext oldContext;
      System.ComponentModel.LicenseContext newContext = new nsoftware.core.ipe67c8();
	  object syncObj;
	  // LicenseManager.CurrentContext is shared by the whole process, so the LicenseManager type
	  // object is locked while it is swapped; the outer finally releases the lock even when
	  // validation throws.
	  Monitor.Enter(syncObj = typeof(System.ComponentModel.LicenseManager));
      try {
      // The previous context is saved before the swap and restored in the inner finally, so code
      // outside this block sees the original context again.
      oldContext = System.ComponentModel.LicenseManager.CurrentContext;
      try {
      System.ComponentModel.LicenseManager.CurrentContext = newContext;
      // LockContext stops other callers from changing CurrentContext while Validate runs;
      // UnlockContext in the finally must receive the same licenseManagerLock object.
      LicenseManager.LockContext(licenseManagerLock);
      // The License returned on this path is not stored, so lob stays null and Dispose has nothing
      // to release for it.
      System.ComponentModel.LicenseManager.Validate(typeof(As2sender), this);
      } catch (System.Exception e) {
      // A validation failure is not rethrown here; ipe67a2.a is called with this type and a
      // licenseState passed by reference, and construction then finishes normally.
      int licenseState = 0;
      nsoftware.core.ipe67a2.a(91, typeof(As2sender), ref licenseState);
      } finally {
      LicenseManager.UnlockContext(licenseManagerLock);
      System.ComponentModel.LicenseManager.CurrentContext = oldContext;
      }

      } finally {
	  Monitor.Exit(syncObj);
	  }

      }
      else lob = System.ComponentModel.LicenseManager.Validate(typeof(As2sender), this);
      }

    }

    /// <summary>
    /// Releases the license first and clears lob, so a second call skips it, then disposes obj and
    /// finally the base Component.
    /// </summary>
    protected override void Dispose (bool disposing) {

      if (lob != null) {
        lob.Dispose();
        lob = null;
      }

      obj.Dispose();
      base.Dispose( disposing );

    }

    /// <summary>
    /// Shows an About entry at the top of the property grid with AboutAs2senderTypeEditor as its
    /// editor; the getter always returns an empty string and the setter ignores its input.
    /// </summary>
    [ParenthesizePropertyName(true)]
    [Editor(typeof(nsoftware.SynoVel.AboutAs2senderTypeEditor), typeof(UITypeEditor))]
    public string About {
      get {
        String s = "";
        return s;
      }
      set {}
    }





    // ************************************************************************
    // Events
    // ************************************************************************

    [Description("Fired every time a HTTP header line comes in.")]
    public event OnHeaderHandler OnHeader;
    /// <summary>
    /// Each ipe67es member below is a callback from obj: it does work only when a handler is
    /// attached, copies its arguments into a new event-args object and raises the event, discarding
    /// any exception a handler throws so it never leaves the callback.
    /// </summary>
    public delegate void OnHeaderHandler(object sender, As2senderHeaderEventArgs e);
    /// <summary>
    /// The overloads of ipe67es.a are told apart only by parameter types: (ipe67d, ipe67d) feeds
    /// OnHeader, (int, ipe67d) feeds OnConnected and (int, long, byte[]) feeds OnTransfer.
    /// </summary>
    void nsoftware.core.ipe67es.a(nsoftware.core.j2cs.ipe67d field, nsoftware.core.j2cs.ipe67d value) {

      if (OnHeader != null) {
        As2senderHeaderEventArgs e = new As2senderHeaderEventArgs();
        e._Field = nsoftware.core.j2cs.ipe67d.a(field);
        e._Value = nsoftware.core.j2cs.ipe67d.a(value);
        try {
          OnHeader(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Fired immediately after a connection completes (or fails).")]
    public event OnConnectedHandler OnConnected;
    public delegate void OnConnectedHandler(object sender, As2senderConnectedEventArgs e);
    /// <summary>
    /// statusCode is passed to handlers exactly as obj reports it, and description goes through
    /// ipe67d.a like every text argument here.
    /// </summary>
    void nsoftware.core.ipe67es.a(int statusCode, nsoftware.core.j2cs.ipe67d description) {

      if (OnConnected != null) {
        As2senderConnectedEventArgs e = new As2senderConnectedEventArgs();
        e._StatusCode = statusCode;
        e._Description = nsoftware.core.j2cs.ipe67d.a(description);
        try {
          OnConnected(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Fired when a connection is closed.")]
    public event OnDisconnectedHandler OnDisconnected;
    public delegate void OnDisconnectedHandler(object sender, As2senderDisconnectedEventArgs e);
    /// <summary>
    /// ipe67es.b has the same parameter list as the connect callback, so only the member name sends
    /// a call to OnDisconnected rather than OnConnected.
    /// </summary>
    void nsoftware.core.ipe67es.b(int statusCode, nsoftware.core.j2cs.ipe67d description) {

      if (OnDisconnected != null) {
        As2senderDisconnectedEventArgs e = new As2senderDisconnectedEventArgs();
        e._StatusCode = statusCode;
        e._Description = nsoftware.core.j2cs.ipe67d.a(description);
        try {
          OnDisconnected(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Fired while a document transfers (delivers document).")]
    public event OnTransferHandler OnTransfer;
    public delegate void OnTransferHandler(object sender, As2senderTransferEventArgs e);
    /// <summary>
    /// direction, bytesTransferred and textB are stored in the args without conversion; unlike the
    /// text callbacks, nothing passes through ipe67d.a here.
    /// </summary>
    void nsoftware.core.ipe67es.a(int direction, long bytesTransferred, byte[] textB) {

      if (OnTransfer != null) {
        As2senderTransferEventArgs e = new As2senderTransferEventArgs();
        e._Direction = direction;
        e._BytesTransferred = bytesTransferred;
        e._TextB = textB;
        try {
          OnTransfer(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError;
    public delegate void OnErrorHandler(object sender, As2senderErrorEventArgs e);
    /// <summary>
    /// ipe67es.c carries error reports, with the code kept as given and the description converted
    /// through ipe67d.a.
    /// </summary>
    void nsoftware.core.ipe67es.c(int errorCode, nsoftware.core.j2cs.ipe67d description) {

      if (OnError != null) {
        As2senderErrorEventArgs e = new As2senderErrorEventArgs();
        e._ErrorCode = errorCode;
        e._Description = nsoftware.core.j2cs.ipe67d.a(description);
        try {
          OnError(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Shows the progress of the secure connection.")]
    public event OnSSLStatusHandler OnSSLStatus;
    public delegate void OnSSLStatusHandler(object sender, As2senderSSLStatusEventArgs e);
    /// <summary>
    /// A private member rather than an ipe67es callback; it raises OnSSLStatus with the message
    /// passed through ipe67d.a.
    /// </summary>
    private void __n3e9f4d80fea16337f3e2c724(nsoftware.core.j2cs.ipe67d message) {

      if (OnSSLStatus != null) {
        As2senderSSLStatusEventArgs e = new As2senderSSLStatusEventArgs();
        e._Message = nsoftware.core.j2cs.ipe67d.a(message);
        try {
          OnSSLStatus(this, e);
        } catch (Exception ex) {}
      }

    }

    [Description("Fired after the server presents its certificate to the client.")]
    public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication;
    public delegate void OnSSLServerAuthenticationHandler(object sender, As2senderSSLServerAuthenticationEventArgs e);
    /// <summary>
    /// accept is a one-element array used as an in/out flag: accept[0] seeds e.Accept before the
    /// handlers run and receives e.Accept afterwards, so the last value a handler sets wins, even
    /// if that handler then throws. With no handler attached, accept[0] is left as it came in.
    /// </summary>
    private void __ndad091ae105f4081a5124445(byte[] certEncoded, nsoftware.core.j2cs.ipe67d certSubject, nsoftware.core.j2cs.ipe67d certIssuer, nsoftware.core.j2cs.ipe67d status, bool[] accept) {

      if (OnSSLServerAuthentication != null) {
        As2senderSSLServerAuthenticationEventArgs e = new As2senderSSLServerAuthenticationEventArgs();
        e._CertEncodedB = certEncoded;
        e._CertSubject = nsoftware.core.j2cs.ipe67d.a(certSubject);
        e._CertIssuer = nsoftware.core.j2cs.ipe67d.a(certIssuer);
        e._Status = nsoftware.core.j2cs.ipe67d.a(status);
        e._Accept = accept[0];
        try {
          OnSSLServerAuthentication(this, e);
        } catch (Exception ex) {}
accept[0] = e._Accept;
      }

    }




  /* Properties begin here */


  [Description("The identity of the sending system.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string AS2From {
    // As with every property in this section, the getter reads straight from obj without a try
    // block, while the setter wraps its write so that an ipe67y failure reaches callers as
    // SynoVelAs2senderException.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ca());
      return s;
    }
    set {
      try {
        obj.ah(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The identity of the receiving system.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string AS2To {
    // AS2To is written through obj.af and starts as an empty string, as set in the constructor.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.cb());
      return s;
    }
    set {
      try {
        obj.af(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The version of AS2 being used.")]
  [Category("AS2Sender")]
  [DefaultValue("1.1")]
  [Browsable(true)]
  public string AS2Version {
    // AS2Version starts as "1.1"; the string is stored as given, with no check in this class on
    // which versions are accepted.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.b0());
      return s;
    }
    set {
      try {
        obj.ap(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The number of attachments to the EDI data.")]
  [Category("AS2Sender")]
  [DefaultValue(0)]
  [Browsable(true)]
  public int AttachmentCount
  {
    // AttachmentCount is written with the integer obj.d; the obj.d calls taking two strings or a
    // byte range belong to SetRequestHeader and SetReceiptSignerCert.
    get {
      int i = obj.cd();
      return i;
    }
    set {
      try {
        obj.d(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  /// <summary>
  /// Holds the indexer built in the constructor; the attachment names themselves live in obj, and
  /// the indexer only forwards to it.
  /// </summary>
  public AttachmentFileIndexer AttachmentFile {
    get { return _AttachmentFile; }
    set { _AttachmentFile = value; }
  }
  private AttachmentFileIndexer _AttachmentFile;
  /// <summary>
  /// Index reads go through obj.o(index) and writes through obj.e(index, value); obj decides which
  /// indexes are valid, and its ipe67y failures become SynoVelAs2senderException in both accessors.
  /// </summary>
  public class AttachmentFileIndexer {
    private nsoftware.core.ipe67au obj;
    /// <summary>
    /// The parameter is typed object and cast to ipe67au, so passing any other type fails here with
    /// InvalidCastException.
    /// </summary>
    internal AttachmentFileIndexer(object obj) {
      this.obj = (nsoftware.core.ipe67au)obj;
    }
    public string this[int index] {
      get {
        try {
          return nsoftware.core.j2cs.ipe67d.a(obj.o(index));
        }
        catch(nsoftware.core.ipe67y e){
          throw new SynoVelAs2senderException(e);
        }
      }
      set {
        try {
          obj.e(index,nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e){
          throw new SynoVelAs2senderException(e);
        }
      }
    }
  }


  [Description("The compression format (if any) to use.")]
  [Category("AS2Sender")]
  [DefaultValue(0)]
  [Browsable(true)]
  public As2senderCompressionFormats CompressionFormat {
    get {
      // The int from obj is cast to the enum without checking, so a value with no matching member
      // is still returned as that number.
      As2senderCompressionFormats ret = (As2senderCompressionFormats) obj.b8();
      return ret;
    }
    set {
      try {
        obj.n((int) value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The EDI or other data to be sent.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  public byte[] EDIDataB {
    // EDIDataB, EDIData and SetEDIData all work on the same value in obj: both properties read
    // through obj.bs and write through obj.h, and the string form converts through ipe67a.a in
    // each direction.
    get {
      byte[] b = obj.bs();
      return b;
    }
    set {
      try {
        obj.h(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  [Description("The EDI or other data to be sent.")]
  [Browsable(true)]
  public string EDIData {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.bs());
      return s;
    }
    set {
      try {
        obj.h(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Passes obj the array together with an offset and length instead of a whole array; it writes
  /// through obj.f, not the obj.h used by the two properties.
  /// </summary>
  public void SetEDIData(byte[] value, int offset, int length) {
    try {
      obj.f(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The name of the file containing the EDI or other data to be sent.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string EDIFile {
    get {
      // EDIFile is read through obj.ch and written through obj.ai, starting as an empty string.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ch());
      return s;
    }
    set {
      try {
        obj.ai(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The MIME type of the data to be sent.")]
  [Category("AS2Sender")]
  [DefaultValue("application/edi-x12")]
  [Browsable(true)]
  public string EDIType {
    get {
      // EDIType starts as "application/edi-x12" and is stored as any string given, with no check
      // on the MIME type here.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bz());
      return s;
    }
    set {
      try {
        obj.an(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The algorithm, if any, used to encrypt the EDI data.")]
  [Category("AS2Sender")]
  [DefaultValue("3DES")]
  [Browsable(true)]
  public string EncryptingAlgorithm {
    get {
      // EncryptingAlgorithm starts as "3DES"; any string is passed on to obj, which decides what
      // it accepts.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ce());
      return s;
    }
    set {
      try {
        obj.ad(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Name or IP address of firewall (optional).")]
  [Category("Firewall")]
  [DefaultValue("")]
  [Browsable(true)]
  public string FirewallHost {
    // FirewallHost is written with the string overload of obj.o; the indexer's obj.o(index) is a
    // different overload.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ay());
      return s;
    }
    set {
      try {
        obj.o(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A password if authentication is to be used when connecting through the firewall.")]
  [Category("Firewall")]
  [DefaultValue("")]
  [Browsable(true)]
  public string FirewallPassword {
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ax());
      return s;
    }
    set {
      try {
        obj.m(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Port of the firewall to connect to.")]
  [Category("Firewall")]
  [DefaultValue(0)]
  [Browsable(true)]
  public int FirewallPort
  {
    // The getter reads obj.aw directly, but the setter goes through the ipe67c3 interface cast, as
    // the constructor does when it sets the port to 0.
    get {
      int i = obj.aw();
      return i;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).i(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Determines the type of firewall to connect through.")]
  [Category("Firewall")]
  [DefaultValue(0)]
  [Browsable(true)]
  public As2senderFirewallTypes FirewallType {
    get {
      // The stored int is cast to As2senderFirewallTypes, default 0, and the setter writes through
      // ipe67c3.h.
      As2senderFirewallTypes ret = (As2senderFirewallTypes) obj.aq();
      return ret;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).h((int) value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A user name if authentication is to be used connecting through a firewall.")]
  [Category("Firewall")]
  [DefaultValue("")]
  [Browsable(true)]
  public string FirewallUser {
    get {
      // FirewallUser is read through obj.av and written with the string obj.n.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.av());
      return s;
    }
    set {
      try {
        obj.n(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The email address of the HTTP agent (optional).")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string From {
    // Hidden from both the property grid and designer serialization, so From is set only from
    // code; its setter uses ipe67eq.h, the same interface that Password and User write through.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.aj());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67eq)obj).h(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The Authorization string to be sent to the server.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string Authorization {
    get {
      // Authorization is also hidden from the designer and is not given a value in the
      // constructor, so it starts with whatever obj holds.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.cx());
      return s;
    }
    set {
      try {
        obj.a9(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A password if authentication is to be used.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string Password {
    get {
      // Password is read through obj.ad but written through the ipe67eq interface, which the
      // constructor also uses to set it to an empty string.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ad());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67eq)obj).g(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A user name if authentication is to be used.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string User {
    get {
      // User pairs the getter obj.ae with the ipe67eq.f setter, starting empty like Password.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ae());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67eq)obj).f(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A timeout for the component.")]
  [Category("AS2Sender")]
  [DefaultValue(60)]
  [Browsable(true)]
  public int Timeout
  {
    get {
      // Timeout starts at 60, set through ipe67cq.j in the constructor; this class does no range
      // check on the value.
      int i = obj.bc();
      return i;
    }
    set {
      try {
        ((nsoftware.core.ipe67cq)obj).j(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Similar to the Authorization property, but for proxy authorization.")]
  [Category("Proxy")]
  [DefaultValue("")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string ProxyAuthorization {
    get {
      // ProxyAuthorization is hidden from the designer and, unlike the other proxy settings, gets
      // no value in the constructor.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.cz());
      return s;
    }
    set {
      try {
        obj.a2(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A password if Basic authentication is to be used for the proxy.")]
  [Category("Proxy")]
  [DefaultValue("")]
  [Browsable(true)]
  public string ProxyPassword {
    get {
      // ProxyPassword is read through obj.c3 and written through obj.au, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.c3());
      return s;
    }
    set {
      try {
        obj.au(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Port for the proxy server (default 80).")]
  [Category("Proxy")]
  [DefaultValue(80)]
  [Browsable(true)]
  public int ProxyPort
  {
    get {
      // ProxyPort starts at 80, the same value named in its DefaultValue attribute.
      int i = obj.cl();
      return i;
    }
    set {
      try {
        obj.u(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Name or IP address of a proxy server (optional).")]
  [Category("Proxy")]
  [DefaultValue("")]
  [Browsable(true)]
  public string ProxyServer {
    get {
      // ProxyServer is read through obj.ct and written through obj.a0, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.ct());
      return s;
    }
    set {
      try {
        obj.a0(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Determines when to use SSL for the connection to the proxy.")]
  [Category("Proxy")]
  [DefaultValue(0)]
  [Browsable(true)]
  public As2senderProxySSLs ProxySSL {
    get {
      // The enum is stored as an int through the integer obj.q and cast back without validation on
      // read.
      As2senderProxySSLs ret = (As2senderProxySSLs) obj.c7();
      return ret;
    }
    set {
      try {
        obj.q((int) value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("A user name if Basic authentication is to be used for the proxy.")]
  [Category("Proxy")]
  [DefaultValue("")]
  [Browsable(true)]
  public string ProxyUser {
    get {
      // ProxyUser is read through obj.c2 and written through obj.a1, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.c2());
      return s;
    }
    set {
      try {
        obj.a1(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string LocalHost {
    get {
      // LocalHost gets no value in the constructor, so its first value is whatever obj starts
      // with.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.d0());
      return s;
    }
    set {
      try {
        obj.bd(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The path to a directory for logging.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string LogDirectory {
    get {
      // LogDirectory is written through obj.aa and starts empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bx());
      return s;
    }
    set {
      try {
        obj.aa(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The log file written.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string LogFile {
    // Read-only: there is no setter, and it is hidden from designer serialization because a
    // designer could not restore it.
    get {
      String s = nsoftware.core.j2cs.ipe67d.a(obj.b6());
      return s;
    }
  }

  [Description("A URL indicating how the receipt is to be delivered.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string MDNDeliveryOption {
    get {
      // MDNDeliveryOption is read through obj.bn and written through obj.ao, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bn());
      return s;
    }
    set {
      try {
        obj.ao(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Used to indicate the options requested for the MDN receipt.")]
  [Category("AS2Sender")]
  [DefaultValue("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5")]
  [Browsable(true)]
  public string MDNOptions {
    get {
      // MDNOptions is written through obj.aj; the constructor fills it with the signed-receipt
      // request string.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bp());
      return s;
    }
    set {
      try {
        obj.aj(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Used to indicate that a message disposition notification is requested.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string MDNTo {
    get {
      // MDNTo is read through obj.bl and written through obj.ab, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bl());
      return s;
    }
    set {
      try {
        obj.ab(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The Id of the message.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string MessageId {
    get {
      // MessageId is hidden from the designer and is not set in the constructor, so it holds
      // whatever obj gives until code writes it.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bk());
      return s;
    }
    set {
      try {
        obj.y(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The Message Integrity Check(s) (one-way hash) of the outgoing message.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string OriginalContentMIC {
    get {
      // OriginalContentMIC is read through obj.bw and written through obj.z, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bw());
      return s;
    }
    set {
      try {
        obj.z(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The entire content of the receipt returned from the server.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  public byte[] ReceiptContentB {
    get {
      // ReceiptContentB and ReceiptContent read obj.b4 and write obj.g; the string form converts
      // through ipe67a.a.
      byte[] b = obj.b4();
      return b;
    }
    set {
      try {
        obj.g(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  [Description("The entire content of the receipt returned from the server.")]
  [Browsable(true)]
  public string ReceiptContent {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.b4());
      return s;
    }
    set {
      try {
        obj.g(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Hands obj a byte range through obj.e, separate from the integer obj.e used by
  /// SigningCertStoreType.
  /// </summary>
  public void SetReceiptContent(byte[] value, int offset, int length) {
    try {
      obj.e(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The MDN returned in the receipt.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string ReceiptMDN {
    get {
      // ReceiptMDN is read through obj.by and written through obj.aq, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.by());
      return s;
    }
    set {
      try {
        obj.aq(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The human-readable message returned in the receipt.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string ReceiptMessage {
    get {
      // Read-only and hidden from designer serialization; its value comes only from obj.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.b1());
      return s;
    }
  }

  [Description("The full text of the encoded certificate of the receipt signer.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  public byte[] ReceiptSignerCertB {
    get {
      // Both forms read obj.cc and write obj.f, the byte-array overload that the constructor uses
      // to set an empty array.
      byte[] b = obj.cc();
      return b;
    }
    set {
      try {
        obj.f(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  [Description("The full text of the encoded certificate of the receipt signer.")]
  [Browsable(true)]
  public string ReceiptSignerCert {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.cc());
      return s;
    }
    set {
      try {
        obj.f(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Writes the receipt signer certificate as a byte range through obj.d.
  /// </summary>
  public void SetReceiptSignerCert(byte[] value, int offset, int length) {
    try {
      obj.d(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("Indicates the protocol used to sign the receipt.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string ReceiptSigningProtocol {
    get {
      // Read-only like ReceiptMessage; the value comes from obj.cf.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.cf());
      return s;
    }
  }

  [Description("The (full) certificate of the recipient.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] RecipientCertB {
    get {
      // RecipientCertB and RecipientCert are hidden from the designer and are not set in the
      // constructor; both read obj.bu and write obj.j.
      byte[] b = obj.bu();
      return b;
    }
    set {
      try {
        obj.j(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  [Description("The (full) certificate of the recipient.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string RecipientCert {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.bu());
      return s;
    }
    set {
      try {
        obj.j(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Writes the recipient certificate as a byte range through obj.h, a different overload from the
  /// one EDIDataB uses.
  /// </summary>
  public void SetRecipientCert(byte[] value, int offset, int length) {
    try {
      obj.h(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The raw headers received in the receipt (the HTTP reply).")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string ReplyHeaders {
    get {
      // ReplyHeaders is read through obj.b3 and written through obj.ak, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.b3());
      return s;
    }
    set {
      try {
        obj.ak(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The certificate store to search for signing certificates.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  public byte[] SigningCertStoreB {
    get {
      // Both forms read obj.b7 and write the byte-array obj.i; the default is the "MY" store set
      // in the constructor.
      byte[] b = obj.b7();
      return b;
    }
    set {
      try {
        obj.i(value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  [Description("The certificate store to search for signing certificates.")]
  [Browsable(true)]
  public string SigningCertStore {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.b7());
      return s;
    }
    set {
      try {
        obj.i(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Writes the signing certificate store as a byte range through obj.g.
  /// </summary>
  public void SetSigningCertStore(byte[] value, int offset, int length) {
    try {
      obj.g(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The password for the certificate store (if any).")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string SigningCertStorePassword {
    get {
      // SigningCertStorePassword is read through obj.br and written through obj.am, starting
      // empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.br());
      return s;
    }
    set {
      try {
        obj.am(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The type of certificate store for SigningCertStore .")]
  [Category("AS2Sender")]
  [DefaultValue(0)]
  [Browsable(true)]
  public As2senderSigningCertStoreTypes SigningCertStoreType {
    get {
      // The int read from obj.bv is cast to the enum unchecked; the constructor sets it to 0
      // through obj.e.
      As2senderSigningCertStoreTypes ret = (As2senderSigningCertStoreTypes) obj.bv();
      return ret;
    }
    set {
      try {
        obj.e((int) value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The subject of the signing certificate.")]
  [Category("AS2Sender")]
  [Browsable(true)]
  [DefaultValue("")]
  public string SigningCertSubject {
    get {
      // SigningCertSubject is read through obj.bm and written through obj.ae, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.bm());
      return s;
    }
    set {
      try {
        obj.ae(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] SSLAcceptServerCertB {
    // The member is called as @as because as is a C# keyword; the setter goes through the ipe67c3
    // interface.
    get { return obj.@as(); }
    set {
        try {
            ((nsoftware.core.ipe67c3)obj).d(value);
        }
        catch (nsoftware.core.ipe67y e) {
          throw new SynoVelAs2senderException(e);
        }
      }
  }
  [Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLAcceptServerCert {
    get {
      // The string form reads obj.@as and converts through ipe67a.a; it writes through ipe67c3.d.
      String s = nsoftware.core.j2cs.ipe67a.a(obj.@as());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).d(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// This byte-range writer calls obj.c directly instead of going through the ipe67c3 cast.
  /// </summary>
  public void SetSSLAcceptServerCert(byte[] value, int offset, int length) {
    try {
      obj.c(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The SSL certificate (PEM/base64 encoded).")]
  [Category("SSL")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] SSLCertEncodedB {
    // SSLCertEncodedB is hidden from the designer; it reads obj.am and writes through ipe67c3.b.
    get { return obj.am(); }
    set {
        try {
            ((nsoftware.core.ipe67c3)obj).b(value);
        }
        catch (nsoftware.core.ipe67y e) {
          throw new SynoVelAs2senderException(e);
        }
      }
  }
  [Description("The SSL certificate (PEM/base64 encoded).")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLCertEncoded {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.am());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).b(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// The byte-range writer for SSLCertEncoded goes through ipe67c3.a.
  /// </summary>
  public void SetSSLCertEncoded(byte[] value, int offset, int length) {
    try {
      ((nsoftware.core.ipe67c3)obj).a(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The name of the certificate store for the client certificate.")]
  [Category("SSL")]
  [Browsable(false)]
  public byte[] SSLCertStoreB {
    // SSLCertStore reads obj.a0 and writes through ipe67c3.c, starting as the "MY" store.
    get { return obj.a0(); }
    set {
        try {
            ((nsoftware.core.ipe67c3)obj).c(value);
        }
        catch (nsoftware.core.ipe67y e) {
          throw new SynoVelAs2senderException(e);
        }
      }
  }
  [Description("The name of the certificate store for the client certificate.")]
  [Browsable(true)]
  public string SSLCertStore {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.a0());
      return s;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).c(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }
  /// <summary>
  /// Writes the client certificate store as a byte range through ipe67c3.b.
  /// </summary>
  public void SetSSLCertStore(byte[] value, int offset, int length) {
    try {
      ((nsoftware.core.ipe67c3)obj).b(value,offset,length);
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

  [Description("The password for the certificate store (if any).")]
  [Category("SSL")]
  [DefaultValue("")]
  [Browsable(true)]
  public string SSLCertStorePassword {
    get {
      // SSLCertStorePassword is read through obj.az and written through obj.p, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.az());
      return s;
    }
    set {
      try {
        obj.p(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The type of certificate store for the client certificate.")]
  [Category("AS2Sender")]
  [DefaultValue(0)]
  [Browsable(true)]
  public As2senderSSLCertStoreTypes SSLCertStoreType {
    get {
      // The enum is cast from obj.ar without checking, and the setter uses ipe67c3.g, which the
      // constructor sets to 0.
      As2senderSSLCertStoreTypes ret = (As2senderSSLCertStoreTypes) obj.ar();
      return ret;
    }
    set {
      try {
        ((nsoftware.core.ipe67c3)obj).g((int) value);
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The subject of the certificate used for client authentication.")]
  [Category("SSL")]
  [DefaultValue("")]
  [Browsable(true)]
  public string SSLCertSubject {
    get {
      // Written with the string overload of obj.q, not the integer one used for ProxySSL.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.au());
      return s;
    }
    set {
      try {
        obj.q(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The server certificate for the last established connection.")]
  [Category("AS2Sender")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] SSLServerCertB {
    get {
      // Read-only, with both forms taken from obj.at; there is nothing to set from code.
      byte[] b = obj.at();
      return b;
    }
  }
  [Description("The server certificate for the last established connection.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLServerCert {
    get {
      String s = nsoftware.core.j2cs.ipe67a.a(obj.at());
      return s;
    }
  }

  [Description("The verification status of the server certificate for the last established connection.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string SSLServerCertStatus {
    get {
      // Read-only and hidden from designer serialization; the text comes from obj.an.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.an());
      return s;
    }
  }

  [Description("The subject of the message.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string Subject {
    get {
      // Subject is read through obj.b9 and written through obj.al, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.b9());
      return s;
    }
    set {
      try {
        obj.al(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("The URL to post to.")]
  [Category("AS2Sender")]
  [DefaultValue("")]
  [Browsable(true)]
  public string URL {
    get {
      // URL is read through obj.c6 and written through obj.av, starting empty.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.c6());
      return s;
    }
    set {
      try {
        obj.av(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }

  [Description("Information about the user agent.")]
  [Category("AS2Sender")]
  [DefaultValue("IP*Works! V6 EDI Component - www.componentvendor.example")]
  [Browsable(true)]
  public string UserAgent {
    get {
      // UserAgent is written through obj.a4 and starts with the text set at the end of the
      // constructor's defaults.
      String s = nsoftware.core.j2cs.ipe67d.a(obj.cy());
      return s;
    }
    set {
      try {
        obj.a4(nsoftware.core.j2cs.ipe67d.a(value));
      }
      catch(nsoftware.core.ipe67y e){
        throw new SynoVelAs2senderException(e);
      }
    }
  }



  // ************************************************************************
  // Methods
  // ************************************************************************

  public string Config(string configurationString) {
    // Converts the argument through ipe67d.a, passes it to obj.bi and converts the result back the
    // same way; like every method below, an ipe67y becomes SynoVelAs2senderException.
    try {
      return nsoftware.core.j2cs.ipe67d.a(obj.bi(nsoftware.core.j2cs.ipe67d.a(configurationString)));
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void AddAttachment(string attachmentFile) {
    try {
      // Forwards the file name to obj.ag.
      obj.ag(nsoftware.core.j2cs.ipe67d.a(attachmentFile));
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void DoEvents() {
    try {
      // Calls obj.d2 with no arguments.
      obj.d2();
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void Post() {
    try {
      // Calls obj.bq with no arguments; the data and settings it uses come from the properties
      // already stored in obj.
      obj.bq();
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void ProcessAsyncReceipt() {
    try {
      // Calls obj.b2 with no arguments.
      obj.b2();
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void Reset() {
    try {
      // Calls obj.cg with no arguments.
      obj.cg();
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void SetRequestHeader(string headerName, string headerValue) {
    try {
      // Both arguments pass through ipe67d.a before obj.d receives them.
      obj.d(nsoftware.core.j2cs.ipe67d.a(headerName),nsoftware.core.j2cs.ipe67d.a(headerValue));
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }
  public void VerifyReceipt() {
    try {
      // Calls obj.bt with no arguments.
      obj.bt();
    }
    catch(nsoftware.core.ipe67y e){
      throw new SynoVelAs2senderException(e);
    }
  }

    /// <summary>
    /// Static, so every instance passes the same key to LockContext and UnlockContext; it is set
    /// before any constructor runs.
    /// </summary>
    private static readonly object licenseManagerLock = new object();
  }
}
