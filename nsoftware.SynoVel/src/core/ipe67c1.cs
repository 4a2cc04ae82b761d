/*
 * An FTP client session over the control connection, built on ipe67c0, that stores login data,
 * remote names and data-channel settings and turns numbered actions into FTP command sequences.
 * Callers set fields, then call d or a wrapper, which reaches Execute. Execute takes the shared
 * lock t, logs on first when needed, records currentAction and dispatches to the routine for that
 * action. Afterwards it closes any data connection and restores the previous action. SendCommand
 * writes one command and reads reply lines until a final code. Transfers open a passive or active
 * data connection, copy settings onto it and then read the closing reply, and notifications reach
 * owner only while eg is null.
 */
namespace nsoftware.core {
    internal class ipe67c1 : ipe67c0 {
        /// <summary>
        /// Reply prefixes checked by a(byte[], bool, byte[][]): a reply matching pz ("220") gets an
        /// AUTH command as the answer, and one matching qa ("234") ends the exchange with true.
        /// </summary>
        protected internal static byte[] pz = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a("220"));
        protected internal static byte[] qa = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a("234"));
        /// <summary>
        /// AUTH TLS and AUTH SSL command bytes, each with ipe67d9.g appended, built once and handed
        /// out as the response to a "220" reply.
        /// </summary>
        protected internal static byte[] qb = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("AUTH TLS"), ipe67d9.g));
        protected internal static byte[] qc = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("AUTH SSL"), ipe67d9.g));
        /// <summary>
        /// Selects the AUTH command: 1 sends AUTH SSL, and 2 (the default) sends AUTH TLS. In
        /// Logon, a value of 2 together with ip 2 also triggers PBSZ/PROT.
        /// </summary>
        private int authMode;
        /// <summary>
        /// Text sent unchanged by action 18; h stores it, turning null into ipe67d9.ef.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d rawCommand;
        /// <summary>
        /// Data connection for the transfer in progress, set by OpenPassiveDataConnection or
        /// OpenActiveDataConnection. Execute's finally closes and clears it, and Upload does so
        /// earlier. The setters j(int), m, l(int) and bd forward to it while it is non-null.
        /// </summary>
        private ipe67bt dataConnection;
        /// <summary>
        /// Action number now running, with 0 meaning idle. While it is non-zero, Execute rejects
        /// every action except 14 and 15. It is also read when deciding whether to send REST.
        /// </summary>
        private int currentAction;
        /// <summary>
        /// Transfer type: 1 goes with TYPE A (action 14) and 2 with TYPE I (action 15). Upload
        /// passes qh == 1 to the data connection, and ListDirectory briefly changes 2 to 1.
        /// </summary>
        internal int qh;
        /// <summary>
        /// Restart offset as text, where "0" means no REST is sent. Download and Upload also parse
        /// it into an int on the data connection.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d restartOffset;
        /// <summary>
        /// Chooses OpenPassiveDataConnection when true and OpenActiveDataConnection when false. The
        /// value is read only when a data connection opens.
        /// </summary>
        private bool passive;
        private nsoftware.core.j2cs.ipe67d user;
        private nsoftware.core.j2cs.ipe67d password;
        private nsoftware.core.j2cs.ipe67d account;
        /// <summary>
        /// Target of CWD/CDUP when set through l(ipe67d). al overwrites it with the path parsed
        /// from the PWD reply.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d remotePath;
        /// <summary>
        /// Argument for RETR, STOR, APPE, DELE, RNFR, MKD, RMD, MDTM and SIZE, and the optional
        /// argument for NLST and LIST.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d remoteFile;
        /// <summary>
        /// Argument of RNTO in action 7, sent right after RNFR with remoteFile.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d renameTarget;
        private nsoftware.core.j2cs.ipe67d auxValue;
        /// <summary>
        /// Comma-separated list of ports and ranges that NextPort reads for active-mode listeners.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d portRange;
        /// <summary>
        /// Port handed out last. NextPort starts searching after it, so each PORT listener steps
        /// through portRange in turn.
        /// </summary>
        private int lastPort;
        private bool available;
        private bool useProtWhenImplicit;
        private bool useEpsv;
        /// <summary>
        /// Receiver of all notifications. It stays null when the owner object is not an ipe67ca,
        /// and then every notification is dropped.
        /// </summary>
        private ipe67ca owner;
        /// <summary>
        /// Sets field defaults, then applies the base settings k, l and m. Each is in its own try
        /// so that an ipe67y from one does not stop the others or the construction. At this point
        /// dataConnection is null, so the overridden l and m only reach the base.
        /// </summary>
        public ipe67c1(object ownerObject, object context) : base(ownerObject, context) {
            this.authMode = 2;
            this.rawCommand = nsoftware.core.j2cs.ipe67d.a("");
            this.currentAction = 0;
            this.qh = 0;
            this.restartOffset = nsoftware.core.j2cs.ipe67d.a("0");
            this.passive = false;
            this.portRange = ipe67d9.ef;
            this.lastPort = 0;
            this.available = true;
            this.useProtWhenImplicit = false;
            this.useEpsv = false;
            this.owner = null;
            if (ownerObject is ipe67ca) {
                this.owner = (ipe67ca)ownerObject;
            }
            try {
                this.k(21);
            }
            catch (ipe67y) {
            }
            try {
                (this).l(20480);
            }
            catch (ipe67y) {
            }
            try {
                this.m(20480);
            }
            catch (ipe67y) {
            }
            // Runs after the base setters, so credentials, paths and base.g all start as
            // ipe67d9.ef.
            this.ResetFields();
            // Unlike the three calls above, this m call is outside any try, so an ipe67y here
            // escapes from the constructor.
            this.m(ipe67d9.k);
            ((ipe67c3)this).m = 21;
        }
        /// <summary>
        /// Decides how to answer a reply during the security exchange and returns true only once
        /// negotiation is done. If ipe67b3.b gives 0 against iv or 3 against iw, the method returns
        /// false without an answer. A "220" reply puts the AUTH command into response[0] and
        /// returns false. A "234" reply returns true. Any other reply is passed to g as error 141,
        /// quoting the reply, and returns false.
        /// </summary>
        internal override bool a(byte[] reply, bool flag, byte[][] response) {
            bool result;
            if (((ipe67b3.b(reply, ipe67c0.iv)) == 0) || ((ipe67b3.b(reply, ipe67c0.iw)) == 3)) {
                result = false;
            }
            else 
            if ((ipe67b3.b(reply, ipe67c1.pz)) == 0) {
                // authMode 1 sends AUTH SSL; every other value, including the default 2, sends
                // AUTH TLS.
                response[0] = (this.authMode == 1)?(ipe67c1.qc):(ipe67c1.qb);
                result = false;
            }
            else 
            if ((ipe67b3.b(reply, ipe67c1.qa)) == 0) {
                result = true;
            }
            else {
                this.g(new ipe67bg(141, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FTP protocol error. "), ipe67b5.a(reply)), nsoftware.core.j2cs.ipe67d.a("."))));
                result = false;
            }
            return result;
        }
        /// <summary>
        /// true stores 1 (AUTH SSL) and false stores 2 (AUTH TLS); ae reads the choice back as
        /// authMode == 1.
        /// </summary>
        internal void e(bool useSsl) {
            this.authMode = useSsl?(1):(2);
        }
        internal bool ae() {
            bool result = this.authMode == 1;
            return result;
        }
        /// <summary>
        /// aj queues action 1, which Execute turns into ABOR; like the other wrappers it returns
        /// only after Execute has finished.
        /// </summary>
        public void aj() {
            this.d(1);
        }
        /// <summary>
        /// Stores fileName as remoteFile before action 6, so DELE names the given file.
        /// </summary>
        public void g(nsoftware.core.j2cs.ipe67d fileName) {
            this.j(fileName);
            this.d(6);
        }
        /// <summary>
        /// ak runs action 4 (Download), af runs 8 (NLST), t runs 9 (LIST), z runs 3 (Logoff), aa
        /// runs 2 (Logon) and ad runs 5 (STOR).
        /// </summary>
        public void ak() {
            this.d(4);
        }
        public void af() {
            this.d(8);
        }
        public void t() {
            this.d(9);
        }
        public void z() {
            this.d(3);
        }
        public void aa() {
            this.d(2);
        }
        public void ad() {
            this.d(5);
        }
        /// <summary>
        /// Handles three boolean settings and passes every other name to the base. When setting.a()
        /// is false the call is a write: the value from setting.d() is stored and ipe67d9.ef is
        /// returned. Otherwise it is a read, returning ipe67d9.ef followed by bool.ToString(),
        /// which gives "True" or "False".
        /// </summary>
        protected internal override nsoftware.core.j2cs.ipe67d a(ipe67fo setting) {
            nsoftware.core.j2cs.ipe67d result;
            // The setting matched here is mapped onto authMode through e(bool) and ae.
            if ((setting).a(nsoftware.core.j2cs.ipe67d.a(""))) {
                if (!((setting).a())) {
                    this.e((setting).d());
                    result = ipe67d9.ef;
                }
                else {
                    result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(ipe67d9.ef) + ((object)(this.ae())).ToString());
                }
            }
            else 
            if ((setting).a(nsoftware.core.j2cs.ipe67d.a("UseProtWhenImplicit"))) {
                if (!((setting).a())) {
                    this.useProtWhenImplicit = (setting).d();
                    result = ipe67d9.ef;
                }
                else {
                    result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(ipe67d9.ef) + ((object)(this.useProtWhenImplicit)).ToString());
                }
            }
            else 
            if ((setting).a(nsoftware.core.j2cs.ipe67d.a("UseEPSV"))) {
                if (!((setting).a())) {
                    this.useEpsv = (setting).d();
                    result = ipe67d9.ef;
                }
                else {
                    result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(ipe67d9.ef) + ((object)(this.useEpsv)).ToString());
                }
            }
            else {
                result = base.a(setting);
            }
            return result;
        }
        /// <summary>
        /// Holds lock t, which Execute's finally also holds while it closes and clears
        /// dataConnection, so the null check and the call see the same reference.
        /// </summary>
        public void j(int value) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((this.dataConnection) != null) {
                    ((ipe67cq)this.dataConnection).j(value);
                }
                base.j(value);
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// Applies the value to the base first and then to any open data connection, so a transfer
        /// that is already running takes it too.
        /// </summary>
        public override void m(int value) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                base.m(value);
                if ((this.dataConnection) != null) {
                    (this.dataConnection).m(value);
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        public override void l(int value) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                base.l(value);
                if ((this.dataConnection) != null) {
                    ((ipe67c3)this.dataConnection).l(value);
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// One chained assignment clears user, password, account, base.g, remotePath, remoteFile
        /// and auxValue together.
        /// </summary>
        private void ResetFields() {
            this.user = this.password = this.account = base.g = this.remotePath = this.remoteFile = this.auxValue = ipe67d9.ef;
        }
        public bool i() {
            bool result = this.available;
            return result;
        }
        /// <summary>
        /// Writes a command, or with readOnly only reads, then consumes reply lines until a final
        /// reply. It returns on a first digit of 1, 2 or 3 and throws ipe67bg 141 otherwise. Every
        /// other method here that talks to the server goes through it, and base.f still holds the
        /// last line on return for callers that parse it.
        /// </summary>
        private void SendCommand(nsoftware.core.j2cs.ipe67d command, bool readOnly) {
            if (command != null) {
                (this).a(0, (command.g(nsoftware.core.j2cs.ipe67d.a("PASS ")))?(nsoftware.core.j2cs.ipe67d.a("PASS ****")):(command));
            }
            // With readOnly, nothing is written: dg() runs, and if base.f is still null there is
            // no line to parse and the method returns quietly.
            if (readOnly) {
                this.dg();
                if (base.f == null) {
                    return;
                }
            }
            else {
                (this).e(command, ipe67d9.g);
            }
            bool failed = false;
            nsoftware.core.j2cs.ipe67d multiLineCode = nsoftware.core.j2cs.ipe67d.a("");
            // Each pass logs base.f with direction 1, then classifies it. A line with '-' at index
            // 3 opens a multi-line reply under its three-digit code. Lines are then skipped until
            // one starts with that code again, and that line is checked like a single-line reply.
            for (; ; ) {
                (this).a(1, base.f);
                // Example: "230-Welcome" sets multiLineCode to "230", "Enjoy" is skipped, and "230
                // Logged in" clears the code. Because index 3 of that line is a space, the '2'
                // then makes the method return.
                if (((multiLineCode.d()) > 0) && ((base.f).g(nsoftware.core.j2cs.ipe67d.a(multiLineCode)))) {
                    multiLineCode = ipe67d9.ef;
                }
                if ((multiLineCode.d()) == 0) {
                    // A line shorter than four characters cannot carry a code and separator, so it
                    // counts as a protocol error.
                    if ((base.f.d()) < 4) {
                        failed = true;
                    }
                    else 
                    if ((base.f.b(3)) != '-') {
                        switch(base.f.b(0)) {
                            case '1':
                            case '2':
                            case '3':
                                return;
                            case '4':
                                // A 4xx reply fails, except that "426" after ABOR is accepted and
                                // the loop reads the next line. Every 5xx reply and any non-digit
                                // start also fail.
                                failed = !((command != null) && ((command).e(nsoftware.core.j2cs.ipe67d.a("ABOR")) && (base.f).g(nsoftware.core.j2cs.ipe67d.a("426"))));
                                break;
                            default:
                                failed = true;
                                break;
                        }
                    }
                    else 
                    {
                        try {
                            // int.Parse checks that the three characters before '-' are digits;
                            // otherwise FormatException marks the reply as failed.
                            int.Parse(base.f.a(0, 3));
                            multiLineCode = nsoftware.core.j2cs.ipe67d.a(base.f.a(0, 3));
                        }
                        catch (System.FormatException) {
                            failed = true;
                        }
                    }
                }
                if (failed) {
                    throw new ipe67bg(141, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FTP protocol error. "), base.f), nsoftware.core.j2cs.ipe67d.a(".")));
                }
                // Before the next line is examined, da() runs.
                this.da();
            }
        }
        /// <summary>
        /// The user and password setters turn null into ipe67d9.ef. Logon sends USER and PASS only
        /// when they are non-empty.
        /// </summary>
        public void k(nsoftware.core.j2cs.ipe67d value) {
            this.user = (value != null)?(value):(ipe67d9.ef);
        }
        public nsoftware.core.j2cs.ipe67d ah() {
            nsoftware.core.j2cs.ipe67d result = this.user;
            return result;
        }
        public void f(nsoftware.core.j2cs.ipe67d value) {
            this.password = (value != null)?(value):(ipe67d9.ef);
        }
        public nsoftware.core.j2cs.ipe67d ab() {
            nsoftware.core.j2cs.ipe67d result = this.password;
            return result;
        }
        /// <summary>
        /// Stores the path. When ao() holds, action 16 runs at once, sending CDUP for ".." and CWD
        /// for anything else; otherwise the path is only stored.
        /// </summary>
        public void l(nsoftware.core.j2cs.ipe67d value) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                this.remotePath = (value != null)?(value):(ipe67d9.ef);
                if ((this.ao())) {
                    this.Execute(16);
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// When ao() holds, sends PWD and takes the text from index 5 up to the next double quote.
        /// For 257 "/pub/docs" is current, the quote is at index 4, the path spans 5 to 13 and the
        /// closing quote is at 14, so remotePath becomes /pub/docs. Any exception, such as a reply
        /// without a closing quote or a failed command, leaves remotePath as an empty string. When
        /// ao() is false, the stored value is returned unchanged.
        /// </summary>
        public nsoftware.core.j2cs.ipe67d al() {
            int quoteIndex;
            nsoftware.core.j2cs.ipe67d result;
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((this.ao())) {
                    try {
                        this.Execute(17);
                        quoteIndex = base.f.b(nsoftware.core.j2cs.ipe67d.a("\""), 5);
                        this.remotePath = nsoftware.core.j2cs.ipe67d.a(base.f.a(5, quoteIndex));
                    }
                    catch (System.Exception) {
                        this.remotePath = nsoftware.core.j2cs.ipe67d.a("");
                    }
                }
                result = this.remotePath;
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
            return result;
        }
        public void j(nsoftware.core.j2cs.ipe67d value) {
            this.remoteFile = (value != null)?(value):(ipe67d9.ef);
        }
        /// <summary>
        /// Reads a 14-digit MDTM value: year from digits 0–3, then two digits each for month, day,
        /// hour and minute, with the seconds taken from index 12 onward. The resulting DateTime has
        /// Kind Unspecified, which ToLocalTime treats as UTC before converting it. A fractional
        /// part such as ".5" after the seconds makes int.Parse throw, and the caller turns that
        /// into ipe67d9.ef.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d FormatModificationTime(nsoftware.core.j2cs.ipe67d timestamp) {
            System.DateTime time = new System.DateTime(int.Parse(timestamp.a(0, 4)), int.Parse(timestamp.a(4, 6)), int.Parse(timestamp.a(6, 8)), int.Parse(timestamp.a(8, 10)), int.Parse(timestamp.a(10, 12)), int.Parse(timestamp.a(12)));
            nsoftware.core.j2cs.ipe67d result = nsoftware.core.j2cs.ipe67d.a((time).ToLocalTime().ToString()
            		);
            return result;
        }
        /// <summary>
        /// Sends MDTM for remoteFile and formats everything after the four-character "213 " prefix.
        /// Any failure, including a server refusal, returns ipe67d9.ef instead of throwing.
        /// </summary>
        public nsoftware.core.j2cs.ipe67d y() {
            nsoftware.core.j2cs.ipe67d result;
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                this.Execute(19);
                result = this.FormatModificationTime(nsoftware.core.j2cs.ipe67d.a(base.f.a(4)));
            }
            catch (System.Exception) {
                result = ipe67d9.ef;
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
            return result;
        }
        /// <summary>
        /// Sends SIZE for remoteFile and parses the digits after the code. Any failure returns 0,
        /// which looks the same as an empty file.
        /// </summary>
        public long ac() {
            long result;
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                this.Execute(20);
                result = long.Parse(base.f.a(4));
            }
            catch (System.Exception) {
                result = 0;
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
            return result;
        }
        public virtual void b(bool value) {
            this.passive = value;
        }
        public bool ag() {
            bool result = this.passive;
            return result;
        }
        /// <summary>
        /// When ao() holds, mode 1 sends TYPE A and mode 2 sends TYPE I; any other mode sends
        /// nothing. qh is stored in every case, and Logon replays it through e(this.qh).
        /// </summary>
        public void e(int mode) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((this.ao())) {
                    if (mode == 1) {
                        this.Execute(14);
                    }
                    else 
                    if (mode == 2) {
                        this.Execute(15);
                    }
                }
                this.qh = mode;
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// Sends EPSV or PASV, then takes the span from the first digit after index 4 to the last
        /// digit of the reply, making end exclusive. For EPSV, the host comes from bb() and the
        /// span is the port: "229 Entering Extended Passive Mode (|||6446|)" gives 6446. For PASV,
        /// the span holds six comma-separated fields.
        /// </summary>
        private void OpenPassiveDataConnection(nsoftware.core.j2cs.ipe67d command) {
            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(this.useEpsv?("EPSV")
            		:("PASV")), false);
            nsoftware.core.j2cs.ipe67d host;
            int port;
            int start = 4;
            int end = (base.f.d()) - 1;
            for (; !(System.Char.IsDigit(((char)base.f.b(start)))); start++) {
            }
            for (; !(System.Char.IsDigit(((char)base.f.b(end)))); end--) {
            }
            end++;
            if (this.useEpsv) {
                host = this.bb();
                try {
                    port = int.Parse(base.f.a(start, end));
                }
                catch (System.FormatException) {
                    throw new ipe67bg(141);
                }
            }
            else {
                nsoftware.core.j2cs.ipe67d address = nsoftware.core.j2cs.ipe67d.a(base.f.a(start, end));
                nsoftware.core.j2cs.ipe67b parts = new nsoftware.core.j2cs.ipe67b((address), nsoftware.core.j2cs.ipe67d.a(","));
                // Fewer than six PASV fields raise ipe67bg 141; fields after the sixth are
                // ignored.
                if ((parts.e()) < 6) {
                    throw new ipe67bg(141);
                }
                nsoftware.core.j2cs.ipe67s hostBuilder = new nsoftware.core.j2cs.ipe67s();
                // The first four fields are joined with dots to form the host, and the next two
                // give the port as p1*256+p2. For example, fields 19 and 137 give 19*256+137 =
                // 5001.
                for (int k = 0; k < 3; k++) {
                    (hostBuilder).a(nsoftware.core.j2cs.ipe67d.a((parts).d()) + "."
                    		);
                }
                (hostBuilder).a(nsoftware.core.j2cs.ipe67d.a((parts).d()));
                host = (hostBuilder).b();
                try {
                    port = int.Parse(nsoftware.core.j2cs.ipe67d.a((parts).d())) * 256 + int.Parse(nsoftware.core.j2cs.ipe67d.a((parts).d()));
                }
                catch (System.FormatException) {
                    throw new ipe67bg(141);
                }
            }
            // The new data connection shares lock t and copies settings from this connection.
            // Settings under the ip != 3 check are copied only when ip is not 3.
            this.dataConnection = new ipe67bt(this, ((ipe67d9)this).t);
            (this.dataConnection).ei = this.ei;
            ((ipe67d9)this.dataConnection).c(this.d3());
            (this.dataConnection).bd(this.d0());
            (this.dataConnection).u(host);
            (this.dataConnection).k(port);
            (this.dataConnection).h(this.aq());
            (this.dataConnection).o(this.ay());
            (this.dataConnection).i(this.aw());
            if (this.ip != 3) {
                (this.dataConnection).f(1);
                (this.dataConnection).bf(this.di());
                (this.dataConnection).c(this.a0());
                (this.dataConnection).q(this.au());
                (this.dataConnection).x(this.ds());
                (this.dataConnection).aa(this.@do());
                (this.dataConnection).d(this.at());
            }
            // REST goes out only for Download (4) and STOR (5), and only when the offset is not
            // "0", so APPE and STOU never resume. It is sent after PASV/EPSV and before the
            // transfer command.
            if (((this.currentAction == 5) || (this.currentAction == 4))) {
                if (!(this.restartOffset.c(nsoftware.core.j2cs.ipe67d.a("0")))) {
                    this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("REST "), this.restartOffset), false);
                }
            }
            (this).bb(nsoftware.core.j2cs.ipe67d.a(command, ipe67d9.g));
            (this.dataConnection).dh();
            (this).a(0, command);
            // The transfer command is handed over through bb and logged by hand, since SendCommand
            // skips logging when given null. This call then reads the preliminary reply.
            this.SendCommand(null, false);
            if ((base.f).g(nsoftware.core.j2cs.ipe67d.a("5"))) {
                throw new ipe67bg(142, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Communication error. "), base.f), nsoftware.core.j2cs.ipe67d.a(".")));
            }
        }
        /// <summary>
        /// Listens on the next port from portRange at the address from d0(), sends PORT and
        /// optionally REST, then the transfer command. It waits for the server to connect and wraps
        /// the accepted socket as the data connection. The finally closes the listener on every
        /// path and ignores IOException while doing so.
        /// </summary>
        private void OpenActiveDataConnection(nsoftware.core.j2cs.ipe67d command) {
            nsoftware.core.j2cs.ipe67t listener = null;
            try {
                try {
                    System.Net.IPAddress localAddress = nsoftware.core.j2cs.ipe67m.b(this.d0());
                    this.lastPort = ipe67c1.NextPort(this.portRange, this.lastPort);
                    listener = new nsoftware.core.j2cs.ipe67t(this.lastPort, 50, localAddress);
                    (listener).a(100);
                    // Each part of the dotted local address is followed by a comma, and the
                    // listener's port is appended as high and low bytes. For example, port 5001
                    // gives "19,137".
                    nsoftware.core.j2cs.ipe67b octets = new nsoftware.core.j2cs.ipe67b(nsoftware.core.j2cs.ipe67d.a((localAddress).ToString()
                    		), nsoftware.core.j2cs.ipe67d.a("."));
                    nsoftware.core.j2cs.ipe67s portArgument = new nsoftware.core.j2cs.ipe67s();
                    while ((octets).f()) {
                        (portArgument).a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a((octets).d(), nsoftware.core.j2cs.ipe67d.a(","))));
                    }
                    // The PORT argument uses the port reported by listener.b(), not lastPort.
                    int listenPort = (listener).b();
                    (portArgument).a((object)(listenPort / 256)).a(nsoftware.core.j2cs.ipe67d.a(",")).a((object)(listenPort % 256));
                    this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("PORT "), (portArgument).b()), false);
                    if (((this.currentAction == 5) || (this.currentAction == 4))) {
                        if (!(this.restartOffset.c(nsoftware.core.j2cs.ipe67d.a("0")))) {
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("REST "), this.restartOffset), false);
                        }
                    }
                    (this).bb(nsoftware.core.j2cs.ipe67d.a(command, ipe67d9.g));
                    (this).a(0, command);
                    // base.f is set to null so the checks below can tell whether a reply has been
                    // consumed yet.
                    base.f = null;
                    // The loop tries accept until a socket arrives, ao() turns false or eg is set.
                    while ((this.ao()) && ((object)(this.eg) == null)) {
                        try {
                            System.Net.Sockets.Socket socket = (listener).c();
                            this.dataConnection = new ipe67bt(this, socket, ((ipe67d9)this).t);
                            (this.dataConnection).ei = this.ei;
                            ((ipe67d9)this.dataConnection).c(this.d3());
                            (this.dataConnection).dh();
                            // Settings under the ip != 3 check, including i(true) and du(), are
                            // applied only when ip is not 3; otherwise the connection gets only ei
                            // and the c(d3()) value.
                            if (this.ip != 3) {
                                (this.dataConnection).bf(this.di());
                                (this.dataConnection).c(this.a0());
                                (this.dataConnection).q(this.au());
                                (this.dataConnection).x(this.ds());
                                (this.dataConnection).aa(this.@do());
                                (this.dataConnection).i(true);
                                (this.dataConnection).d(this.at());
                                (this.dataConnection).du();
                            }
                            break;
                        }
                        catch (nsoftware.core.j2cs.ipe67v) {
                            object syncRoot;
                            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
                            try {
                                (this).d4();
                                if (base.f == null) {
                                    this.SendCommand(null, true);
                                }
                            }
                            finally {
                                System.Threading.Monitor.Exit(syncRoot);
                            }
                        }
                    }
                    // If no reply was consumed while waiting, the preliminary reply for the
                    // transfer command is read now.
                    if (base.f == null) {
                        this.SendCommand(null, false);
                    }
                }
                catch (ipe67y error) {
                    // An ipe67y is rethrown unchanged, while any other exception becomes ipe67bg
                    // 700 carrying its message.
                    throw error;
                }
                catch (System.Exception ex) {
                    throw new ipe67bg(700, nsoftware.core.j2cs.ipe67d.a((ex).Message));
                }
            }
            finally {
                if (listener != null) {
                    try {
                        (listener).a();
                    }
                    catch (System.IO.IOException) {
                    }
                }
            }
        }
        private void OpenDataConnection(nsoftware.core.j2cs.ipe67d command) {
            if (this.passive) {
                this.OpenPassiveDataConnection(command);
            }
            else {
                this.OpenActiveDataConnection(command);
            }
        }
        /// <summary>
        /// Requires a non-empty remoteFile and throws ipe67bg 146 otherwise, then opens a data
        /// connection for RETR. The finally reads the closing reply even when the transfer throws,
        /// so a later command does not meet a leftover reply.
        /// </summary>
        private void Download() {
            if ((this.remoteFile.d()) == 0) {
                throw new ipe67bg(146);
            }
            this.OpenDataConnection(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("RETR "), this.remoteFile));
            this.dataConnection.g = base.g;
            try {
                // A restartOffset that does not parse as an int, including one beyond int range,
                // leaves qq unchanged and the error is dropped.
                this.dataConnection.qq = int.Parse(nsoftware.core.j2cs.ipe67d.a(this.restartOffset));
            }
            catch (System.Exception) {
            }
            this.dataConnection.m(this.dm());
            this.dataConnection.w(65536);
            try {
                (this.dataConnection).e();
            }
            finally {
                this.SendCommand(null, false);
            }
        }
        /// <summary>
        /// Action 13 sends STOU without a name. Actions 5 and 12 need a non-empty remoteFile and
        /// send STOR or APPE with it. The data connection is closed before the closing reply is
        /// read, because the server ends a stored file when the data connection closes.
        /// </summary>
        private void Upload(int action) {
            nsoftware.core.j2cs.ipe67d command = null;
            if (action == 13) {
                command = nsoftware.core.j2cs.ipe67d.a("STOU");
            }
            else {
                if ((this.remoteFile.d()) == 0) {
                    throw new ipe67bg(146);
                }
                if (action == 5) {
                    command = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("STOR "), this.remoteFile);
                }
                else 
                if (action == 12) {
                    command = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("APPE "), this.remoteFile);
                }
            }
            this.OpenDataConnection(command);
            this.dataConnection.g = base.g;
            try {
                this.dataConnection.k = int.Parse(nsoftware.core.j2cs.ipe67d.a(this.restartOffset));
            }
            catch (System.Exception) {
            }
            // ai() runs before any data is sent, and s() runs only after the closing reply has
            // been read.
            this.ai();
            try {
                ((ipe67c3)this.dataConnection).l(this.dy());
                ((ipe67c0)this.dataConnection).a(2, this.qh == 1);
            }
            finally {
                try {
                    if ((this.dataConnection) != null) {
                        ((ipe67c3)this.dataConnection).a(false);
                    }
                }
                catch (ipe67y) {
                }
                // Clearing the field here means Execute's finally finds nothing left to close for
                // uploads.
                this.dataConnection = null;
            }
            this.SendCommand(null, false);
            this.s();
        }
        private void ListDirectory(int action) {
            bool switchToAscii = this.qh == 2;
            try {
                if (switchToAscii) {
                    (this).e(1);
                }
                switch (action) {
                    case 8:
                        this.OpenDataConnection(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("NLST"), (this.remoteFile.d()) > 0?(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" "), this.remoteFile))
                        		:(ipe67d9.ef)));
                        this.dataConnection.a(2);
                        break;
                    case 9:
                        this.OpenDataConnection(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("LIST"), (this.remoteFile.d()) > 0?(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" "), this.remoteFile))
                        		:(ipe67d9.ef)));
                        this.dataConnection.a(3);
                        break;
                }
                this.SendCommand(null, false);
            }
            finally {
                // The nested Execute(15) here also runs the Execute cleanup: it closes the
                // still-open listing connection and restores currentAction to 8 or 9.
                if (switchToAscii) {
                    this.e(2);
                }
            }
        }
        /// <summary>
        /// When ao() is false, connects using d0() and, unless ip is 2, reads the greeting. It then
        /// sends USER, PASS and ACCT for each non-empty value. Because SendCommand accepts 3xx
        /// replies, a 331 after USER lets PASS follow.
        /// </summary>
        private void Logon() {
            if (!(this.ao())) {
                this.a(2, nsoftware.core.j2cs.ipe67d.a("Connecting to FTP server."));
                (this).bd(this.d0());
                this.dh();
                if (this.ip != 2) {
                    this.SendCommand(null, false);
                }
            }
            if ((this.user.d()) > 0) {
                this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("USER "), this.user), false);
            }
            if ((this.password.d()) > 0) {
                this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("PASS "), this.password), false);
            }
            if ((this.account.d()) > 0) {
                this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("ACCT "), this.account), false);
            }
            // PBSZ 0 is sent before PROT P when ip is 1 with useProtWhenImplicit set, or when ip
            // is 2 with authMode 2.
            if (((this.ip == 1) && (this.useProtWhenImplicit)) || ((this.ip == 2) && ((this.authMode == 2)))) {
                this.SendCommand(nsoftware.core.j2cs.ipe67d.a("PBSZ 0"), false);
                this.SendCommand(nsoftware.core.j2cs.ipe67d.a("PROT P"), false);
            }
            // Sends the TYPE command again for the stored qh, so the new session matches the last
            // chosen mode.
            this.e(this.qh);
        }
        /// <summary>
        /// A graceful call only closes through the base; a non-graceful one also closes any open
        /// data connection.
        /// </summary>
        public void a(bool graceful) {
            base.a(graceful);
            if (!graceful && ((this.dataConnection) != null)) {
                ((ipe67c3)this.dataConnection).a(false);
            }
        }
        /// <summary>
        /// Sends QUIT only when ao() holds and ignores any ipe67y from it. The finally always calls
        /// base.g(null) and a(false), so the connection closes even if QUIT fails.
        /// </summary>
        private void Logoff() {
            if ((this.ao())) {
                try {
                    try {
                        (this).a(2, nsoftware.core.j2cs.ipe67d.a("Forcing disconnection from FTP server."));
                        this.SendCommand(nsoftware.core.j2cs.ipe67d.a("QUIT"), false);
                    }
                    catch (ipe67y) {
                    }
                }
                finally {
                    base.g(null);
                    this.a(false);
                }
            }
        }
        /// <summary>
        /// Runs action 18 with the given text; null becomes ipe67d9.ef.
        /// </summary>
        public void h(nsoftware.core.j2cs.ipe67d command) {
            this.rawCommand = (command != null)?(command):(ipe67d9.ef);
            this.Execute(18);
        }
        /// <summary>
        /// Applies bd to the base and then to any open data connection under lock t.
        /// </summary>
        internal override void bd() {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                base.bd();
                if ((this.dataConnection) != null) {
                    (this.dataConnection).bd();
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        public void d(int action) {
            this.Execute(action);
        }
        /// <summary>
        /// Action 0 calls bd() directly, with no lock and no busy check. Any other action needs
        /// currentAction to be 0, unless it is 14 or 15, and otherwise fails with ipe67bg 143. The
        /// lock is released during the dispatch itself, so setters and notifications can take it
        /// while the action runs.
        /// </summary>
        private void Execute(int action) {
            if (action == 0) {
                (this).bd();
            }
            else {
                int previousAction = this.currentAction;
                object syncRoot;
                System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
                try {
                    if ((this.currentAction != 0) && ((action != 14) && (action != 15))) {
                        throw new ipe67bg(143);
                    }
                    (this).a1();
                    // An action other than 1, 2 or 3 on a closed session first logs on through a
                    // nested Execute(2). Monitor locks can be re-entered, and that nested call
                    // still sees the old currentAction. For example, ak() on a closed session runs
                    // Execute(4), which runs Execute(2), and only then sets currentAction to 4 and
                    // downloads.
                    if (!((this.ao())) && ((action != 2) && ((action != 3) && (action != 1)))) {
                        this.Execute(2);
                    }
                    this.currentAction = action;
                }
                finally {
                    System.Threading.Monitor.Exit(syncRoot);
                }
                try {
                    switch (action) {
                        case 1:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a("ABOR"), false);
                            break;
                        case 2:
                            this.Logon();
                            break;
                        case 3:
                            this.Logoff();
                            break;
                        case 4:
                            this.Download();
                            break;
                        case 5:
                        case 12:
                        case 13:
                            this.Upload(action);
                            break;
                        case 6:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("DELE "), this.remoteFile), false);
                            break;
                        case 7:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("RNFR "), this.remoteFile), false);
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("RNTO "), this.renameTarget), false);
                            break;
                        case 8:
                        case 9:
                            this.ListDirectory(action);
                            break;
                        case 10:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MKD "), this.remoteFile), false);
                            break;
                        case 11:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("RMD "), this.remoteFile), false);
                            break;
                        case 14:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a("TYPE A"), false);
                            break;
                        case 15:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a("TYPE I"), false);
                            break;
                        case 16:
                            if ((this.remotePath).c(nsoftware.core.j2cs.ipe67d.a(".."))) {
                                this.SendCommand(nsoftware.core.j2cs.ipe67d.a("CDUP"), false);
                            }
                            else {
                                this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("CWD "), this.remotePath), false);
                            }
                            break;
                        case 17:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a("PWD"), false);
                            break;
                        case 19:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDTM "), this.remoteFile), false);
                            break;
                        case 20:
                            this.SendCommand(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("SIZE "), this.remoteFile), false);
                            break;
                        case 18:
                            this.SendCommand(this.rawCommand, false);
                            break;
                    }
                }
                catch (ipe67dh wrapped) {
                    throw wrapped.a;
                }
                catch (ipe67y error) {
                    this.g(error);
                }
                finally {
                    // Cleanup runs for every action: it closes and clears dataConnection, ignoring
                    // ipe67y. If eg is set, b(false, true) is called first when eg.c() is 201, and
                    // then eg is thrown. A throw from this finally replaces any exception already
                    // propagating.
                    System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
                    try {
                        if ((this.dataConnection) != null) {
                            try {
                                ((ipe67c3)this.dataConnection).a(false);
                            }
                            catch (ipe67y) {
                            }
                            this.dataConnection = null;
                        }
                        try {
                            if ((object)(this.eg) != null) {
                                if (((this.eg).c()) == 201) {
                                    try {
                                        (this).b(false, true);
                                    }
                                    catch (ipe67y) {
                                    }
                                }
                                throw this.eg;
                            }
                        }
                        finally {
                            // Restored even when eg is thrown, so a failed action never leaves the
                            // session marked busy.
                            this.currentAction = previousAction;
                            (this).cj();
                        }
                    }
                    finally {
                        System.Threading.Monitor.Exit(syncRoot);
                    }
                }
            }
        }
        /// <summary>
        /// Each comma-separated entry is trimmed and read as "N", "-N" (1 to N), "A-B", or "A-" (A
        /// to 65535); entries that fail to parse are skipped. The first entry where previousPort is
        /// at least its start and below its end returns previousPort + 1. Otherwise the method
        /// returns the lowest start among entries ending above previousPort. Failing that, it
        /// returns the lowest start of all entries, wrapping around, or 0 when no entry parses.
        /// </summary>
        private static int NextPort(nsoftware.core.j2cs.ipe67d range, int previousPort) {
            nsoftware.core.j2cs.ipe67b entries = new nsoftware.core.j2cs.ipe67b((range), nsoftware.core.j2cs.ipe67d.a(","));
            int lowestAbove = 65536;
            int lowest = 65536;
            nsoftware.core.j2cs.ipe67d entry;
            int rangeStart;
            int rangeEnd;
            int dashIndex;
            int result;
            while ((entries).a()) {
                entry = (((entries).d()).b());
                rangeStart = 0;
                rangeEnd = 0;
                dashIndex = (entry).b('-'
                		);
                try {
                    if (dashIndex == (-1)) {
                        rangeStart = rangeEnd = int.Parse(nsoftware.core.j2cs.ipe67d.a(entry));
                    }
                    else 
                    if (dashIndex == 0) {
                        rangeStart = 1;
                        rangeEnd = int.Parse((entry).a(1));
                    }
                    else 
                    if (dashIndex < ((entry).d() - 1)) {
                        rangeStart = int.Parse((entry).a(0, dashIndex));
                        rangeEnd = int.Parse((entry).a(dashIndex + 1));
                    }
                    else {
                        rangeStart = int.Parse((entry).a(0, dashIndex));
                        rangeEnd = 65535;
                    }
                }
                catch (System.Exception) {
                    continue;
                }
                // Example with "5000-5002": previous 0 gives 5000, 5000 gives 5001 and 5001 gives
                // 5002. With 5002, no entry ends above it, so the lowest start, 5000, is returned.
                // A single port "N" returns N every time.
                if (previousPort < rangeEnd) {
                    if (rangeStart <= previousPort) {
                        return previousPort + 1;
                    }
                    if (rangeStart < lowestAbove) {
                        lowestAbove = rangeStart;
                    }
                }
                if (rangeStart < lowest) {
                    lowest = rangeStart;
                }
            }
            result = (lowestAbove < 65536)?(lowestAbove):(((lowest < 65536)?(lowest):(0)))
            		;
            return result;
        }
        /// <summary>
        /// Forwards to owner without the extra argument. Unlike the other notifications, it does
        /// not check eg.
        /// </summary>
        public override void a(nsoftware.core.j2cs.ipe67d name, int code, nsoftware.core.j2cs.ipe67d description, nsoftware.core.j2cs.ipe67d extra) {
            if (this.owner != null) {
                (this.owner).a(name, code, description);
            }
        }
        /// <summary>
        /// Log notification, suppressed while eg is set. The direction is 0 for commands written, 1
        /// for reply lines and 2 for status text such as the connecting message.
        /// </summary>
        public virtual void a(int direction, nsoftware.core.j2cs.ipe67d message) {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((object)(this.eg) == null && this.owner != null) {
                    (this.owner).b(direction, message);
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// Upload calls ai just before data starts to flow and s after the closing reply. Both take
        /// lock t and are dropped while eg is set.
        /// </summary>
        public virtual void ai() {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((object)(this.eg) == null && this.owner != null) {
                    (this.owner).b();
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// Forwards the byte count and data without taking the lock, and only while eg is null.
        /// </summary>
        public override void a(long bytesTransferred, byte[] data) {
            if ((object)(this.eg) == null && this.owner != null) {
                (this.owner).a(bytesTransferred, data);
            }
        }
        public virtual void s() {
            object syncRoot;
            System.Threading.Monitor.Enter(syncRoot = ((ipe67d9)this).t);
            try {
                if ((object)(this.eg) == null && this.owner != null) {
                    (this.owner).a();
                }
            }
            finally {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
        /// <summary>
        /// Passes each directory entry's name, time, directory flag, size and raw text to owner,
        /// unless eg is set.
        /// </summary>
        public virtual void a(nsoftware.core.j2cs.ipe67d fileName, nsoftware.core.j2cs.ipe67d fileTime, bool isDirectory, long fileSize, nsoftware.core.j2cs.ipe67d rawEntry) {
            if ((object)(this.eg) == null && this.owner != null) {
                (this.owner).a(fileName, fileTime, isDirectory, fileSize, rawEntry);
            }
        }
        /// <summary>
        /// Forwards error.c() and error.a() to owner, or 0 and "OK" when error is null. Nothing is
        /// sent while eg is set or owner is null.
        /// </summary>
        public override void a(ipe67y error) {
            if ((object)(this.eg) == null && this.owner != null) {
                if ((object)error != null) {
                    (this.owner).a(error.c(), error.a());
                }
                else {
                    (this.owner).a(0, nsoftware.core.j2cs.ipe67d.a("OK"));
                }
            }
        }
    }
}
