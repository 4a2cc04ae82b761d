/*
 * Builds and posts an AS2 message carrying EDI data, then checks the receipt (MDN) that comes
 * back, either in the HTTP reply or later as a separate asynchronous receipt. PrepareRequest
 * gathers the payload (the EDI data, or a multipart/related body when attachments exist), picks
 * signature and MIC algorithms, assembles the AS2 and MDN request headers and runs the S/MIME
 * stages, leaving postData and requestHeaders for Send. Send posts them and passes the reply to
 * ProcessReceipt, which verifies any receipt signature, extracts the MDN and lets CheckMDN compare
 * its disposition, MIC and original message id with the md5Mic, sha1Mic and messageId kept from
 * the send. ReadAsyncReceipt followed by VerifyReceipt runs the same checks for a receipt that
 * arrives on its own. Optional in-situ test hooks write status files alongside both paths.
 */
namespace nsoftware.core {
	using System;
	using System.IO;
	using nsoftware.core.j2cs;
	internal partial class ipe67au : ipe67en {
		/// <summary>
		/// Bound only when the owner given to the constructor implements ipe67es; every event
		/// override below calls the base handler first and forwards to this sink only while it is
		/// non-null.
		/// </summary>
		private ipe67es eventSink;
		/// <summary>
		/// Set by ResolveMicAlgorithms during PrepareRequest and read by ProcessSMIME to choose the
		/// booleans passed at each stage; after that resolve at most one of this pair is true.
		/// </summary>
		private bool computeSha1Mic;
		private bool computeMd5Mic;
		public ipe67dg smime = new ipe67dg(new object(), new object());
		/// <summary>
		/// MIC values of the last outgoing message, filled by CaptureMics, ComputeUnsignedMic or
		/// SetMIC, rendered by GetMIC and compared by CheckMDN against the receipt's
		/// Received-Content-MIC; null means that algorithm was not computed.
		/// </summary>
		internal byte[] md5Mic = null;
		internal byte[] sha1Mic = null;
		public byte[] ediData = new byte[0];
		/// <summary>
		/// What is actually posted or fed to the S/MIME stages: either ediData itself or the
		/// multipart body from BuildAttachmentPayload, with any leading MIME header block cut off
		/// when containsMIMEHeaders is on.
		/// </summary>
		private byte[] payload = new byte[0];
		public nsoftware.core.j2cs.ipe67d ediFile = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d ediType = nsoftware.core.j2cs.ipe67d.a("application/edi-x12");
		public nsoftware.core.j2cs.ipe67d as2From = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d as2To = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d as2Version = nsoftware.core.j2cs.ipe67d.a("1.1");
		public nsoftware.core.j2cs.ipe67d mdnTo = nsoftware.core.j2cs.ipe67d.a("");
		/// <summary>
		/// The order in which sha1 and md5 appear here decides the signature algorithm when none is
		/// set, and the presence of signed-receipt-protocol and signed-receipt-micalg decides
		/// whether MICs are computed and checked against the receipt.
		/// </summary>
		public nsoftware.core.j2cs.ipe67d mdnOptions = nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5");
		public nsoftware.core.j2cs.ipe67d mdnDeliveryOption = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d mimeHeaders = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("");
		/// <summary>
		/// When attachments are used, slot 0 holds the EDI data and caller attachments occupy
		/// indices 1 and up, so a non-zero part count is one more than GetAttachmentCount.
		/// </summary>
		private ipe67fe attachments = new ipe67fe(new object(), new object());
		/// <summary>
		/// Created with the '-sent' tag; ReadAsyncReceipt replaces it with one tagged '-mdn' when a
		/// log directory is set. Entries go to the '.log' or '.err' channel named in the first
		/// argument.
		/// </summary>
		protected internal ipe67cd logger = new ipe67cd(nsoftware.core.j2cs.ipe67d.a("-sent"));
		public nsoftware.core.j2cs.ipe67d logDirectory = nsoftware.core.j2cs.ipe67d.a("");
		public int compressionFormat = 0;
		public byte[] receiptContent = new byte[0];
		public nsoftware.core.j2cs.ipe67d mdnReport = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d receiptMessage = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d receiptSigningProtocol = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d receiptHeaders = nsoftware.core.j2cs.ipe67d.a("");
		public byte[] receiptSignerCert = new byte[0];
		/// <summary>
		/// Message id used by the previous PrepareRequest; when messageId still equals it,
		/// PrepareRequest regenerates the id so a reused instance does not post the same Message-Id
		/// twice in a row.
		/// </summary>
		private nsoftware.core.j2cs.ipe67d lastMessageId = nsoftware.core.j2cs.ipe67d.a("");
		public nsoftware.core.j2cs.ipe67d messageId = nsoftware.core.j2cs.ipe67d.a("");
		/// <summary>
		/// Passed as the message-id check flag when SetMDNReport validates a report.
		/// </summary>
		private bool checkMessageId = false;
		/// <summary>
		/// When true, PrepareRequest treats the EDI data as starting with its own MIME header block
		/// and splits it off at the first blank line; BuildAttachmentPayload clears it because its
		/// multipart body has no such block.
		/// </summary>
		private bool containsMimeHeaders = false;
		/// <summary>
		/// Parallel lists of caller-supplied headers: index i in headerNames pairs with index i in
		/// headerValues, and SetHeader keeps the two aligned.
		/// </summary>
		private nsoftware.core.j2cs.ipe67i headerNames = new nsoftware.core.j2cs.ipe67i();
		private nsoftware.core.j2cs.ipe67i headerValues = new nsoftware.core.j2cs.ipe67i();
		public nsoftware.core.j2cs.ipe67d subject = nsoftware.core.j2cs.ipe67d.a("");
		protected internal nsoftware.core.j2cs.ipe67d debugInfo = nsoftware.core.j2cs.ipe67d.a("");
		/// <summary>
		/// True once ReadAsyncReceipt runs; ProcessReceipt then expects an MDN regardless of mdnTo,
		/// and WriteInSituStatus writes the stored receipt rather than the live response.
		/// </summary>
		internal bool readingAsyncReceipt = false;
		/// <summary>
		/// Header names for the AS2 fields. BuildRequestHeaders emits the whole AS2 block only when
		/// as2ToHeader is non-empty, and PrepareRequest demands AS2From or AS2To values only when
		/// the matching name is non-empty.
		/// </summary>
		protected internal nsoftware.core.j2cs.ipe67d as2FromHeader = nsoftware.core.j2cs.ipe67d.a("AS2-From");
		protected internal nsoftware.core.j2cs.ipe67d as2ToHeader = nsoftware.core.j2cs.ipe67d.a("AS2-To");
		protected internal nsoftware.core.j2cs.ipe67d as2VersionHeader = nsoftware.core.j2cs.ipe67d.a("AS2-Version");
		/// <summary>
		/// Used as the filename in the default Content-Disposition header that ProcessSMIME builds;
		/// changed through the FilenameSent setting.
		/// </summary>
		private nsoftware.core.j2cs.ipe67d filenameSent = nsoftware.core.j2cs.ipe67d.a("rfc1767.edi");
		protected internal bool smimeFlag = false;
		/// <summary>
		/// Sized to the exactly 15 names InitReservedHeaders writes; adding a reserved name means
		/// enlarging this array too.
		/// </summary>
		internal nsoftware.core.j2cs.ipe67d[] reservedHeaders = new nsoftware.core.j2cs.ipe67d[15];
		/// <summary>
		/// Raw copies of the request and response bytes collected by the transfer overrides;
		/// WriteInSituStatus writes them out for targets of the ipe67ef.d kind. Send creates
		/// requestCapture only while an in-situ test is active.
		/// </summary>
		private ipe67b3 requestCapture = null;
		private ipe67b3 responseCapture = null;
		/// <summary>
		/// Stored by the insitu-* configuration entries and copied into a fresh ipe67ft by both
		/// LoadInSituTest and the insitu-file setting, so they must be set before either of those
		/// runs.
		/// </summary>
		private nsoftware.core.j2cs.ipe67d inSituMyId = nsoftware.core.j2cs.ipe67d.a("");
		private nsoftware.core.j2cs.ipe67d inSituRequestDir = nsoftware.core.j2cs.ipe67d.a("");
		private nsoftware.core.j2cs.ipe67d inSituLogDir = nsoftware.core.j2cs.ipe67d.a("");
		private nsoftware.core.j2cs.ipe67d inSituStatusDir = nsoftware.core.j2cs.ipe67d.a("");
		private nsoftware.core.j2cs.ipe67d inSituArchiveDir = nsoftware.core.j2cs.ipe67d.a("");
		private nsoftware.core.j2cs.ipe67d inSituPayloadDir = nsoftware.core.j2cs.ipe67d.a("");
		private ipe67j inSituTest = null;
		private ipe67ft inSituInfo = null;
		/// <summary>
		/// Outputs of PrepareRequest that Send hands to the transfer: postData is the body and
		/// requestHeaders the full header block, including S/MIME headers when any stage ran.
		/// </summary>
		protected byte[] postData = null;
		protected nsoftware.core.j2cs.ipe67d requestHeaders = nsoftware.core.j2cs.ipe67d.a("");
		/// <summary>
		/// A first Message-Id is generated here so a new instance can post without extra setup.
		/// </summary>
		public ipe67au(object owner, object context) : base (owner, context) {
			if (owner is ipe67es) {
				eventSink = (ipe67es)owner;
			}
			GenerateMessageId();
			ab();
			kp = true;
			a3(nsoftware.core.j2cs.ipe67d.a("1.1"));
			smime.b(true);
			a4(nsoftware.core.j2cs.ipe67d.a("IP*Works! V6 EDI Component - www.vendor.example"));
		}
		/// <summary>
		/// Every name here is either written explicitly by BuildRequestHeaders or handed over by
		/// ApplyStandardHeaders, so the custom-header loop skips them and no such header goes out
		/// twice. The three AS2 entries are the header-name fields themselves, captured as they
		/// stand when this runs.
		/// </summary>
		protected internal virtual void InitReservedHeaders() {
			int index = 0;
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Accept");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("From");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Referer");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Pragma");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Date");
			reservedHeaders[index++] = as2ToHeader;
			reservedHeaders[index++] = as2FromHeader;
			reservedHeaders[index++] = as2VersionHeader;
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Subject");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Message-Id");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-To");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-Options");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Receipt-Delivery-Option");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Host");
			reservedHeaders[index++] = nsoftware.core.j2cs.ipe67d.a("Content-Length");
		}
		/// <summary>
		/// Restores defaults for a new message but leaves messageId empty; the next PrepareRequest
		/// then finds it equal to the also-cleared lastMessageId and regenerates it. Note the AS2
		/// version becomes 1.0 here, while a new instance starts with 1.1. Fields this method does
		/// not reassign, such as ediFile, logDirectory, mimeHeaders and the signing settings in
		/// smime, keep their values.
		/// </summary>
		public void Reset() {
			cp();
			inSituTest = null;
			readingAsyncReceipt = false;
			md5Mic = sha1Mic = null;
			ediData = new byte[0];
			payload = new byte[0];
			ediType = nsoftware.core.j2cs.ipe67d.a("application/edi-x12");
			as2From = nsoftware.core.j2cs.ipe67d.a("");
			as2To = nsoftware.core.j2cs.ipe67d.a("");
			as2Version = nsoftware.core.j2cs.ipe67d.a("1.0");
			mdnTo = nsoftware.core.j2cs.ipe67d.a("");
			mdnOptions = nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1, md5");
			mdnDeliveryOption = nsoftware.core.j2cs.ipe67d.a("");
			compressionFormat = 0;
			receiptContent = new byte[0];
			mdnReport = nsoftware.core.j2cs.ipe67d.a("");
			receiptMessage = nsoftware.core.j2cs.ipe67d.a("");
			receiptSigningProtocol = nsoftware.core.j2cs.ipe67d.a("");
			receiptHeaders = nsoftware.core.j2cs.ipe67d.a("");
			receiptSignerCert = new byte[0];
			lastMessageId = nsoftware.core.j2cs.ipe67d.a("");
			signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("");
			messageId = nsoftware.core.j2cs.ipe67d.a("");
			checkMessageId = false;
			subject = nsoftware.core.j2cs.ipe67d.a("");
			az(null);
			headerNames = new nsoftware.core.j2cs.ipe67i();
			headerValues = new nsoftware.core.j2cs.ipe67i();
			attachments.ab();
		}
		public nsoftware.core.j2cs.ipe67d GetAS2From() {
			nsoftware.core.j2cs.ipe67d result = as2From;
			return result;
		}
		public void SetAS2From(nsoftware.core.j2cs.ipe67d value) {
			as2From = value;
		}
		public nsoftware.core.j2cs.ipe67d GetAS2To() {
			nsoftware.core.j2cs.ipe67d result = as2To;
			return result;
		}
		public void SetAS2To(nsoftware.core.j2cs.ipe67d value) {
			as2To = value;
		}
		public nsoftware.core.j2cs.ipe67d GetAS2Version() {
			nsoftware.core.j2cs.ipe67d result = as2Version;
			return result;
		}
		public void SetAS2Version(nsoftware.core.j2cs.ipe67d value) {
			as2Version = value;
		}
		public int GetCompressionFormat() {
			int result = compressionFormat;
			return result;
		}
		/// <summary>
		/// Only 0 and 1 are accepted; PrepareRequest compresses exactly when the value is 1, and
		/// any other value throws 511 before the field changes.
		/// </summary>
		public void SetCompressionFormat(int value) {
			if (value != 0 && value != 1) {
				throw new ipe67ap(511, nsoftware.core.j2cs.ipe67d.a("Unsupported compression format."));
			}
			compressionFormat = value;
		}
		public nsoftware.core.j2cs.ipe67d GetEDIFile() {
			nsoftware.core.j2cs.ipe67d result = ediFile;
			return result;
		}
		public void SetEDIFile(nsoftware.core.j2cs.ipe67d value) {
			ediFile = value;
		}
		public byte[] GetEDIData() {
			byte[] result = ediData;
			return result;
		}
		public void SetEDIData(byte[] value) {
			ediData = value;
		}
		/// <summary>
		/// Copies the slice into a new array of the given length, so later edits to the caller's
		/// buffer do not reach the stored data; offset 4 with length 10 stores a 10-byte array.
		/// </summary>
		public void SetEDIData(byte[] buffer, int offset, int length) {
			byte[] copy = new byte[length];
			nsoftware.core.j2cs.ipe67g.a(buffer, offset, copy, 0, length);
			SetEDIData(copy);
		}
		public nsoftware.core.j2cs.ipe67d GetEDIType() {
			nsoftware.core.j2cs.ipe67d result = ediType;
			return result;
		}
		public void SetEDIType(nsoftware.core.j2cs.ipe67d value) {
			ediType = value;
		}
		public nsoftware.core.j2cs.ipe67d GetEncryptionAlgorithm() {
			nsoftware.core.j2cs.ipe67d result = smime.a();
			return result;
		}
		public void SetEncryptionAlgorithm(nsoftware.core.j2cs.ipe67d value) {
			smime.d(value);
		}
		public nsoftware.core.j2cs.ipe67d GetLogFile() {
			nsoftware.core.j2cs.ipe67d result = logger.d();
			return result;
		}
		public nsoftware.core.j2cs.ipe67d GetLogDirectory() {
			nsoftware.core.j2cs.ipe67d result = logDirectory;
			return result;
		}
		public void SetLogDirectory(nsoftware.core.j2cs.ipe67d value) {
			logDirectory = ipe67cd.a(value);
		}
		public nsoftware.core.j2cs.ipe67d GetMDNDeliveryOption() {
			nsoftware.core.j2cs.ipe67d result = mdnDeliveryOption;
			return result;
		}
		public void SetMDNDeliveryOption(nsoftware.core.j2cs.ipe67d value) {
			mdnDeliveryOption = value;
		}
		public nsoftware.core.j2cs.ipe67d GetMDNOptions() {
			nsoftware.core.j2cs.ipe67d result = mdnOptions;
			return result;
		}
		/// <summary>
		/// The shorthand values sha1 and md5 expand to the full option string with only that MIC
		/// algorithm listed after signed-receipt-micalg; any other value is stored unchanged.
		/// </summary>
		public void SetMDNOptions(nsoftware.core.j2cs.ipe67d value) {
			if (value.e().Equals("sha1")) {
				value = nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, sha1");
			} else if (value.e().Equals("md5")) {
				value = nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol=optional, pkcs7-signature; signed-receipt-micalg=optional, md5");
			}
			mdnOptions = value;
		}
		public nsoftware.core.j2cs.ipe67d GetMDNTo() {
			nsoftware.core.j2cs.ipe67d result = mdnTo;
			return result;
		}
		public void SetMDNTo(nsoftware.core.j2cs.ipe67d value) {
			mdnTo = value;
		}
		public nsoftware.core.j2cs.ipe67d GetMessageId() {
			nsoftware.core.j2cs.ipe67d result = messageId;
			return result;
		}
		/// <summary>
		/// Parses the text format GetMIC produces: CRLF-separated lines such as 'abc=, md5'. The
		/// text before the ', sha1' or ', md5' marker becomes that MIC, a line with neither marker
		/// throws 524, and empty input clears both. A single md5 line leaves sha1Mic as it was.
		/// </summary>
		public void SetMIC(nsoftware.core.j2cs.ipe67d value) {
			if (value.c("")) {
				sha1Mic = null;
				md5Mic = null;
			} else {
				nsoftware.core.j2cs.ipe67b lines = new nsoftware.core.j2cs.ipe67b(value, nsoftware.core.j2cs.ipe67d.a("\r\n"));
				while (lines.f()) {
					nsoftware.core.j2cs.ipe67d line = lines.d();
					if (line.b(", sha1")) {
						sha1Mic = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a(line.a(0, line.e().IndexOf(", sha1"))));
					} else if (line.b(", md5")) {
						md5Mic = ipe67b5.a(nsoftware.core.j2cs.ipe67d.a(line.a(0, line.e().IndexOf(", md5"))));
					} else {
						throw new ipe67ap(524, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unrecognized or absent hashing algorithm name in MIC value "), line));
					}
				}
			}
		}
		/// <summary>
		/// Emits the md5 line before the sha1 line, each ending in CRLF, and empty text when
		/// neither MIC exists; SetMDNReport uses that emptiness to decide whether a MIC check
		/// applies.
		/// </summary>
		public nsoftware.core.j2cs.ipe67d GetMIC() {
			nsoftware.core.j2cs.ipe67d result = nsoftware.core.j2cs.ipe67d.a("");
			if (md5Mic != null) {
				result = nsoftware.core.j2cs.ipe67d.a(result, nsoftware.core.j2cs.ipe67d.a(new nsoftware.core.j2cs.ipe67d(md5Mic), nsoftware.core.j2cs.ipe67d.a(", md5\r\n")));
			}
			if (sha1Mic != null) {
				result = nsoftware.core.j2cs.ipe67d.a(result, nsoftware.core.j2cs.ipe67d.a(new nsoftware.core.j2cs.ipe67d(sha1Mic), nsoftware.core.j2cs.ipe67d.a(", sha1\r\n")));
			}
			return result;
		}
		public byte[] GetReceiptSignerCert() {
			byte[] result = receiptSignerCert;
			return result;
		}
		public void SetReceiptSignerCert(byte[] value) {
			receiptSignerCert = value;
		}
		public void SetReceiptSignerCert(byte[] buffer, int offset, int length) {
			SetReceiptSignerCert(ipe67b5.d(buffer, offset, length));
		}
		public nsoftware.core.j2cs.ipe67d GetReceiptSigningProtocol() {
			nsoftware.core.j2cs.ipe67d result = receiptSigningProtocol;
			return result;
		}
		public byte[] GetReceiptContent() {
			byte[] result = receiptContent;
			return result;
		}
		public void SetReceiptContent(byte[] value) {
			receiptContent = value;
		}
		public void SetReceiptContent(byte[] buffer, int offset, int length) {
			byte[] copy = new byte[length];
			nsoftware.core.j2cs.ipe67g.a(buffer, offset, copy, 0, length);
			this.SetReceiptContent(copy);
		}
		public nsoftware.core.j2cs.ipe67d GetMDNReport() {
			nsoftware.core.j2cs.ipe67d result = mdnReport;
			return result;
		}
		/// <summary>
		/// Assigning a report validates it at once through CheckMDN, so this setter throws the same
		/// error codes; the MIC is checked only when GetMIC has something to compare.
		/// </summary>
		public void SetMDNReport(nsoftware.core.j2cs.ipe67d value) {
			mdnReport = value;
			this.CheckMDN(!GetMIC().c(""), checkMessageId);
		}
		public nsoftware.core.j2cs.ipe67d GetReceiptMessage() {
			nsoftware.core.j2cs.ipe67d result = receiptMessage;
			return result;
		}
		public byte[] GetRecipientCert() {
			// Returns an empty array unless smime.af() reports 1; PrepareRequest reads an empty
			// certificate as no encryption.
			byte[] result = smime.af() == 1 ? smime.c(1) : new byte[0];
			return result;
		}
		public void SetRecipientCert(byte[] buffer, int offset, int length) {
			byte[] copy = new byte[length];
			nsoftware.core.j2cs.ipe67g.a(buffer, offset, copy, 0, length);
			SetRecipientCert(copy);
		}
		public void SetRecipientCert(byte[] value) {
			smime.b(1);
			smime.a(1, value);
			smime.a(value);
		}
		public nsoftware.core.j2cs.ipe67d GetReceiptHeaders() {
			nsoftware.core.j2cs.ipe67d result = receiptHeaders;
			return result;
		}
		public void SetReceiptHeaders(nsoftware.core.j2cs.ipe67d value) {
			receiptHeaders = value;
		}
		/// <summary>
		/// Null is treated as empty text. Accepted values are empty, sha1, md5, and the two ipe67ee
		/// aliases, which map to sha1 and md5 respectively; anything else throws 601 and leaves the
		/// field unchanged.
		/// </summary>
		public void SetSignatureAlgorithm(nsoftware.core.j2cs.ipe67d value) {
			if (value == null) {
				value = nsoftware.core.j2cs.ipe67d.a("");
			}
			value = nsoftware.core.j2cs.ipe67d.a(value.e());
			if (value.c("")) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("");
			} else if (value.c("sha1")) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("sha1");
			} else if (value.c("md5")) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("md5");
			} else if (value.c(nsoftware.core.j2cs.ipe67d.a(ipe67ee.j))) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("sha1");
			} else if (value.c(nsoftware.core.j2cs.ipe67d.a(ipe67ee.k))) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("md5");
			} else {
				throw new ipe67ap(601, nsoftware.core.j2cs.ipe67d.a("Unsupported signature algorithm."));
			}
		}
		public byte[] GetSigningCert() {
			byte[] result = smime.g();
			return result;
		}
		public void SetSigningCert(byte[] value) {
			smime.b(value);
		}
		public void SetSigningCert(byte[] buffer, int offset, int length) {
			this.SetSigningCert(ipe67b5.d(buffer, offset, length));
		}
		public nsoftware.core.j2cs.ipe67d GetSigningCertSubject() {
			nsoftware.core.j2cs.ipe67d result = smime.ah();
			return result;
		}
		public void SetSigningCertSubject(nsoftware.core.j2cs.ipe67d value) {
			smime.e(value);
		}
		public void SetSigningCertStore(nsoftware.core.j2cs.ipe67d value) {
			smime.c(value);
		}
		public nsoftware.core.j2cs.ipe67d GetSigningCertStore() {
			nsoftware.core.j2cs.ipe67d result = smime.ae();
			return result;
		}
		public int GetSigningCertStoreType() {
			int result = smime.i();
			return result;
		}
		public void SetSigningCertStoreType(int value) {
			smime.a(value);
		}
		public nsoftware.core.j2cs.ipe67d GetSubject() {
			nsoftware.core.j2cs.ipe67d result = subject;
			return result;
		}
		public void SetSubject(nsoftware.core.j2cs.ipe67d value) {
			subject = value;
		}
		/// <summary>
		/// The stored part count is the attachment count plus one for the EDI slot: setting 2
		/// stores 3. Zero empties the collection entirely, and a negative value throws 612.
		/// </summary>
		public void SetAttachmentCount(int value) {
			if (value < 0) {
				throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("Attachment count cannot be negative."));
			}
			if (value == 0) {
				attachments.u(0);
				attachments.ab();
			} else {
				attachments.u(value + 1);
			}
		}
		/// <summary>
		/// Undoes the +1 from SetAttachmentCount: 3 parts give 2 attachments, and 0 or 1 parts give
		/// 0.
		/// </summary>
		public int GetAttachmentCount() {
			int count = attachments.z() - 1;
			int result;
			if (count < 1) {
				result = 0;
			} else {
				result = count;
			}
			return result;
		}
		public void SetAttachment(int index, nsoftware.core.j2cs.ipe67d value) {
			// Index 0 is the EDI slot that BuildAttachmentPayload fills, so caller indices start
			// at 1.
			if (index < 1) {
				throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("Invalid Attachment index."));
			}
			attachments.c(index, value);
		}
		public nsoftware.core.j2cs.ipe67d GetAttachment(int index) {
			if (index < 1) {
				throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("Invalid Attachment index."));
			}
			nsoftware.core.j2cs.ipe67d result = attachments.v(index);
			return result;
		}
		/// <summary>
		/// Grows the count by one and fills the new last slot: with 2 attachments it sets the count
		/// to 3 and writes index 3.
		/// </summary>
		public void AddAttachment(nsoftware.core.j2cs.ipe67d value) {
			int count = GetAttachmentCount();
			this.SetAttachmentCount(count + 1);
			SetAttachment(count + 1, value);
		}
		/// <summary>
		/// Joins two independent GUID strings with '@'; each is 36 characters in the default
		/// format, so the id is 73 characters without angle brackets. BuildRequestHeaders adds the
		/// brackets when it writes Message-Id.
		/// </summary>
		private void GenerateMessageId() {
			nsoftware.core.j2cs.ipe67d localPart = nsoftware.core.j2cs.ipe67d.a(System.Guid.NewGuid().ToString());
			nsoftware.core.j2cs.ipe67d domainPart = nsoftware.core.j2cs.ipe67d.a(System.Guid.NewGuid().ToString());
			messageId = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(localPart, nsoftware.core.j2cs.ipe67d.a("@")), domainPart);
			checkMessageId = false;
		}
		/// <summary>
		/// Replaces the part before '@' with a new GUID and keeps the old id from its '@' onward.
		/// If anything in that throws, the catch falls back to a completely new id.
		/// </summary>
		private void RegenerateMessageId() {
			try {
				nsoftware.core.j2cs.ipe67d localPart = nsoftware.core.j2cs.ipe67d.a(System.Guid.NewGuid().ToString());
				messageId = nsoftware.core.j2cs.ipe67d.a(localPart, nsoftware.core.j2cs.ipe67d.a(messageId.a(messageId.b('@'))));
				checkMessageId = false;
			} catch (System.Exception) {
				GenerateMessageId();
			}
		}
		public override void c(int code, nsoftware.core.j2cs.ipe67d description) {
			base.c(code, description);
			if (eventSink != null) {
				eventSink.a(code, description);
			}
		}
		public override void b(int code, nsoftware.core.j2cs.ipe67d description) {
			base.b(code, description);
			if (eventSink != null) {
				eventSink.b(code, description);
			}
		}
		public override void a(ipe67y error) {
			base.a(error);
			if (eventSink != null) {
				eventSink.c(error.c(), error.a());
			}
		}
		public override void a(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
			base.a(name, value);
			if (eventSink != null) {
				eventSink.a(name, value);
			}
		}
		/// <summary>
		/// For direction 0, writes the BEGIN REQUEST marker and kb to the log and mirrors kb into
		/// requestCapture; both happen only while logger.e() is true. Log errors are swallowed so a
		/// logging failure cannot abort the transfer.
		/// </summary>
		public override void b(int direction) {
			base.b(direction);
			if (logger.e() && direction == 0) {
				try {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("---BEGIN REQUEST---\r\n"));
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), kb);
					if (requestCapture != null) {
						requestCapture.e(kb);
					}
				} catch (System.Exception) {
				}
			}
		}
		public override void a(int direction) {
			base.a(direction);
			if (logger.e()) {
				try {
					if (direction == 0) {
						// Separates the request from the response in the log; the END RESPONSE
						// marker is written by Send after the transfer returns.
						logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END REQUEST---\r\n---BEGIN RESPONSE---\r\n"));
					}
				} catch (System.Exception) {
				}
			}
		}
		public override void a(int direction, long bytesTransferred, byte[] text) {
			base.a(direction, bytesTransferred, text);
			if (eventSink != null) {
				eventSink.a(direction, bytesTransferred, text);
			}
		}
		/// <summary>
		/// Each response chunk goes to responseCapture whether or not logging is on; dt() is
		/// appended after chunks flagged endOfLine, both in the capture and in the log.
		/// </summary>
		public override void a(byte[] data, bool endOfLine) {
			base.a(data, endOfLine);
			if (responseCapture != null) {
				responseCapture.e(data);
				if (endOfLine) {
					responseCapture.e(dt());
				}
			}
			if (logger.e()) {
				try {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), data);
					if (endOfLine) {
						logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), dt());
					}
				} catch (System.Exception) {
				}
			}
		}
		/// <summary>
		/// Request body bytes reach requestCapture regardless of logging, while the log write is
		/// skipped when logger.e() is false.
		/// </summary>
		public override void a(int direction, byte[] data) {
			base.a(direction, data);
			if (requestCapture != null) {
				requestCapture.e(data);
			}
			if (logger.e()) {
				try {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), data);
				} catch (System.Exception) {
				}
			}
		}
		/// <summary>
		/// Returns 'Name: value' followed by ipe67d9.g, or empty text when either part is empty;
		/// callers rely on this to drop optional headers, such as an empty Subject, without
		/// checking first.
		/// </summary>
		private nsoftware.core.j2cs.ipe67d FormatHeader(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
			nsoftware.core.j2cs.ipe67d result;
			if (!value.c("") && !name.c("")) {
				result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(name, nsoftware.core.j2cs.ipe67d.a(": ")), value), ipe67d9.g);
			} else {
				result = nsoftware.core.j2cs.ipe67d.a("");
			}
			return result;
		}
		/// <summary>
		/// Linear scan returning the first matching index or -1; the same index addresses the value
		/// in headerValues.
		/// </summary>
		public int FindHeader(nsoftware.core.j2cs.ipe67d name) {
			int index;
			for (index = 0; index < headerNames.c(); index++) {
				if (((nsoftware.core.j2cs.ipe67d)headerNames.a(index)).e(nsoftware.core.j2cs.ipe67d.a(name))) {
					return index;
				}
			}
			return -1;
		}
		/// <summary>
		/// Reads every slot of reservedHeaders, so it relies on InitReservedHeaders having filled
		/// all 15 beforehand.
		/// </summary>
		private bool IsReservedHeader(nsoftware.core.j2cs.ipe67d name) {
			int index;
			for (index = 0; index < reservedHeaders.Length; index++) {
				if (reservedHeaders[index].e(nsoftware.core.j2cs.ipe67d.a(name))) {
					return true;
				}
			}
			return false;
		}
		private void ApplyStandardHeaders() {
			int index;
			if ((index = FindHeader(nsoftware.core.j2cs.ipe67d.a("Accept"))) != -1) {
				ax((nsoftware.core.j2cs.ipe67d)headerValues.a(index));
			}
			if ((index = FindHeader(nsoftware.core.j2cs.ipe67d.a("From"))) != -1) {
				base.h((nsoftware.core.j2cs.ipe67d)headerValues.a(index));
			}
			if ((index = FindHeader(nsoftware.core.j2cs.ipe67d.a("Referer"))) != -1) {
				a8((nsoftware.core.j2cs.ipe67d)headerValues.a(index));
			}
			if ((index = FindHeader(nsoftware.core.j2cs.ipe67d.a("Pragma"))) != -1) {
				a6((nsoftware.core.j2cs.ipe67d)headerValues.a(index));
			}
		}
		/// <summary>
		/// Writes AS2 identity headers, Date, Subject and Message-Id only when the AS2-To header
		/// name is set, then the MDN request headers, then the caller's non-reserved headers in
		/// insertion order. AS2 names pass through QuoteValue, so an AS2To value of Partner Co is
		/// sent in quotes because it contains a space.
		/// </summary>
		public nsoftware.core.j2cs.ipe67d BuildRequestHeaders() {
			nsoftware.core.j2cs.ipe67d result = nsoftware.core.j2cs.ipe67d.a("");
			int index;
			if (!as2ToHeader.c("")) {
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(as2ToHeader, QuoteValue(as2To)));
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(as2FromHeader, QuoteValue(as2From)));
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(as2VersionHeader, as2Version));
				// A caller-set Date header overrides the generated UTC time.
				index = FindHeader(nsoftware.core.j2cs.ipe67d.a("Date"));
				if (index == -1) {
					result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Date"), GetDateHeader()));
				} else {
					result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Date"), (nsoftware.core.j2cs.ipe67d)headerValues.a(index)));
				}
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Subject"), subject));
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Message-Id"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("<"), messageId), nsoftware.core.j2cs.ipe67d.a(">"))));
			}
			// Passed even when mdnTo is empty, because FormatHeader then returns empty text;
			// options and delivery option are only meaningful with an MDN requested, hence the
			// guard below.
			result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-To"), mdnTo));
			if (!mdnTo.c("")) {
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-Options"), mdnOptions));
				result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader(nsoftware.core.j2cs.ipe67d.a("Receipt-delivery-option"), mdnDeliveryOption));
			}
			for (index = 0; index < headerNames.c(); index++) {
				if (!IsReservedHeader((nsoftware.core.j2cs.ipe67d)headerNames.a(index))) {
					result = nsoftware.core.j2cs.ipe67d.a(result, this.FormatHeader((nsoftware.core.j2cs.ipe67d)headerNames.a(index), (nsoftware.core.j2cs.ipe67d)headerValues.a(index)));
				}
			}
			return result;
		}
		/// <summary>
		/// Used only on the plain path with no S/MIME stage. When a receipt with
		/// signed-receipt-protocol is requested, sha1Mic is derived from the payload exactly as
		/// posted, through ipe67ev.a and ipe67b5.f; md5Mic is left as it was.
		/// </summary>
		private void ComputeUnsignedMic(byte[] data) {
			if (!mdnTo.c("") && mdnOptions.e().IndexOf("signed-receipt-protocol") != -1) {
				sha1Mic = ipe67b5.f(ipe67ev.a(data));
			}
		}
		/// <summary>
		/// Without a signing certificate subject the algorithm is forced to sha1. Otherwise an
		/// unset algorithm takes whichever of sha1 and md5 appears first in mdnOptions: the default
		/// options list sha1 before md5, giving sha1, while '…micalg=optional, md5, sha1' gives
		/// md5. Must run before ResolveMicAlgorithms, which reads the result.
		/// </summary>
		private void ResolveSignatureAlgorithm() {
			if (GetSigningCertSubject().c("")) {
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("sha1");
			} else {
				if (signatureAlgorithm.c("")) {
					nsoftware.core.j2cs.ipe67d options = nsoftware.core.j2cs.ipe67d.a(mdnOptions.e());
					int sha1Index = options.f("sha1");
					int md5Index = options.f("md5");
					if (md5Index != -1 && (sha1Index == -1 || sha1Index > md5Index)) {
						signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("md5");
					} else {
						signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a("sha1");
					}
				}
				signatureAlgorithm = nsoftware.core.j2cs.ipe67d.a(signatureAlgorithm.e());
			}
		}
		/// <summary>
		/// Nothing is computed unless an MDN is requested with options. A signed message gets a MIC
		/// matching its signature algorithm; an unsigned one always uses sha1, matching
		/// ComputeUnsignedMic.
		/// </summary>
		private void ResolveMicAlgorithms() {
			computeSha1Mic = false;
			computeMd5Mic = false;
			if (!mdnTo.c("") && !mdnOptions.c("")) {
				if (!GetSigningCertSubject().c("")) {
					nsoftware.core.j2cs.ipe67d algorithm = nsoftware.core.j2cs.ipe67d.a(signatureAlgorithm.e());
					if (algorithm.c("sha1")) {
						computeSha1Mic = true;
					} else if (algorithm.c("md5")) {
						computeMd5Mic = true;
					}
				} else {
					computeSha1Mic = true;
				}
			}
		}
		/// <summary>
		/// Overwrites both MIC fields from smime; ProcessSMIME calls this at most once per run,
		/// after whichever stage its conditions select.
		/// </summary>
		private void CaptureMics() {
			md5Mic = smime.z();
			sha1Mic = smime.ab();
		}
		/// <summary>
		/// Reads the protocol parameter from the receipt's Content-Type, where start + 10 skips the
		/// 10 characters of 'protocol="'. An absent parameter leaves the protocol empty, which then
		/// fails the pkcs7-signature check with 502. Verification failures raised as ipe67y return
		/// false, and ProcessReceipt turns that into error 532.
		/// </summary>
		private bool VerifyReceiptSignature(nsoftware.core.j2cs.ipe67d headers, byte[] body) {
			int start = headers.e().IndexOf("protocol=\"");
			if (start == -1) {
				receiptSigningProtocol = nsoftware.core.j2cs.ipe67d.a("");
			} else {
				int end = headers.b("\"", start + 10);
				// A closing quote that cannot be found gives an index below start and throws 501.
				if (end < start) {
					throw new ipe67ap(501, nsoftware.core.j2cs.ipe67d.a("Unable to parse MIME headers."));
				}
				receiptSigningProtocol = nsoftware.core.j2cs.ipe67d.a(headers.a(start + 10, end));
			}
			if (!receiptSigningProtocol.e("application/pkcs7-signature")) {
				throw new ipe67ap(502, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The receipt is signed with an unsupported signature format: "), receiptSigningProtocol));
			}
			try {
				smime.f(headers);
				smime.d(body);
				// A preset receipt signer certificate is handed to smime before verification;
				// afterwards the field holds the certificate smime reports, so callers can read
				// which certificate signed the receipt.
				if (receiptSignerCert != null && receiptSignerCert.Length > 0) {
					smime.a(receiptSignerCert);
				}
				smime.ad();
				receiptSignerCert = smime.aj();
				return true;
			} catch (ipe67y) {
				return false;
			}
		}
		/// <summary>
		/// Finds the first occurrence of 'name:' anywhere in the block and returns empty text when
		/// there is none. Reading starts just past the colon: 'Disposition' found at index 40
		/// starts the value at 40 + 11 + 1 = 52.
		/// </summary>
		internal static nsoftware.core.j2cs.ipe67d GetHeaderValue(nsoftware.core.j2cs.ipe67d headers, nsoftware.core.j2cs.ipe67d name) {
			int index = headers.e().IndexOf(name.e() + ":");
			nsoftware.core.j2cs.ipe67d rest, result;
			if (index == -1) {
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else {
				rest = ipe67di.a(headers, index + name.d() + 1);
				result = rest.b();
			}
			return result;
		}
		internal static nsoftware.core.j2cs.ipe67d GetDateHeader() {
			// The 'r' pattern is RFC 1123 and ends in GMT; the invariant culture keeps day and
			// month names fixed regardless of machine locale, and UtcNow matches the GMT suffix.
			nsoftware.core.j2cs.ipe67d result = nsoftware.core.j2cs.ipe67d.a(System.DateTime.UtcNow.ToString("r", System.Globalization.DateTimeFormatInfo.InvariantInfo));
			return result;
		}
		/// <summary>
		/// Turns the MDN's Disposition into an exception unless it is a plain 'processed', then
		/// optionally checks the MIC and original message id. Warnings also throw (621 or 622), so
		/// only an unqualified success returns normally.
		/// </summary>
		private void CheckMDN(bool verifyMic, bool verifyMessageId) {
			nsoftware.core.j2cs.ipe67d disposition = GetHeaderValue(mdnReport, nsoftware.core.j2cs.ipe67d.a("Disposition"));
			nsoftware.core.j2cs.ipe67d dispositionLower = nsoftware.core.j2cs.ipe67d.a(disposition.e());
			// The substring starts 7 characters after the match, skipping 'failed/', so
			// 'failed/Failure: unsupported format' is compared as 'Failure: unsupported format'.
			int failedIndex = dispositionLower.f("failed/");
			nsoftware.core.j2cs.ipe67d failure;
			if (failedIndex != -1) {
				failure = nsoftware.core.j2cs.ipe67d.a(disposition.a(failedIndex + 7));
				if (failure.e("Failure: unsupported format")) {
					throw new ipe67ap(600, nsoftware.core.j2cs.ipe67d.a("MDN Error: Unsupported signing protocol"));
				}
				if (failure.e("Failure: unsupported MIC-algorithms")) {
					throw new ipe67ap(601, nsoftware.core.j2cs.ipe67d.a("MDN Error: Unsupported MIC algorithms"));
				}
				throw new ipe67ap(602, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDN Error: "), failure));
			}
			// The specific processed/ forms are tested before the bare 'processed' check, which
			// would otherwise match them all; the offset of 10 skips 'processed/', so
			// 'processed/error: decryption-failed' is compared from 'error: decryption-failed'.
			int errorIndex = dispositionLower.f("processed/error");
			nsoftware.core.j2cs.ipe67d error;
			if (errorIndex != -1) {
				error = nsoftware.core.j2cs.ipe67d.a(disposition.a(errorIndex + 10));
				if (error.e("Error: decryption-failed")) {
					throw new ipe67ap(611, nsoftware.core.j2cs.ipe67d.a("MDN Error: Decryption failed."));
				}
				if (error.e("Error: authentication-failed")) {
					throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("MDN Error: Authentication failed."));
				}
				if (error.e("Error: integrity-check-failed")) {
					throw new ipe67ap(613, nsoftware.core.j2cs.ipe67d.a("MDN Error: Could not verify content integrity."));
				}
				if (error.e("Error: unexpected-processing-error")) {
					throw new ipe67ap(614, nsoftware.core.j2cs.ipe67d.a("MDN Error: Unexpected processing error."));
				}
				throw new ipe67ap(615, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDN Error: "), error));
			}
			int processedFailureIndex = dispositionLower.f("processed/failure");
			nsoftware.core.j2cs.ipe67d processedFailure;
			if (processedFailureIndex != -1) {
				processedFailure = nsoftware.core.j2cs.ipe67d.a(disposition.a(processedFailureIndex + 10));
				throw new ipe67ap(602, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDN Error: "), processedFailure));
			}
			int warningIndex = dispositionLower.f("processed/warning");
			nsoftware.core.j2cs.ipe67d warning;
			if (warningIndex != -1) {
				warning = nsoftware.core.j2cs.ipe67d.a(disposition.a(warningIndex + 10));
				if (warning.e("Warning: authentication-failed, processing continued")) {
					throw new ipe67ap(621, nsoftware.core.j2cs.ipe67d.a("MDN Warning: Authentication failed, processing continued by receiver."));
				}
				throw new ipe67ap(622, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDN Warning: "), warning));
			}
			// Reached only when no failure, error or warning form matched; a disposition without
			// 'processed' at all cannot be classified and throws 611.
			int processedIndex = dispositionLower.f("processed");
			if (processedIndex == -1) {
				throw new ipe67ap(611, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to parse MDN. Disposition: "), disposition));
			}
			// The header is split at its first comma: 'abc=, sha1' gives value 'abc=' and
			// algorithm 'sha1' after trimming. The stored MIC for that algorithm must exist (else
			// 524) and equal the received value (else 522); any other algorithm name throws 524.
			if (verifyMic) {
				nsoftware.core.j2cs.ipe67d receivedMic = GetHeaderValue(mdnReport, nsoftware.core.j2cs.ipe67d.a("Received-Content-MIC"));
				if (receivedMic.c("")) {
					throw new ipe67ap(521, nsoftware.core.j2cs.ipe67d.a("A Message Integrity Check was requested, but not provided in the MDN."));
				}
				int commaIndex = receivedMic.b(',');
				if (commaIndex == -1) {
					throw new ipe67ap(523, nsoftware.core.j2cs.ipe67d.a("Unable to parse Message Integrity Check."));
				}
				nsoftware.core.j2cs.ipe67d algorithm = nsoftware.core.j2cs.ipe67d.a(receivedMic.a(commaIndex + 1).Trim());
				algorithm = nsoftware.core.j2cs.ipe67d.a(algorithm.e());
				nsoftware.core.j2cs.ipe67d receivedValue = nsoftware.core.j2cs.ipe67d.a(receivedMic.a(0, commaIndex).Trim());
				nsoftware.core.j2cs.ipe67d expectedValue = nsoftware.core.j2cs.ipe67d.a("<not calculated for this algorithm>");
				if (algorithm.e("sha1")) {
					if (sha1Mic == null) {
						throw new ipe67ap(524, nsoftware.core.j2cs.ipe67d.a("Unexpected SHA1 hashing algorithm used. (Check MDNOptions.)"));
					}
					expectedValue = new nsoftware.core.j2cs.ipe67d(sha1Mic);
				} else if (algorithm.e("md5")) {
					if (md5Mic == null) {
						throw new ipe67ap(524, nsoftware.core.j2cs.ipe67d.a("Unexpected MD5 hashing algorithm used. (Check MDNOptions.)"));
					}
					expectedValue = new nsoftware.core.j2cs.ipe67d(md5Mic);
				} else {
					throw new ipe67ap(524, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unsupported "), algorithm), nsoftware.core.j2cs.ipe67d.a(" hashing algorithm used.")));
				}
				if (!expectedValue.c(nsoftware.core.j2cs.ipe67d.a(receivedValue))) {
					throw new ipe67ap(522, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The Message Integrity Check returned by the server is incorrect. Expected: "), expectedValue), nsoftware.core.j2cs.ipe67d.a("; Received : ")), receivedValue));
				}
			}
			// Original-Message-ID arrives in angle brackets while messageId is stored without
			// them, so '<x@y>' is reduced to 'x@y' before the comparison; a mismatch throws 522.
			if (verifyMessageId) {
				nsoftware.core.j2cs.ipe67d originalId = GetHeaderValue(mdnReport, nsoftware.core.j2cs.ipe67d.a("Original-Message-ID"));
				if (originalId.g("<")) {
					originalId = nsoftware.core.j2cs.ipe67d.a(originalId.a(1));
				}
				if (originalId.b(">")) {
					originalId = nsoftware.core.j2cs.ipe67d.a(originalId.a(0, originalId.d() - 1));
				}
				if (!originalId.c(nsoftware.core.j2cs.ipe67d.a(messageId))) {
					throw new ipe67ap(522, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The Message ID returned by the server does not match. Expected: "), messageId), nsoftware.core.j2cs.ipe67d.a("; Received: ")), originalId));
				}
			}
		}
		/// <summary>
		/// Classifies the reply as signed or not, verifies the signature, finds the first text part
		/// and the first disposition-notification part, and checks the MDN. Errors about a missing
		/// signature or missing MDN are held in pendingError until in-situ status files are
		/// written, then thrown; signature and CheckMDN failures throw at once.
		/// </summary>
		private void ProcessReceipt(nsoftware.core.j2cs.ipe67d headers, byte[] body) {
			mdnReport = nsoftware.core.j2cs.ipe67d.a("");
			receiptSigningProtocol = nsoftware.core.j2cs.ipe67d.a("");
			receiptMessage = nsoftware.core.j2cs.ipe67d.a("");
			ipe67fe parts = new ipe67fe(new object(), new object());
			ipe67ap pendingError = null;
			// && binds tighter than ||: an MDN is expected for a synchronous request (mdnTo set,
			// no delivery option) or whenever an asynchronous receipt is being read.
			bool expectMdn = !mdnTo.c("") && mdnDeliveryOption.c("") || readingAsyncReceipt;
			bool isSigned = !(headers.e().IndexOf("multipart/signed") == -1);
			bool expectSigned = expectMdn && !(mdnOptions.e().IndexOf("signed-receipt-protocol") == -1);
			if (!isSigned) {
				if (expectSigned) {
					pendingError = new ipe67ap(531, nsoftware.core.j2cs.ipe67d.a("The receipt was unsigned, and a signed receipt was expected."));
				}
			}
			// An unsigned reply skips verification entirely; only a signed one that fails
			// verification stops here with 532.
			if (isSigned && !this.VerifyReceiptSignature(headers, body)) {
				throw new ipe67ap(532, nsoftware.core.j2cs.ipe67d.a("The receipt signature could not be verified."));
			}
			byte[] content = null;
			nsoftware.core.j2cs.ipe67d contentHeaders = nsoftware.core.j2cs.ipe67d.a("");
			// For a signed reply, the inner content and headers are taken from smime after
			// verification; an unsigned reply is parsed as received.
			if (!isSigned) {
				content = body;
				contentHeaders = headers;
			} else {
				content = smime.e();
				contentHeaders = smime.y();
			}
			receiptContent = content;
			parts.a(content);
			parts.f(contentHeaders);
			parts.ac();
			int index;
			for (index = 0; index < parts.z(); index++) {
				if (parts.p(index).e().StartsWith("text/")) {
					receiptMessage = new nsoftware.core.j2cs.ipe67d(parts.r(index));
					break;
				}
			}
			for (index = 0; index < parts.z(); index++) {
				if (parts.p(index).e().Equals("message/disposition-notification")) {
					mdnReport = new nsoftware.core.j2cs.ipe67d(parts.r(index));
					if (!mdnTo.c("") || readingAsyncReceipt) {
						// The MIC is checked only when the reply is signed, a signed receipt was
						// asked for and the options name signed-receipt-micalg; the message id is
						// always checked here.
						this.CheckMDN(isSigned && expectSigned && !(mdnOptions.e().IndexOf("signed-receipt-micalg") == -1), true);
					}
					break;
				}
			}
			// Assigned after the 531 check, so an unsigned reply with no MDN, when a signed MDN
			// was expected, reports 533 rather than 531.
			if (expectMdn && mdnReport.c("")) {
				pendingError = new ipe67ap(533, nsoftware.core.j2cs.ipe67d.a("An MDN was expected in the HTTP reply, but was not returned."));
			}
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Doing InSitu? " + (inSituTest == null) + "\r\n"));
			string status = nsoftware.core.j2cs.ipe67d.a(pendingError == null ? new nsoftware.core.j2cs.ipe67d("") : pendingError.a());
			// Receipt statuses go to both parts of inSituTest.v as receipts; the final status to
			// inSituTest.w and the file move follow only when this receipt ends the exchange
			// (asynchronous read, synchronous delivery or no options).
			if (inSituTest != null) {
				if (expectMdn) {
					this.WriteInSituStatus(status, inSituTest.v.a, true);
					this.WriteInSituStatus(status, (ipe67cg)inSituTest.v.b, true);
				}
			}
			if (inSituTest != null) {
				if (readingAsyncReceipt || mdnDeliveryOption.c("") || mdnOptions.c("")) {
					this.WriteInSituStatus(status, inSituTest.w, false);
					debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] Results of moving file: " + inSituInfo.a(inSituTest)));
				}
			}
			if (pendingError != null) {
				throw pendingError;
			}
		}
		/// <summary>
		/// Stages run in the order compress, sign, encrypt, and the result is read from smime after
		/// the last one. MICs are captured by exactly one stage: signing when on, else compression
		/// when on, else encryption; the two booleans passed in each branch follow the same
		/// condition.
		/// </summary>
		private byte[] ProcessSMIME(bool sign, bool encrypt, bool compress) {
			// Without caller MIME headers, the entity gets a Content-Type of ediType and an
			// attachment Content-Disposition naming filenameSent.
			if (mimeHeaders.c("")) {
				smime.f(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Content-Type: "), ediType), ipe67d9.g), nsoftware.core.j2cs.ipe67d.a("Content-Disposition: Attachment; filename=")), filenameSent), ipe67d9.g));
			} else {
				smime.f(nsoftware.core.j2cs.ipe67d.a(mimeHeaders, ipe67d9.g));
			}
			if (compress) {
				smime.c(payload);
			} else {
				smime.d(payload);
			}
			smime.a(smimeFlag);
			if (compress) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Compressing data. \r\n"));
				smime.f(computeMd5Mic && !sign);
				smime.e(computeSha1Mic && !sign);
				smime.ag();
				if (!sign) {
					CaptureMics();
				}
			}
			if (sign) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Signing data. \r\n"));
				smime.b(signatureAlgorithm);
				smime.f(computeMd5Mic);
				smime.e(computeSha1Mic);
				smime.g(true);
				smime.ac();
				CaptureMics();
			}
			if (encrypt) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Encrypting data. \r\n"));
				smime.f(computeMd5Mic && (!sign && !compress));
				smime.e(computeSha1Mic && (!sign && !compress));
				smime.aa();
				if (!sign && !compress) {
					CaptureMics();
				}
			}
			byte[] result = smime.e();
			return result;
		}
		public void SetHeader(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
			int index = headerNames.b((object)name);
			if (index == -1) {
				headerNames.e(name);
				headerValues.e(value);
			} else {
				headerValues.a(index, (object)value);
			}
		}
		/// <summary>
		/// Checks a receipt already held in receiptHeaders and receiptContent, usually loaded by
		/// ReadAsyncReceipt. Failures are logged to both channels and rethrown, with exceptions
		/// other than ipe67y wrapped in ipe67y.
		/// </summary>
		public void VerifyReceipt() {
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] VerifyReceipt called.\r\n"));
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[AS2Sender] AS2From: "), as2From), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[AS2Sender] AS2To: "), as2To), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			if (inSituTest != null) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] There is a current InSitu test. \r\n"));
			} else {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] There is not a current InSitu test.\r\n"));
			}
			// Opens the logger on logDirectory only when logger.e() is false, so a logger already
			// opened by ReadAsyncReceipt is reused.
			if (!logDirectory.c("") && !logger.e()) {
				logger.c(logDirectory);
			}
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("MDN verification requested.\r\n"));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Original message Id: "), messageId), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			if (GetMIC() != null && !GetMIC().c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Original message MIC: "), GetMIC()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			}
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("MDN Options: "), mdnOptions), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			try {
				this.ProcessReceipt(receiptHeaders, receiptContent);
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("The receipt was successfully verified."));
			} catch (System.Exception ex) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".err"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FAILURE: "), ipe67y.a(ex)));
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FAILURE: "), ipe67y.a(ex)));
				if (ex is ipe67y) {
					throw (ipe67y)ex;
				}
				throw new ipe67y(ex);
			}
		}
		internal ipe67j FindInSituTest(string recipient, string originator) {
			// debugInfo is passed by reference so the search can append its own trace lines.
			ipe67j result = ipe67fg.a(recipient, originator, false, inSituInfo, ref debugInfo);
			return result;
		}
		/// <summary>
		/// Rebuilds inSituInfo from the stored insitu-* values, then looks up a test with as2To as
		/// recipient and as2From as originator; ReadAsyncReceipt calls it after swapping those two
		/// from the receipt.
		/// </summary>
		private void LoadInSituTest() {
			inSituInfo = new ipe67ft();
			inSituInfo.f(nsoftware.core.j2cs.ipe67d.a(inSituRequestDir));
			inSituInfo.j(nsoftware.core.j2cs.ipe67d.a(inSituPayloadDir));
			inSituInfo.l(nsoftware.core.j2cs.ipe67d.a(inSituStatusDir));
			inSituInfo.c(nsoftware.core.j2cs.ipe67d.a(inSituArchiveDir));
			inSituInfo.i(nsoftware.core.j2cs.ipe67d.a(inSituLogDir));
			inSituInfo.d(nsoftware.core.j2cs.ipe67d.a(inSituMyId));
			inSituTest = this.FindInSituTest(nsoftware.core.j2cs.ipe67d.a(as2To), nsoftware.core.j2cs.ipe67d.a(as2From));
			if (inSituTest != null) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] Found an InSitu test request.\r\n"));
			}
		}
		protected internal virtual void ReadReceiptFromInput() {
			ipe67ar input = new ipe67ar();
			receiptHeaders = input.c();
			receiptContent = input.d();
		}
		/// <summary>
		/// Loads a receipt that arrives on its own, records the partner ids and recovers the
		/// Original-Message-ID into messageId, so GetMessageId then names the message this receipt
		/// answers. Any parse failure becomes 611, and so does a receipt without a usable id;
		/// VerifyReceipt does the actual checking.
		/// </summary>
		public void ReadAsyncReceipt() {
			readingAsyncReceipt = true;
			if (!logDirectory.c("")) {
				logger = new ipe67cd(nsoftware.core.j2cs.ipe67d.a("-mdn"));
				logger.c(logDirectory);
			}
			try {
				if (receiptContent == null || receiptContent.Length == 0) {
					// ac() is called only when no receipt content was supplied beforehand.
					ac();
				}
				if (logger.e()) {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("---BEGIN RECEIPT---\r\n"));
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), receiptHeaders);
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n"));
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), receiptContent);
				}
				// The partner sent the receipt, so its AS2-From is this side's As2To and its
				// AS2-To is this side's As2From.
				as2To = UnquoteValue(GetHeaderValue(receiptHeaders, as2FromHeader));
				as2From = UnquoteValue(GetHeaderValue(receiptHeaders, as2ToHeader));
				LoadInSituTest();
				messageId = nsoftware.core.j2cs.ipe67d.a("");
				byte[] content = null;
				nsoftware.core.j2cs.ipe67d contentHeaders = nsoftware.core.j2cs.ipe67d.a("");
				ipe67fe parts = new ipe67fe(new object(), new object());
				// A signed receipt is split first and its first part used as the content; an
				// unsigned one is parsed directly.
				if (receiptHeaders.e().IndexOf("pkcs7-signature") == -1) {
					contentHeaders = receiptHeaders;
					content = receiptContent;
				} else {
					parts.a(receiptContent);
					parts.f(receiptHeaders);
					parts.ac();
					content = parts.r(0);
					contentHeaders = parts.m(0);
				}
				parts.a(content);
				parts.f(contentHeaders);
				parts.ac();
				for (int index = 0; index < parts.z(); index++) {
					if (parts.p(index).e().Equals("message/disposition-notification")) {
						nsoftware.core.j2cs.ipe67d report = ipe67b5.b(parts.r(index));
						messageId = GetHeaderValue(report, nsoftware.core.j2cs.ipe67d.a("Original-Message-ID"));
						// Brackets are stripped the same way CheckMDN strips them, so the stored
						// id matches the form BuildRequestHeaders wraps.
						if (messageId.g("<")) {
							messageId = nsoftware.core.j2cs.ipe67d.a(messageId.a(1));
						}
						if (messageId.b(">")) {
							messageId = nsoftware.core.j2cs.ipe67d.a(messageId.a(0, messageId.d() - 1));
						}
					}
				}
			} catch (System.Exception ex) {
				if (logger.e()) {
					nsoftware.core.j2cs.ipe67d message = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Could not parse incoming message as an MDN: "), ipe67y.a(ex));
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), message);
					logger.a(nsoftware.core.j2cs.ipe67d.a(".err"), message);
				}
				throw new ipe67ap(611, nsoftware.core.j2cs.ipe67d.a("Message was not a valid Message Disposition Notification."));
			}
			if (messageId == null || messageId.c("")) {
				nsoftware.core.j2cs.ipe67d message = nsoftware.core.j2cs.ipe67d.a("Could not parse Message Id in MDN.");
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), message);
				logger.a(nsoftware.core.j2cs.ipe67d.a(".err"), message);
				throw new ipe67ap(611, nsoftware.core.j2cs.ipe67d.a("Was not able to find a Message-Id."));
			}
		}
		public static nsoftware.core.j2cs.ipe67d ReplaceAll(nsoftware.core.j2cs.ipe67d text, nsoftware.core.j2cs.ipe67d oldValue, nsoftware.core.j2cs.ipe67d newValue) {
			// Substitutes every occurrence through String.Replace; an empty oldValue makes
			// String.Replace throw ArgumentException.
			nsoftware.core.j2cs.ipe67d result = nsoftware.core.j2cs.ipe67d.a(text.a().Replace(nsoftware.core.j2cs.ipe67d.a(oldValue), nsoftware.core.j2cs.ipe67d.a(newValue)));
			return result;
		}
		/// <summary>
		/// Undoes header folding: 'a;\r\n b' becomes 'a; b', keeping the space or tab and dropping
		/// the CRLF before it. Applied to the S/MIME headers before they are appended to the
		/// request headers.
		/// </summary>
		public static nsoftware.core.j2cs.ipe67d UnfoldHeaders(nsoftware.core.j2cs.ipe67d text) {
			nsoftware.core.j2cs.ipe67d spacesUnfolded = ReplaceAll(text, nsoftware.core.j2cs.ipe67d.a("\r\n "), nsoftware.core.j2cs.ipe67d.a(" "));
			nsoftware.core.j2cs.ipe67d result = ReplaceAll(spacesUnfolded, nsoftware.core.j2cs.ipe67d.a("\r\n\t"), nsoftware.core.j2cs.ipe67d.a("\t"));
			return result;
		}
		/// <summary>
		/// A value containing no space, backslash or double quote passes unchanged. Otherwise
		/// backslashes are doubled before quotes are escaped, so the backslash added for a quote is
		/// not doubled again: x"y becomes "x\"y", not "x\\"y".
		/// </summary>
		public static nsoftware.core.j2cs.ipe67d QuoteValue(nsoftware.core.j2cs.ipe67d text) {
			int spaceIndex = text.f(" ");
			int backslashIndex = text.f("\\");
			int quoteIndex = text.f("\"");
			nsoftware.core.j2cs.ipe67d escaped, result;
			if (spaceIndex == -1 && backslashIndex == -1 && quoteIndex == -1) {
				result = text;
			} else {
				escaped = ReplaceAll(text, nsoftware.core.j2cs.ipe67d.a("\\"), nsoftware.core.j2cs.ipe67d.a("\\\\"));
				escaped = ReplaceAll(escaped, nsoftware.core.j2cs.ipe67d.a("\""), nsoftware.core.j2cs.ipe67d.a("\\\""));
				result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\""), escaped), nsoftware.core.j2cs.ipe67d.a("\""));
			}
			return result;
		}
		/// <summary>
		/// Reverses QuoteValue: text not starting with a quote is returned as is; otherwise the
		/// opening quote and any closing quote are removed, then \" and \\ are unescaped in the
		/// reverse order of quoting, so "x\"y" becomes x"y.
		/// </summary>
		public static nsoftware.core.j2cs.ipe67d UnquoteValue(nsoftware.core.j2cs.ipe67d text) {
			nsoftware.core.j2cs.ipe67d trimmed;
			bool endsWithQuote;
			nsoftware.core.j2cs.ipe67d result;
			if (text.b(0) != '"') {
				result = text;
			} else {
				trimmed = text.b();
				endsWithQuote = text.b(text.d() - 1) == '"';
				if (endsWithQuote) {
					trimmed = nsoftware.core.j2cs.ipe67d.a(trimmed.a(1, trimmed.d() - 1));
				} else {
					trimmed = nsoftware.core.j2cs.ipe67d.a(trimmed.a(1, trimmed.d()));
				}
				trimmed = ReplaceAll(trimmed, nsoftware.core.j2cs.ipe67d.a("\\\""), nsoftware.core.j2cs.ipe67d.a("\""));
				trimmed = ReplaceAll(trimmed, nsoftware.core.j2cs.ipe67d.a("\\\\"), nsoftware.core.j2cs.ipe67d.a("\\"));
				result = trimmed;
			}
			return result;
		}
		protected internal virtual nsoftware.core.j2cs.ipe67d GetOriginator() {
			nsoftware.core.j2cs.ipe67d result = as2From;
			return result;
		}
		protected internal virtual nsoftware.core.j2cs.ipe67d GetRecipient() {
			nsoftware.core.j2cs.ipe67d result = as2To;
			return result;
		}
		/// <summary>
		/// Records the transfer settings and the payload as posted before any S/MIME stage. The MDN
		/// mode is synchronous when mdnTo is set with no delivery option, asynchronous when a
		/// delivery option is also set, and none otherwise.
		/// </summary>
		private void LogTransmission(bool sign, bool encrypt, bool compress) {
			if (!c6().c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("OUTGOING TRANSMISSION TO "), c6()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			}
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Originator: "), ai()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Recipient: "), ah()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Signature: " + (sign ? "on" : "off") + "\r\n"));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Encryption: " + (encrypt ? "on" : "off") + "\r\n"));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Compression: " + (compress ? "on" : "off") + "\r\n"));
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("MDN Requested: "));
			if (!mdnTo.c("") && mdnDeliveryOption.c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Synchronous\r\n"));
			} else if (!mdnTo.c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Asynchronous: "), mdnDeliveryOption), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			} else {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("None\r\n"));
			}
			if (!mdnTo.c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("MDN Signature: " + (mdnOptions.e().IndexOf("signed-receipt-protocol") != -1 ? "on" : "off")));
			}
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---BEGIN EDI DATA---\r\n"));
			if (!mimeHeaders.c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), mimeHeaders);
			}
			// Payloads up to 1,000,000 bytes are logged whole; larger ones log only the first
			// 10,000 bytes plus a note, so a 2,500,000-byte payload logs 10,000 bytes and 'Full
			// length was 2500000 bytes.'
			if (payload.Length <= 1000000) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), payload);
			} else {
				byte[] truncated = new byte[10000];
				nsoftware.core.j2cs.ipe67g.a(payload, 0, truncated, 0, truncated.Length);
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), truncated);
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n\r\nEDI data truncated at " + truncated.Length + " bytes. Full length was " + payload.Length + " bytes."));
			}
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END EDI DATA---\r\n\r\n"));
		}
		/// <summary>
		/// Only a synchronous MDN has been verified at this point; with a delivery option the log
		/// records that verification waits for the asynchronous receipt.
		/// </summary>
		private void LogSuccess() {
			logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\nTransmission was successful.\r\n"));
			if (!mdnTo.c("") && mdnDeliveryOption.c("")) {
				if (mdnOptions.e().IndexOf("signed-receipt-protocol") != -1) {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("The MDN was signed and was successfully verified."));
				} else {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("The MDN was successfully verified."));
				}
			} else if (!mdnDeliveryOption.c("")) {
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Verification of receipt is pending an asynchronous MDN."));
			}
		}
		/// <summary>
		/// Sizes ediData to the length reported by ipe67x for ediFile, reads it in one call and
		/// closes the input; an IOException becomes error 751 with the original message.
		/// </summary>
		public void LoadEDIFile() {
			try {
				ediData = new byte[(int)new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(ediFile)).h()];
				nsoftware.core.j2cs.ipe67e input = new nsoftware.core.j2cs.ipe67e(nsoftware.core.j2cs.ipe67d.a(ediFile));
				input.a(ediData, 0, ediData.Length);
				input.c();
			} catch (System.IO.IOException ex) {
				throw new ipe67ap(751, ipe67y.a(ex));
			}
		}
		/// <summary>
		/// Configuration dispatcher: for most names, setting.a() picks between returning the
		/// current value and storing setting.f(). The insitu directory entries are write-only, and
		/// names not handled here fall through to the base class.
		/// </summary>
		protected internal override nsoftware.core.j2cs.ipe67d a(ipe67fo setting) {
			nsoftware.core.j2cs.ipe67d result;
			if (setting.a(nsoftware.core.j2cs.ipe67d.a("SignatureAlgorithm"))) {
				if (setting.a()) {
					result = signatureAlgorithm;
				} else {
					SetSignatureAlgorithm(setting.f());
					result = nsoftware.core.j2cs.ipe67d.a("");
				}
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("containsMIMEHeaders"))) {
				if (setting.a()) {
					result = nsoftware.core.j2cs.ipe67d.a("" + containsMimeHeaders);
				} else {
					containsMimeHeaders = setting.d();
					result = nsoftware.core.j2cs.ipe67d.a("");
				}
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("FilenameSent"))) {
				if (setting.a()) {
					result = filenameSent;
				} else {
					filenameSent = setting.f();
					result = nsoftware.core.j2cs.ipe67d.a("");
				}
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("UseCryptoAPI"))) {
				result = smime.b(setting);
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("debuginfo"))) {
				result = debugInfo;
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-myid"))) {
				inSituMyId = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-request-dir"))) {
				inSituRequestDir = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-payload-dir"))) {
				inSituPayloadDir = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-status-dir"))) {
				inSituStatusDir = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-archive-dir"))) {
				inSituArchiveDir = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-log-dir"))) {
				inSituLogDir = setting.f();
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-file"))) {
				inSituInfo = new ipe67ft();
				inSituInfo.d(nsoftware.core.j2cs.ipe67d.a(inSituMyId));
				inSituInfo.f(nsoftware.core.j2cs.ipe67d.a(inSituRequestDir));
				inSituInfo.j(nsoftware.core.j2cs.ipe67d.a(inSituPayloadDir));
				inSituInfo.l(nsoftware.core.j2cs.ipe67d.a(inSituStatusDir));
				inSituInfo.c(nsoftware.core.j2cs.ipe67d.a(inSituArchiveDir));
				inSituInfo.i(nsoftware.core.j2cs.ipe67d.a(inSituLogDir));
				inSituInfo.h(nsoftware.core.j2cs.ipe67d.a(setting.f()));
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] -- InSitu log info from parsing test: \r\n" + inSituInfo.nl));
				result = nsoftware.core.j2cs.ipe67d.a("");
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-recipient"))) {
				result = nsoftware.core.j2cs.ipe67d.a(inSituInfo.f());
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-originator"))) {
				result = nsoftware.core.j2cs.ipe67d.a(inSituInfo.d());
			} else if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-start"))) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] Starting InSitu test."));
				// insitu-start needs inSituInfo from insitu-file, LoadInSituTest or SetInSituInfo;
				// without it an ipe67y with code 0 is thrown.
				if (inSituInfo == null) {
					throw new ipe67y(0, nsoftware.core.j2cs.ipe67d.a("InSituInfo is null."));
				}
				result = nsoftware.core.j2cs.ipe67d.a(inSituInfo.a(this));
			} else {
				result = base.a(setting);
			}
			return result;
		}
		public void SetInSituTest(ipe67j test) {
			inSituTest = test;
		}
		public void SetInSituInfo(ipe67ft info) {
			inSituInfo = info;
		}
		/// <summary>
		/// Writes one status file under inSituInfo.b(). A target of kind ipe67ef.b with an empty
		/// status is skipped. The name is target.b, plus '_send' when both AS2 ids are equal, plus
		/// '.uld' for ipe67aq targets, '.sts' for receipts, or '_P.sts'/'_N.sts' for an empty or
		/// non-empty status: target t1 with an empty non-receipt status gives t1_P.sts.
		/// </summary>
		private void WriteInSituStatus(string status, ipe67cg target, bool forReceipt) {
			string path = inSituInfo.b();
			if (target.a == ipe67ef.b && status.Equals("")) {
			} else {
				path = path + target.b;
				if (as2From.c(nsoftware.core.j2cs.ipe67d.a(as2To))) {
					path = path + "_send";
				}
				if (target is ipe67aq) {
					path = path + ".uld";
				} else if (forReceipt) {
					path = path + ".sts";
				} else {
					path = path + (status.Equals("") ? "_P.sts" : "_N.sts");
				}
				byte[] data;
				ipe67b3 buffer;
				// ipe67aq targets of kind ipe67ef.d get the raw captured traffic, others the EDI
				// data or MDN text; an asynchronous receipt is written from the stored headers and
				// content; every other target gets the status text itself.
				if (target is ipe67aq && !forReceipt) {
					if (((ipe67aq)target).a == ipe67ef.d) {
						data = requestCapture.f();
					} else {
						data = ediData;
					}
				} else if (target is ipe67aq && forReceipt && !readingAsyncReceipt) {
					if (((ipe67aq)target).a == ipe67ef.d) {
						data = responseCapture.f();
					} else {
						data = ipe67b5.b(mdnReport);
					}
				} else if (target is ipe67aq && forReceipt && readingAsyncReceipt) {
					buffer = new ipe67b3();
					if (((ipe67aq)target).a == ipe67ef.d) {
						buffer.e(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(receiptHeaders, nsoftware.core.j2cs.ipe67d.a("\r\n"))));
					}
					buffer.e(receiptContent);
					data = buffer.f();
				} else {
					data = ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(status));
				}
				// FileMode.Create replaces any existing file of the same name.
				System.IO.FileStream output = new System.IO.FileStream(path, System.IO.FileMode.Create);
				output.Write(data, 0, data.Length);
				output.Close();
			}
		}
		/// <summary>
		/// Puts ediData in slot 0 with ediType, or application/octet-stream when the type is empty,
		/// gives every part a content id such as &lt;mime-part0&gt;, and describes the result as
		/// multipart/related with part 0 as its start. Throws 613 when there is no EDI data.
		/// </summary>
		private void BuildAttachmentPayload() {
			if (ediData == null || ediData.Length == 0) {
				throw new ipe67ap(613, nsoftware.core.j2cs.ipe67d.a("EDI Data not specified."));
			}
			attachments.a(0, ediData);
			if (ediType != null && !ediType.c("")) {
				attachments.e(0, ediType);
			} else {
				attachments.e(0, nsoftware.core.j2cs.ipe67d.a("application/octet-stream"));
			}
			int index;
			for (index = 0; index < attachments.z(); index++) {
				attachments.f(index, nsoftware.core.j2cs.ipe67d.a(""));
				attachments.d(index, nsoftware.core.j2cs.ipe67d.a("<mime-part" + index + ">"));
				attachments.b(index, 4);
			}
			attachments.i();
			mimeHeaders = nsoftware.core.j2cs.ipe67d.a("Content-Type: multipart/related; ");
			mimeHeaders = nsoftware.core.j2cs.ipe67d.a(mimeHeaders, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" boundary=\""), attachments.y()), nsoftware.core.j2cs.ipe67d.a("\"; ")));
			mimeHeaders = nsoftware.core.j2cs.ipe67d.a(mimeHeaders, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" start=\""), attachments.y(0)), nsoftware.core.j2cs.ipe67d.a("\"; ")));
			mimeHeaders = nsoftware.core.j2cs.ipe67d.a(mimeHeaders, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" type=\""), attachments.p(0)), nsoftware.core.j2cs.ipe67d.a("\";")), ipe67d9.g));
			containsMimeHeaders = false;
			byte[] encoded = attachments.t();
			// A leading CRLF in the encoded body is dropped so the body starts at the first
			// boundary line.
			if (encoded[0] == 13 && encoded[1] == 10) {
				payload = new byte[encoded.Length - 2];
				nsoftware.core.j2cs.ipe67g.a(encoded, 2, payload, 0, encoded.Length - 2);
			}
		}
		/// <summary>
		/// Turns the current settings into postData and requestHeaders without sending anything;
		/// Send calls it first. Order matters: the signature algorithm is resolved before the MIC
		/// choice that reads it, and the message id is refreshed before the headers that carry it
		/// are built.
		/// </summary>
		public void PrepareRequest() {
			az(null);
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[ --- CAS2Sender --- ]\r\n"));
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" AS2From = "), as2From), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" AS2To = "), as2To), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(" URL: "), c6()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
			if (!logDirectory.c("")) {
				logger.c(logDirectory);
			} else {
				logger.c();
			}
			// AS2From and AS2To are required only when their header names are in use.
			if (!as2FromHeader.c("") && as2From.c("")) {
				throw new ipe67ap(651, nsoftware.core.j2cs.ipe67d.a("You must set AS2From before posting."));
			}
			if (!as2ToHeader.c("") && as2To.c("")) {
				throw new ipe67ap(651, nsoftware.core.j2cs.ipe67d.a("You must set AS2To before posting."));
			}
			// ediFile is read only when no EDI data was set directly, so data set in memory wins
			// over a file name.
			if (ediData == null || ediData.Length == 0) {
				if (!ediFile.c("")) {
					LoadEDIFile();
				}
			}
			payload = null;
			if (GetAttachmentCount() > 0) {
				this.BuildAttachmentPayload();
			} else {
				payload = ediData;
			}
			ResolveSignatureAlgorithm();
			ResolveMicAlgorithms();
			k(null);
			s(0);
			// After a previous send, or after Reset empties both ids, the ids are equal and the id
			// is regenerated before being recorded as the last one.
			if (lastMessageId.c(nsoftware.core.j2cs.ipe67d.a(messageId))) {
				RegenerateMessageId();
			}
			lastMessageId = messageId;
			ApplyStandardHeaders();
			requestHeaders = BuildRequestHeaders();
			// Encryption needs a non-empty recipient certificate and a non-empty encryption
			// algorithm; signing needs a signing certificate subject; compression needs format 1.
			bool encrypt = !(GetRecipientCert() == null);
			if (encrypt && GetRecipientCert().Length == 0) {
				encrypt = false;
			}
			if (smime.a().c("")) {
				encrypt = false;
			}
			bool sign = !GetSigningCertSubject().c("");
			bool compress = GetCompressionFormat() == 1;
			int index;
			byte[] body;
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Sign: " + sign + " Encrypt: " + encrypt + " Compress: " + compress + "\r\n"));
			// The loop stops on the final LF of the first CRLF CRLF. For 'A: b\r\n\r\nDATA' (12
			// bytes) index is 7 and the body is 12 - 8 = 4 bytes, 'DATA'. Headers are read from
			// ediData but the body from payload, which is the same array here because
			// BuildAttachmentPayload turns this flag off. No blank line, or one at the very start,
			// leaves the payload whole.
			if (containsMimeHeaders) {
				index = 3;
				for (; index < payload.Length; index++) {
					if (payload[index - 3] == 13 && payload[index - 2] == 10 && payload[index - 1] == 13 && payload[index] == 10) {
						break;
					}
				}
				if (index > 3 && index != payload.Length) {
					mimeHeaders = new nsoftware.core.j2cs.ipe67d(ediData, 0, index - 1);
					body = new byte[ediData.Length - (index + 1)];
					nsoftware.core.j2cs.ipe67g.a(payload, index + 1, body, 0, body.Length);
					payload = body;
				}
			}
			// Without any S/MIME stage the payload is posted as is, with caller MIME headers
			// appended or ediType passed to az, and the MIC is computed directly from it.
			if (!sign && !encrypt && !compress) {
				postData = payload;
				if (!mimeHeaders.c("")) {
					requestHeaders = nsoftware.core.j2cs.ipe67d.a(requestHeaders, mimeHeaders);
				} else {
					az(ediType);
				}
				this.ComputeUnsignedMic(payload);
			} else {
				postData = this.ProcessSMIME(sign, encrypt, compress);
				// The S/MIME output headers are unfolded before being appended, so each header
				// ends up on one line.
				requestHeaders = nsoftware.core.j2cs.ipe67d.a(requestHeaders, UnfoldHeaders(smime.y()));
			}
			debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender] Data was successfully processed with S/MIME."));
			if (logger.e()) {
				this.LogTransmission(sign, encrypt, compress);
			}
		}
		/// <summary>
		/// Posts the prepared message and processes the synchronous reply. PrepareRequest runs
		/// outside the try, so its failures throw without writing in-situ status; ipe67y failures
		/// after that are logged, written as in-situ failure status if the send status was not yet
		/// written, and rethrown.
		/// </summary>
		public void Send() {
			PrepareRequest();
			bool statusWritten = false;
			try {
				if (inSituTest != null) {
					requestCapture = new ipe67b3();
				}
				responseCapture = new ipe67b3();
				k(postData);
				a7(requestHeaders);
				at(c6());
				logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END RESPONSE---\r\n"));
				if (inSituTest != null) {
					// Set before writing, so a later receipt failure does not overwrite the send
					// status already recorded as successful.
					statusWritten = true;
					this.WriteInSituStatus("", inSituTest.s.a, false);
					this.WriteInSituStatus("", (ipe67cg)inSituTest.s.b, false);
				}
				// The reply headers are kept as receipt headers so they can be read after Send
				// returns.
				SetReceiptHeaders(c5());
				this.ProcessReceipt(c5(), cm());
				if (logger.e()) {
					this.LogSuccess();
				}
			} catch (ipe67y ex) {
				debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[AS2Sender] ERROR: "), ex.a()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
				if (logger.e()) {
					logger.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\n\r\nFAILURE: "), ex.a()));
					logger.a(nsoftware.core.j2cs.ipe67d.a(".err"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FAILURE: "), ex.a()));
				}
				if (inSituTest != null && !statusWritten) {
					this.WriteInSituStatus(nsoftware.core.j2cs.ipe67d.a(ex.a()), inSituTest.s.a, false);
					this.WriteInSituStatus(nsoftware.core.j2cs.ipe67d.a(ex.a()), (ipe67cg)inSituTest.s.b, false);
					this.WriteInSituStatus(nsoftware.core.j2cs.ipe67d.a(ex.a()), inSituTest.w, false);
					debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Sender, InSitu] Results of moving file: " + inSituInfo.a(inSituTest)));
				}
				throw ex;
			}
		}
	}
}
