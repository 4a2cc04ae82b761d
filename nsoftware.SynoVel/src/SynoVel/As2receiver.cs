using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Web;

namespace nsoftware.SynoVel {
/// <summary>
///  The As2receiver Control.
/// </summary>
[DefaultEvent("OnSSLStatus")]
[LicenseProvider(typeof(As2receiverExtraValues))]
public class As2receiver : System.ComponentModel.Component, nsoftware.core.ipe67u  {
  internal nsoftware.core.ipe67fg obj = null; 
  /// <summary>
  /// HttpContext.Current is null outside an ASP.NET request, for example in a Windows Forms host.
  /// </summary>
  private object GetHttpContextBase() {

  return System.Web.HttpContext.Current;
  
  }
  private object GetHttpContext() {
    
    // Any failure to reach System.Web counts as having no HTTP context, so callers only need to
    // test for null.
    try {
      return GetHttpContextBase();
    }
    catch {
      return null;
    }
    
  }
  /// <summary>
  /// True only when the current ASP.NET request comes from this host. Without a context the answer
  /// is false.
  /// </summary>
  private bool FromLocalHostBase() {
    
    object context = GetHttpContext();
    if (context != null) {
      try {
        System.Web.HttpContext app = (System.Web.HttpContext)context;
        // This compares against the first resolved address only. A request arriving on another
        // local interface will not match here.
        String localaddr = Dns.Resolve(Dns.GetHostName()).AddressList[0].ToString();
        if (app.Request.UserHostAddress.Equals(localaddr)) 
           return true;
        // Only IPv4 loopback in 127.0.0.x is recognized by this prefix test.
        if (app.Request.UserHostAddress.StartsWith("127.0.0.")) 
           return true;
      }
      catch (Exception) {
      }
    }
    return false;
    
  }
  private bool FromLocalHost() {
    
    // The outer catch covers failures that happen before the inner try is reached, such as loading
    // System.Web, so this call never throws.
    try {
      return FromLocalHostBase();
    }
    catch {
      return false;
    }
    
  }

  public As2receiver() : this(null, null) {
  }

  public As2receiver(IContainer container) : this(container, null) {
  }

  public As2receiver(string initstr) : this(null, initstr) {
  }

  private License license = null;

  public As2receiver(IContainer container, string initstr) {
    if (container != null) {
      container.Add(this);
    }

    // Every configurable property is reset to its starting value through the same calls its setter
    // uses. A failure here is swallowed, which leaves obj created but possibly only partly
    // initialized.
    try {
      obj = new nsoftware.core.ipe67fg(this, this);
      // The indexers share this instance's obj, so they read whatever the latest parse produced.
      Attachment = new AttachmentIndexer(obj);
      AttachmentType = new AttachmentTypeIndexer(obj);
      // This matches the declared default of AS2VersionOutgoing, which its setter writes through
      // the same call.
      obj.ac(nsoftware.core.j2cs.ipe67d.a("1.1"));
      // This seeds the certificate store through the same call the CertStoreB setter uses.
      obj.f(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("MY")));
      obj.ad(nsoftware.core.j2cs.ipe67d.a(""));
      obj.o(0);
      obj.w(nsoftware.core.j2cs.ipe67d.a(""));
      obj.f(0);
      obj.n(0);
      obj.f(nsoftware.core.j2cs.ipe67d.a(""));
      obj.e(nsoftware.core.j2cs.ipe67d.a(""));
      obj.b(0);
      obj.a(0);
      obj.g(nsoftware.core.j2cs.ipe67d.a(""));
      obj.ab(nsoftware.core.j2cs.ipe67d.a(""));
      obj.m(0);
      obj.x(nsoftware.core.j2cs.ipe67d.a(""));
      obj.h(0);
      obj.ae(nsoftware.core.j2cs.ipe67d.a(""));
      obj.af(nsoftware.core.j2cs.ipe67d.a(""));
      obj.z(nsoftware.core.j2cs.ipe67d.a(""));
      obj.y(nsoftware.core.j2cs.ipe67d.a(""));
    }
    catch(nsoftware.core.ipe67y) {
    }

    // An init string takes precedence over every other license check, and the local-host test
    // below is skipped when one is given.
    if (initstr != null) {
      nsoftware.core.ipe67a2.a(92, typeof(As2receiver), initstr);
    }
    else if (!FromLocalHost()) {
      // The web-hosted runtime path swaps in its own license context. Design time and non-web
      // hosts fall through to the plain Validate call in the else branch.
      if (GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
        // LicenseManager.CurrentContext is process-wide, so the swap and restore are serialized on
        // the LicenseManager type to keep other threads from seeing the temporary context.
        lock (typeof(LicenseManager)) {
          // The context is saved before it is replaced so that the finally block can always put it
          // back, even when Validate throws.
          LicenseContext savedContext = LicenseManager.CurrentContext;
          try {
            try {
              LicenseManager.CurrentContext = new nsoftware.core.ipe67c8();
              // LockContext stops other code from changing CurrentContext until the matching
              // UnlockContext in the finally block. Both calls use the same static lock object.
              LicenseManager.LockContext(licenseManagerLock);
              LicenseManager.Validate(typeof(As2receiver), this);
            }
            catch(Exception) {
              int result = 0;
              nsoftware.core.ipe67a2.a(92, typeof(As2receiver), ref result);
            }
          }
          finally {
            LicenseManager.UnlockContext(licenseManagerLock);
            LicenseManager.CurrentContext = savedContext;
          }
        }
      }
      else {
        // Only this branch keeps the License object, so Dispose has one to release only when this
        // path ran.
        license = LicenseManager.Validate(typeof(As2receiver), this);
      }
    }
  }

  /// <summary>
  /// The License is released at most once, because the field is nulled after disposal. obj is
  /// disposed unconditionally, so it must never be null when this runs.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (license != null) {
      license.Dispose();
      license = null;
    }
    obj.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Exists only to show the designer's About editor. Values written to it are discarded and reads
  /// always return an empty string.
  /// </summary>
  [Editor(typeof(AboutAs2receiverTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [ParenthesizePropertyName(true)]
  public string About {
    get { return ""; }
    set { }
  }

  /// <summary>
  /// For asynchronous HTTPS MDNs, fired after the server presents its certificate.
  /// </summary>
  public delegate void OnSSLServerAuthenticationHandler(object sender, As2receiverSSLServerAuthenticationEventArgs e);
  /// <summary>
  /// For asynchronous HTTPS MDNs, fired after the server presents its certificate.
  /// </summary>
  [Description("For asynchronous HTTPS MDNs, fired after the server presents its certificate.")]
  public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication {
    // Synchronized accessors lock on the instance, which keeps concurrent subscribe and
    // unsubscribe calls from losing handlers.
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { sslServerAuthenticationHandlers += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { sslServerAuthenticationHandlers -= value; }
  }
  private OnSSLServerAuthenticationHandler sslServerAuthenticationHandlers = null;
  /// <summary>
  /// Shows the progress of the secure connection.
  /// </summary>
  public delegate void OnSSLStatusHandler(object sender, As2receiverSSLStatusEventArgs e);
  /// <summary>
  /// Shows the progress of the secure connection.
  /// </summary>
  [Description("Shows the progress of the secure connection.")]
  public event OnSSLStatusHandler OnSSLStatus {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { sslStatusHandlers += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { sslStatusHandlers -= value; }
  }
  private OnSSLStatusHandler sslStatusHandlers = null;
  /// <summary>
  /// Handles a callback from the core during HTTPS delivery of an asynchronous MDN. accept is a
  /// one-element array used as an in/out flag.
  /// </summary>
  void nsoftware.core.ipe67u.a(byte[] certEncoded, nsoftware.core.j2cs.ipe67d certSubject, nsoftware.core.j2cs.ipe67d certIssuer, nsoftware.core.j2cs.ipe67d status, bool[] accept) {
    if (sslServerAuthenticationHandlers != null) {
      As2receiverSSLServerAuthenticationEventArgs e = new As2receiverSSLServerAuthenticationEventArgs();
      e._CertEncodedB = certEncoded;
      e._CertSubject = nsoftware.core.j2cs.ipe67d.a(certSubject);
      e._CertIssuer = nsoftware.core.j2cs.ipe67d.a(certIssuer);
      e._Status = nsoftware.core.j2cs.ipe67d.a(status);
      // The handler starts from the core's own verdict and may override it either way.
      e._Accept = accept[0];
      try {
        sslServerAuthenticationHandlers(this, e);
      }catch(Exception) { }
      // The handler's decision is copied back even if it threw partway through, so an Accept value
      // set before the throw still counts.
      accept[0] = e._Accept;
      
    }
  }
  /// <summary>
  /// Forwards core progress messages. Nothing is done when no handler is subscribed, so the string
  /// is not converted in that case.
  /// </summary>
  void nsoftware.core.ipe67u.a(nsoftware.core.j2cs.ipe67d message) {
    if (sslStatusHandlers != null) {
      As2receiverSSLStatusEventArgs e = new As2receiverSSLStatusEventArgs();
      e._Message = nsoftware.core.j2cs.ipe67d.a(message);
      try {
        // As with server authentication, handler exceptions are ignored.
        sslStatusHandlers(this, e);
      }catch(Exception) { }
      
    }
  }


  /// <summary>
  /// The identity of the sending system.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The identity of the sending system.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string AS2From { 
    get {
      
        // Read-only. Filled from the parsed request, so it is empty until a request has been
        // parsed.
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bt());
        return s;
      
    } 
  }

  /// <summary>
  /// The identity of the receiving system.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The identity of the receiving system.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string AS2To { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.b8());
        return s;
      
    } 
  }

  /// <summary>
  /// The version of AS2 used in the incoming message.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The version of AS2 used in the incoming message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("1.0")]
  public string AS2VersionIncoming { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bp());
        return s;
      
    } 
  }

  /// <summary>
  /// The version of AS2 used in the outgoing message.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The version of AS2 used in the outgoing message.")]
  [Browsable(true)]
  [DefaultValue("1.1")]
  public string AS2VersionOutgoing { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bj());
        return s;
      
    } 
    set {
      
        try {
          obj.ac(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The attached items received in the request.
  /// </summary>
  public AttachmentIndexer Attachment {
    get { return _Attachment; }
    set { _Attachment = value; }
  }

  private AttachmentIndexer _Attachment = null;

  /// <summary>
  /// The number of attachments received along with the EDI data.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The number of attachments received along with the EDI data.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue(0)]
  public int AttachmentCount { 
    // Gives the valid index range for Attachment and AttachmentType, from 0 to AttachmentCount
    // minus 1.
    get {
      
        int i = obj.b9();
        return (int) i;
      
    } 
  }

  /// <summary>
  /// The MIME type of the received attachment.
  /// </summary>
  public AttachmentTypeIndexer AttachmentType {
    get { return _AttachmentType; }
    set { _AttachmentType = value; }
  }

  private AttachmentTypeIndexer _AttachmentType = null;

  /// <summary>
  /// The certificate store for your certificate.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The certificate store for your certificate.")]
  [Browsable(false)]
  public byte[] CertStoreB {
    // The B form exposes the raw bytes, and CertStore is the same storage seen as text.
    get { return obj.bq(); }
    set {
      try {
         obj.f(value);
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }
  /// <summary>
  /// The certificate store for your certificate.
  /// </summary>
  [Description("The certificate store for your certificate.")]
  [Browsable(true)]
  public string CertStore {
    // The text form is converted through the core's byte/string mapping, so non-text store
    // contents should be set through CertStoreB or SetCertStore instead.
    get { return nsoftware.core.j2cs.ipe67a.a(obj.bq()); }
    set {
      try {
         obj.f(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }

  /// <summary>
  /// Only the range value[offset .. offset+length) is used.
  /// </summary>
  public void SetCertStore(byte[] value, int offset, int length) {
    try {
       obj.e(value, offset, length);
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }     

  /// <summary>
  /// The password for the certificate store (if any).
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The password for the certificate store (if any).")]
  [Browsable(true)]
  [DefaultValue("")]
  public string CertStorePassword { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.b7());
        return s;
      
    } 
    set {
      
        try {
          obj.ad(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The type of certificate store for <b>CertStore</b> .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The type of certificate store for CertStore .")]
  [Browsable(true)]
  [DefaultValue(0)]
  public As2receiverCertStoreTypes CertStoreType { 
    get {
      
        // The core's integer is cast directly to the enum. An undefined value would pass through
        // unchecked.
        As2receiverCertStoreTypes e = (As2receiverCertStoreTypes) obj.bn();
        return e;
      
    } 
    set {
      
        try {
          // The enum is passed as its integer value, so member order must stay aligned with the
          // core's numbering.
          obj.o((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The subject of the your certificate.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The subject of the your certificate.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string CertSubject { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bz());
        return s;
      
    } 
    set {
      
        try {
          obj.w(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The compression format used on the incoming message.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The compression format used on the incoming message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue(0)]
  public As2receiverCompressionFormats CompressionFormat { 
    get {
      
        As2receiverCompressionFormats e = (As2receiverCompressionFormats) obj.ca();
        return e;
      
    } 
  }

  /// <summary>
  /// The EDI data sent in <see cref="Request"/> .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The EDI data sent in Request .")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public byte[] EDIDataB {
    get { return obj.bi(); }
  }
  /// <summary>
  /// The EDI data sent in <see cref="Request"/> .
  /// </summary>
  [Description("The EDI data sent in Request .")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  public string EDIData {
    // This is the text view of EDIDataB, and binary EDI payloads should be read through the byte
    // form.
    get { return nsoftware.core.j2cs.ipe67a.a(obj.bi()); }
  }

  /// <summary>
  /// The type of EDI data received.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The type of EDI data received.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string EDIType { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bm());
        return s;
      
    } 
  }

  /// <summary>
  /// The MIME type of the encrypted data.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The MIME type of the encrypted data.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string EncryptionType { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bx());
        return s;
      
    } 
  }

  /// <summary>
  /// Flags controlling how errors affect <see cref="ProcessRequest">ProcessRequest</see> .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("Flags controlling how errors affect ProcessRequest .")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int ErrorProcessingFlags { 
    get {
      
        int i = obj.be();
        return (int) i;
      
    } 
    set {
      
        try {
          // The value is passed through as an integer bit mask with no local validation.
          obj.f((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// Flags controlling how errors affect the MDN .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("Flags controlling how errors affect the MDN .")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int ErrorReportingFlags { 
    get {
      
        int i = obj.cd();
        return (int) i;
      
    } 
    set {
      
        try {
          obj.n((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// Name or IP address of firewall (optional).
  /// </summary>
  [Category("Firewall")]
  [Description("Name or IP address of firewall (optional).")]
  [Browsable(true)]
  [DefaultValue("")]
  public string FirewallHost { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.am());
        return s;
      
    } 
    set {
      
        try {
          obj.f(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// A password if authentication is to be used when connecting through the firewall.
  /// </summary>
  [Category("Firewall")]
  [Description("A password if authentication is to be used when connecting through the firewall.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string FirewallPassword { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.al());
        return s;
      
    } 
    set {
      
        try {
          obj.e(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// Port of the firewall to connect to.
  /// </summary>
  [Category("Firewall")]
  [Description("Port of the firewall to connect to.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int FirewallPort { 
    get {
      
        int i = obj.ak();
        return (int) i;
      
    } 
    set {
      
        try {
          obj.b((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// Determines the type of firewall to connect through.
  /// </summary>
  [Category("Firewall")]
  [Description("Determines the type of firewall to connect through.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public As2receiverFirewallTypes FirewallType { 
    get {
      
        As2receiverFirewallTypes e = (As2receiverFirewallTypes) obj.ah();
        return e;
      
    } 
    set {
      
        try {
          obj.a((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// A user name if authentication is to be used connecting through a firewall.
  /// </summary>
  [Category("Firewall")]
  [Description("A user name if authentication is to be used connecting through a firewall.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string FirewallUser { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.aj());
        return s;
      
    } 
    set {
      
        try {
          obj.g(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The path to a directory for logging.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The path to a directory for logging.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string LogDirectory { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.b0());
        return s;
      
    } 
    set {
      
        try {
          obj.ab(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The log file written.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The log file written.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string LogFile { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.by());
        return s;
      
    } 
  }

  /// <summary>
  /// The MDN generated by the component.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The MDN generated by the component.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  [DefaultValue("")]
  public string MDN { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bo());
        return s;
      
    } 
    set {
      
        try {
          // Assigning MDN overwrites the generated receipt through the core.
          obj.aa(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

 /// <summary>
/// The algorithm used to sign the outgoing MDN.
/// </summary>
 [Category("AS2Receiver")]
  [Description("The algorithm used to sign the outgoing MDN.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public As2receiverMDNMICAlgorithms MDNMICAlgorithm { 
    get {
      
        As2receiverMDNMICAlgorithms e = (As2receiverMDNMICAlgorithms) obj.b5();
        return e;
      
    } 
    set {
      
        try {
          obj.m((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The Message Integrity Check(s) (one-way hash) of the incoming message.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The Message Integrity Check(s) (one-way hash) of the incoming message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string MDNMICValue { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bw());
        return s;
      
    } 
  }

  /// <summary>
  /// The MDN-based receipt generated by the component.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The MDN-based receipt generated by the component.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public byte[] MDNReceiptB {
    get { return obj.bk(); }
  }
  /// <summary>
  /// The MDN-based receipt generated by the component.
  /// </summary>
  [Description("The MDN-based receipt generated by the component.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  public string MDNReceipt {
    // This is the text view of MDNReceiptB.
    get { return nsoftware.core.j2cs.ipe67a.a(obj.bk()); }
  }

  /// <summary>
  /// The name of the user agent performing the disposition.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The name of the user agent performing the disposition.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string MDNReportingUA { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.cf());
        return s;
      
    } 
    set {
      
        try {
          obj.x(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The level of end user interaction involved in sending the MDN.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The level of end user interaction involved in sending the MDN.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public As2receiverMDNSendingModes MDNSendingMode { 
    get {
      
        As2receiverMDNSendingModes e = (As2receiverMDNSendingModes) obj.b4();
        return e;
      
    } 
    set {
      
        try {
          obj.h((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The receipient for the Message Disposition Notification (MDN).
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The receipient for the Message Disposition Notification (MDN).")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string MDNTo { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bu());
        return s;
      
    } 
  }

  /// <summary>
  /// A warning to appear in the MDN .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("A warning to appear in the MDN .")]
  [Browsable(true)]
  [DefaultValue("")]
  public string MDNWarning { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bh());
        return s;
      
    } 
    set {
      
        try {
          obj.ae(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The message ID of the incoming message.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The message ID of the incoming message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string MessageId { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bf());
        return s;
      
    } 
  }

  /// <summary>
  /// A URL indicating how the receipt is to be delivered.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("A URL indicating how the receipt is to be delivered.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string ReceiptDeliveryOption { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bb());
        return s;
      
    } 
  }

  /// <summary>
  /// The AS2 headers to be returned with the receipt.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The AS2 headers to be returned with the receipt.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string ReceiptHeaders { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.b6());
        return s;
      
    } 
    set {
      
        try {
          obj.af(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The textual message to be included in the receipt.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The textual message to be included in the receipt.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string ReceiptMessage { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.br());
        return s;
      
    } 
    set {
      
        try {
          obj.z(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The protocol used to sign the outgoing MDN receipt.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The protocol used to sign the outgoing MDN receipt.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  [DefaultValue(0)]
  public As2receiverReceiptSigningProtocols ReceiptSigningProtocol { 
    get {
      
        // The cast is unchecked, as with the other enum getters.
        As2receiverReceiptSigningProtocols e = (As2receiverReceiptSigningProtocols) obj.cc();
        return e;
      
    } 
    set {
      
        try {
          obj.l((int) value);
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The HTTP request to be processed.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The HTTP request to be processed.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public byte[] RequestB {
    // Request and RequestB share one buffer, so setting either one replaces the other.
    get { return obj.b2(); }
    set {
      try {
         obj.h(value);
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }
  /// <summary>
  /// The HTTP request to be processed.
  /// </summary>
  [Description("The HTTP request to be processed.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public string Request {
    get { return nsoftware.core.j2cs.ipe67a.a(obj.b2()); }
    set {
      try {
         // The string goes through the same byte conversion as the other text/byte pairs, so
         // binary request bodies should be set as bytes.
         obj.h(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }

  /// <summary>
  /// Loads only value[offset .. offset+length) as the request, in the same way as RequestB.
  /// </summary>
  public void SetRequest(byte[] value, int offset, int length) {
    try {
       obj.g(value, offset, length);
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }     

  
  /// <summary>
  /// The Message Integrity Check algorithm(s) requested by the client, if any.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The Message Integrity Check algorithm(s) requested by the client, if any.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string RequestedMICAlgorithms { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.cg());
        return s;
      
    } 
  }

  /// <summary>
  /// The signing protocol requested by the client, if any.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The signing protocol requested by the client, if any.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string RequestedSigningProtocol { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.b3());
        return s;
      
    } 
  }

  /// <summary>
  /// The HTTP headers in the AS2 request.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The HTTP headers in the AS2 request.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string RequestHeaders { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bs());
        return s;
      
    } 
    set {
      
        try {
          obj.y(nsoftware.core.j2cs.ipe67d.a(value));
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
      
    } 
  }

  /// <summary>
  /// The result of invoking <see cref="ParseRequest">ParseRequest</see> .
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The result of invoking ParseRequest .")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue(-1)]
  public int ScanResult { 
    get {
      
        // The declared default is -1, which differs from the 0 default used by the other integer
        // properties.
        int i = obj.bl();
        return (int) i;
      
    } 
  }

  /// <summary>
  /// The MIME type of the signature (if any).
  /// </summary>
  [Category("AS2Receiver")]
  [Description("The MIME type of the signature (if any).")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  [DefaultValue("")]
  public string SignatureType { 
    get {
      
        string s = nsoftware.core.j2cs.ipe67d.a(obj.bg());
        return s;
      
    } 
  }

  /// <summary>
  /// Your trading partner's certificate.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("Your trading partner's certificate.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public byte[] SignerCertB {
    get { return obj.cb(); }
    set {
      try {
         obj.d(value);
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }
  /// <summary>
  /// Your trading partner's certificate.
  /// </summary>
  [Description("Your trading partner's certificate.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public string SignerCert {
    // This is the text view of the same buffer as SignerCertB.
    get { return nsoftware.core.j2cs.ipe67a.a(obj.cb()); }
    set {
      try {
         obj.d(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }

  /// <summary>
  /// Loads only value[offset .. offset+length) as the signer certificate.
  /// </summary>
  public void SetSignerCert(byte[] value, int offset, int length) {
    try {
       obj.d(value, offset, length);
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }     


  /// <summary>
  /// For sending HTTPS asynchronous MDNs, a server certificate to unconditionally accept.
  /// </summary>
  [Category("AS2Receiver")]
  [Description("For sending HTTPS asynchronous MDNs, a server certificate to unconditionally accept.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(false)]
  public byte[] SSLAcceptServerCertB {
    get { return obj.ai(); }
    set {
      try {
         obj.b(value);
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }
  /// <summary>
  /// For sending HTTPS asynchronous MDNs, a server certificate to unconditionally accept.
  /// </summary>
  [Description("For sending HTTPS asynchronous MDNs, a server certificate to unconditionally accept.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Browsable(true)]
  public string SSLAcceptServerCert {
    // This is the text view of the same buffer as SSLAcceptServerCertB.
    get { return nsoftware.core.j2cs.ipe67a.a(obj.ai()); }
    set {
      try {
         obj.b(nsoftware.core.j2cs.ipe67a.a(value));
      }
      catch(nsoftware.core.ipe67y e) {
        throw new SynoVelAs2receiverException(e);
      }
    }
  }

  /// <summary>
  /// Loads only value[offset .. offset+length) as the server certificate to accept.
  /// </summary>
  public void SetSSLAcceptServerCert(byte[] value, int offset, int length) {
    try {
       obj.a(value, offset, length);
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }     
  /// <summary>
  /// Sets or retrieves a configuration setting.
  /// </summary>
  public string Config(string configurationString) {
    // Core errors surface as SynoVelAs2receiverException, the same wrapping every public member
    // uses.
    try {
      return nsoftware.core.j2cs.ipe67d.a(obj.bi(nsoftware.core.j2cs.ipe67d.a(configurationString)));
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }
  /// <summary>
  /// This is static so that all instances share one lock when they take over LicenseManager's
  /// context.
  /// </summary>
  static readonly object licenseManagerLock = new object();

  /// <summary>
  /// Sends an HTTP acknowledge in response to an incoming one-way client request.
  /// </summary>
  public void AckRequest() {
    try {
      obj.b1();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Generates the MDN receipt.
  /// </summary>
  public void CreateMDNReceipt() {
    try {
      obj.a2();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Parses message headers.
  /// </summary>
  public void ParseHeaders() {
    try {
      obj.bv();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Parses the request for attachments, data, and some header values.
  /// </summary>
  public void ParseRequest() {
    try {
      obj.ch();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Processes the AS2 request.
  /// </summary>
  public void ProcessRequest() {
    try {
      obj.a3();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Gets a new HTTP request from the connection.
  /// </summary>
  public void ReadRequest() {
    try {
      obj.aw();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Returns the value of an HTTP request header.
  /// </summary>
  public string RequestHeader(string header) {
    try {
      return nsoftware.core.j2cs.ipe67d.a(obj.u(nsoftware.core.j2cs.ipe67d.a(header)));
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
      
  }

  /// <summary>
  /// Asynchronously sends the MDN to the given URL.
  /// </summary>
  public void SendAsyncMDN(string URL, byte[] MDNReceipt) {
    try {
      // MDNReceipt is passed as raw bytes, not the text form, so binary signed receipts go out
      // unchanged.
      obj.b(nsoftware.core.j2cs.ipe67d.a(URL), MDNReceipt);
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Sends the MDN receipt back to the client.
  /// </summary>
  public void SendResponse() {
    try {
      obj.ay();
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// Sets an MDN field to a specified value.
  /// </summary>
  public void SetMDNField(string fieldName, string fieldValue) {
    try {
      // Both name and value are converted to core strings before the call. Errors from the core
      // come back wrapped like every other call.
      obj.b(nsoftware.core.j2cs.ipe67d.a(fieldName), nsoftware.core.j2cs.ipe67d.a(fieldValue));
    }
    catch(nsoftware.core.ipe67y e) {
      throw new SynoVelAs2receiverException(e);
    }
  }

  /// <summary>
  /// The attached items received in the request.
  /// </summary>
  public class AttachmentIndexer {
    private nsoftware.core.ipe67fg obj = null;
    /// <summary>
    /// The parameter is typed as object but must be the core instance. Any other type fails the
    /// cast here.
    /// </summary>
    internal AttachmentIndexer(object obj) {
      this.obj = (nsoftware.core.ipe67fg) obj;
    }


  /// <summary>
  /// Index validation is left to the core. Its errors are rethrown as the component's exception
  /// type.
  /// </summary>
  public string this[int index] {
      get {
        
        try {
          string s = nsoftware.core.j2cs.ipe67d.a(obj.p(index));
          return s;
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
        
      }
    }

  }

  /// <summary>
  /// The MIME type of the received attachment.
  /// </summary>
  public class AttachmentTypeIndexer {
    private nsoftware.core.ipe67fg obj = null;
    /// <summary>
    /// Same shape as AttachmentIndexer, and it reads from the same core instance.
    /// </summary>
    internal AttachmentTypeIndexer(object obj) {
      this.obj = (nsoftware.core.ipe67fg) obj;
    }


  /// <summary>
  /// The index refers to the same attachment positions used by Attachment, so a given index pairs a
  /// name with its MIME type.
  /// </summary>
  public string this[int index] {
      get {
        
        try {
          string s = nsoftware.core.j2cs.ipe67d.a(obj.k(index));
          return s;
        }
        catch(nsoftware.core.ipe67y e) {
          throw new SynoVelAs2receiverException(e);
        }
        
      }
    }

  }
}

}
