/*
 * Wraps a core.Synovel engine in a .NET Component that receives AS1 messages. Most properties, the
 * service methods and Config forward to the single obj instance. Along the way they convert .NET
 * strings to and from j2cs.synovel or j2cs.Bytes values, and where a try block is present they
 * rethrow core.SynoVelException as SynoVelAs1receiverException. The constructor creates obj with
 * this component as its callback target, writes default settings and then checks licensing. The
 * core raises events by calling the IDelegateIP methods, which copy their arguments into
 * event-args objects and invoke the public events. Dispose releases any held License and then obj.
 */
namespace nsoftware.SynoVel {
    #region Using

    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Net;
    using System.ComponentModel;
    using nsoftware.core;
    using j2cs = nsoftware.core.j2cs;

    #endregion

    #region As1receiver Declaration
    /// <summary>
    /// LicenseProviderAttribute tells LicenseManager.Validate which provider class to consult for
    /// this type, and DefaultEvent picks the event a designer wires up when the component is
    /// double-clicked.
    /// </summary>
    [LicenseProviderAttribute(typeof(As1receiverExtraValues))]
    [DefaultEvent("OnSSLStatus")]
     public class As1receiver : System.ComponentModel.Component, core.IDelegateIP {
        #region Private
        /// <summary>
        /// The one engine behind the component: both indexers hold the same reference, so every
        /// setting and result lives there and not in fields of this class.
        /// </summary>
        internal core.Synovel obj;
        /// <summary>
        /// Static key passed to LicenseManager.LockContext and UnlockContext; the unlock must use
        /// the same object as the lock, and being static it is shared by all instances in the
        /// process.
        /// </summary>
        private static readonly Object licenseManagerLock = new Object();
        #endregion

        #region HttpContext Retrieval

        /// <summary>
        /// Returns the context as object so no caller's signature names a System.Web type; only
        /// FromLocalHostBase casts it back to HttpContext, and the constructor merely tests it for
        /// null.
        /// </summary>
        private object GetHttpContextBase() {
            // this is deliberately in a separate function, because it requires
            // ASP.NET to be installed (the System.Web dll needs to be present).
            object context = System.Web.HttpContext.Current;
            return context;
        }

        private object GetHttpContext() {
            // returns null if HttpContext is not found.
            // this function first calls GetHttpContextBase(), which is
            // a separate function so that we can catch errors raised if
            // ASP.NET is not installed (the System.Web dll isn't present).
            // code in this separate function will get JIT'ed only if the
            // user is calling from ASP.NET, which guarantees System.Web is present.
            try {
                return GetHttpContextBase();
            } catch {
                // Any exception, including a failure to load System.Web, becomes null, so callers
                // treat "no ASP.NET" and "not inside a request" the same way.
                return null;
            }
        }

        private bool FromLocalHostBase() {
            object httpContext = GetHttpContext();
            if (httpContext != null) {
                try { // this try/catch catches errors due to network failure, security settings, etc.
                    // Check whether this is a web app. Look for IP addresses to determine source of request.
                    HttpContext thehttpContext = (HttpContext)httpContext;
                    // Only AddressList[0] is compared, so on a machine with several addresses the
                    // first check matches only a client using the one listed first; a DNS failure
                    // here drops into the catch below and gives false.
                    string estr = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString();

                    // skip the check when running locally.
                    if (thehttpContext.Request.UserHostAddress.Equals(estr))
                        return true;

                    // check for localhost (127.x works always).
                    if (thehttpContext.Request.UserHostAddress.StartsWith("127.0.0."))
                        return true;

                } catch (Exception) {
                }
            }
            // Reached when there is no context, when neither address check matched, or after an
            // exception was swallowed above.
            return false;
        }

        /// <summary>
        /// Second guard that turns any exception escaping FromLocalHostBase into false, including
        /// one raised while that method is being compiled because it names the HttpContext type.
        /// </summary>
        private bool FromLocalHost() {
            try {
                return FromLocalHostBase();
            } catch {
            }
            return false;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the container overload with null, which passes a null init string, so
        /// licensing falls through to the LicenseManager paths in the main constructor.
        /// </summary>
        public As1receiver()
            : this((IContainer)null) {
        }
        
        /// <summary>
        /// A non-null container gets this component added to it, so the container's own disposal
        /// will also dispose this component.
        /// </summary>
        public As1receiver(IContainer container)
            : this(container, null) {
        }

        /// <summary>
        /// A non-null initstr makes the main constructor license through SynoVelActivator with that
        /// string and skip every HttpContext and LicenseManager check.
        /// </summary>
        public As1receiver(String initstr)
            : this((IContainer)null, initstr) {
        }
		
        /// <summary>
        /// Holds the License returned by LicenseManager.Validate on the plain non-ASP.NET path
        /// only; Dispose releases it, and it stays null on the init-string, local-host and ASP.NET
        /// paths.
        /// </summary>
        private License lob = null;
        /// <summary>
        /// Order matters: obj is created first because the indexers capture it and every default is
        /// written to it. A core.SynoVelException from creating obj or from any default setter is
        /// caught and ignored, leaving the settings after the failing call at whatever the core
        /// starts with. The licensing checks run after that block whether or not it completed.
        /// </summary>
        public As1receiver(IContainer container, String initstr) {
            String iss = initstr; // for license verification

            // Adding to the container happens before obj exists, so the container holds this
            // component even if the engine setup below fails.
            if (container != null)
                container.Add(this);

            try {
                // Passes this component twice; because it implements core.IDelegateIP, the engine
                // has a target for the Fire methods further down.
                obj = new core.Synovel(this, this);

                // Both indexers are built around the same obj, so Attachment[i] and
                // AttachmentType[i] read from the same engine state as every property here.
                Attachment = new AttachmentIndexer(obj);
                AttachmentType = new AttachmentTypeIndexer(obj);

                // The main certificate store starts as the bytes of the text "MY", written through
                // the same SetCertStoreB entry point that the CertStoreB and CertStore setters
                // use.
                obj.SetCertStoreB(core.JNILocator.BytesOf(j2cs.synovel.fromNETString("MY")));
                // Numeric defaults are raw integers; the enum properties cast them back, so
                // CertStoreType first reads as whichever As1receiverCertStoreTypes member has the
                // value 0.
                obj.SetCertStoreType(0);
                obj.SetCertStorePassword(j2cs.synovel.fromNETString(""));
                obj.SetCertSubject(j2cs.synovel.fromNETString(""));
                // ErrorProcessingFlags and ErrorReportingFlags both start at 0, the same value
                // their DefaultValue attributes declare for the designer.
                obj.SetErrorProcessingFlags(0);
                obj.SetErrorReportingFlags(0);
                obj.SetFirewallHost(j2cs.synovel.fromNETString(""));
                obj.SetFirewallPassword(j2cs.synovel.fromNETString(""));
                obj.SetFirewallPort(0);
                obj.SetFirewallType(0);
                obj.SetFirewallUser(j2cs.synovel.fromNETString(""));
                obj.SetFrom(j2cs.synovel.fromNETString(""));
                obj.SetLogDirectory(j2cs.synovel.fromNETString(""));
                obj.SetMailServer(j2cs.synovel.fromNETString(""));
                obj.SetMDNMICAlgorithm(0);
                obj.SetMDNReportingUA(j2cs.synovel.fromNETString(""));
                obj.SetMDNSendingMode(0);
                obj.SetMDNWarning(j2cs.synovel.fromNETString(""));
                obj.SetPassword(j2cs.synovel.fromNETString(""));
                obj.SetReceiptHeaders(j2cs.synovel.fromNETString(""));
                obj.SetReceiptMessage(j2cs.synovel.fromNETString(""));
                // Request starts as an empty byte array rather than null, so RequestB first
                // returns whatever the core gives back for an empty input.
                obj.SetRequestB(new byte[0]);
                obj.SetRequestHeaders(j2cs.synovel.fromNETString(""));
                obj.SetSendTo(j2cs.synovel.fromNETString(""));
                // The SSL certificate store gets the same "MY" default as the main store, but is
                // kept separately in obj and changed only through the SSLCertStore members.
                obj.SetSSLCertStoreB(core.JNILocator.BytesOf(j2cs.synovel.fromNETString("MY")));
                obj.SetSSLCertStorePassword(j2cs.synovel.fromNETString(""));
                obj.SetSSLCertStoreType(0);
                obj.SetSSLCertSubject(j2cs.synovel.fromNETString(""));
                // SSLStartMode is the only non-zero numeric default written here; reading
                // SSLStartMode casts this raw 3 back to As1receiverSSLStartModes.
                obj.SetSSLStartMode(3);
                obj.SetUser(j2cs.synovel.fromNETString(""));
            } catch ( core.SynoVelException e ) {
            }

            // Licensing takes one of four routes. An init string goes straight to
            // SynoVelActivator. Otherwise a request from the local host skips licensing entirely.
            // An ASP.NET request in runtime usage mode takes the swapped-context path. Anything
            // else calls LicenseManager.Validate and keeps the result in lob.
            if (iss != null)
                core.SynoVelActivator.CreateInstance(96, typeof(As1receiver), iss);
            else if (!FromLocalHost()) {
                // Both conditions must hold for the swapped-context path; with no HttpContext, or
                // outside runtime usage mode such as in a designer, the plain Validate in the else
                // branch is used.
                if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
                    lock (typeof(LicenseManager)) { // acquire set of System.ComponentModel.LicenseManager.CurrentContext in a thread-safe manner.
                        // swap out the CurrentContext
                        LicenseContext oldContext = LicenseManager.CurrentContext;
                        try {
                            // core.RuntimeLicenseContext stands in as the current context for just
                            // this one Validate call; oldContext keeps the previous one for the
                            // finally block.
                            LicenseManager.CurrentContext = new core.RuntimeLicenseContext();
                            LicenseManager.LockContext(licenseManagerLock); // needed to make sure the call to Validate (which will cause us to re-enter our own code) is allowed.
                            // The License returned here is not stored, so lob stays null on the
                            // ASP.NET path and Dispose has no license to release for it.
                            LicenseManager.Validate(typeof(As1receiver), this);
                        }
                        catch (Exception ex) {
                            int res = 0;
                            // Any exception from validation on this path is handled by calling
                            // SynoVelActivator with a zeroed res passed by reference in place of
                            // an init string; the exception itself is not rethrown from here.
                            core.SynoVelActivator.CreateInstance(96, typeof(As1receiver), ref res);
                        } finally {
                            // Runs whether Validate succeeded or threw; UnlockContext must be
                            // given the same key object that LockContext received.
                            LicenseManager.UnlockContext(licenseManagerLock); // make sure there aren't extra locks out.
                            LicenseManager.CurrentContext = oldContext; // re-swap out the runtime license context for the original one
                        }
                    }
                } else
                    lob = LicenseManager.Validate(typeof(As1receiver), this);
            }
        }

        /// <summary>
        /// Releases the License first, then the engine, then lets Component finish its own
        /// disposal. Setting lob to null means a second Dispose call skips the license and goes
        /// straight to obj.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if (lob != null) {
                lob.Dispose();
                lob = null;
            }
            obj.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region About

        /// <summary>
        /// About returns an empty string and ignores assignments; it exists so the property grid
        /// can open the editor named in EditorAttribute, shown with its name in parentheses.
        /// </summary>
        [ParenthesizePropertyName(true)]
        [EditorAttribute(typeof(nsoftware.SynoVel.AboutAs1receiverTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string About { get { return ""; } set { } }

#endregion
        #region Events
		
		/// <summary>
		/// Each event has its own delegate type taking the component as sender and a matching
		/// As1receiver event-args class; these types are nested, so callers name them through
		/// As1receiver.
		/// </summary>
		public delegate void OnConnectionStatusHandler(Object sender, As1receiverConnectionStatusEventArgs e);
		
		public delegate void OnEndTransferHandler(Object sender, As1receiverEndTransferEventArgs e);
		
		public delegate void OnErrorHandler(Object sender, As1receiverErrorEventArgs e);
		
		public delegate void OnHeaderHandler(Object sender, As1receiverHeaderEventArgs e);
		
		public delegate void OnPITrailHandler(Object sender, As1receiverPITrailEventArgs e);
		
		public delegate void OnStartTransferHandler(Object sender, As1receiverStartTransferEventArgs e);
		
		public delegate void OnTransferHandler(Object sender, As1receiverTransferEventArgs e);
		
		public delegate void OnSSLServerAuthenticationHandler(Object sender, As1receiverSSLServerAuthenticationEventArgs e);
		
		public delegate void OnSSLStatusHandler(Object sender, As1receiverSSLStatusEventArgs e);

		/// <summary>
		/// The Description attributes feed the designer's property grid; within this class each
		/// event is raised only from its matching IDelegateIP method below.
		/// </summary>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus;
		
		[Description("Fired when the message text completes transferring.")]
		public event OnEndTransferHandler OnEndTransfer;
		
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		
		[Description("Fired for every message header being retrieved.")]
		public event OnHeaderHandler OnHeader;
		
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail;
		
		[Description("Fired when the message text starts transferring (on either a send or receive).")]
		public event OnStartTransferHandler OnStartTransfer;
		
		[Description("Fired while the message text gets transferred to or from MailServer .")]
		public event OnTransferHandler OnTransfer;
		
		[Description("Fired after the server presents its certificate to the client.")]
		public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication;
		
		[Description("Shows the progress of the secure connection.")]
		public event OnSSLStatusHandler OnSSLStatus;

        /// <summary>
        /// Called by the engine. Both core strings are converted with toNETString, and the boxing
        /// round trip on statusCode leaves its value unchanged. With no subscriber no args object
        /// is built. A handler exception is caught and dropped so it never reaches the engine, but
        /// handlers later in the same multicast list are not run after one throws.
        /// </summary>
        void core.IDelegateIP.FireConnectionStatus(j2cs.synovel connectionEvent, int statusCode, j2cs.synovel description) {
            if (OnConnectionStatus != null) {
                As1receiverConnectionStatusEventArgs e = new As1receiverConnectionStatusEventArgs();
                e._ConnectionEvent = j2cs.synovel.toNETString(connectionEvent);
                e._StatusCode = (System.Int32)((object)statusCode);
                e._Description = j2cs.synovel.toNETString(description);
                try {
                    OnConnectionStatus(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// Carries no data, so an empty args object is enough; the same no-subscriber skip and
        /// exception swallowing apply as in FireConnectionStatus.
        /// </summary>
        void core.IDelegateIP.FireEndTransfer() {
            if (OnEndTransfer != null) {
                As1receiverEndTransferEventArgs e = new As1receiverEndTransferEventArgs();
                try {
                    OnEndTransfer(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// Errors reported through this callback reach callers as the OnError event rather than as
        /// an exception; errorCode passes through unchanged and description is converted to a .NET
        /// string.
        /// </summary>
        void core.IDelegateIP.FireError(int errorCode, j2cs.synovel description) {
            if (OnError != null) {
                As1receiverErrorEventArgs e = new As1receiverErrorEventArgs();
                e._ErrorCode = (System.Int32)((object)errorCode);
                e._Description = j2cs.synovel.toNETString(description);
                try {
                    OnError(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// Receives one field and value pair per call, converted separately, so a handler sees each
        /// header name alongside its own value.
        /// </summary>
        void core.IDelegateIP.FireHeader(j2cs.synovel field, j2cs.synovel value) {
            if (OnHeader != null) {
                As1receiverHeaderEventArgs e = new As1receiverHeaderEventArgs();
                e._Field = j2cs.synovel.toNETString(field);
                e._Value = j2cs.synovel.toNETString(value);
                try {
                    OnHeader(this, e);
                } catch(Exception) {}
            }
        }

        /// <summary>
        /// direction is passed through as a plain int; this class gives no meaning to its values,
        /// and message is converted to a .NET string.
        /// </summary>
        void core.IDelegateIP.FirePITrail(int direction, j2cs.synovel message) {
            if (OnPITrail != null) {
                As1receiverPITrailEventArgs e = new As1receiverPITrailEventArgs();
                e._Direction = (System.Int32)((object)direction);
                e._Message = j2cs.synovel.toNETString(message);
                try {
                    OnPITrail(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// Paired with FireEndTransfer around the FireTransfer progress calls; like it, this
        /// carries no data in its args.
        /// </summary>
        void core.IDelegateIP.FireStartTransfer() {
            if (OnStartTransfer != null) {
                As1receiverStartTransferEventArgs e = new As1receiverStartTransferEventArgs();
                try {
                    OnStartTransfer(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// bytesTransferred stays a 64-bit value end to end, so counts above the Int32 range reach
        /// handlers intact.
        /// </summary>
        void core.IDelegateIP.FireTransfer(long bytesTransferred) {
            if (OnTransfer != null) {
                As1receiverTransferEventArgs e = new As1receiverTransferEventArgs();
                e._BytesTransferred = (System.Int64)((object)bytesTransferred);
                try {
                    OnTransfer(this, e);
                } catch(Exception) {}
            }
        }
        
        /// <summary>
        /// accept is a one-element array used as an in/out slot: the args start from accept[0], and
        /// e._Accept is written back after the handler returns. certEncoded is handed over as the
        /// same array reference, since the cast does not copy it. With no subscriber accept[0]
        /// keeps the value the engine passed in.
        /// </summary>
        void core.IDelegateIP.FireSSLServerAuthentication(byte[] certEncoded, j2cs.synovel certSubject, j2cs.synovel certIssuer, j2cs.synovel status, bool[] accept) {
            if (OnSSLServerAuthentication != null) {
                As1receiverSSLServerAuthenticationEventArgs e = new As1receiverSSLServerAuthenticationEventArgs();
                e._CertEncodedB = (byte[])((object)certEncoded);
                e._CertSubject = j2cs.synovel.toNETString(certSubject);
                e._CertIssuer = j2cs.synovel.toNETString(certIssuer);
                e._Status = j2cs.synovel.toNETString(status);
                // Requires accept to hold at least one element; only index 0 is ever read or
                // written.
                e._Accept = (bool)((object)accept[0]);
                try {
                    OnSSLServerAuthentication(this, e);
                } catch(Exception) {}
                // Runs even when the handler threw, because the catch above swallows the
                // exception; a value the handler set before throwing still reaches the engine.
                accept[0] = (bool)e._Accept;
            }
        }
        
        /// <summary>
        /// Progress text only; nothing is read back from the args after the handler returns.
        /// </summary>
        void core.IDelegateIP.FireSSLStatus(j2cs.synovel message) {
            if (OnSSLStatus != null) {
                As1receiverSSLStatusEventArgs e = new As1receiverSSLStatusEventArgs();
                e._Message = j2cs.synovel.toNETString(message);
                try {
                    OnSSLStatus(this, e);
                } catch(Exception) {}
            }
        }
#endregion

        #region Service Methods

        /// <summary>
        /// Connects to the mail server.
        /// </summary>			
        public void Connect() {
            // Every service method forwards to the core and rewraps core.SynoVelException as
            // SynoVelAs1receiverException; other exception types pass through unchanged.
            try {
                obj.connect();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Creates the MDN receipt.
        /// </summary>			
        public void CreateMDNReceipt() {
            try {
                obj.createMDNReceipt();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Deletes the specified message from the incoming mail server.
        /// </summary>			
        public void DeleteMessage() {
            try {
                // No message number is passed in, so the engine can only act on its own state,
                // which is where the MailMessageNumber setter stores its value.
                obj.deleteMessage();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Disconnects from the mail server.
        /// </summary>			
        public void Disconnect() {
            try {
                obj.disconnect();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Parses the headers of the AS1 request.
        /// </summary>			
        public void ParseHeaders() {
            try {
                // Forwards with no arguments; the headers it works on are whatever obj already
                // holds, such as those written through RequestHeaders.
                obj.parseHeaders();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Parses the AS1 request.
        /// </summary>			
        public void ParseRequest() {
            try {
                // Forwards with no arguments; the request it parses is the one already stored in
                // obj through Request, RequestB or SetRequest.
                obj.parseRequest();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Processes the AS1 request.
        /// </summary>			
        public void ProcessRequest() {
            try {
                // Takes no arguments, so ErrorProcessingFlags and the other settings already
                // stored on obj are the only inputs this class supplies.
                obj.processRequest();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Reads in the AS1 request.
        /// </summary>			
        public void ReadRequest() {
            try {
                obj.readRequest();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Sends the response.
        /// </summary>			
        public void SendResponse() {
            try {
                obj.sendResponse();
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }

        #endregion
        #region Configuration Control

        /// <summary>
        /// Sets or retrieves a configuration setting.
        /// </summary>
        /// <param name="configurationString">The configuration setting to set of retrieve.</param>
        public string Config(string configurationString) {
            // Both directions go through j2cs.synovel conversion, and the syntax of the string and
            // the meaning of the result are left to obj.config. retval is declared before the try
            // so the return can follow it, since the catch always throws.
            string retval;
            try {
                retval = j2cs.synovel.toNETString(obj.config(j2cs.synovel.fromNETString(configurationString)));
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
            return retval;
        }

        #endregion
        #region Indexed Properties


        /// <summary>
        /// Lets callers write Attachment[i]. It keeps its own reference to the component's engine
        /// and asks it on every access, so it reflects the current attachments rather than a
        /// snapshot taken when it was built.
        /// </summary>
        public class AttachmentIndexer {
            private nsoftware.core.Synovel obj;
            /// <summary>
            /// Takes object and casts it; anything other than a core.Synovel fails here with an
            /// InvalidCastException, and because the constructor is internal only this assembly can
            /// build one.
            /// </summary>
            internal AttachmentIndexer(Object obj) {
                this.obj = (nsoftware.core.Synovel) obj;
            }
            
            /// <summary>
            /// The index goes to obj.getAttachment unchecked, so the valid range and the
            /// out-of-range behaviour are the engine's; AttachmentCount reports how many
            /// attachments obj holds.
            /// </summary>
            public string this[int index] {
                get {
                    try {
                        return j2cs.synovel.toNETString(obj.getAttachment(index));
                    } catch (core.SynoVelException e) {
                        throw new SynoVelAs1receiverException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Assigned once in the constructor; the public setter lets callers swap in another
        /// indexer, but only code in this assembly can create one.
        /// </summary>
        public AttachmentIndexer Attachment { get; set; }

        /// <summary>
        /// The number of attachments received along with the EDI data.
        /// </summary>
        [Description("The number of attachments received along with the EDI data.")]
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AttachmentCount {
            // No try block here, so a core.SynoVelException from the engine reaches callers
            // unwrapped; the same holds for every property getter below, whereas the setters
            // rewrap.
            get {
                int retval =
                    obj.getAttachmentCount();
                return retval;
            }
        }


        /// <summary>
        /// Works like AttachmentIndexer but reads getAttachmentType; both index into the same obj,
        /// so one index addresses the same position in each.
        /// </summary>
        public class AttachmentTypeIndexer {
            private nsoftware.core.Synovel obj;
            internal AttachmentTypeIndexer(Object obj) {
                this.obj = (nsoftware.core.Synovel) obj;
            }
            
            public string this[int index] {
                get {
                    try {
                        return j2cs.synovel.toNETString(obj.getAttachmentType(index));
                    } catch (core.SynoVelException e) {
                        throw new SynoVelAs1receiverException(e);
                    }
                }
            }
        }
        public AttachmentTypeIndexer AttachmentType { get; set; }
        #endregion

        #region Object Properties
        /// <summary>
        /// The certificate store for your certificate.
        /// </summary>
        [Description("The certificate store for your certificate.")]
        [Category("AS1Receiver")]
        [Browsable(false)]
        public byte[] CertStoreB {
            // Returns whatever array obj gives back; CertStoreB and CertStore share one stored
            // value, so a change through either is seen by both.
            get {
                byte[] retval =
                    obj.getCertStoreB();
                return retval;
            }
            // Writes the bytes unchanged; the constructor seeds this same value with "MY".
            set {
                try {
                    obj.SetCertStoreB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// The certificate store for your certificate.
        /// </summary>
        [Description("The certificate store for your certificate.")]
        [Browsable(true)]
        public string CertStore {
            // Decodes the shared byte value with j2cs.Bytes.toNETString, so this is a text view of
            // CertStoreB rather than a separate setting.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getCertStoreB());
                return retval;
            }
            set {
                try {
                    // Encodes with j2cs.Bytes.fromNETString and replaces what CertStoreB returns,
                    // since both go through SetCertStoreB.
                    obj.SetCertStoreB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Stores only length bytes starting at offset; for example offset 4 and length 8 on a
        /// 20-byte array stores bytes 4 through 11. This calls the lower-case setCertStoreB entry
        /// point, not the SetCertStoreB used by the properties.
        /// </summary>
        public void SetCertStore(byte[] value, int offset, int length) {
            try {
                obj.setCertStoreB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// The password for the certificate store (if any).
        /// </summary>
        [Description("The password for the certificate store (if any).")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DefaultValue("")]
        public string CertStorePassword {
            // Set to an empty string by the constructor; the password is stored in obj and is not
            // checked against the store here.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getCertStorePassword());
                return retval;
            }
            set {
                try {
                    obj.SetCertStorePassword(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The type of certificate store for CertStore .
        /// </summary>
        [DefaultValue(As1receiverCertStoreTypes.cstUser)]
        [Description("The type of certificate store for CertStore .")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        public As1receiverCertStoreTypes CertStoreType {
            // The int from obj is cast straight to the enum; C# does not validate such casts, so
            // an int with no named member comes back as that number typed as
            // As1receiverCertStoreTypes.
            get {
                As1receiverCertStoreTypes retval = (As1receiverCertStoreTypes) ((int)obj.getCertStoreType());
                return retval;
            }
            set {
                try {
                    // The enum is cast to int unchecked, so any value, including one with no named
                    // member, is handed to the engine, which alone decides whether to reject it.
                    obj.SetCertStoreType((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The subject of the your certificate.
        /// </summary>
        [Description("The subject of the your certificate.")]
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DefaultValue("")]
        public string CertSubject {
            // Starts as an empty string from the constructor; the value is held by obj, which is
            // where any certificate lookup would read it.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getCertSubject());
                return retval;
            }
            set {
                try {
                    obj.SetCertSubject(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The compression format used on the incoming message.
        /// </summary>
        [Description("The compression format used on the incoming message.")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(As1receiverCompressionFormats.cfNone)]
        public As1receiverCompressionFormats CompressionFormat {
            // Read-only here: no setter exists, so this reports whatever format value obj holds,
            // cast to the enum without a range check.
            get {
                As1receiverCompressionFormats retval = (As1receiverCompressionFormats) ((int)obj.getCompressionFormat());
                return retval;
            }
        }


        /// <summary>
        /// Shows whether the component is connected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(false)]
        [Description("Shows whether the component is connected.")]
        [Category("AS1Receiver")]
        public bool Connected {
            // Reads the flag from obj; the setter writes it straight through, next to the separate
            // Connect and Disconnect methods on the same obj.
            get {
                bool retval =
                    obj.getConnected();
                return retval;
            }
            set {
                try {
                    // A core.SynoVelException from changing the connection state is rewrapped like
                    // the other setters.
                    obj.SetConnected(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The EDI data sent in Request .
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("The EDI data sent in Request .")]
        public byte[] EDIDataB {
            // Read-only and hidden from designer serialization because it holds message data, not
            // configuration; EDIData returns the same bytes as text.
            get {
                byte[] retval =
                    obj.getEDIDataB();
                return retval;
            }
        }

        /// <summary>
        /// The EDI data sent in Request .
        /// </summary>
        [Description("The EDI data sent in Request .")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EDIData {
            // Decodes the same bytes as EDIDataB with j2cs.Bytes.toNETString; there is no setter
            // in either form.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getEDIDataB());
                return retval;
            }
        }


        /// <summary>
        /// The type of EDI data received.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The type of EDI data received.")]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        public string EDIType {
            // Read-only string from obj; the constructor sets nothing for it, so before any
            // processing it reports the engine's initial value.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getEDIType());
                return retval;
            }
        }


        /// <summary>
        /// The MIME type of the encrypted data.
        /// </summary>
        [Description("The MIME type of the encrypted data.")]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [DefaultValue("")]
        public string EncryptionType {
            // Read-only, like the other results of processing; it reports the MIME type text obj
            // holds, not any enum value.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getEncryptionType());
                return retval;
            }
        }


        /// <summary>
        /// Flags controlling how errors affect ProcessRequest .
        /// </summary>
        [DefaultValue(0)]
        [Category("AS1Receiver")]
        [Description("Flags controlling how errors affect ProcessRequest .")]
        [Browsable(true)]
        public int ErrorProcessingFlags {
            // A plain int rather than an enum, so this class imposes no bit layout; the
            // constructor sets 0 and the engine interprets any other bits.
            get {
                int retval =
                    obj.getErrorProcessingFlags();
                return retval;
            }
            set {
                try {
                    obj.SetErrorProcessingFlags(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// Flags controlling how errors affect the MDN .
        /// </summary>
        [Description("Flags controlling how errors affect the MDN .")]
        [DefaultValue(0)]
        [Browsable(true)]
        [Category("AS1Receiver")]
        public int ErrorReportingFlags {
            // Kept separate from ErrorProcessingFlags on obj; both start at 0 from the constructor
            // and accept any int here.
            get {
                int retval =
                    obj.getErrorReportingFlags();
                return retval;
            }
            set {
                try {
                    obj.SetErrorReportingFlags(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// Name or IP address of firewall (optional).
        /// </summary>
        [Category("Firewall")]
        [DefaultValue("")]
        [Description("Name or IP address of firewall (optional).")]
        [Browsable(true)]
        public string FirewallHost {
            // FirewallHost, FirewallPassword, FirewallPort, FirewallType and FirewallUser are each
            // set to an empty string or 0 by the constructor and stored only on obj.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getFirewallHost());
                return retval;
            }
            set {
                try {
                    obj.SetFirewallHost(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// A password if authentication is to be used when connecting through the firewall.
        /// </summary>
        [DefaultValue("")]
        [Category("Firewall")]
        [Description("A password if authentication is to be used when connecting through the firewall.")]
        [Browsable(true)]
        public string FirewallPassword {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getFirewallPassword());
                return retval;
            }
            set {
                try {
                    obj.SetFirewallPassword(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// Port of the firewall to connect to.
        /// </summary>
        [DefaultValue(0)]
        [Category("Firewall")]
        [Description("Port of the firewall to connect to.")]
        [Browsable(true)]
        public int FirewallPort {
            // No range check here: any int, including a negative one, reaches SetFirewallPort, and
            // any rejection it raises as a core.SynoVelException is rewrapped.
            get {
                int retval =
                    obj.getFirewallPort();
                return retval;
            }
            set {
                try {
                    obj.SetFirewallPort(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// Determines the type of firewall to connect through.
        /// </summary>
        [DefaultValue(As1receiverFirewallTypes.fwNone)]
        [Category("Firewall")]
        [Description("Determines the type of firewall to connect through.")]
        [Browsable(true)]
        public As1receiverFirewallTypes FirewallType {
            // Cast from obj's int without validation; the constructor's raw 0 reads back as
            // whichever member of As1receiverFirewallTypes has value 0.
            get {
                As1receiverFirewallTypes retval = (As1receiverFirewallTypes) ((int)obj.getFirewallType());
                return retval;
            }
            set {
                try {
                    obj.SetFirewallType((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// A user name if authentication is to be used connecting through a firewall.
        /// </summary>
        [DefaultValue("")]
        [Category("Firewall")]
        [Description("A user name if authentication is to be used connecting through a firewall.")]
        [Browsable(true)]
        public string FirewallUser {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getFirewallUser());
                return retval;
            }
            set {
                try {
                    obj.SetFirewallUser(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The sender of the original message.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The sender of the original message.")]
        [Category("AS1Receiver")]
        public string From {
            // Writable and set to an empty string by the constructor; the value lives only in obj.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getFrom());
                return retval;
            }
            set {
                try {
                    obj.SetFrom(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The path to a directory for logging.
        /// </summary>
        [DefaultValue("")]
        [Category("AS1Receiver")]
        [Description("The path to a directory for logging.")]
        [Browsable(true)]
        public string LogDirectory {
            // An empty string from the constructor; the directory string is handed to the engine
            // as is, with no path checks in this class.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getLogDirectory());
                return retval;
            }
            set {
                try {
                    obj.SetLogDirectory(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The log file written.
        /// </summary>
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("AS1Receiver")]
        [Browsable(true)]
        [Description("The log file written.")]
        public string LogFile {
            // Read-only; LogDirectory is the writable setting, and this reports what obj holds,
            // hidden from designer serialization.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getLogFile());
                return retval;
            }
        }


        /// <summary>
        /// The value of the <i>Cc</i> header of the mail message.
        /// </summary>
        [DefaultValue("")]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The value of the Cc header of the mail message.")]
        [Browsable(true)]
        public string MailMessageCc {
            // The MailMessage properties are read-only views of obj's state; MailMessageNumber is
            // the only one with a setter.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageCc());
                return retval;
            }
        }


        /// <summary>
        /// The number of messages waiting in the mailbox.
        /// </summary>
        [DefaultValue(0)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The number of messages waiting in the mailbox.")]
        [Browsable(true)]
        public int MailMessageCount {
            // Read-only int from obj; the constructor sets nothing for it, so its value depends
            // entirely on the engine's state.
            get {
                int retval =
                    obj.getMailMessageCount();
                return retval;
            }
        }


        /// <summary>
        /// The message date for the currently selected message.
        /// </summary>
        [Description("The message date for the currently selected message.")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public string MailMessageDate {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageDate());
                return retval;
            }
        }


        /// <summary>
        /// The sender of the mail message.
        /// </summary>
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The sender of the mail message.")]
        [DefaultValue("")]
        public string MailMessageFrom {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageFrom());
                return retval;
            }
        }


        /// <summary>
        /// The message headers for the currently selected message.
        /// </summary>
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The message headers for the currently selected message.")]
        public string MailMessageHeaders {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageHeaders());
                return retval;
            }
        }


        /// <summary>
        /// The message number on the incoming mail server.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(0)]
        [Description("The message number on the incoming mail server.")]
        [Category("AS1Receiver")]
        public int MailMessageNumber {
            // The only writable MailMessage property; the value is stored on obj, where
            // DeleteMessage, which takes no arguments, can find it.
            get {
                int retval =
                    obj.getMailMessageNumber();
                return retval;
            }
            set {
                try {
                    obj.SetMailMessageNumber(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The value of the <i>ReplyTo</i> header of the mail message.
        /// </summary>
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The value of the ReplyTo header of the mail message.")]
        [DefaultValue("")]
        public string MailMessageReplyTo {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageReplyTo());
                return retval;
            }
        }


        /// <summary>
        /// The size of the mail message.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The size of the mail message.")]
        [DefaultValue(0)]
        [Browsable(true)]
        [Category("AS1Receiver")]
        public int MailMessageSize {
            // Returned as an int straight from obj, with no conversion or unit scaling in this
            // class.
            get {
                int retval =
                    obj.getMailMessageSize();
                return retval;
            }
        }


        /// <summary>
        /// The subject of the mail message.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [Description("The subject of the mail message.")]
        [Browsable(true)]
        public string MailMessageSubject {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageSubject());
                return retval;
            }
        }


        /// <summary>
        /// The text of the mail message.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The text of the mail message.")]
        public string MailMessageText {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageText());
                return retval;
            }
        }


        /// <summary>
        /// The recipient of the mail message.
        /// </summary>
        [Description("The recipient of the mail message.")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public string MailMessageTo {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageTo());
                return retval;
            }
        }


        /// <summary>
        /// The unique id of the mail message.
        /// </summary>
        [Description("The unique id of the mail message.")]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        public string MailMessageUID {
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailMessageUID());
                return retval;
            }
        }


        /// <summary>
        /// The address of your mail server.
        /// </summary>
        [Description("The address of your mail server.")]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        public string MailServer {
            // Set to an empty string by the constructor; the string is passed through unchanged,
            // with no format checks here.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMailServer());
                return retval;
            }
            set {
                try {
                    obj.SetMailServer(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The MDN generated by the component.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue("")]
        [Description("The MDN generated by the component.")]
        public string MDN {
            // Writable, yet not set by the constructor and hidden from both the property grid and
            // designer serialization, so it is only ever assigned in code.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMDN());
                return retval;
            }
            set {
                try {
                    obj.SetMDN(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The algorithm used to sign the outgoing MDN.
        /// </summary>
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DefaultValue(As1receiverMDNMICAlgorithms.mmNone)]
        [Description("The algorithm used to sign the outgoing MDN.")]
        public As1receiverMDNMICAlgorithms MDNMICAlgorithm {
            // Starts from the raw 0 written by the constructor; the getter and setter cast between
            // int and the enum without validating either way.
            get {
                As1receiverMDNMICAlgorithms retval = (As1receiverMDNMICAlgorithms) ((int)obj.getMDNMICAlgorithm());
                return retval;
            }
            set {
                try {
                    obj.SetMDNMICAlgorithm((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The Message Integrity Check(s) (one-way hash) of the incoming message.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The Message Integrity Check(s) (one-way hash) of the incoming message.")]
        public string MDNMICValue {
            // Read-only text from obj; the constructor sets nothing for it, so before any
            // processing it reports the engine's initial value.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMDNMICValue());
                return retval;
            }
        }


        /// <summary>
        /// The MDN-based receipt generated by the component.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("The MDN-based receipt generated by the component.")]
        public byte[] MDNReceiptB {
            // Byte form of the receipt; MDNReceipt decodes the same bytes as text, and neither
            // form has a setter.
            get {
                byte[] retval =
                    obj.getMDNReceiptB();
                return retval;
            }
        }

        /// <summary>
        /// The MDN-based receipt generated by the component.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The MDN-based receipt generated by the component.")]
        [Browsable(true)]
        public string MDNReceipt {
            // Decodes the bytes from getMDNReceiptB with j2cs.Bytes.toNETString on every read
            // rather than caching a copy.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getMDNReceiptB());
                return retval;
            }
        }


        /// <summary>
        /// The name of the user agent performing the disposition.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        [Description("The name of the user agent performing the disposition.")]
        public string MDNReportingUA {
            // Writable, starting as an empty string; this class only converts and forwards the
            // value.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMDNReportingUA());
                return retval;
            }
            set {
                try {
                    obj.SetMDNReportingUA(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The level of end user interaction involved in sending the MDN.
        /// </summary>
        [Description("The level of end user interaction involved in sending the MDN.")]
        [Browsable(true)]
        [DefaultValue(As1receiverMDNSendingModes.dsmAutomatic)]
        [Category("AS1Receiver")]
        public As1receiverMDNSendingModes MDNSendingMode {
            // Cast between int and the enum without checks; the constructor's raw 0 reads back as
            // whichever member has value 0.
            get {
                As1receiverMDNSendingModes retval = (As1receiverMDNSendingModes) ((int)obj.getMDNSendingMode());
                return retval;
            }
            set {
                try {
                    obj.SetMDNSendingMode((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The receipient for the Message Disposition Notification (MDN).
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The receipient for the Message Disposition Notification (MDN).")]
        [Browsable(true)]
        [DefaultValue("")]
        public string MDNTo {
            // Read-only, with no constructor default and hidden from serialization; it reports
            // whatever recipient obj holds.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMDNTo());
                return retval;
            }
        }


        /// <summary>
        /// A warning to appear in the MDN .
        /// </summary>
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DefaultValue("")]
        [Description("A warning to appear in the MDN .")]
        public string MDNWarning {
            // Writable, starting as an empty string; the text is stored on obj unchanged.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMDNWarning());
                return retval;
            }
            set {
                try {
                    obj.SetMDNWarning(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The message ID of the incoming message.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [Browsable(true)]
        [Description("The message ID of the incoming message.")]
        [Category("AS1Receiver")]
        public string MessageId {
            // Read-only string from obj; there is no setter, so callers cannot override the stored
            // message ID here.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getMessageId());
                return retval;
            }
        }


        /// <summary>
        /// The password for your incoming mail server.
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [Description("The password for your incoming mail server.")]
        public string Password {
            // Set to an empty string by the constructor; getter and setter only convert between
            // .NET and core strings.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getPassword());
                return retval;
            }
            set {
                try {
                    obj.SetPassword(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The headers to be returned with the receipt.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        [Description("The headers to be returned with the receipt.")]
        public string ReceiptHeaders {
            // Writable, starting as an empty string; the header text is forwarded without parsing
            // in this class.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getReceiptHeaders());
                return retval;
            }
            set {
                try {
                    obj.SetReceiptHeaders(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The textual message to be included in the receipt.
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        [Description("The textual message to be included in the receipt.")]
        public string ReceiptMessage {
            // Writable, starting as an empty string, and stored on obj next to ReceiptHeaders.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getReceiptMessage());
                return retval;
            }
            set {
                try {
                    obj.SetReceiptMessage(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The protocol used to sign the outgoing MDN receipt.
        /// </summary>
        [Description("The protocol used to sign the outgoing MDN receipt.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(As1receiverReceiptSigningProtocols.spNone)]
        [Category("AS1Receiver")]
        public As1receiverReceiptSigningProtocols ReceiptSigningProtocol {
            // Writable but not set by the constructor, and hidden from the property grid and
            // serialization; the enum is cast unchecked both ways.
            get {
                As1receiverReceiptSigningProtocols retval = (As1receiverReceiptSigningProtocols) ((int)obj.getReceiptSigningProtocol());
                return retval;
            }
            set {
                try {
                    obj.SetReceiptSigningProtocol((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The AS1 request to be processed.
        /// </summary>
        [Category("AS1Receiver")]
        [Description("The AS1 request to be processed.")]
        [Browsable(false)]
        public byte[] RequestB {
            // Holds the raw request bytes, starting as the empty array written by the constructor;
            // Request and SetRequest change this same value.
            get {
                byte[] retval =
                    obj.getRequestB();
                return retval;
            }
            set {
                try {
                    obj.SetRequestB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// The AS1 request to be processed.
        /// </summary>
        [Description("The AS1 request to be processed.")]
        [Browsable(true)]
        public string Request {
            // A j2cs.Bytes text view of RequestB: reading decodes the stored bytes, and writing
            // encodes the string and replaces them.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getRequestB());
                return retval;
            }
            set {
                try {
                    obj.SetRequestB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Stores only length bytes from offset; for example offset 0 and length 100 on a 250-byte
        /// buffer keeps the first 100 bytes. Range checks are the engine's, and failures are
        /// rewrapped.
        /// </summary>
        public void SetRequest(byte[] value, int offset, int length) {
            try {
                obj.setRequestB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// The Message Integrity Check algorithm(s) requested by the client, if any.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The Message Integrity Check algorithm(s) requested by the client, if any.")]
        public string RequestedMICAlgorithms {
            // Read-only text from obj, with no parsing of the algorithm list in this class.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getRequestedMICAlgorithms());
                return retval;
            }
        }


        /// <summary>
        /// The signing protocol requested by the client, if any.
        /// </summary>
        [Description("The signing protocol requested by the client, if any.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("AS1Receiver")]
        public string RequestedSigningProtocol {
            // Read-only, like RequestedMICAlgorithms; both report obj's state and are hidden from
            // serialization.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getRequestedSigningProtocol());
                return retval;
            }
        }


        /// <summary>
        /// The headers in the AS1 request.
        /// </summary>
        [Category("AS1Receiver")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The headers in the AS1 request.")]
        public string RequestHeaders {
            // Unlike most request-derived values this one is writable and starts as an empty
            // string from the constructor.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getRequestHeaders());
                return retval;
            }
            set {
                try {
                    obj.SetRequestHeaders(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The result of invoking ParseRequest .
        /// </summary>
        [Browsable(true)]
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(-1)]
        [Description("The result of invoking ParseRequest .")]
        public int ScanResult {
            // The DefaultValue of -1 only tells the designer what counts as unchanged; the value
            // itself always comes from obj.getScanResult.
            get {
                int retval =
                    obj.getScanResult();
                return retval;
            }
        }


        /// <summary>
        /// The recipient of the original message.
        /// </summary>
        [Category("AS1Receiver")]
        [Description("The recipient of the original message.")]
        [DefaultValue("")]
        [Browsable(true)]
        public string SendTo {
            // Writable, starting as an empty string; stored only on obj.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getSendTo());
                return retval;
            }
            set {
                try {
                    obj.SetSendTo(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The MIME type of the signature (if any).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [Description("The MIME type of the signature (if any).")]
        [DefaultValue("")]
        [Category("AS1Receiver")]
        public string SignatureType {
            // Read-only MIME type text from obj, hidden from serialization along with the other
            // processing results.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getSignatureType());
                return retval;
            }
        }


        /// <summary>
        /// Your trading partner's certificate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Category("AS1Receiver")]
        [Description("Your trading partner's certificate.")]
        public byte[] SignerCertB {
            // Neither SignerCertB nor SignerCert is shown in the property grid; both read and
            // write the same bytes on obj, and the constructor leaves them unset.
            get {
                byte[] retval =
                    obj.getSignerCertB();
                return retval;
            }
            set {
                try {
                    obj.SetSignerCertB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Your trading partner's certificate.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Your trading partner's certificate.")]
        public string SignerCert {
            // Converts with j2cs.Bytes in both directions, so assigning a string replaces the
            // bytes SignerCertB returns.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getSignerCertB());
                return retval;
            }
            set {
                try {
                    obj.SetSignerCertB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Slice setter like SetRequest: only length bytes from offset are stored, through the
        /// lower-case setSignerCertB entry point.
        /// </summary>
        public void SetSignerCert(byte[] value, int offset, int length) {
            try {
                obj.setSignerCertB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
        [Category("AS1Receiver")]
        public byte[] SSLAcceptServerCertB {
            // Both this and SSLAcceptServerCert read and write one byte value on obj, which the
            // constructor never sets.
            get {
                byte[] retval =
                    obj.getSSLAcceptServerCertB();
                return retval;
            }
            set {
                try {
                    obj.SetSSLAcceptServerCertB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
        [Browsable(true)]
        public string SSLAcceptServerCert {
            // Text view of SSLAcceptServerCertB via j2cs.Bytes; the setter replaces the stored
            // bytes.
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getSSLAcceptServerCertB());
                return retval;
            }
            set {
                try {
                    obj.SetSSLAcceptServerCertB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Stores only the given slice of value, through the lower-case setSSLAcceptServerCertB
        /// entry point.
        /// </summary>
        public void SetSSLAcceptServerCert(byte[] value, int offset, int length) {
            try {
                obj.setSSLAcceptServerCertB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// The SSL certificate (PEM/base64 encoded).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("SSL")]
        [Description("The SSL certificate (PEM/base64 encoded).")]
        public byte[] SSLCertEncodedB {
            // Not set by the constructor and hidden from the designer in both forms; byte and
            // string access share one stored value.
            get {
                byte[] retval =
                    obj.getSSLCertEncodedB();
                return retval;
            }
            set {
                try {
                    obj.SetSSLCertEncodedB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// The SSL certificate (PEM/base64 encoded).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The SSL certificate (PEM/base64 encoded).")]
        [Browsable(false)]
        public string SSLCertEncoded
        {
            get
            {
                // Decodes the shared bytes with j2cs.Bytes on each read.
                string retval =
                    j2cs.Bytes.toNETString(obj.getSSLCertEncodedB());
                return retval;
            }
            set {
                try {
                    obj.SetSSLCertEncodedB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Slice setter for the same value; offset and length select the bytes, with range checks
        /// left to the engine.
        /// </summary>
        public void SetSSLCertEncoded(byte[] value, int offset, int length) {
            try {
                obj.setSSLCertEncodedB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// The name of the certificate store for the client certificate.
        /// </summary>
        [Browsable(false)]
        [Category("SSL")]
        [Description("The name of the certificate store for the client certificate.")]
        public byte[] SSLCertStoreB {
            // Starts as the bytes of "MY" from the constructor; SSLCertStore gives the text view
            // of the same value.
            get {
                byte[] retval =
                    obj.getSSLCertStoreB();
                return retval;
            }
            set {
                try {
                    obj.SetSSLCertStoreB(value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// The name of the certificate store for the client certificate.
        /// </summary>
        [Description("The name of the certificate store for the client certificate.")]
        [Browsable(true)]
        public string SSLCertStore
        {
            get
            {
                string retval =
                    j2cs.Bytes.toNETString(obj.getSSLCertStoreB());
                return retval;
            }
            // Encodes with j2cs.Bytes.fromNETString and overwrites the bytes SSLCertStoreB
            // returns.
            set {
                try {
                    obj.SetSSLCertStoreB(j2cs.Bytes.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }

        /// <summary>
        /// Slice setter through the lower-case setSSLCertStoreB; only length bytes from offset are
        /// kept.
        /// </summary>
        public void SetSSLCertStore(byte[] value, int offset, int length) {
            try {
                obj.setSSLCertStoreB(value, offset, length);
            } catch (core.SynoVelException e) {
                throw new SynoVelAs1receiverException(e);
            }
        }


        /// <summary>
        /// The password for the certificate store (if any).
        /// </summary>
        [Browsable(true)]
        [Description("The password for the certificate store (if any).")]
        [Category("SSL")]
        [DefaultValue("")]
        public string SSLCertStorePassword
        {
            get
            {
                // Separate from CertStorePassword; this one goes with the SSL store and also
                // starts as an empty string.
                string retval =
                    j2cs.synovel.toNETString(obj.getSSLCertStorePassword());
                return retval;
            }
            set {
                try {
                    obj.SetSSLCertStorePassword(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The type of certificate store for the client certificate.
        /// </summary>
        [Browsable(true)]
        [Description("The type of certificate store for the client certificate.")]
        [DefaultValue(As1receiverSSLCertStoreTypes.sstUser)]
        [Category("AS1Receiver")]
        public As1receiverSSLCertStoreTypes SSLCertStoreType
        {
            get
            {
                // Cast from obj's int without validation; the constructor's raw 0 maps to
                // whichever As1receiverSSLCertStoreTypes member has value 0.
                As1receiverSSLCertStoreTypes retval = (As1receiverSSLCertStoreTypes)((int)obj.getSSLCertStoreType());
                return retval;
            }
            set
            {
                try {
                    obj.SetSSLCertStoreType((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The subject of the certificate used for client authentication.
        /// </summary>
        [Category("SSL")]
        [Browsable(true)]
        [Description("The subject of the certificate used for client authentication.")]
        [DefaultValue("")]
        public string SSLCertSubject
        {
            get
            {
                // Separate from CertSubject; this one goes with the SSL store and starts as an
                // empty string.
                string retval =
                    j2cs.synovel.toNETString(obj.getSSLCertSubject());
                return retval;
            }
            set {
                try {
                    obj.SetSSLCertSubject(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The server certificate for the last established connection.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("The server certificate for the last established connection.")]
        public byte[] SSLServerCertB {
            // Read-only bytes from obj; SSLServerCert decodes the same value as text, and neither
            // form has a setter.
            get {
                byte[] retval =
                    obj.getSSLServerCertB();
                return retval;
            }
        }

        /// <summary>
        /// The server certificate for the last established connection.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The server certificate for the last established connection.")]
        public string SSLServerCert {
            get {
                string retval =
                    j2cs.Bytes.toNETString(obj.getSSLServerCertB());
                return retval;
            }
        }


        /// <summary>
        /// The verification status of the server certificate for the last established connection.
        /// </summary>
        [Category("AS1Receiver")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [Browsable(true)]
        [Description("The verification status of the server certificate for the last established connection.")]
        public string SSLServerCertStatus {
            // Read-only status text from obj; there is no setter and no constructor default for
            // it.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getSSLServerCertStatus());
                return retval;
            }
        }


        /// <summary>
        /// Determines how the component starts the SSL negotiation. By default, SSL will not be used.
        /// </summary>
        [Category("AS1Receiver")]
        [Browsable(true)]
        [Description("Determines how the component starts the SSL negotiation. By default, SSL will not be used.")]
        [DefaultValue(As1receiverSSLStartModes.sslNone)]
        public As1receiverSSLStartModes SSLStartMode {
            get {
                // Casts obj's int to the enum without checks; after construction it holds the raw
                // 3 written by the constructor.
                As1receiverSSLStartModes retval = (As1receiverSSLStartModes) ((int)obj.getSSLStartMode());
                return retval;
            }
            set {
                try {
                    obj.SetSSLStartMode((int)value);
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        /// <summary>
        /// The username for your incoming mail server.
        /// </summary>
        [Browsable(true)]
        [Description("The username for your incoming mail server.")]
        [Category("AS1Receiver")]
        [DefaultValue("")]
        public string User {
            // Set to an empty string by the constructor, stored on obj beside Password, and
            // forwarded without checks here.
            get {
                string retval =
                    j2cs.synovel.toNETString(obj.getUser());
                return retval;
            }
            set {
                try {
                    obj.SetUser(j2cs.synovel.fromNETString(value));
                } catch (core.SynoVelException e) {
                    throw new SynoVelAs1receiverException(e);
                }
            }
        }


        #endregion

	  	}
      #endregion
}
