/*
 * Exposes As1sender, a designer component that keeps almost no state of its own. Apart from About
 * and AttachmentFile, each public property and method forwards to one core object, obj, and
 * rethrows core ipe67y exceptions as the component's own exception type. Data flows back through
 * the ipe67ey interface the class implements: the core calls those members, which build event-args
 * objects and invoke any handlers attached to the public events. The constructor must run first.
 * It builds obj, seeds defaults that match the DefaultValue attributes, and then runs a license
 * check whose path depends on an init string, an ASP.NET request context and whether that request
 * came from this machine. Dispose releases the license object and then the core, and the nested
 * AttachmentFileIndexer reads and writes the same obj.
 */
namespace nsoftware.SynoVel {
    /// <summary>
    /// LicenseManager.Validate finds its provider through LicenseProviderAttribute, so the
    /// As1senderExtraValues type named here decides what the constructor's Validate calls accept.
    /// DefaultEvent makes OnSSLStatus the event a designer wires up when the component is
    /// double-clicked.
    /// </summary>
    [System.ComponentModel.LicenseProviderAttribute(typeof(As1senderExtraValues))][System.ComponentModel.DefaultEventAttribute("OnSSLStatus")]
    public class As1sender : System.ComponentModel.Component, nsoftware.core.ipe67ey {
        /// <summary>
        /// The single core instance behind the component. It is created once in the constructor,
        /// handed to the AttachmentFileIndexer and disposed in Dispose. Replacing it after
        /// construction would leave the indexer working on the old instance.
        /// </summary>
        internal nsoftware.core.ipe67a4 obj;
        /// <summary>
        /// Backing delegates for the nine public events, one field per event. Each stays null until
        /// a handler is added, and the ipe67ey members below test for null so no event-args object
        /// is built when nobody listens.
        /// </summary>
        private As1sender.OnConnectionStatusHandler adp;
        private As1sender.OnEndTransferHandler adq;
        private As1sender.OnErrorHandler adr;
        private As1sender.OnHeaderHandler ads;
        private As1sender.OnPITrailHandler adt;
        private As1sender.OnStartTransferHandler adu;
        private As1sender.OnTransferHandler adv;
        private As1sender.OnSSLServerAuthenticationHandler adw;
        private As1sender.OnSSLStatusHandler adx;

        /// <summary>
        /// Reads HttpContext.Current, which is null when the calling thread is not handling an
        /// ASP.NET request. The result is typed Object and is only cast back to HttpContext inside
        /// FromLocalHostBase.
        /// </summary>
        private System.Object GetHttpContextBase() {
            System.Object context = System.Web.HttpContext.Current;
            return context;
        }
        /// <summary>
        /// Turns any exception raised while reaching HttpContext.Current into a null result. The
        /// constructor and FromLocalHostBase both read null as "not inside a web request".
        /// </summary>
        private System.Object GetHttpContext() {
            try {
                return GetHttpContextBase();
            } catch {
                return null;
            }
        }

        private System.Boolean FromLocalHostBase() {
            System.Object context = GetHttpContext();
            // Without a context there is no request, so the method skips address resolution and
            // falls straight through to false.
            if (context != null) {
                try {
                    System.Web.HttpContext hcontext = (System.Web.HttpContext) context;
                    // Only element 0 of the resolved address list is compared, so on a machine
                    // with several addresses a client matches only the one listed first. An empty
                    // list throws, and the catch below turns that into a false result.
                    System.String host = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString();
                    if (hcontext.Request.UserHostAddress.Equals(host))
                        return true;
                    // The prefix test matches the dotted IPv4 range 127.0.0.x as text. A client
                    // address in any other notation can only pass through the equality check
                    // above.
                    if (hcontext.Request.UserHostAddress.StartsWith("127.0.0."))
                        return true;
                }
                catch (System.Exception) {
                }
            }
            // Reached when there is no HttpContext, when neither address test matched, or after
            // the catch above absorbed an exception.
            return false;
        }

        /// <summary>
        /// Second guard around FromLocalHostBase, so nothing thrown during the local-host test can
        /// abort construction. Any failure counts as false, which sends the constructor on to
        /// license validation.
        /// </summary>
        private System.Boolean FromLocalHost() {
            try {
                return FromLocalHostBase();
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Each public constructor forwards to the (container, initstr) constructor and passes null
        /// for whatever it does not supply. A null initstr selects the LicenseManager branches
        /// instead of the init-string branch.
        /// </summary>
        public As1sender() : this(null, null) { }

        /// <summary>
        /// Joins the given container with no init string. Disposing that container later disposes
        /// this component as well.
        /// </summary>
        public As1sender(System.ComponentModel.IContainer container) : this(container, null) { }

        /// <summary>
        /// Supplies an init string without a container. A non-null initstr goes to ipe67a2.a, and
        /// every LicenseManager branch is skipped.
        /// </summary>
        public As1sender(System.String initstr) : this(null, initstr){ }

        /// <summary>
        /// License returned by LicenseManager.Validate on the plain, non-web path, kept so Dispose
        /// can release it. It stays null on the init-string, local-host and web-request paths.
        /// </summary>
        private System.ComponentModel.License lob = null;
        /// <summary>
        /// Performs three steps in a fixed order: join the container, build and seed the core, then
        /// run the license check. A LicenseException thrown by Validate on the plain path
        /// propagates out of this constructor, so the caller receives no instance.
        /// </summary>
        public As1sender(System.ComponentModel.IContainer container, System.String initstr) {
            if(container != null) {
                // IContainer.Add also sites the component, which gives design-time code a Site
                // through which it can reach the container's services.
                container.Add(this);
            }
            try {
                // Both arguments are this component. The class implements ipe67ey, and the ipe67ey
                // members further down are how callbacks from the core reach the public event
                // handlers.
                this.obj = new nsoftware.core.ipe67a4(this, this);
                // The indexer wraps this same obj, so AttachmentFile[i] and AttachmentCount work
                // on one shared core state.
                this.AttachmentFile = new AttachmentFileIndexer(this.obj);
                ((nsoftware.core.ipe67au)this.obj).d(0);
                // From here on, each call seeds one property through the same core member its
                // setter uses. Examples are n(0) for CompressionFormat and, just above,
                // ipe67au.d(0) for AttachmentCount and ipe67au.h with an empty array for EDIDataB.
                // For each seeded property that carries a DefaultValue attribute, the seeded value
                // equals that attribute, because a designer does not serialize a property whose
                // value equals its DefaultValue.
                this.obj.n(0);
                ((nsoftware.core.ipe67au)this.obj).h(new System.Byte[0]);
                // EDIFile starts empty through ai, the same member its setter calls. The casts to
                // ipe67au elsewhere in this block route those calls through that type's members
                // rather than ipe67a4's own overloads of the same name.
                this.obj.ai(nsoftware.core.j2cs.ipe67d.a(""));
                // EDIType starts as application/edi-x12, the literal in its DefaultValue
                // attribute. If one of the two changes without the other, a designer treats the
                // real initial value as a user edit.
                this.obj.an(nsoftware.core.j2cs.ipe67d.a("application/edi-x12"));
                // EncryptingAlgorithm starts as 3DES, again matching its DefaultValue attribute.
                this.obj.ad(nsoftware.core.j2cs.ipe67d.a("3DES"));
                this.obj.o(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.m(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.i(0);
                // This h(0) is the Int32 overload behind FirewallType. It is distinct from the
                // string h that seeds From two lines below and from the ipe67au byte-array h used
                // for EDIDataB; overload resolution by argument type keeps the three apart.
                this.obj.h(0);
                // With a string argument, n seeds FirewallUser, while n(0) above, with an integer,
                // seeds CompressionFormat.
                this.obj.n(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.h(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.aa(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.b(nsoftware.core.j2cs.ipe67d.a(""));
                // MDNOptions starts with the same literal as its DefaultValue attribute. The two
                // must change together, or the designer serializes the initial value as though the
                // user had set it.
                this.obj.aj(nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5"));
                this.obj.ab(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.z(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.g(nsoftware.core.j2cs.ipe67d.a(""));
                ((nsoftware.core.ipe67au)this.obj).g(new System.Byte[0]);
                // With a string argument, d seeds ReceiptHeaders. The byte-array d behind
                // SSLAcceptServerCertB is not called in this block, so that property starts with
                // whatever the core holds when it is created.
                this.obj.d(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.aq(nsoftware.core.j2cs.ipe67d.a(""));
                ((nsoftware.core.ipe67au)this.obj).f(new System.Byte[0]);
                // With a string argument, c seeds SendTo. A few lines down, c with a byte array
                // seeds SSLCertStoreB, and elsewhere c with an Int32 is the MailMessageNumber
                // setter.
                this.obj.c(nsoftware.core.j2cs.ipe67d.a(""));
                ((nsoftware.core.ipe67au)this.obj).i(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("MY")));
                this.obj.am(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.e(0);
                this.obj.ae(nsoftware.core.j2cs.ipe67d.a(""));
                // SSLCertStoreB starts as "MY" passed through ipe67b5.b, the same value given to
                // the signing certificate store through ipe67au.i just above.
                this.obj.c(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a("MY")));
                this.obj.p(nsoftware.core.j2cs.ipe67d.a(""));
                this.obj.g(0);
                this.obj.q(nsoftware.core.j2cs.ipe67d.a(""));
                // SSLStartMode starts at 3, the value its DefaultValue(3) attribute declares.
                // Every other integer seeded in this block is 0.
                this.obj.f(3);
                // Subject starts as the literal shown, which also matches its DefaultValue
                // attribute.
                this.obj.al(nsoftware.core.j2cs.ipe67d.a("AS1 Message"));
                this.obj.f(nsoftware.core.j2cs.ipe67d.a(""));
            } catch (nsoftware.core.ipe67y) {
            }
            // Reached even when a seeding call threw ipe67y, because that catch discards the error
            // and leaves the later defaults unset. A non-null initstr takes the init-string path,
            // and no LicenseManager validation runs.
            if (initstr != null) {
               // The constant 95, the component type and the caller's string are passed to
               // ipe67a2.a unchanged. Nothing is stored in lob on this path.
               nsoftware.core.ipe67a2.a(95, typeof(As1sender), initstr);
            } else if (!FromLocalHost()) {
                // Only the runtime web-request path swaps the process-wide LicenseContext. At
                // design time, or when there is no HttpContext, the plain Validate in the else
                // branch runs against whatever context is current.
                if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
                    // Holds the exact object the monitor is entered on, so the Exit further down
                    // releases the same lock.
                    System.Type lockType;
                    // Locking typeof(LicenseManager) serializes all constructions that swap the
                    // process-wide CurrentContext, so two requests building components at once
                    // cannot restore each other's saved context in the wrong order.
                    System.Threading.Monitor.Enter(lockType = typeof(System.ComponentModel.LicenseManager));
                    try {
                        // Saved so the finally block can put back whichever context was active
                        // before this construction. Code that reads LicenseManager.CurrentContext
                        // afterwards then sees no change.
                        System.ComponentModel.LicenseContext prevContext = System.ComponentModel.LicenseManager.CurrentContext;
                        try {
                            // Installs a fresh ipe67c8 instance as the license context for the
                            // Validate call two lines below.
                            System.ComponentModel.LicenseManager.CurrentContext = new nsoftware.core.ipe67c8();
                            // Locking with the static key stops any other code from replacing
                            // CurrentContext until the matching UnlockContext in the finally block
                            // runs with the same key.
                            System.ComponentModel.LicenseManager.LockContext(As1sender.licenseManagerLock);
                            // On this path the returned license is discarded, so lob stays null
                            // and Dispose has nothing to release.
                            System.ComponentModel.LicenseManager.Validate(typeof(As1sender), this);
                        } catch (System.Exception) {
                            // Any exception from the context swap, the lock or Validate is
                            // absorbed here. Instead of rethrowing, the code passes this local
                            // integer by ref to ipe67a2.a with the same 95 and type used on the
                            // init-string path, and construction continues.
                            int NullUnlockKey = 0;
                            nsoftware.core.ipe67a2.a(95, typeof(As1sender), ref NullUnlockKey);
                        } finally {
                            // The unlock must come before the restore on the next line.
                            // LicenseManager refuses to change CurrentContext while it is locked,
                            // and the restore would otherwise throw from inside this finally.
                            System.ComponentModel.LicenseManager.UnlockContext(As1sender.licenseManagerLock);
                            System.ComponentModel.LicenseManager.CurrentContext = prevContext;
                        }
                    } finally {
                        // Kept in its own finally, so the monitor is released even if the inner
                        // finally throws.
                        System.Threading.Monitor.Exit(lockType);
                    }
                } else {
                    // Plain path: Validate throws LicenseException when the provider grants no
                    // license, and that exception leaves the constructor. On success the license
                    // is kept in lob so Dispose can release it.
                    this.lob = System.ComponentModel.LicenseManager.Validate(typeof(As1sender), this);
                }
            }
        }

        /// <summary>
        /// Releases the license before the core and clears lob, so a second Dispose does not
        /// dispose it again. obj.Dispose runs on every call. base.Dispose runs last; on a disposing
        /// call it removes the component from the container that sited it.
        /// </summary>
        protected override void Dispose(System.Boolean disposing) {
            if (lob != null) {
                lob.Dispose();
                lob = null;
            }
            this.obj.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The attributes give About the AboutAs1senderTypeEditor as its UI editor and show its
        /// name in parentheses in a property grid.
        /// </summary>
        [System.ComponentModel.ParenthesizePropertyName(true)][System.ComponentModel.Editor(typeof(AboutAs1senderTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public System.String About {
            get {
                // The getter always returns an empty string, whatever has been assigned.
                System.String retval = "";
                return retval;
            }
            // The setter discards the value, so assigning About changes nothing.
            set {
            }
        }

        /// <summary>
        /// Static key shared by every instance for LockContext and UnlockContext. UnlockContext
        /// succeeds only with the same object that locked the context, so this reference must stay
        /// fixed.
        /// </summary>
        private static readonly System.Object licenseManagerLock = new object();

        /// <summary>
        /// Raised by the three-argument ipe67ey.a, which carries an event name, a status code and a
        /// description.
        /// </summary>
        [System.ComponentModel.Description("Fired to indicate changes in connection state.")]
        public event OnConnectionStatusHandler OnConnectionStatus {
            // Synchronized accessors lock the component instance, so concurrent subscriptions
            // cannot lose a combined delegate. The raisers read adp and its sibling fields without
            // taking that lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adp -= value;
            }
        }
        /// <summary>
        /// Raised by the parameterless ipe67ey.b. Its args carry no data, so a handler learns only
        /// that the callback happened.
        /// </summary>
        [System.ComponentModel.Description("Fired when the message text completes transferring.")]
        public event OnEndTransferHandler OnEndTransfer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adq += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adq -= value;
            }
        }
        /// <summary>
        /// Raised by ipe67ey.b(Int32, ipe67d) with the error code and description the core passes.
        /// </summary>
        [System.ComponentModel.Description("Information about errors during data delivery.")]
        public event OnErrorHandler OnError {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adr += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adr -= value;
            }
        }
        /// <summary>
        /// Raised by the two-argument ipe67ey.a, once per field-and-value pair the core reports.
        /// </summary>
        [System.ComponentModel.Description("Fired for every message header being retrieved.")]
        public event OnHeaderHandler OnHeader {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.ads += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.ads -= value;
            }
        }
        /// <summary>
        /// Raised by ipe67ey.a(Int32, ipe67d). The integer reaches handlers unchanged as Direction.
        /// </summary>
        [System.ComponentModel.Description("Traces the commands sent to the mail server, and the respective replies.")]
        public event OnPITrailHandler OnPITrail {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adt += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adt -= value;
            }
        }
        /// <summary>
        /// Raised by the parameterless ipe67ey.a, the counterpart of the event-less-data callback
        /// behind OnEndTransfer.
        /// </summary>
        [System.ComponentModel.Description("Fired when the message text starts transferring (on either a send or receive).")]
        public event OnStartTransferHandler OnStartTransfer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adu += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adu -= value;
            }
        }
        /// <summary>
        /// Raised by ipe67ey.a(Int64) with the byte count the core supplies.
        /// </summary>
        [System.ComponentModel.Description("Fired while the message text gets transferred to or from MailServer .")]
        public event OnTransferHandler OnTransfer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adv += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adv -= value;
            }
        }
        /// <summary>
        /// The only event whose args a handler can usefully change: the Accept value it leaves is
        /// written back to the core.
        /// </summary>
        [System.ComponentModel.Description("Fired after the server presents its certificate to the client.")]
        public event OnSSLServerAuthenticationHandler OnSSLServerAuthentication {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adw += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adw -= value;
            }
        }
        /// <summary>
        /// Raised by the single-argument ipe67ey.a that carries one message.
        /// </summary>
        [System.ComponentModel.Description("Shows the progress of the secure connection.")]
        public event OnSSLStatusHandler OnSSLStatus {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add {
                this.adx += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove {
                this.adx -= value;
            }
        }


        /// <summary>
        /// Called by the core for connection-state changes. It builds args only when a handler
        /// exists and passes both ipe67d values through ipe67d.a. Any exception a handler throws is
        /// caught and discarded, so it never travels back into the core's call.
        /// </summary>
        void nsoftware.core.ipe67ey.a(nsoftware.core.j2cs.ipe67d connectionEvent, System.Int32 statusCode, nsoftware.core.j2cs.ipe67d description) {
            if (adp != null) {
                As1senderConnectionStatusEventArgs e = new As1senderConnectionStatusEventArgs();
                e._ConnectionEvent = nsoftware.core.j2cs.ipe67d.a(connectionEvent);
                e._StatusCode = statusCode;
                e._Description = nsoftware.core.j2cs.ipe67d.a(description);
                try {
                    adp(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// Parameterless b: the args object carries no fields, and handler exceptions are discarded
        /// as in the other raisers.
        /// </summary>
        void nsoftware.core.ipe67ey.b() {
            if (adq != null) {
                As1senderEndTransferEventArgs e = new As1senderEndTransferEventArgs();
                try {
                    adq(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// errorCode is copied unchanged. Because handler exceptions are discarded here too,
        /// reporting an error cannot itself throw into the core.
        /// </summary>
        void nsoftware.core.ipe67ey.b(System.Int32 errorCode, nsoftware.core.j2cs.ipe67d description) {
            if (adr != null) {
                As1senderErrorEventArgs e = new As1senderErrorEventArgs();
                e._ErrorCode = errorCode;
                e._Description = nsoftware.core.j2cs.ipe67d.a(description);
                try {
                    adr(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// Field and Value are both set before the call, so a handler sees the complete pair at
        /// once.
        /// </summary>
        void nsoftware.core.ipe67ey.a(nsoftware.core.j2cs.ipe67d field, nsoftware.core.j2cs.ipe67d value) {
            if (ads != null) {
                As1senderHeaderEventArgs e = new As1senderHeaderEventArgs();
                e._Field = nsoftware.core.j2cs.ipe67d.a(field);
                e._Value = nsoftware.core.j2cs.ipe67d.a(value);
                try {
                    ads(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// direction is copied as the raw integer. Its meaning is set by the core, and this member
        /// does not check it.
        /// </summary>
        void nsoftware.core.ipe67ey.a(System.Int32 direction, nsoftware.core.j2cs.ipe67d message) {
            if (adt != null) {
                As1senderPITrailEventArgs e = new As1senderPITrailEventArgs();
                e._Direction = direction;
                e._Message = nsoftware.core.j2cs.ipe67d.a(message);
                try {
                    adt(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// Parameterless a, the start counterpart of b(): no data, and handler exceptions are
        /// discarded.
        /// </summary>
        void nsoftware.core.ipe67ey.a() {
            if (adu != null) {
                As1senderStartTransferEventArgs e = new As1senderStartTransferEventArgs();
                try {
                    adu(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// bytesTransferred is an Int64, so counts above Int32.MaxValue (2,147,483,647) reach
        /// handlers without overflow.
        /// </summary>
        void nsoftware.core.ipe67ey.a(System.Int64 bytesTransferred) {
            if (adv != null) {
                As1senderTransferEventArgs e = new As1senderTransferEventArgs();
                e._BytesTransferred = bytesTransferred;
                try {
                    adv(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// accept is a one-element array used as an in/out flag. accept[0] seeds e._Accept, and
        /// after the handlers run, the possibly changed value is copied back. For example, the core
        /// passes false, a handler sets Accept to true, and the core then reads true. With no
        /// handler attached, accept[0] keeps the value the core passed. certEncoded is stored by
        /// reference, so handlers see the core's own array.
        /// </summary>
        void nsoftware.core.ipe67ey.a(System.Byte[] certEncoded, nsoftware.core.j2cs.ipe67d certSubject, nsoftware.core.j2cs.ipe67d certIssuer, nsoftware.core.j2cs.ipe67d status, System.Boolean[] accept) {
            if (adw != null) {
                As1senderSSLServerAuthenticationEventArgs e = new As1senderSSLServerAuthenticationEventArgs();
                e._CertEncodedB = certEncoded;
                e._CertSubject = nsoftware.core.j2cs.ipe67d.a(certSubject);
                e._CertIssuer = nsoftware.core.j2cs.ipe67d.a(certIssuer);
                e._Status = nsoftware.core.j2cs.ipe67d.a(status);
                e._Accept = accept[0];
                try {
                    adw(this, e);
                } catch {}
                // Also runs when a handler threw, since the catch above swallowed the exception.
                // An Accept value set before the throw therefore still reaches the core.
                accept[0] = e._Accept;
            }
        }

        /// <summary>
        /// Single-message callback. The text goes through ipe67d.a before the handlers see it.
        /// </summary>
        void nsoftware.core.ipe67ey.a(nsoftware.core.j2cs.ipe67d message) {
            if (adx != null) {
                As1senderSSLStatusEventArgs e = new As1senderSSLStatusEventArgs();
                e._Message = nsoftware.core.j2cs.ipe67d.a(message);
                try {
                    adx(this, e);
                } catch {}
            }
        }

        /// <summary>
        /// The number of attachments to the EDI data.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The number of attachments to the EDI data.")]
        public System.Int32 AttachmentCount {
            get {
                // Reads the core's cd on every access; the component caches nothing.
                System.Int32 retval = this.obj.cd();
                return retval;
            }
            // Setter pattern shared by the core-backed properties that follow: forward the value,
            // and if the core throws ipe67y, throw the component's exception type constructed from
            // that ipe67y. Callers then see the component's type instead of the core's.
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).d(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

		/// <summary>
		/// Holds the indexer built in the constructor. The setter replaces it with no check, so
		/// assigning null makes AttachmentFile return null afterwards.
		/// </summary>
		private AttachmentFileIndexer _AttachmentFile;
        public AttachmentFileIndexer AttachmentFile {
            get {
                AttachmentFileIndexer retval = this._AttachmentFile;
                return retval;
            }
            set {
                this._AttachmentFile = value;
            }
        }

        /// <summary>
        /// The compression format (if any) to use.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The compression format (if any) to use.")]
        public As1senderCompressionFormats CompressionFormat {
            get {
                // The core's integer is cast straight to the enum with no range check, so an
                // integer the enum does not name comes back as a numeric enum value.
                As1senderCompressionFormats retval = (As1senderCompressionFormats) this.obj.b8();
                return retval;
            }
            set {
                try {
                    // The enum reaches the core as its underlying integer. Any check of a value
                    // such as (As1senderCompressionFormats)99 is left to the core, whose ipe67y
                    // would surface as the component's exception.
                    this.obj.n((System.Int32) value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Shows whether the component is connected.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DefaultValue(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("Shows whether the component is connected.")]
        public System.Boolean Connected {
            get {
                // The getter reads ao. The setter's a(bool) is separate from the Connect and
                // Disconnect methods below, which call other core members.
                System.Boolean retval = this.obj.ao();
                return retval;
            }
            set {
                try {
                    this.obj.a(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The EDI or other data to be sent.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The EDI or other data to be sent.")]
        public System.Byte[] EDIDataB {
            get {
                // Returns what the core's bs returns. EDIData reads the same bs, so the byte and
                // string forms are two views of one value.
                System.Byte[] retval = this.obj.bs();
                return retval;
            }
            // Writing here also changes what EDIData returns, since both setters reach ipe67au.h.
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).h(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The EDI or other data to be sent.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.Description("The EDI or other data to be sent.")]
        public System.String EDIData {
            get {
                // Passes the bytes through ipe67a.a to produce a string. The setter goes the other
                // way, through the ipe67a.a overload that takes a string.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.bs());
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).h(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Forwards a slice of the buffer: offset and length go to the core's f unchecked, so bad
        /// arguments are reported only if the core rejects them. For example, offset 4 and length
        /// 10 on a 20-byte array select bytes 4 through 13.
        /// </summary>
        public void SetEDIData(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                this.obj.f(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The name of the file containing the EDI or other data to be sent.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The name of the file containing the EDI or other data to be sent.")]
        public System.String EDIFile {
            get {
                // EDIFile and EDIData are held in separate core members. The wrapper does nothing
                // to clear one when the other is set.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ch());
                return retval;
            }
            set {
                try {
                    this.obj.ai(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The MIME type of the data to be sent.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("application/edi-x12")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The MIME type of the data to be sent.")]
        public System.String EDIType {
            get {
                // Seeded to application/edi-x12 by the constructor. The wrapper applies no check
                // of its own to the MIME type.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bz());
                return retval;
            }
            set {
                try {
                    this.obj.an(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The algorithm, if any, used to encrypt the EDI data.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("3DES")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The algorithm, if any, used to encrypt the EDI data.")]
        public System.String EncryptingAlgorithm {
            get {
                // Seeded to 3DES. The wrapper does not check the algorithm name, so an unknown
                // name is caught only if the core rejects it.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ce());
                return retval;
            }
            set {
                try {
                    this.obj.ad(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Name or IP address of firewall (optional).
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("Firewall")][System.ComponentModel.Description("Name or IP address of firewall (optional).")]
        public System.String FirewallHost {
            get {
                // Stored only in the core through o; the component keeps no copy. After a failed
                // set, reads return whatever the core still holds.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ay());
                return retval;
            }
            set {
                try {
                    this.obj.o(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// A password if authentication is to be used when connecting through the firewall.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("Firewall")][System.ComponentModel.Description("A password if authentication is to be used when connecting through the firewall.")]
        public System.String FirewallPassword {
            get {
                // Returns the value the core stores through m, exactly as the getter receives it
                // from ax.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ax());
                return retval;
            }
            set {
                try {
                    this.obj.m(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Port of the firewall to connect to.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("Firewall")][System.ComponentModel.Description("Port of the firewall to connect to.")]
        public System.Int32 FirewallPort {
            get {
                // An Int32 passed straight through. 0 is the seeded value, and the wrapper applies
                // no 1 to 65535 port-range check.
                System.Int32 retval = this.obj.aw();
                return retval;
            }
            set {
                try {
                    this.obj.i(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Determines the type of firewall to connect through.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("Firewall")][System.ComponentModel.Description("Determines the type of firewall to connect through.")]
        public As1senderFirewallTypes FirewallType {
            get {
                // Cast from the core's aq without a range check, in the same way as
                // CompressionFormat.
                As1senderFirewallTypes retval = (As1senderFirewallTypes) this.obj.aq();
                return retval;
            }
            set {
                try {
                    this.obj.h((System.Int32) value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// A user name if authentication is to be used connecting through a firewall.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("Firewall")][System.ComponentModel.Description("A user name if authentication is to be used connecting through a firewall.")]
        public System.String FirewallUser {
            get {
                // Uses the string n overload; the Int32 n behind CompressionFormat is unrelated.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.av());
                return retval;
            }
            set {
                try {
                    this.obj.n(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The sender of the original message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The sender of the original message.")]
        public System.String From {
            get {
                // Uses the string h overload, which is distinct from the Int32 h behind
                // FirewallType.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.aj());
                return retval;
            }
            set {
                try {
                    this.obj.h(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The path to a directory for logging.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The path to a directory for logging.")]
        public System.String LogDirectory {
            get {
                // Seeded empty through aa. LogFile below reports a value the component only reads.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bx());
                return retval;
            }
            set {
                try {
                    this.obj.aa(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The log file written.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The log file written.")]
        public System.String LogFile {
            get {
                // No setter, so the component can only read this core value.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.b6());
                return retval;
            }
        }

        /// <summary>
        /// The value of the Cc header of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The value of the Cc header of the mail message.")]
        public System.String MailMessageCc {
            get {
                // This property and the other setter-less MailMessage properties below are
                // read-only views of core values that the component never writes. They are hidden
                // from designer serialization, so generated code does not try to assign them.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.y());
                return retval;
            }
        }

        /// <summary>
        /// The number of messages waiting in the mailbox.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The number of messages waiting in the mailbox.")]
        public System.Int32 MailMessageCount {
            get {
                // An Int32 read from the core's i; nothing in the component changes it.
                System.Int32 retval = this.obj.i();
                return retval;
            }
        }

        /// <summary>
        /// The message date for the currently selected message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The message date for the currently selected message.")]
        public System.String MailMessageDate {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.al());
                return retval;
            }
        }

        /// <summary>
        /// The sender of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The sender of the mail message.")]
        public System.String MailMessageFrom {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ak());
                return retval;
            }
        }

        /// <summary>
        /// The message headers for the currently selected message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The message headers for the currently selected message.")]
        public System.String MailMessageHeaders {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bg());
                return retval;
            }
        }

        /// <summary>
        /// The message number on the incoming mail server.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The message number on the incoming mail server.")]
        public System.Int32 MailMessageNumber {
            get {
                // Unlike most MailMessage properties it has a setter, forwarded to the Int32 c
                // overload. The wrapper does not compare the number against MailMessageCount.
                System.Int32 retval = this.obj.a3();
                return retval;
            }
            set {
                try {
                    this.obj.c(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The value of the ReplyTo header of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The value of the ReplyTo header of the mail message.")]
        public System.String MailMessageReplyTo {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.t());
                return retval;
            }
        }

        /// <summary>
        /// The size of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The size of the mail message.")]
        public System.Int32 MailMessageSize {
            get {
                // Size as an Int32 read from a4.
                System.Int32 retval = this.obj.a4();
                return retval;
            }
        }

        /// <summary>
        /// The subject of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The subject of the mail message.")]
        public System.String MailMessageSubject {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.c());
                return retval;
            }
        }

        /// <summary>
        /// The text of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The text of the mail message.")]
        public System.String MailMessageText {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.a2());
                return retval;
            }
        }

        /// <summary>
        /// The recipient of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The recipient of the mail message.")]
        public System.String MailMessageTo {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bi());
                return retval;
            }
        }

        /// <summary>
        /// The unique id of the mail message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The unique id of the mail message.")]
        public System.String MailMessageUID {
            get {
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.aa());
                return retval;
            }
        }

        /// <summary>
        /// The address of your mail server.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The address of your mail server.")]
        public System.String MailServer {
            get {
                // With a string argument, b writes this value. The byte-array b behind
                // SSLCertEncodedB is a different overload.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.a5());
                return retval;
            }
            set {
                try {
                    this.obj.b(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Used to indicate the options requested for the MDN receipt.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("Used to indicate the options requested for the MDN receipt.")]
        public System.String MDNOptions {
            get {
                // Seeded by the constructor with the same literal as its DefaultValue attribute.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bp());
                return retval;
            }
            set {
                try {
                    this.obj.aj(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The system to which an MDN should be directed.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The system to which an MDN should be directed.")]
        public System.String MDNTo {
            get {
                // Seeded empty. Its setter forwards through ab.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bl());
                return retval;
            }
            set {
                try {
                    this.obj.ab(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The Id of the message.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The Id of the message.")]
        public System.String MessageId {
            get {
                // Not seeded by the constructor and hidden from the designer. Its setter forwards
                // to the core's y.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bk());
                return retval;
            }
            set {
                try {
                    this.obj.y(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The Message Integrity Check(s) (one-way hash) of the outgoing message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The Message Integrity Check(s) (one-way hash) of the outgoing message.")]
        public System.String OriginalContentMIC {
            get {
                // Seeded empty. Its setter forwards through z and its getter reads bw.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bw());
                return retval;
            }
            set {
                try {
                    this.obj.z(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The password for your incoming mail server.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The password for your incoming mail server.")]
        public System.String Password {
            get {
                // Read from the core's ad and written through the string g overload, distinct from
                // the Int32 g behind SSLCertStoreType.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ad());
                return retval;
            }
            set {
                try {
                    this.obj.g(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The entire content of the receipt returned from the server.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The entire content of the receipt returned from the server.")]
        public System.Byte[] ReceiptContentB {
            get {
                // Same two-view pattern as EDIData: ReceiptContentB and ReceiptContent both read
                // b4 and both write through ipe67au.g.
                System.Byte[] retval = this.obj.b4();
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).g(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The entire content of the receipt returned from the server.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.Description("The entire content of the receipt returned from the server.")]
        public System.String ReceiptContent {
            get {
                // The string view of b4, converted through ipe67a.a in both directions.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.b4());
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).g(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetReceiptContent(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the ReceiptContent setter. offset and length go to the core's e
                // unchanged.
                this.obj.e(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The headers of the MDN receipt.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The headers of the MDN receipt.")]
        public System.String ReceiptHeaders {
            get {
                // Seeded empty. Its setter uses the string d overload.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.af());
                return retval;
            }
            set {
                try {
                    this.obj.d(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The MDN returned in the receipt.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The MDN returned in the receipt.")]
        public System.String ReceiptMDN {
            get {
                // The string aq overload writes this value; the parameterless aq is FirewallType's
                // getter.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.by());
                return retval;
            }
            set {
                try {
                    this.obj.aq(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The human-readable message returned in the receipt.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The human-readable message returned in the receipt.")]
        public System.String ReceiptMessage {
            get {
                // Read-only value taken from b1.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.b1());
                return retval;
            }
        }

        /// <summary>
        /// The full text of the encoded certificate of the receipt signer.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The full text of the encoded certificate of the receipt signer.")]
        public System.Byte[] ReceiptSignerCertB {
            get {
                // Byte view of cc, written through ipe67au.f. ReceiptSignerCert reads and writes
                // the same value.
                System.Byte[] retval = this.obj.cc();
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).f(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The full text of the encoded certificate of the receipt signer.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.Description("The full text of the encoded certificate of the receipt signer.")]
        public System.String ReceiptSignerCert {
            get {
                // String view of cc, converted through ipe67a.a.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.cc());
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).f(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetReceiptSignerCert(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the ReceiptSignerCert setter, forwarded to the core's d with
                // offset and length unchanged.
                this.obj.d(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Indicates the protocol used to sign the receipt.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("Indicates the protocol used to sign the receipt.")]
        public System.String ReceiptSigningProtocol {
            get {
                // Read-only value taken from cf.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.cf());
                return retval;
            }
        }

        /// <summary>
        /// The (full) certificate of the recipient.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The (full) certificate of the recipient.")]
        public System.Byte[] RecipientCertB {
            get {
                // Not seeded, and hidden from both the property browser and designer
                // serialization, so it has to be assigned in code. The setter calls j directly,
                // without the ipe67au cast used by the other byte/string pairs.
                System.Byte[] retval = this.obj.bu();
                return retval;
            }
            set {
                try {
                    this.obj.j(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The (full) certificate of the recipient.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Description("The (full) certificate of the recipient.")]
        public System.String RecipientCert {
            get {
                // String view of bu, written through the j overload that takes the converted
                // value.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.bu());
                return retval;
            }
            set {
                try {
                    this.obj.j(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetRecipientCert(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the RecipientCert setter, forwarded to the core's h with offset
                // and length unchanged.
                this.obj.h(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The recipient of the message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The recipient of the message.")]
        public System.String SendTo {
            get {
                // Seeded empty through the string c overload.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bh());
                return retval;
            }
            set {
                try {
                    this.obj.c(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The certificate store to search for signing certificates.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The certificate store to search for signing certificates.")]
        public System.Byte[] SigningCertStoreB {
            get {
                // Seeded by the constructor with "MY" passed through ipe67b5.b. It is read from b7
                // and written through ipe67au.i.
                System.Byte[] retval = this.obj.b7();
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).i(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The certificate store to search for signing certificates.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.Description("The certificate store to search for signing certificates.")]
        public System.String SigningCertStore {
            get {
                // String view of b7, converted through ipe67a.a in both directions.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.b7());
                return retval;
            }
            set {
                try {
                    ((nsoftware.core.ipe67au)this.obj).i(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetSigningCertStore(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the SigningCertStore setter, forwarded to the core's g.
                this.obj.g(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The password for the certificate store (if any).
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The password for the certificate store (if any).")]
        public System.String SigningCertStorePassword {
            get {
                // Seeded empty through am. The getter reads br.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.br());
                return retval;
            }
            set {
                try {
                    this.obj.am(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The type of certificate store for SigningCertStore .
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The type of certificate store for SigningCertStore .")]
        public As1senderSigningCertStoreTypes SigningCertStoreType {
            get {
                // Cast from bv without a range check. 0 is the seeded value and the DefaultValue.
                As1senderSigningCertStoreTypes retval = (As1senderSigningCertStoreTypes) this.obj.bv();
                return retval;
            }
            set {
                try {
                    this.obj.e((System.Int32) value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The subject of the signing certificate.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The subject of the signing certificate.")]
        public System.String SigningCertSubject {
            get {
                // Seeded empty through ae.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.bm());
                return retval;
            }
            set {
                try {
                    this.obj.ae(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
        public System.Byte[] SSLAcceptServerCertB {
            get {
                // @as names the core member as, escaped because as is a C# keyword.
                System.Byte[] retval = this.obj.@as();
                return retval;
            }
            set {
                try {
                    this.obj.d(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Description("Instructs the component to unconditionally accept the server certificate that matches the supplied certificate.")]
        public System.String SSLAcceptServerCert {
            get {
                // String view of the same as value.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.@as());
                return retval;
            }
            set {
                try {
                    this.obj.d(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetSSLAcceptServerCert(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the SSLAcceptServerCert setter, forwarded to the core's c.
                this.obj.c(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The SSL certificate (PEM/base64 encoded).
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("SSL")][System.ComponentModel.Description("The SSL certificate (PEM/base64 encoded).")]
        public System.Byte[] SSLCertEncodedB {
            get {
                // Not seeded by the constructor. It is read from am and written through the
                // byte-array b.
                System.Byte[] retval = this.obj.am();
                return retval;
            }
            set {
                try {
                    this.obj.b(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The SSL certificate (PEM/base64 encoded).
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Description("The SSL certificate (PEM/base64 encoded).")]
        public System.String SSLCertEncoded {
            get {
                // String view of am, hidden from the browser like its byte form.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.am());
                return retval;
            }
            set {
                try {
                    this.obj.b(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetSSLCertEncoded(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the SSLCertEncoded setter, forwarded to the core's a.
                this.obj.a(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The name of the certificate store for the client certificate.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.Category("SSL")][System.ComponentModel.Description("The name of the certificate store for the client certificate.")]
        public System.Byte[] SSLCertStoreB {
            get {
                // Seeded by the constructor with "MY" through the byte-array c overload.
                System.Byte[] retval = this.obj.a0();
                return retval;
            }
            set {
                try {
                    this.obj.c(value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The name of the certificate store for the client certificate.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.Description("The name of the certificate store for the client certificate.")]
        public System.String SSLCertStore {
            get {
                // String view of a0, converted through ipe67a.a.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.a0());
                return retval;
            }
            set {
                try {
                    this.obj.c(nsoftware.core.j2cs.ipe67a.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        public void SetSSLCertStore(System.Byte[] value, System.Int32 offset, System.Int32 length) {
            try {
                // Slice form of the SSLCertStore setter, forwarded to the core's b.
                this.obj.b(value, offset, length);
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// The password for the certificate store (if any).
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("SSL")][System.ComponentModel.Description("The password for the certificate store (if any).")]
        public System.String SSLCertStorePassword {
            get {
                // Seeded empty through p. The getter reads az.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.az());
                return retval;
            }
            set {
                try {
                    this.obj.p(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The type of certificate store for the client certificate.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(0)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The type of certificate store for the client certificate.")]
        public As1senderSSLCertStoreTypes SSLCertStoreType {
            get {
                // Cast from ar without a range check. 0 is the seeded value.
                As1senderSSLCertStoreTypes retval = (As1senderSSLCertStoreTypes) this.obj.ar();
                return retval;
            }
            set {
                try {
                    this.obj.g((System.Int32) value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The subject of the certificate used for client authentication.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("SSL")][System.ComponentModel.Description("The subject of the certificate used for client authentication.")]
        public System.String SSLCertSubject {
            get {
                // Seeded empty through q.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.au());
                return retval;
            }
            set {
                try {
                    this.obj.q(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The server certificate for the last established connection.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The server certificate for the last established connection.")]
        public System.Byte[] SSLServerCertB {
            get {
                // No setter; the value comes from the core's at.
                System.Byte[] retval = this.obj.at();
                return retval;
            }
        }

        /// <summary>
        /// The server certificate for the last established connection.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Description("The server certificate for the last established connection.")]
        public System.String SSLServerCert {
            get {
                // String view of at, converted through ipe67a.a.
                System.String retval = nsoftware.core.j2cs.ipe67a.a(this.obj.at());
                return retval;
            }
        }

        /// <summary>
        /// The verification status of the server certificate for the last established connection.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The verification status of the server certificate for the last established connection.")]
        public System.String SSLServerCertStatus {
            get {
                // Read-only status text from an.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.an());
                return retval;
            }
        }

        /// <summary>
        /// Determines how the component starts the SSL negotiation. By default, SSL will not be used.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue(3)][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("Determines how the component starts the SSL negotiation. By default, SSL will not be used.")]
        public As1senderSSLStartModes SSLStartMode {
            get {
                // 3 is both the seeded value and the DefaultValue. The enum is cast to and from an
                // integer without checks.
                As1senderSSLStartModes retval = (As1senderSSLStartModes) this.obj.ap();
                return retval;
            }
            set {
                try {
                    this.obj.f((System.Int32) value);
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The subject of the message.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("AS1 Message")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The subject of the message.")]
        public System.String Subject {
            get {
                // Seeded as "AS1 Message" through al.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.b9());
                return retval;
            }
            set {
                try {
                    this.obj.al(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// The username for your incoming mail server.
        /// </summary>
        [System.ComponentModel.Browsable(true)][System.ComponentModel.DefaultValue("")][System.ComponentModel.Category("AS1Sender")][System.ComponentModel.Description("The username for your incoming mail server.")]
        public System.String User {
            get {
                // Read from ae and written through the string f overload, distinct from the Int32
                // f behind SSLStartMode.
                System.String retval = nsoftware.core.j2cs.ipe67d.a(this.obj.ae());
                return retval;
            }
            set {
                try {
                    this.obj.f(nsoftware.core.j2cs.ipe67d.a(value));
                } catch (nsoftware.core.ipe67y ex) {
                    throw new SynoVelAs1senderException(ex);
                }
            }
        }

        /// <summary>
        /// Sends one configuration string to the core's bi and returns the core's reply converted
        /// back through ipe67d.a. The format of both strings is defined by the core.
        /// </summary>
        public System.String Config(System.String configurationString) {
            try {
                return nsoftware.core.j2cs.ipe67d.a(this.obj.bi(nsoftware.core.j2cs.ipe67d.a(configurationString)));
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Passes the name to the core's string ag. The parameterless ag is what Send calls, so
        /// these are two different overloads.
        /// </summary>
        public void AddAttachment(System.String attachmentFile) {
            try {
                this.obj.ag(nsoftware.core.j2cs.ipe67d.a(attachmentFile));
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to bf. The component keeps no connection state of its own, so Connected always
        /// reflects the core.
        /// </summary>
        public void Connect() {
            try {
                this.obj.bf();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to s and adds only the exception translation.
        /// </summary>
        public void DeleteMessage() {
            try {
                this.obj.s();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to the parameterless z. The string z is the OriginalContentMIC setter.
        /// </summary>
        public void Disconnect() {
            try {
                this.obj.z();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to be and adds only the exception translation.
        /// </summary>
        public void ReadReceipt() {
            try {
                this.obj.be();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to the parameterless ag. Core errors arrive as the component's exception type.
        /// </summary>
        public void Send() {
            try {
                this.obj.ag();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

        /// <summary>
        /// Forwards to bt and adds only the exception translation.
        /// </summary>
        public void VerifyReceipt() {
            try {
                this.obj.bt();
            } catch (nsoftware.core.ipe67y ex) {
                throw new SynoVelAs1senderException(ex);
            }
        }

    	/// <summary>
    	/// A thin wrapper that turns AttachmentFile[i] reads and writes into core calls. Index
    	/// bounds are checked only by the core, and failures come back as
    	/// SynoVelAs1senderException.
    	/// </summary>
    	public class AttachmentFileIndexer {
    		/// <summary>
    		/// The same ipe67a4 instance as the owning component's obj. It is assigned once, in the
    		/// constructor below.
    		/// </summary>
    		private nsoftware.core.ipe67a4 obj = null;

    		/// <summary>
    		/// Takes Object and casts it, so any argument that is not an ipe67a4 throws
    		/// InvalidCastException here rather than on first use. The constructor is internal, so
    		/// only this assembly can create an indexer.
    		/// </summary>
    		internal AttachmentFileIndexer(System.Object obj) {
    			this.obj = (nsoftware.core.ipe67a4) obj;
    		}

    		public System.String this[System.Int32 index] {
    			get {
    				try {
    					// Reads go to the core's o, and the result is converted through ipe67d.a.
    					return nsoftware.core.j2cs.ipe67d.a(this.obj.o(index));
    				} catch (nsoftware.core.ipe67y ex) {
                        throw new SynoVelAs1senderException(ex);
                    }
    			}
    			set {
    				try {
    					// Writes go to the core's e with the index unchanged. For example,
    					// AttachmentFile[0] = name calls e(0, name).
    					this.obj.e(index, nsoftware.core.j2cs.ipe67d.a(value));
    				} catch (nsoftware.core.ipe67y ex) {
                        throw new SynoVelAs1senderException(ex);
                    }
    			}
    		}
    	}

		/// <summary>
		/// Each delegate takes the raising component as sender plus its matching args type. Every
		/// raiser above passes this as the sender.
		/// </summary>
		public delegate void OnConnectionStatusHandler(System.Object sender, As1senderConnectionStatusEventArgs e);
		public delegate void OnEndTransferHandler(System.Object sender, As1senderEndTransferEventArgs e);
		public delegate void OnErrorHandler(System.Object sender, As1senderErrorEventArgs e);
		public delegate void OnHeaderHandler(System.Object sender, As1senderHeaderEventArgs e);
		public delegate void OnPITrailHandler(System.Object sender, As1senderPITrailEventArgs e);
		public delegate void OnSSLServerAuthenticationHandler(System.Object sender, As1senderSSLServerAuthenticationEventArgs e);
		public delegate void OnSSLStatusHandler(System.Object sender, As1senderSSLStatusEventArgs e);
		public delegate void OnStartTransferHandler(System.Object sender, As1senderStartTransferEventArgs e);
		public delegate void OnTransferHandler(System.Object sender, As1senderTransferEventArgs e);
    }
}
