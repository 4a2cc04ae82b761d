/*
 * Wraps an engine object (obj) in a System.ComponentModel component. The constructor creates the
 * engine, seeds its settings, and then runs a license check. Most properties and methods then
 * forward to the engine, converting strings and byte arrays on the way and rethrowing the engine's
 * ipe67y exceptions as SynoVelAs3senderException. Data also flows back: the engine calls this
 * class's explicit ipe67fp implementations, which raise the public events. Paired string and
 * byte[] properties read and write the same engine members, so setting one changes what the other
 * returns.
 */
using System;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;
using ipe67a = nsoftware.core.j2cs.ipe67a;
using nsoftware.SynoVel;

namespace nsoftware.SynoVel {
	/// <summary>
	/// LicenseProvider ties the LicenseManager.Validate calls in the constructor to
	/// As3senderExtraValues. DefaultEvent makes OnSSLStatus the event a designer offers first.
	/// </summary>
	[DefaultEvent("OnSSLStatus"), LicenseProvider(typeof(As3senderExtraValues))] 
	public class As3sender: System.ComponentModel.Component, ipe67fp  {
		/// <summary>
		/// The engine that holds all settings and results. It is created once in the constructor
		/// and disposed in Dispose. This component is passed for both of its constructor arguments,
		/// and because the class implements ipe67fp the engine can call back into it.
		/// </summary>
		internal ipe67bi obj; 

		/// <summary>
		/// HttpContext.Current is null when no ASP.NET request is being handled on this thread, so
		/// a null result means "not in a web request".
		/// </summary>
		object GetHttpContextBase() {Object ctx = System.Web.HttpContext.Current;return ctx;}

		/// <summary>
		/// Any exception from reading the context is turned into null, so callers only ever have to
		/// test the result for null.
		/// </summary>
		object GetHttpContext() {try {return GetHttpContextBase();} catch {return null;}}

		bool FromLocalHostBase() {Object oCtx = GetHttpContext();if (oCtx != null) { try { System.Web.HttpContext ctx = (System.Web.HttpContext) oCtx; String addr; addr = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString(); if (ctx.Request.UserHostAddress.Equals(addr)) return true; else if (ctx.Request.UserHostAddress.StartsWith("127.0.0.")==true) return true; } catch (Exception) { } } return false; }

		/// <summary>
		/// A second guard: an exception that escapes the base method still yields false rather than
		/// failing the constructor.
		/// </summary>
		bool FromLocalHost() {try {return FromLocalHostBase();} catch {}return false;}

		/// <summary>
		/// The three shorter constructors all funnel into the two-argument one, passing null for
		/// the container or init string they lack.
		/// </summary>
		public As3sender() : this((IContainer)null, (String)null) { } 
		public As3sender(IContainer container) : this(container, (String)null) { } 
		public As3sender(String initstr) : this((IContainer)null, initstr) { } 

		/// <summary>
		/// Holds the License returned by LicenseManager.Validate in the non-web branch. It stays
		/// null in every other branch and is released and cleared in Dispose.
		/// </summary>
		private System.ComponentModel.License lob = null; 

		/// <summary>
		/// Steps run in a fixed order: register with the container, build the engine and indexer,
		/// seed the engine's defaults, then check the license. The license step needs nothing from
		/// the engine, but the defaults need the engine to exist.
		/// </summary>
		public As3sender(IContainer container, String initstr) { 
			String savedInitstr = initstr; 
			// With a container, Container.Dispose will also dispose this component. With null, the
			// caller must dispose it.
			if (container != null) 
				container.Add(this); 

			try {
				// Everything below, including the attachment indexer, uses this engine instance,
				// so it must be built first.
				obj = new ipe67bi(this,this);
				// The indexer gets the same engine reference. It reads and writes the engine
				// directly rather than through this component.
				AttachmentFile = new AttachmentFileIndexer(obj);
				// The defaults are set through the same engine members the property setters call.
				// For example, obj.d and obj.k are what AS3From and AS3To write, and obj.e("1.0")
				// is what AS3Version writes.
				obj.d(ipe67d.a(""));
				obj.k(ipe67d.a(""));
				// Matches AS3Version's DefaultValue of "1.0".
				obj.e(ipe67d.a("1.0"));
				((ipe67au)obj).d(0);
				// obj.n(int) is the member the CompressionFormat setter writes, so the format
				// starts as the enum value numbered 0.
				obj.n(0);
				((ipe67au)obj).h(new byte[0]);
				obj.ai(ipe67d.a(""));
				// The EDIType and EncryptingAlgorithm seeds on this line and the next match those
				// properties' DefaultValue attributes.
				obj.an(ipe67d.a("application/edi-x12"));
				obj.ad(ipe67d.a("3DES"));
				obj.o(ipe67d.a(""));
				obj.m(ipe67d.a(""));
				// FirewallPort and then FirewallType both start at 0, through the members their
				// setters use.
				obj.i(0);
				obj.h(0);
				obj.n(ipe67d.a(""));
				obj.aa(ipe67d.a(""));
				// The same text as MDNOptions' DefaultValue attribute, so a designer treats an
				// untouched component as unchanged.
				obj.aj(ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5"));
				obj.ab(ipe67d.a(""));
				obj.z(ipe67d.a(""));
				// Passive starts false, through the member the Passive setter writes.
				obj.b(false);
				obj.g(ipe67d.a(""));
				((ipe67au)obj).g(new byte[0]);
				obj.r(ipe67d.a(""));
				obj.aq(ipe67d.a(""));
				((ipe67au)obj).f(new byte[0]);
				obj.u(ipe67d.a(""));
				obj.t(ipe67d.a(""));
				((ipe67au)obj).i(ipe67b5.b(ipe67d.a("MY")));
				obj.am(ipe67d.a(""));
				// SigningCertStoreType starts at enum value 0, as SSLCertStoreType does further
				// down.
				obj.e(0);
				obj.ae(ipe67d.a(""));
				// SSLCertStore is seeded from the store name "MY" passed through ipe67b5.b,
				// through the same member the SSLCertStoreB setter writes. The signing store above
				// gets the same treatment through its own member.
				obj.c(ipe67b5.b(ipe67d.a("MY")));
				obj.p(ipe67d.a(""));
				obj.g(0);
				obj.q(ipe67d.a(""));
				// obj.f(int) is the member the SSLStartMode setter writes, so the start mode
				// begins as whichever As3senderSSLStartModes value is numbered 3.
				obj.f(3);
				obj.al(ipe67d.a(""));
				// User is the last default. If any earlier call throws ipe67y, the catch below
				// ends the sequence at that point and the later defaults are not applied.
				obj.f(ipe67d.a(""));
			} catch (ipe67y ee) {}

			// With an init string, only ipe67a2.a is called and LicenseManager is not consulted.
			if (savedInitstr != null)
				ipe67a2.a(93, typeof(As3sender), savedInitstr);
			else if(FromLocalHost() == false) {
				// Inside a web request at runtime, the check runs under a temporary license
				// context. Otherwise, including at design time or outside ASP.NET, it uses the
				// current one.
				if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
					System.Type typelm = typeof(System.ComponentModel.LicenseManager);
					// CurrentContext is process-wide, so locking on the LicenseManager type keeps
					// two components in this branch from swapping contexts at the same time.
					lock(typelm) {
						LicenseContext savedContext = System.ComponentModel.LicenseManager.CurrentContext; 
						try	{
							// Validate runs against an ipe67c8 context. LockContext stops other
							// code from changing CurrentContext until UnlockContext is called with
							// the same lock object.
							System.ComponentModel.LicenseManager.CurrentContext = new ipe67c8();
							System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
							System.ComponentModel.LicenseManager.Validate(typeof(As3sender),this);
						} catch (System.Exception) {
							// If validation throws, the call falls back to ipe67a2.a with a ref
							// int. The value written to dummyVar is not read afterwards.
							int dummyVar = 0;
							ipe67a2.a( 93, typeof(As3sender), ref dummyVar);
						} finally {
							// The context must be unlocked before it is restored, because setting
							// CurrentContext while it is locked throws InvalidOperationException.
							System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
							System.ComponentModel.LicenseManager.CurrentContext = savedContext; 
						}
					}
				} else {
					// Validate throws LicenseException when no valid license is found. That
					// exception propagates out of the constructor, so the component is never
					// returned.
					lob = System.ComponentModel.LicenseManager.Validate(typeof(As3sender),this);
				}
			}
		} 

		/// <summary>
		/// Static, so it is shared by all instances. LockContext and UnlockContext require the very
		/// same object.
		/// </summary>
		private static readonly Object licenseManagerLock = new Object(); 
		/// <summary>
		/// Releases the license first and clears lob, so a second call skips it. obj.Dispose and
		/// base.Dispose run on every call, whether disposing is true or false.
		/// </summary>
		protected override void Dispose(bool disposing) { 
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
			base.Dispose(disposing); 
		} 


        /// <summary>
        /// A designer-only property. The getter always returns an empty string and the setter
        /// discards its value, so nothing is stored.
        /// </summary>
        [EditorAttribute(typeof(nsoftware.SynoVel.AboutAs3senderTypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[ParenthesizePropertyName(true)]
		public string About {
			get {
				String s = ""; 

				return s;
			}
			set {}
		}



		/// <summary>
		/// Exposes the per-index attachment file names held by the engine. Engine errors are
		/// rethrown as SynoVelAs3senderException, so callers see a single exception type.
		/// </summary>
		public class AttachmentFileIndexer {
			/// <summary>
			/// The same engine instance the owning component uses, so writes made through the
			/// indexer are visible to the component's other members.
			/// </summary>
			private ipe67bi obj;

			/// <summary>
			/// Takes Object and casts it. Passing anything that is not an ipe67bi throws
			/// InvalidCastException here rather than on first use.
			/// </summary>
			internal AttachmentFileIndexer(Object obj){
				this.obj = (ipe67bi) obj;
			}

			/// <summary>
			/// The index goes to the engine unchanged. This indexer does no bounds check of its
			/// own, so any range rule is the engine's.
			/// </summary>
			public String this[int index] {
				get {
					try {
						// Reads through obj.o(int) and writes through obj.e(int, …). Both are
						// converted between string and the engine's string type.
						return ipe67d.a(obj.o(index));
					}catch (ipe67y ee) { 
						throw new SynoVelAs3senderException(ee);
					}
				}
				set {
					try {
						obj.e(index, ipe67d.a(value));
					}catch (ipe67y ee) { 
						throw new SynoVelAs3senderException(ee);
					}
				}
			}

		}

		//#region event declarations

        [Description("Fired to indicate changes in connection state.")]
         public event OnConnectionStatusHandler OnConnectionStatus;
        [Description("Fired when a directory entry is received.")]
         public event OnDirListHandler OnDirList;
        [Description("Fired when a file completes downloading/uploading.")]
         public event OnEndTransferHandler OnEndTransfer;
        [Description("Information about errors during data delivery.")]
         public event OnErrorHandler OnError;
        [Description("Traces the commands sent to the server, and the respective replies.")]
         public event OnPITrailHandler OnPITrail;
        [Description("Fired when a file starts downloading/uploading.")]
         public event OnStartTransferHandler OnStartTransfer;
        [Description("Fired during file download/upload.")]
         public event OnTransferHandler OnTransfer;
        [Description("Fired after the server presents its certificate to the client.")]
         public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication;
        [Description("Shows the progress of the secure connection.")]
         public event OnSSLStatusHandler OnSSLStatus;
		//#endregion

		//#region event firing methods

        void ipe67fp.a(ipe67d connectionEvent, int statusCode, ipe67d description){if (OnConnectionStatus == null) return;As3senderConnectionStatusEventArgs e = new As3senderConnectionStatusEventArgs();e._ConnectionEvent = ipe67d.a(connectionEvent);e._StatusCode = statusCode;e._Description = ipe67d.a(description);try {OnConnectionStatus(this,e);}catch{}}
        /// <summary>
        /// Copies each engine value into a fresh args object. The engine strings are converted to
        /// .NET strings, and the rest are passed as-is.
        /// </summary>
        void ipe67fp.a(ipe67d dirEntry, ipe67d fileName, bool isDir, long fileSize, ipe67d fileTime){if (OnDirList == null) return;As3senderDirListEventArgs e = new As3senderDirListEventArgs();e._DirEntry = ipe67d.a(dirEntry);e._FileName = ipe67d.a(fileName);e._IsDir = isDir;e._FileSize = fileSize;e._FileTime = ipe67d.a(fileTime);try {OnDirList(this,e);}catch{}}
        /// <summary>
        /// Raised with an empty args object, since no data travels with this event.
        /// </summary>
        void ipe67fp.a(){if (OnEndTransfer == null) return;As3senderEndTransferEventArgs e = new As3senderEndTransferEventArgs();try {OnEndTransfer(this,e);}catch{}}
        /// <summary>
        /// Handler exceptions are swallowed here as in the other event methods, so a faulty handler
        /// cannot interrupt the engine's work.
        /// </summary>
        void ipe67fp.a(int errorCode, ipe67d description){if (OnError == null) return;As3senderErrorEventArgs e = new As3senderErrorEventArgs();e._ErrorCode = errorCode;e._Description = ipe67d.a(description);try {OnError(this,e);}catch{}}
        /// <summary>
        /// The direction is passed through as the raw int the engine supplies; no mapping is
        /// applied here.
        /// </summary>
        void ipe67fp.b(int direction, ipe67d message){if (OnPITrail == null) return;As3senderPITrailEventArgs e = new As3senderPITrailEventArgs();e._Direction = direction;e._Message = ipe67d.a(message);try {OnPITrail(this,e);}catch{}}
        /// <summary>
        /// Returns immediately when nobody subscribes, so no args object is allocated.
        /// </summary>
        void ipe67fp.b(){if (OnStartTransfer == null) return;As3senderStartTransferEventArgs e = new As3senderStartTransferEventArgs();try {OnStartTransfer(this,e);}catch{}}
        /// <summary>
        /// The engine's byte array is assigned by reference into the args, not copied here.
        /// </summary>
        void ipe67fp.a(long bytesTransferred, byte[] text){if (OnTransfer == null) return;As3senderTransferEventArgs e = new As3senderTransferEventArgs();e._BytesTransferred = bytesTransferred;e._TextB = text;try {OnTransfer(this,e);}catch{}}
        /// <summary>
        /// accept is a one-element array used to return the handler's decision. accept[0] is copied
        /// into e.Accept and read back after the handler runs. For example, if the engine passes
        /// false and the handler sets Accept to true, the engine sees true. The write-back also
        /// runs if the handler throws, but not when there are no subscribers.
        /// </summary>
        void ipe67fp.a(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept){if (OnSSLServerAuthentication == null) return;As3senderSSLServerAuthenticationEventArgs e = new As3senderSSLServerAuthenticationEventArgs();e._CertEncodedB = certEncoded;e._CertSubject = ipe67d.a(certSubject);e._CertIssuer = ipe67d.a(certIssuer);e._Status = ipe67d.a(status);e._Accept = accept[0];try {OnSSLServerAuthentication(this,e);}catch{}accept[0] = e._Accept;}
        /// <summary>
        /// Only the message is passed; the converted string becomes the args' Message.
        /// </summary>
        void ipe67fp.a(ipe67d message){if (OnSSLStatus == null) return;As3senderSSLStatusEventArgs e = new As3senderSSLStatusEventArgs();e._Message = ipe67d.a(message);try {OnSSLStatus(this,e);}catch{}}
		//#endregion


		/* AS3From Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The identity of the sending system."),Browsable(true)]
		public string AS3From {
			// The getter reads obj.t() and the setter writes obj.d. Only the setter is wrapped in
			// try/catch, which is the pattern for most properties below.
			get {
				string retVal = ipe67d.a(obj.t());
				return retVal;
			}
			// The setter translates ipe67y into SynoVelAs3senderException, so callers catch one
			// exception type. Other exception types pass through untouched.
			set {
				try { 
					obj.d(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* AS3To Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The identity of the receiving system."),Browsable(true)]
		public string AS3To {
			get {
				string retVal = ipe67d.a(obj.aa());
				return retVal;
			}
			set {
				try { 
					obj.k(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* AS3Version Property (AS3Sender Class) */
		[DefaultValue("1.0"),Category("AS3Sender"),Description("The version of AS3 being used."),Browsable(true)]
		public string AS3Version {
			get {
				string retVal = ipe67d.a(obj.s());
				return retVal;
			}
			set {
				try { 
					obj.e(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* AttachmentCount Property (AS3Sender Class) */
		[DefaultValue(0),Category("AS3Sender"),Description("The number of attachments to the EDI data."),Browsable(true)]
		public int AttachmentCount {
			// The getter reads obj.cd(). The setter goes through the ipe67au view of the same
			// engine object, as the constructor does when it seeds 0.
			get {
				int retVal = obj.cd();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).d(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* AttachmentFile Property (AS3Sender Class) */
		AttachmentFileIndexer fAttachmentFile;
		/// <summary>
		/// A plain field, not engine state. The setter can replace the indexer created in the
		/// constructor, including with null, after which AttachmentFile[i] throws
		/// NullReferenceException.
		/// </summary>
		public AttachmentFileIndexer AttachmentFile {
			get { return fAttachmentFile; }
			set { fAttachmentFile = value; }
		}

		/* CompressionFormat Property (AS3Sender Class) */
		[DefaultValue(As3senderCompressionFormats.ccNone),Category("AS3Sender"),Description("The compression format (if any) to use."),Browsable(true)]
		public As3senderCompressionFormats CompressionFormat {
			// The engine's int is cast straight to the enum with no range check, so a number the
			// enum does not define is returned as-is.
			get {
				As3senderCompressionFormats retVal = (As3senderCompressionFormats) obj.b8();
				return retVal;
			}
			set {
				try { 
					obj.n((int)value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* Connected Property (AS3Sender Class) */
		[DefaultValue(false),Category("AS3Sender"),Description("Shows whether the component is connected."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Connected {
			// Connected is writable: assigning true or false passes the bool to obj.a(bool).
			get {
				bool retVal = obj.ao();
				return retVal;
			}
			set {
				try { 
					obj.a(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* EDIDataB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The EDI or other data to be sent."),Browsable(false)]
		public byte[] EDIDataB {
			// EDIDataB and EDIData read the same engine member, obj.bs().
			get {
				byte[] retVal = obj.bs();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).h(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* EDIData Property (AS3Sender Class) */
		[Description("The EDI or other data to be sent."),Browsable(true)]
		public string EDIData {
			// The string view is converted from the same bytes by ipe67a.a in both directions.
			// Setting EDIData therefore replaces what EDIDataB returns.
			get {
				string retVal = ipe67a.a(obj.bs());
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).h(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Passes the array, offset and length straight to obj.f with no checks here. Any bounds
		/// problem is reported, if at all, by the engine.
		/// </summary>
		public void SetEDIData(byte[] value, int offset, int length) {
		
			try { 
				obj.f(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* EDIFile Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The name of the file containing the EDI or other data to be sent."),Browsable(true)]
		public string EDIFile {
			get {
				// EDIFile reads obj.ch() and writes obj.ai, the member seeded with "" in the
				// constructor.
				string retVal = ipe67d.a(obj.ch());
				return retVal;
			}
			set {
				try { 
					obj.ai(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* EDIType Property (AS3Sender Class) */
		[DefaultValue("application/edi-x12"),Category("AS3Sender"),Description("The MIME type of the data to be sent."),Browsable(true)]
		public string EDIType {
			get {
				// Read back from obj.bz(). The constructor seeds "application/edi-x12" through
				// obj.an.
				string retVal = ipe67d.a(obj.bz());
				return retVal;
			}
			set {
				try { 
					obj.an(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* EncryptingAlgorithm Property (AS3Sender Class) */
		[DefaultValue("3DES"),Category("AS3Sender"),Description("The algorithm, if any, used to encrypt the EDI data."),Browsable(true)]
		public string EncryptingAlgorithm {
			get {
				// Read from obj.ce(). The constructor's seed of "3DES" goes through obj.ad, as the
				// setter's value does.
				string retVal = ipe67d.a(obj.ce());
				return retVal;
			}
			set {
				try { 
					obj.ad(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FirewallHost Property (AS3Sender Class) */
		[DefaultValue(""),Category("Firewall"),Description("Name or IP address of firewall (optional)."),Browsable(true)]
		public string FirewallHost {
			get {
				// FirewallHost starts as "", through the obj.o seed in the constructor.
				string retVal = ipe67d.a(obj.ay());
				return retVal;
			}
			set {
				try { 
					obj.o(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FirewallPassword Property (AS3Sender Class) */
		[DefaultValue(""),Category("Firewall"),Description("A password if authentication is to be used when connecting through the firewall."),Browsable(true)]
		public string FirewallPassword {
			get {
				// The password is returned as stored text; nothing here masks or transforms it.
				string retVal = ipe67d.a(obj.ax());
				return retVal;
			}
			set {
				try { 
					obj.m(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FirewallPort Property (AS3Sender Class) */
		[DefaultValue(0),Category("Firewall"),Description("Port of the firewall to connect to."),Browsable(true)]
		public int FirewallPort {
			get {
				// No range check on the port here; any int is handed to obj.i.
				int retVal = obj.aw();
				return retVal;
			}
			set {
				try { 
					obj.i(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FirewallType Property (AS3Sender Class) */
		[DefaultValue(As3senderFirewallTypes.fwNone),Category("Firewall"),Description("Determines the type of firewall to connect through."),Browsable(true)]
		public As3senderFirewallTypes FirewallType {
			get {
				// Cast from the engine's int like the other enum properties; out-of-range numbers
				// come back unchanged.
				As3senderFirewallTypes retVal = (As3senderFirewallTypes) obj.aq();
				return retVal;
			}
			set {
				try { 
					obj.h((int)value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FirewallUser Property (AS3Sender Class) */
		[DefaultValue(""),Category("Firewall"),Description("A user name if authentication is to be used connecting through a firewall."),Browsable(true)]
		public string FirewallUser {
			get {
				// Reads obj.av() and writes obj.n(string), a different overload from the
				// obj.n(int) the CompressionFormat setter uses.
				string retVal = ipe67d.a(obj.av());
				return retVal;
			}
			set {
				try { 
					obj.n(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FTPCommand Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("An FTP command to be sent directly to the FTP server."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FTPCommand {
			// The getter always returns an empty string, so a command written here cannot be read
			// back. Hidden serialization keeps the designer from persisting it.
			get {
				string retVal = "";
				return retVal;
			}
			set {
				try { 
					// The command text goes to obj.v.
					obj.v(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* FTPLastReply Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The last reply from the FTP server."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FTPLastReply {
			// Read-only: there is no setter, and the value comes from obj.e().
			get {
				string retVal = ipe67d.a(obj.e());
				return retVal;
			}
		}

		/* LogDirectory Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The path to a directory for logging."),Browsable(true)]
		public string LogDirectory {
			get {
				// LogDirectory starts empty through the obj.aa seed.
				string retVal = ipe67d.a(obj.bx());
				return retVal;
			}
			set {
				try { 
					obj.aa(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* LogFile Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The log file written."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LogFile {
			get {
				// Read-only, and hidden from designer serialization.
				string retVal = ipe67d.a(obj.b6());
				return retVal;
			}
		}

		/* MDNOptions Property (AS3Sender Class) */
		[DefaultValue("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5"),Category("AS3Sender"),Description("Used to indicate the options requested for the MDN receipt."),Browsable(true)]
		public string MDNOptions {
			get {
				// Returns the seeded default until a caller assigns another value.
				string retVal = ipe67d.a(obj.bp());
				return retVal;
			}
			set {
				try { 
					obj.aj(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* MDNTo Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The system to which an MDN should be directed."),Browsable(true)]
		public string MDNTo {
			get {
				string retVal = ipe67d.a(obj.bl());
				return retVal;
			}
			set {
				try { 
					obj.ab(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* MessageId Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The Id of the message."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MessageId {
			// Writable despite being hidden from the designer; the value goes to obj.y.
			get {
				string retVal = ipe67d.a(obj.bk());
				return retVal;
			}
			set {
				try { 
					obj.y(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* OriginalContentMIC Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The Message Integrity Check(s) (one-way hash) of the outgoing message."),Browsable(true)]
		public string OriginalContentMIC {
			// Reads obj.bw() and writes obj.z, which the constructor seeds with "".
			get {
				string retVal = ipe67d.a(obj.bw());
				return retVal;
			}
			set {
				try { 
					obj.z(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* Passive Property (AS3Sender Class) */
		[DefaultValue(false),Category("AS3Sender"),Description("Controls whether to direct the server into passive mode.  Recommended if behind a firewall."),Browsable(true)]
		public bool Passive {
			// Read from obj.af(); the setter and the constructor's false seed both go through
			// obj.b(bool).
			get {
				bool retVal = obj.af();
				return retVal;
			}
			set {
				try { 
					obj.b(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* Password Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The password to login with."),Browsable(true)]
		public string Password {
			// Reads obj.ad() and writes obj.g(string), which the constructor seeds with "".
			get {
				string retVal = ipe67d.a(obj.ad());
				return retVal;
			}
			set {
				try { 
					obj.g(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* ReceiptContentB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The entire content of the receipt returned from the server."),Browsable(false)]
		public byte[] ReceiptContentB {
			// ReceiptContentB and ReceiptContent share obj.b4() and the ipe67au member g.
			get {
				byte[] retVal = obj.b4();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).g(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* ReceiptContent Property (AS3Sender Class) */
		[Description("The entire content of the receipt returned from the server."),Browsable(true)]
		public string ReceiptContent {
			// Converted with ipe67a.a both ways, so this is the text view of ReceiptContentB's
			// bytes.
			get {
				string retVal = ipe67a.a(obj.b4());
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).g(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// The slice arguments are forwarded unchecked to obj.e(byte[], int, int).
		/// </summary>
		public void SetReceiptContent(byte[] value, int offset, int length) {
		
			try { 
				obj.e(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* ReceiptHeaders Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The headers of the MDN receipt."),Browsable(true)]
		public string ReceiptHeaders {
			get {
				// Reads obj.g() and writes obj.r(string), a different overload from the obj.g(int)
				// the SSLCertStoreType setter uses.
				string retVal = ipe67d.a(obj.g());
				return retVal;
			}
			set {
				try { 
					obj.r(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* ReceiptMDN Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The MDN returned in the receipt."),Browsable(true)]
		public string ReceiptMDN {
			get {
				// Writable, unlike ReceiptMessage below.
				string retVal = ipe67d.a(obj.by());
				return retVal;
			}
			set {
				try { 
					obj.aq(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* ReceiptMessage Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The human-readable message returned in the receipt."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReceiptMessage {
			get {
				// Read-only, and hidden from serialization.
				string retVal = ipe67d.a(obj.b1());
				return retVal;
			}
		}

		/* ReceiptSignerCertB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The full text of the encoded certificate of the receipt signer."),Browsable(false)]
		public byte[] ReceiptSignerCertB {
			// Shares obj.cc() and the ipe67au member f with ReceiptSignerCert.
			get {
				byte[] retVal = obj.cc();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).f(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* ReceiptSignerCert Property (AS3Sender Class) */
		[Description("The full text of the encoded certificate of the receipt signer."),Browsable(true)]
		public string ReceiptSignerCert {
			// The text form goes through ipe67a.a in both directions.
			get {
				string retVal = ipe67a.a(obj.cc());
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).f(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the array, offset and length unchecked to obj.d(byte[], int, int).
		/// </summary>
		public void SetReceiptSignerCert(byte[] value, int offset, int length) {
		
			try { 
				obj.d(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* ReceiptSigningProtocol Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("Indicates the protocol used to sign the receipt."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReceiptSigningProtocol {
			// Read-only; there is no setter to call.
			get {
				string retVal = ipe67d.a(obj.cf());
				return retVal;
			}
		}

		/* RecipientCertB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The (full) certificate of the recipient."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] RecipientCertB {
			// Reads obj.bu(); both this and RecipientCert write through the ipe67au member j.
			get {
				byte[] retVal = obj.bu();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).j(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* RecipientCert Property (AS3Sender Class) */
		[Description("The (full) certificate of the recipient."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string RecipientCert {
			// Hidden from the designer and not browsable, but readable and writable in code.
			get {
				string retVal = ipe67a.a(obj.bu());
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).j(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the slice to obj.h(byte[], int, int) without checks.
		/// </summary>
		public void SetRecipientCert(byte[] value, int offset, int length) {
		
			try { 
				obj.h(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* RemoteHost Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The domain name or IP address of the FTP server."),Browsable(true)]
		public string RemoteHost {
			get {
				// RemoteHost starts empty through the obj.u seed.
				string retVal = ipe67d.a(obj.bb());
				return retVal;
			}
			set {
				try { 
					obj.u(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* RemotePath Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The current path in the FTP server."),Browsable(true)]
		public string RemotePath {
			get {
				// Reads obj.i() and writes obj.t(string), the same member the constructor seeds
				// with "".
				string retVal = ipe67d.a(obj.i());
				return retVal;
			}
			set {
				try { 
					obj.t(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* RemotePort Property (AS3Sender Class) */
		[DefaultValue(21),Category("AS3Sender"),Description("The port for the FTP service (default is 21)."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RemotePort {
			get {
				// The DefaultValue attribute says 21. The getter only reports what the engine
				// holds, through obj.a9().
				int retVal = obj.a9();
				return retVal;
			}
			set {
				try { 
					obj.k(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SigningCertStoreB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The certificate store to search for signing certificates."),Browsable(false)]
		public byte[] SigningCertStoreB {
			// The constructor seeds this through the same ipe67au member i, with "MY" passed
			// through ipe67b5.b.
			get {
				byte[] retVal = obj.b7();
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).i(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SigningCertStore Property (AS3Sender Class) */
		[Description("The certificate store to search for signing certificates."),Browsable(true)]
		public string SigningCertStore {
			// The string view of the same bytes as SigningCertStoreB.
			get {
				string retVal = ipe67a.a(obj.b7());
				return retVal;
			}
			set {
				try { 
					((ipe67au)obj).i(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the slice to obj.g(byte[], int, int) unchecked.
		/// </summary>
		public void SetSigningCertStore(byte[] value, int offset, int length) {
		
			try { 
				obj.g(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* SigningCertStorePassword Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The password for the certificate store (if any)."),Browsable(true)]
		public string SigningCertStorePassword {
			get {
				// Reads obj.br() and writes obj.am(string), seeded with "".
				string retVal = ipe67d.a(obj.br());
				return retVal;
			}
			set {
				try { 
					obj.am(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SigningCertStoreType Property (AS3Sender Class) */
		[DefaultValue(As3senderSigningCertStoreTypes.cstUser),Category("AS3Sender"),Description("The type of certificate store for SigningCertStore ."),Browsable(true)]
		public As3senderSigningCertStoreTypes SigningCertStoreType {
			get {
				// Starts at enum value 0 through the obj.e(0) seed.
				As3senderSigningCertStoreTypes retVal = (As3senderSigningCertStoreTypes) obj.bv();
				return retVal;
			}
			set {
				try { 
					obj.e((int)value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SigningCertSubject Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The subject of the signing certificate."),Browsable(true)]
		public string SigningCertSubject {
			get {
				// Reads obj.bm() and writes obj.ae(string), seeded with "".
				string retVal = ipe67d.a(obj.bm());
				return retVal;
			}
			set {
				try { 
					obj.ae(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLAcceptServerCertB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] SSLAcceptServerCertB {
			// obj.@as uses C#'s @ prefix because "as" is a keyword; it is an ordinary member call.
			get {
				byte[] retVal = obj.@as();
				return retVal;
			}
			set {
				try { 
					obj.d(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLAcceptServerCert Property (AS3Sender Class) */
		[Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SSLAcceptServerCert {
			// Shares obj.@as() and obj.d(byte[]) with SSLAcceptServerCertB, converted by ipe67a.a.
			get {
				string retVal = ipe67a.a(obj.@as());
				return retVal;
			}
			set {
				try { 
					obj.d(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the slice to obj.c(byte[], int, int) unchecked.
		/// </summary>
		public void SetSSLAcceptServerCert(byte[] value, int offset, int length) {
		
			try { 
				obj.c(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* SSLCertEncodedB Property (AS3Sender Class) */
		[Category("SSL"),Description("The SSL certificate (PEM/base64 encoded)."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] SSLCertEncodedB {
			get {
				// Reads obj.am() and writes obj.b(byte[]), a different overload from the
				// obj.b(bool) used by Passive.
				byte[] retVal = obj.am();
				return retVal;
			}
			set {
				try { 
					obj.b(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLCertEncoded Property (AS3Sender Class) */
		[Description("The SSL certificate (PEM/base64 encoded)."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SSLCertEncoded {
			// The string form of the same certificate bytes.
			get {
				string retVal = ipe67a.a(obj.am());
				return retVal;
			}
			set {
				try { 
					obj.b(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the slice to obj.a(byte[], int, int) unchecked.
		/// </summary>
		public void SetSSLCertEncoded(byte[] value, int offset, int length) {
		
			try { 
				obj.a(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* SSLCertStoreB Property (AS3Sender Class) */
		[Category("SSL"),Description("The name of the certificate store for the client certificate."),Browsable(false)]
		public byte[] SSLCertStoreB {
			// Reads obj.a0(); the constructor's "MY" seed goes through the same obj.c(byte[])
			// member.
			get {
				byte[] retVal = obj.a0();
				return retVal;
			}
			set {
				try { 
					obj.c(value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLCertStore Property (AS3Sender Class) */
		[Description("The name of the certificate store for the client certificate."),Browsable(true)]
		public string SSLCertStore {
			// The text view of SSLCertStoreB, converted by ipe67a.a.
			get {
				string retVal = ipe67a.a(obj.a0());
				return retVal;
			}
			set {
				try { 
					obj.c(ipe67a.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/// <summary>
		/// Forwards the slice to obj.b(byte[], int, int) unchecked.
		/// </summary>
		public void SetSSLCertStore(byte[] value, int offset, int length) {
		
			try { 
				obj.b(value, offset, length);
			}
			catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* SSLCertStorePassword Property (AS3Sender Class) */
		[DefaultValue(""),Category("SSL"),Description("The password for the certificate store (if any)."),Browsable(true)]
		public string SSLCertStorePassword {
			get {
				// Reads obj.az() and writes obj.p(string), seeded with "".
				string retVal = ipe67d.a(obj.az());
				return retVal;
			}
			set {
				try { 
					obj.p(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLCertStoreType Property (AS3Sender Class) */
		[DefaultValue(As3senderSSLCertStoreTypes.cstUser),Category("AS3Sender"),Description("The type of certificate store for the client certificate."),Browsable(true)]
		public As3senderSSLCertStoreTypes SSLCertStoreType {
			get {
				// Starts at enum value 0 through the obj.g(0) seed.
				As3senderSSLCertStoreTypes retVal = (As3senderSSLCertStoreTypes) obj.ar();
				return retVal;
			}
			set {
				try { 
					obj.g((int)value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLCertSubject Property (AS3Sender Class) */
		[DefaultValue(""),Category("SSL"),Description("The subject of the certificate used for client authentication."),Browsable(true)]
		public string SSLCertSubject {
			get {
				// Reads obj.au() and writes obj.q(string), seeded with "".
				string retVal = ipe67d.a(obj.au());
				return retVal;
			}
			set {
				try { 
					obj.q(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* SSLServerCertB Property (AS3Sender Class) */
		[Category("AS3Sender"),Description("The server certificate for the last established connection."),Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] SSLServerCertB {
			// Read-only; it reports whatever the engine holds in obj.at().
			get {
				byte[] retVal = obj.at();
				return retVal;
			}
		}

		/* SSLServerCert Property (AS3Sender Class) */
		[Description("The server certificate for the last established connection."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SSLServerCert {
			// The string view of SSLServerCertB, read-only as well.
			get {
				string retVal = ipe67a.a(obj.at());
				return retVal;
			}
		}

		/* SSLServerCertStatus Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The verification status of the server certificate for the last established connection."),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SSLServerCertStatus {
			// Read-only; the value comes from obj.an().
			get {
				string retVal = ipe67d.a(obj.an());
				return retVal;
			}
		}

		/* SSLStartMode Property (AS3Sender Class) */
		[DefaultValue(As3senderSSLStartModes.sslNone),Category("AS3Sender"),Description("Determines how the component starts the SSL negotiation. By default, SSL will not be used."),Browsable(true)]
		public As3senderSSLStartModes SSLStartMode {
			get {
				// Read from obj.ap(); the setter and the constructor's seed of 3 both use
				// obj.f(int).
				As3senderSSLStartModes retVal = (As3senderSSLStartModes) obj.ap();
				return retVal;
			}
			set {
				try { 
					obj.f((int)value);
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* Subject Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The subject of the message."),Browsable(true)]
		public string Subject {
			get {
				// Reads obj.b9() and writes obj.al, seeded with "".
				string retVal = ipe67d.a(obj.b9());
				return retVal;
			}
			set {
				try { 
					obj.al(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* User Property (AS3Sender Class) */
		[DefaultValue(""),Category("AS3Sender"),Description("The user id to login as."),Browsable(true)]
		public string User {
			get {
				// Reads obj.ae() and writes obj.f(string), the last default set in the
				// constructor.
				string retVal = ipe67d.a(obj.ae());
				return retVal;
			}
			set {
				try { 
					obj.f(ipe67d.a(value));
				}
				catch (ipe67y e) { 
					throw new SynoVelAs3senderException(e);
				}
			}
		}

		/* Config Method (AS3Sender Class) */
		public string Config(string configurationString) {
			// The whole call sits inside try, so engine errors in either the lookup or the
			// conversion are translated. The engine's reply comes back as a string.
			try {
				string retVal = ipe67d.a(obj.bi(ipe67d.a(configurationString)));
				return retVal;
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* Abort Method (AS3Sender Class) */
		public void Abort() {
			try {
				// The methods from here on all forward to one engine member and translate ipe67y
				// the same way.
				obj.y();
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* AddAttachment Method (AS3Sender Class) */
		public void AddAttachment(string attachmentFile) {
			try {
				// The file name is converted and handed to obj.ag.
				obj.ag(ipe67d.a(attachmentFile));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* DeleteFile Method (AS3Sender Class) */
		public void DeleteFile(string fileName) {
			try {
				obj.b(ipe67d.a(fileName));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* GetFileSize Method (AS3Sender Class) */
		public void GetFileSize(string fileName) {
			try {
				// Returns void, so nothing comes back through this call itself.
				obj.l(ipe67d.a(fileName));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* GetFileTime Method (AS3Sender Class) */
		public void GetFileTime(string fileName) {
			try {
				// Returns void like GetFileSize; the name is forwarded to obj.s.
				obj.s(ipe67d.a(fileName));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* ListDirectory Method (AS3Sender Class) */
		public void ListDirectory(string filesToList) {
			try {
				// ListDirectory and ListDirectoryLong pass the same kind of pattern to different
				// engine members, c and j.
				obj.c(ipe67d.a(filesToList));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* ListDirectoryLong Method (AS3Sender Class) */
		public void ListDirectoryLong(string filesToList) {
			try {
				obj.j(ipe67d.a(filesToList));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* Logoff Method (AS3Sender Class) */
		public void Logoff() {
			try {
				obj.a();
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* Logon Method (AS3Sender Class) */
		public void Logon() {
			try {
				obj.c();
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* ReadReceipt Method (AS3Sender Class) */
		public void ReadReceipt(string filename) {
			try {
				// Forwards the file name to obj.x.
				obj.x(ipe67d.a(filename));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* Send Method (AS3Sender Class) */
		public void Send(string filename) {
			try {
				// Send forwards the file name to obj.w.
				obj.w(ipe67d.a(filename));
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}

		/* VerifyReceipt Method (AS3Sender Class) */
		public void VerifyReceipt() {
			try {
				// Takes no arguments; it works only from state already held by the engine.
				obj.bt();
			}catch (ipe67y e) { 
				throw new SynoVelAs3senderException(e);
			}
		}


      //#region Event Handler Delegates

		public delegate void OnConnectionStatusHandler(object sender, As3senderConnectionStatusEventArgs e);

      	/// <summary>
      	/// Each delegate has the (sender, args) shape. The event methods above always pass this
      	/// component as sender.
      	/// </summary>
      	public delegate void OnDirListHandler(object sender, As3senderDirListEventArgs e);

      	public delegate void OnEndTransferHandler(object sender, As3senderEndTransferEventArgs e);

      	public delegate void OnErrorHandler(object sender, As3senderErrorEventArgs e);

      	public delegate void OnPITrailHandler(object sender, As3senderPITrailEventArgs e);

      	public delegate void OnSSLServerAuthenticationHandler(object sender, As3senderSSLServerAuthenticationEventArgs e);

      	public delegate void OnSSLStatusHandler(object sender, As3senderSSLStatusEventArgs e);

      	public delegate void OnStartTransferHandler(object sender, As3senderStartTransferEventArgs e);

      	public delegate void OnTransferHandler(object sender, As3senderTransferEventArgs e);

      //#endregion

	}
}
