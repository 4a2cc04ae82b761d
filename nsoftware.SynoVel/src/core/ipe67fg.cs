/*
 * Processes an incoming request and builds its receipt. The request headers a7 and body a8 are
 * split and parsed into header fields. The body is then unwrapped through ipe67dg (decrypt,
 * decompress, verify), and multipart content is split by ipe67fe. A multipart/report receipt,
 * optionally signed, is composed into headers fn and body ft. Problems collect as bit flags in
 * processingErrors: tolerableErrors decides which flags do not throw, and suppressedErrors hides
 * flags from the receipt text. ch parses, a2 builds, a3 runs both, and ay returns the receipt over
 * HttpContext or delivers it by HTTP post or mail, while fs logs and optional InSitu matching
 * writes status files.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Security;
using System.Web;
using System.Windows.Forms;
using System.IO;
using nsoftware.core;
using nsoftware.core.j2cs;
namespace nsoftware.core {
  partial class ipe67fg : ipe67cq, ipe67k {
    /// <summary>
    /// Set only when the owner implements ipe67u; d and the certificate relay skip it when it is
    /// null.
    /// </summary>
    private ipe67u eventSink;

    /// <summary>
    /// Posts asynchronous receipts in b(url, receipt) and holds the proxy and other settings
    /// forwarded to it.
    /// </summary>
    private ipe67en httpClient;

    /// <summary>
    /// Splits multipart content in ch; b9, p and k read the parts it produced.
    /// </summary>
    private ipe67fe mimeParser;

    /// <summary>
    /// Chooses the MIC algorithm in GetMicAlgorithm. 3 forces md5, 2 forces sha1 and 4 forces none.
    /// Any other value lets the request's fl decide, and 1 also falls back to sha1 when fl names
    /// neither.
    /// </summary>
    public int en;

    /// <summary>
    /// Read by GetReceiptSignatureProtocol. 1 forces a pkcs7-signature receipt and 2 forces an
    /// unsigned one; any other value follows the request's fk.
    /// </summary>
    public int eo;

    /// <summary>
    /// Selects the mode prefix in BuildDisposition for 0, 1 and 2; any other value adds no prefix.
    /// </summary>
    public int ep;

    /// <summary>
    /// Set to 1 by Decompress and reset to 0 by ch; LogEdiData, the InSitu checks and ca read it.
    /// </summary>
    public int eq;

    /// <summary>
    /// Disposition-notification fields of the receipt. ch clears this and a2 rebuilds it only when
    /// it is empty, so a value placed here between the two calls is kept.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fa;

    /// <summary>
    /// fc, fd and fe hold the sender, receiver and version header values, found by
    /// ParseHeaderFields under the names in bc, bd and gc.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fc;

    public nsoftware.core.j2cs.ipe67d fd;

    public nsoftware.core.j2cs.ipe67d fe;

    /// <summary>
    /// Message-Id of the request, repeated in the receipt's Original-Message-ID field and in the
    /// report text.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d ff;

    /// <summary>
    /// Disposition-Notification-To value. Empty means no receipt was requested, which steers ay and
    /// b1.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fg;

    /// <summary>
    /// Receipt-delivery-option value. Non-empty means the receipt is delivered asynchronously to
    /// that address instead of in the HTTP response.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fh;

    public nsoftware.core.j2cs.ipe67d fi;

    /// <summary>
    /// Content type of the EDI data, taken from the outer headers, the inner headers or the first
    /// MIME part, depending on the path ch takes.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fj;

    /// <summary>
    /// fk and fl are cut from Disposition-Notification-Options and hold the requested receipt
    /// signature protocol and MIC algorithms.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fk;

    public nsoftware.core.j2cs.ipe67d fl;

    /// <summary>
    /// When set, replaces the generated human-readable receipt text in BuildReportText.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fm;

    /// <summary>
    /// Receipt headers built by a2 and written as response headers, posted or logged ahead of ft.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fn;

    /// <summary>
    /// Stays empty unless Decrypt runs; a non-empty value tells the logs and InSitu checks that the
    /// message was encrypted.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d encryptionType;

    private nsoftware.core.j2cs.ipe67d signatureType;

    /// <summary>
    /// Bit values ORed into processingErrors; tolerableErrors and suppressedErrors use the same
    /// bits. Example: a tolerated unsupported MIC request (32) followed by a failed authentication
    /// (8) leaves 40.
    /// </summary>
    private int decryptionFailedFlag = 1;

    private int decompressionFailedFlag = 2;

    private int integrityFailedFlag = 4;

    private int authenticationFailedFlag = 8;

    private int unsupportedProtocolFlag = 16;

    private int unsupportedMicFlag = 32;

    /// <summary>
    /// MIC digests as text bytes. bw prefers ew, labelled sha1, and falls back to ex, labelled md5.
    /// </summary>
    internal byte[] ew = null;

    internal byte[] ex = null;

    /// <summary>
    /// True when a7 or a8 changed since the last parse, so bv splits and parses again; aw and bv
    /// clear it.
    /// </summary>
    private bool headersDirty = true;

    /// <summary>
    /// Set when the outer or inner content type contains multipart; ch then hands the content to
    /// mimeParser.
    /// </summary>
    private bool isMultipart = false;

    /// <summary>
    /// Parallel lists in which the value for a name sits at the same index; b(name, value) keeps
    /// them in step.
    /// </summary>
    private nsoftware.core.j2cs.ipe67i customReportNames = new nsoftware.core.j2cs.ipe67i();

    private nsoftware.core.j2cs.ipe67i customReportValues = new nsoftware.core.j2cs.ipe67i();

    /// <summary>
    /// Returned by bj and set by ac; starts as 1.1.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fb = nsoftware.core.j2cs.ipe67d.a("1.1");

    /// <summary>
    /// MIC algorithm recorded from signature checking. ch clears it unless useCryptoApi is on, so
    /// with the crypto API a value carries over to the next request.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fo = nsoftware.core.j2cs.ipe67d.a("");

    public nsoftware.core.j2cs.ipe67d fp = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// Log directory, stored through ipe67cd.a. When it is empty, LogRequest resets fs instead of
    /// writing to it.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d fq = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// When true, LogRequest also copies the headers and body into a .post file.
    /// </summary>
    private bool logExtra = false;

    protected internal ipe67cd fs = new ipe67cd();

    /// <summary>
    /// Receipt body written by a2; ch sets it to null so a failed parse cannot send an old receipt.
    /// </summary>
    protected internal byte[] ft = null;

    /// <summary>
    /// Must be non-empty before a signed message is verified. A value whose ipe67b5.b text is "*"
    /// is not handed to smime, and after verification this field is replaced by the certificate
    /// smime returns.
    /// </summary>
    private byte[] partnerCert = null;

    /// <summary>
    /// Non-empty text turns a clean disposition into processed/Warning and is appended to the
    /// success text.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d warningText = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d reportingUA = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// A flag whose bit is set here is still recorded and reported but no longer throws.
    /// </summary>
    private int tolerableErrors = 0;

    /// <summary>
    /// Bits here are removed from processingErrors before the report text and disposition are
    /// built.
    /// </summary>
    private int suppressedErrors = 0;

    /// <summary>
    /// -1 means nothing processed: h and y set it back to -1, and ch sets it to 0. With no
    /// suppressed bits, -1 makes BuildReportText say no EDI data has been processed.
    /// </summary>
    private int processingErrors = -1;

    private byte[] certStore = new byte[0];

    private nsoftware.core.j2cs.ipe67d certSubject = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d certStorePassword = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d secondaryStore = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d secondaryStoreSubject = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d secondaryStorePassword = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// Set when decryption only worked with the secondary store, so a2 signs the receipt with that
    /// store as well; ch resets it.
    /// </summary>
    private bool signWithSecondary = false;

    /// <summary>
    /// When false, multipart content is not split, and the whole unwrapped body stays in ediData.
    /// </summary>
    private bool processMimeHeaders = true;

    private int certStoreType = 2;

    /// <summary>
    /// Filename from the Content-Disposition of the unwrapped part; the filename setting can read
    /// it but not write it.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d fileName = nsoftware.core.j2cs.ipe67d.a("");

    private byte[] ediData = null;

    private nsoftware.core.j2cs.ipe67d contentType = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// a7 and a8 hold the raw request headers and body. SplitHeaders fills a7 from the front of a8
    /// when a7 is empty.
    /// </summary>
    protected internal nsoftware.core.j2cs.ipe67d a7 = nsoftware.core.j2cs.ipe67d.a("");

    protected internal byte[] a8 = null;

    /// <summary>
    /// A certificate whose bytes equal this one is approved by the certificate relay before the
    /// owner is asked.
    /// </summary>
    private byte[] acceptedServerCert = null;

    /// <summary>
    /// Set by b1 once a plain 200 OK has been written, so ay does not send a second one.
    /// </summary>
    private bool acknowledged = false;

    private bool useCryptoApi = false;

    /// <summary>
    /// Header names for sender, receiver and version; ipe67dp replaces them. An empty bc skips
    /// those fields in ParseHeaderFields and leaves the headers unchanged in a2.
    /// </summary>
    protected internal nsoftware.core.j2cs.ipe67d bc = nsoftware.core.j2cs.ipe67d.a("AS2-From");

    protected internal nsoftware.core.j2cs.ipe67d bd = nsoftware.core.j2cs.ipe67d.a("AS2-To");

    protected internal nsoftware.core.j2cs.ipe67d gc = nsoftware.core.j2cs.ipe67d.a("AS2-Version");

    /// <summary>
    /// The mail fields are used only when fh starts with mailto:.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d mailServer = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d mailSubject = nsoftware.core.j2cs.ipe67d.a("Message Disposition Notification");

    private nsoftware.core.j2cs.ipe67d mailFrom = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d debugInfo = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// Created by UnwrapMessage for each wrapped request. It stays null for plain messages, and ch
    /// checks for that before reading its headers.
    /// </summary>
    private ipe67dg smime = null;

    private string inSituMessage = "";

    private nsoftware.core.j2cs.ipe67d inSituMyId = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d inSituRequestDir = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d inSituLogDir = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d inSituStatusDir = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d inSituArchiveDir = nsoftware.core.j2cs.ipe67d.a("");

    private nsoftware.core.j2cs.ipe67d inSituPayloadDir = nsoftware.core.j2cs.ipe67d.a("");

    /// <summary>
    /// Looked up by ch when inSituFiles exists. Null means no file matched, and then no InSitu
    /// status files are written.
    /// </summary>
    private ipe67j inSituRequest = null;

    /// <summary>
    /// Created when insitu-request-dir is set, which switches InSitu matching on for later ch
    /// calls.
    /// </summary>
    private ipe67ft inSituFiles = null;

    /// <summary>
    /// The parser and HTTP client get this object as owner, so their callbacks reach the handlers
    /// of this class.
    /// </summary>
    public ipe67fg(object owner, object context) : base(context) {
      mimeParser = new ipe67fe(this, context);
      httpClient = new ipe67en(this, context);
      if (owner is ipe67u) {
        eventSink = (ipe67u) owner;
      }

    }

    public nsoftware.core.j2cs.ipe67d bt() {
      nsoftware.core.j2cs.ipe67d result = fc;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d b8() {
      nsoftware.core.j2cs.ipe67d result = fd;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bp() {
      nsoftware.core.j2cs.ipe67d result = fe;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bj() {
      nsoftware.core.j2cs.ipe67d result = fb;
      return result;
    }

    public void ac(nsoftware.core.j2cs.ipe67d value) {
      fb = value;
    }

    public byte[] bq() {
      byte[] result = certStore;
      return result;
    }

    public void f(byte[] value) {
      certStore = value;
    }

    /// <summary>
    /// Copies the slice through ipe67b5.d and stores the copy as the certificate store.
    /// </summary>
    public void e(byte[] buffer, int offset, int length) {
      f(ipe67b5.d(buffer, offset, length));
    }

    public nsoftware.core.j2cs.ipe67d bz() {
      nsoftware.core.j2cs.ipe67d result = certSubject;
      return result;
    }

    public void w(nsoftware.core.j2cs.ipe67d value) {
      certSubject = value;
    }

    public int bn() {
      int result = certStoreType;
      return result;
    }

    public void o(int value) {
      certStoreType = value;
    }

    public nsoftware.core.j2cs.ipe67d b7() {
      nsoftware.core.j2cs.ipe67d result = certStorePassword;
      return result;
    }

    public void ad(nsoftware.core.j2cs.ipe67d value) {
      certStorePassword = value;
    }

    public int ca() {
      int result = eq;
      return result;
    }

    public byte[] bi() {
      // Returns an empty array rather than null when no data has been extracted.
      byte[] result = ediData == null ? new byte[0] : ediData;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bm() {
      nsoftware.core.j2cs.ipe67d result = fj;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bx() {
      nsoftware.core.j2cs.ipe67d result = encryptionType;
      return result;
    }

    public int be() {
      int result = tolerableErrors;
      return result;
    }

    public void f(int value) {
      tolerableErrors = value;
    }

    public int cd() {
      int result = suppressedErrors;
      return result;
    }

    public void n(int value) {
      suppressedErrors = value;
    }

    public nsoftware.core.j2cs.ipe67d by() {
      nsoftware.core.j2cs.ipe67d result = fs.d();
      return result;
    }

    public nsoftware.core.j2cs.ipe67d b0() {
      nsoftware.core.j2cs.ipe67d result = fq;
      return result;
    }

    /// <summary>
    /// The directory is passed through ipe67cd.a before it is stored.
    /// </summary>
    public void ab(nsoftware.core.j2cs.ipe67d value) {
      fq = ipe67cd.a(value);
    }

    public nsoftware.core.j2cs.ipe67d bo() {
      nsoftware.core.j2cs.ipe67d result = fa;
      return result;
    }

    public void aa(nsoftware.core.j2cs.ipe67d value) {
    }

    public int b5() {
      int result = en;
      return result;
    }

    public void m(int value) {
      en = value;
    }

    /// <summary>
    /// Produces the digest text, its label and CRLF; a digest D in ew gives "D, sha1\r\n". ex is
    /// used only when ew is empty, and with neither the result is empty, which makes BuildMicLine
    /// leave out the field.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d bw() {
      nsoftware.core.j2cs.ipe67d result;
      if (ew != null && ew.Length > 0) {
        result = nsoftware.core.j2cs.ipe67d.a(new nsoftware.core.j2cs.ipe67d(ew), nsoftware.core.j2cs.ipe67d.a(", sha1\r\n"));
        }
 else       if (ex != null && ex.Length > 0) {
        result = nsoftware.core.j2cs.ipe67d.a(new nsoftware.core.j2cs.ipe67d(ex), nsoftware.core.j2cs.ipe67d.a(", md5\r\n"));
        }
 else {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }

      return result;
    }

    public byte[] bk() {
      byte[] result = ft == null ? new byte[0] : ft;
      return result;
    }

    public void g(byte[] value) {
      ft = value;
    }

    public void f(byte[] buffer, int offset, int length) {
      g(ipe67b5.d(buffer, offset, length));
    }

    public nsoftware.core.j2cs.ipe67d cf() {
      nsoftware.core.j2cs.ipe67d result = reportingUA;
      return result;
    }

    public void x(nsoftware.core.j2cs.ipe67d value) {
      reportingUA = value;
    }

    public int b4() {
      int result = ep;
      return result;
    }

    public void h(int value) {
      ep = value;
    }

    public nsoftware.core.j2cs.ipe67d bu() {
      nsoftware.core.j2cs.ipe67d result = fg;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bh() {
      nsoftware.core.j2cs.ipe67d result = warningText;
      return result;
    }

    public void ae(nsoftware.core.j2cs.ipe67d value) {
      warningText = value;
    }

    public nsoftware.core.j2cs.ipe67d bf() {
      nsoftware.core.j2cs.ipe67d result = ff;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bb() {
      nsoftware.core.j2cs.ipe67d result = fh;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d b6() {
      nsoftware.core.j2cs.ipe67d result = fn;
      return result;
    }

    public void af(nsoftware.core.j2cs.ipe67d value) {
      fn = value;
    }

    public nsoftware.core.j2cs.ipe67d br() {
      nsoftware.core.j2cs.ipe67d result = fm;
      return result;
    }

    public void z(nsoftware.core.j2cs.ipe67d value) {
      fm = value;
    }

    public void v(nsoftware.core.j2cs.ipe67d value) {
      fo = value;
    }

    public nsoftware.core.j2cs.ipe67d ce() {
      nsoftware.core.j2cs.ipe67d result = fo;
      return result;
    }

    public byte[] cb() {
      byte[] result = partnerCert == null ? new byte[0] : partnerCert;
      return result;
    }

    public void d(byte[] value) {
      partnerCert = value;
    }

    public void d(byte[] buffer, int offset, int length) {
      d(ipe67b5.d(buffer, offset, length));
    }

    public int cc() {
      int result = eo;
      return result;
    }

    public void l(int value) {
      eo = value;
    }

    public byte[] b2() {
      // Returns an empty array instead of null before any body is set.
      byte[] result = a8 == null ? new byte[0] : a8;
      return result;
    }

    public void g(byte[] buffer, int offset, int length) {
      h(ipe67b5.d(buffer, offset, length));
    }

    /// <summary>
    /// A new body marks the headers for a fresh split and resets processingErrors to -1, so the
    /// receipt reads as nothing processed until ch runs again.
    /// </summary>
    public void h(byte[] value) {
      headersDirty = true;
      processingErrors = -1;
      a8 = value;
    }

    public nsoftware.core.j2cs.ipe67d bs() {
      nsoftware.core.j2cs.ipe67d result = a7;
      return result;
    }

    public void y(nsoftware.core.j2cs.ipe67d value) {
      headersDirty = true;
      processingErrors = -1;
      a7 = value;
    }

    public nsoftware.core.j2cs.ipe67d cg() {
      nsoftware.core.j2cs.ipe67d result = fl;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d b3() {
      nsoftware.core.j2cs.ipe67d result = fk;
      return result;
    }

    public int bl() {
      int result = processingErrors;
      return result;
    }

    public nsoftware.core.j2cs.ipe67d bg() {
      nsoftware.core.j2cs.ipe67d result = signatureType;
      return result;
    }

    /// <summary>
    /// Part 0 is the EDI content, so only later parts count: 3 parts give 2 attachments, and 0
    /// parts give 0.
    /// </summary>
    public int b9() {
      int partCount = mimeParser.z();
      int result;
      if (partCount > 0) {
        result = partCount - 1;
        }
 else {
        result = 0;
        }

      return result;
    }

    public nsoftware.core.j2cs.ipe67d p(int index) {
      // Index 0 is refused because it is the EDI part, not an attachment.
      if (index < 1) {
        throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("Invalid attachment index."));
        }

      nsoftware.core.j2cs.ipe67d result = mimeParser.v(index);
      return result;
    }

    public nsoftware.core.j2cs.ipe67d k(int index) {
      if (index < 1) {
        throw new ipe67ap(612, nsoftware.core.j2cs.ipe67d.a("Invalid attachment index."));
        }

      nsoftware.core.j2cs.ipe67d result = mimeParser.p(index);
      return result;
    }

    public void f(nsoftware.core.j2cs.ipe67d value) {
      httpClient.o(value);
    }

    public nsoftware.core.j2cs.ipe67d am() {
      nsoftware.core.j2cs.ipe67d result = httpClient.ay();
      return result;
    }

    public void b(int value) {
      httpClient.i(value);
    }

    public int ak() {
      int result = httpClient.aw();
      return result;
    }

    public void g(nsoftware.core.j2cs.ipe67d value) {
      httpClient.n(value);
    }

    public nsoftware.core.j2cs.ipe67d aj() {
      nsoftware.core.j2cs.ipe67d result = httpClient.av();
      return result;
    }

    public void e(nsoftware.core.j2cs.ipe67d value) {
      httpClient.m(value);
    }

    public nsoftware.core.j2cs.ipe67d al() {
      nsoftware.core.j2cs.ipe67d result = httpClient.ax();
      return result;
    }

    public void a(int value) {
      httpClient.h(value);
    }

    public int ah() {
      int result = httpClient.aq();
      return result;
    }

    /// <summary>
    /// A subclass returns true when it has already pointed fs at the log directory, so LogRequest
    /// does not point it there again.
    /// </summary>
    protected internal virtual bool ax() {
      bool result = false;
      return result;
    }

    private void LogRequest() {
      // Without a log directory, fs is reset and nothing about the request is written.
      if (fq.c("")) {
        fs.c();
        }
 else {
        if (!ax()) {
          fs.c(fq);
          }

        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---BEGIN REQUEST---\r\n"));
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(a7, nsoftware.core.j2cs.ipe67d.a("\r\n")));
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), a8);
        // The .post copy holds the headers and body without the BEGIN and END markers.
        if (logExtra) {
          fs.a(nsoftware.core.j2cs.ipe67d.a(".post"), nsoftware.core.j2cs.ipe67d.a(a7, nsoftware.core.j2cs.ipe67d.a("\r\n")));
          fs.a(nsoftware.core.j2cs.ipe67d.a(".post"), a8);
          }

        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END REQUEST---\r\n"));
        }

    }

    private void LogEdiData() {
      // Like the other Log methods, this returns at once when fs reports no active log.
      if (!fs.e()) {
        return;
        }

      if (signatureType != null && !signatureType.c("")) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\nSignature: "), signatureType), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (encryptionType != null && !encryptionType.c("")) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\nEncryption: "), encryptionType), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (eq == 1) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\nCompression: Zlib\r\n"));
        }

      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---BEGIN EDI DATA---\r\n"));
      // Data up to 1000000 bytes is logged in full. Larger data logs only its first 10000 bytes
      // plus a note, while the .dat file below always receives everything; 2000000 bytes logs
      // 10000 bytes and the note.
      if (ediData.Length <= 1000000) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), ediData);
        }
 else {
        byte[] head = new byte[10000];
        Array.Copy((System.Array) ediData, 0, (System.Array) head, 0, head.Length);
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), head);
        object[] parts = new object[5];
        parts[0] = "\r\n\r\nEDI data truncated at ";
        parts[1] = head.Length;
        parts[2] = " bytes. Full length was ";
        parts[3] = ediData.Length;
        parts[4] = " bytes. Please see the .dat file for the full data.";
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(string.Concat(parts)));
        }

      if (b9() > 0) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(string.Concat((object) "\r\n With ", (object) b9(), (object) " attachments \r\n")));
        }

      fs.a(nsoftware.core.j2cs.ipe67d.a(".dat"), ediData);
      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END EDI DATA---\r\n"));
    }

    private void LogError(nsoftware.core.j2cs.ipe67d message) {
      if (!fs.e()) {
        return;
        }

      fs.a(nsoftware.core.j2cs.ipe67d.a(".err"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\nERROR: "), message), nsoftware.core.j2cs.ipe67d.a("\r\n")));
      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\nERROR: "), message), nsoftware.core.j2cs.ipe67d.a("\r\n")));
    }

    private void LogResponse() {
      if (!fs.e()) {
        return;
        }

      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---BEGIN RESPONSE---\r\n"));
      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(fn, nsoftware.core.j2cs.ipe67d.a("\r\n")));
      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), ft);
      fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END RESPONSE---\r\n"));
    }

    /// <summary>
    /// Reads the current request through ipe67ar and parses its headers at once. headersDirty is
    /// cleared first, so a later bv does not split the already separated headers again.
    /// </summary>
    public void aw() {
      ipe67ar request = new ipe67ar();
      debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Receiver] Reading request.\r\n"));
      headersDirty = false;
      a8 = request.d();
      a7 = request.c();
      ParseHeaderFields(false);
      debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Receiver] Finished reading request.\r\n"));
    }

    private nsoftware.core.j2cs.ipe67d GetHeader(nsoftware.core.j2cs.ipe67d name, bool legacy) {
      if (legacy) {
        throw new System.Exception("<no longer supported>");
        }

      // Looks the name up in the raw header text a7.
      nsoftware.core.j2cs.ipe67d result = ipe67au.b(a7, name);
      return result;
    }

    private void ParseHeaderFields(bool legacy) {
      // With bc empty, the sender, receiver and version fields are left as they were.
      if (!bc.c("")) {
        fc = ipe67au.b(GetHeader(bc, legacy));
        fd = ipe67au.b(GetHeader(bd, legacy));
        fe = GetHeader(gc, legacy);
        }

      ff = GetHeader(nsoftware.core.j2cs.ipe67d.a("Message-Id"), legacy);
      fg = GetHeader(nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-To"), legacy);
      fh = GetHeader(nsoftware.core.j2cs.ipe67d.a("Receipt-delivery-option"), legacy);
      fi = GetHeader(nsoftware.core.j2cs.ipe67d.a("Subject"), legacy);
      contentType = GetHeader(nsoftware.core.j2cs.ipe67d.a("Content-Type"), legacy);
      nsoftware.core.j2cs.ipe67d options = GetHeader(nsoftware.core.j2cs.ipe67d.a("Disposition-Notification-Options"), legacy);
      // Each value runs to the next ';' or CR. "signed-receipt-protocol=optional, pkcs7-signature;
      // signed-receipt-micalg=optional, sha1" gives fk "optional, pkcs7-signature" and fl
      // "optional, sha1".
      fk = ExtractValue(options, 0, nsoftware.core.j2cs.ipe67d.a("signed-receipt-protocol="), nsoftware.core.j2cs.ipe67d.a(";\r"));
      fl = ExtractValue(options, 0, nsoftware.core.j2cs.ipe67d.a("signed-receipt-micalg="), nsoftware.core.j2cs.ipe67d.a(";\r"));
    }

    /// <summary>
    /// A bare setting.a() tells a read, where the stored value is returned, from a write, where
    /// setting.f() or setting.d() is stored and empty text returned. Proxy names go to httpClient,
    /// and unlisted names go to the base class.
    /// </summary>
    internal protected override nsoftware.core.j2cs.ipe67d a(ipe67fo setting) {
      if (setting.a(nsoftware.core.j2cs.ipe67d.a("debuginfo"))) {
        return debugInfo;
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("UseCryptoAPI"))) {
        if (!setting.a()) {
          useCryptoApi = setting.d();
          return nsoftware.core.j2cs.ipe67d.a("");
          }

        return nsoftware.core.j2cs.ipe67d.a(string.Concat((object) "", (object) useCryptoApi));
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("SenderSigningAlgorithm"))) {
        if (!setting.a()) {
          v(setting.f());
          return nsoftware.core.j2cs.ipe67d.a("");
          }

        return ce();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a(""))) {
        if (setting.a()) {
          return mailServer;
          }

        mailServer = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("filename"))) {
        // filename is read-only; writing it throws Unknown Config Setting.
        if (setting.a()) {
          return fileName;
          }

        throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Unknown Config Setting"));
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a(""))) {
        if (setting.a()) {
          return mailSubject;
          }

        mailSubject = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a(""))) {
        if (setting.a()) {
          return mailFrom;
          }

        mailFrom = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("SecondaryStore"))) {
        if (setting.a()) {
          return secondaryStore;
          }

        secondaryStore = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("SecondaryStorePassword"))) {
        if (setting.a()) {
          return secondaryStorePassword;
          }

        secondaryStorePassword = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("SecondaryStoreSubject"))) {
        if (setting.a()) {
          return secondaryStoreSubject;
          }

        secondaryStoreSubject = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("SignWithSecondary"))) {
        if (setting.a()) {
          return nsoftware.core.j2cs.ipe67d.a(string.Concat((object) "", (object) signWithSecondary));
          }

        signWithSecondary = setting.d();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProcessMIMEHeaders"))) {
        if (setting.a()) {
          return nsoftware.core.j2cs.ipe67d.a(string.Concat((object) "", (object) processMimeHeaders));
          }

        processMimeHeaders = setting.d();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProxyAuthorization"))) {
        ((ipe67d9) httpClient).a(setting);
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProxyPassword"))) {
        ((ipe67d9) httpClient).a(setting);
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProxyUser"))) {
        ((ipe67d9) httpClient).a(setting);
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProxyServer"))) {
        ((ipe67d9) httpClient).a(setting);
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("ProxyPort"))) {
        ((ipe67d9) httpClient).a(setting);
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("logextra"))) {
        logExtra = setting.d();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-myid"))) {
        inSituMyId = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-request-dir"))) {
        // Setting the request directory also creates inSituFiles, which turns InSitu matching on.
        inSituRequestDir = setting.f();
        inSituFiles = new ipe67ft();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-payload-dir"))) {
        inSituPayloadDir = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-status-dir"))) {
        inSituStatusDir = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-archive-dir"))) {
        inSituArchiveDir = setting.f();
        }
 else       if (setting.a(nsoftware.core.j2cs.ipe67d.a("insitu-log-dir"))) {
        inSituLogDir = setting.f();
        }
 else {
        return base.a(setting);
        }

      return nsoftware.core.j2cs.ipe67d.a("");
    }

    /// <summary>
    /// Stores the certificate to accept without asking; null clears it.
    /// </summary>
    public void b(byte[] value) {
      if (value == null) {
        acceptedServerCert = null;
        }
 else {
        acceptedServerCert = value;
        }

    }

    public void a(byte[] buffer, int offset, int length) {
      b(ipe67b5.d(buffer, offset, length));
    }

    public byte[] ai() {
      byte[] result = acceptedServerCert;
      return result;
    }

    /// <summary>
    /// These transport notifications are ignored by this class; the explicit interface members
    /// route to these empty public methods.
    /// </summary>
    public void d(int code, nsoftware.core.j2cs.ipe67d text) {
    }
    void ipe67c9.a(int code, nsoftware.core.j2cs.ipe67d text) {
      this.d(code, text);
    }

    public void a(nsoftware.core.j2cs.ipe67d name, int code, nsoftware.core.j2cs.ipe67d text) {
    }

    public void c(int code, nsoftware.core.j2cs.ipe67d text) {
    }
    void ipe67c9.b(int code, nsoftware.core.j2cs.ipe67d text) {
      this.c(code, text);
    }

    public void g(int value) {
    }
    void ipe67c9.a(int value) {
      this.g(value);
    }

    public void a(int code, nsoftware.core.j2cs.ipe67d text) {
    }
    void ipe67c9.c(int code, nsoftware.core.j2cs.ipe67d text) {
      this.a(code, text);
    }

    public void a(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
    }

    public void b(nsoftware.core.j2cs.ipe67d text, bool[] flags) {
    }
    void ipe67c9.a(nsoftware.core.j2cs.ipe67d text, bool[] flags) {
      this.b(text, flags);
    }

    public void a(nsoftware.core.j2cs.ipe67d first, nsoftware.core.j2cs.ipe67d second, nsoftware.core.j2cs.ipe67d third, nsoftware.core.j2cs.ipe67d fourth, nsoftware.core.j2cs.ipe67d fifth, bool flag) {
    }

    public void i(int value) {
    }
    void ipe67c9.b(int value) {
      this.i(value);
    }

    public void b(nsoftware.core.j2cs.ipe67d name, int code, nsoftware.core.j2cs.ipe67d text) {
    }

    public void a(int direction, long bytesTransferred, byte[] text) {
    }

    /// <summary>
    /// Log text from the components is passed to the owner when one was given.
    /// </summary>
    public void d(nsoftware.core.j2cs.ipe67d message) {
      if (eventSink != null) {
        eventSink.a(message);
        }

    }
    void ipe67gh.a(nsoftware.core.j2cs.ipe67d message) {
      this.d(message);
    }

    public void a(byte[] certEncoded, nsoftware.core.j2cs.ipe67d certSubjectName, nsoftware.core.j2cs.ipe67d certIssuer, nsoftware.core.j2cs.ipe67d status, bool[] accept) {
      // A matching certificate is approved before the owner is asked, and the owner still sees
      // accept[0] and may change it.
      if (ipe67b5.a(certEncoded, acceptedServerCert)) {
        accept[0] = true;
        }

      if (eventSink != null) {
        eventSink.a(certEncoded, certSubjectName, certIssuer, status, accept);
        }

    }

    /// <summary>
    /// Chooses delivery by the start of url. http posts headers fn and body ft through httpClient,
    /// mailto: mails ft through mailServer from mailFrom, and anything else throws 702.
    /// </summary>
    public void b(nsoftware.core.j2cs.ipe67d url, byte[] receipt) {
      if (url == null) {
        throw new ipe67ap(772, nsoftware.core.j2cs.ipe67d.a("Could not send Async MDN: you must specify the URL."));
        }

      if (url == null) {
        throw new ipe67ap(772, nsoftware.core.j2cs.ipe67d.a("Could not send Async MDN: you must specify the receipt to be sent."));
        }

      if (fn == null) {
        throw new ipe67ap(772, nsoftware.core.j2cs.ipe67d.a("Could not send Async MDN: you must specify the ReceiptHeaders."));
        }

      if (url.e().StartsWith("http")) {
        try {
          httpClient.kp = true;
          httpClient.a7(fn);
          httpClient.k(ft);
          httpClient.at(url);
          }
 catch (System.Exception ex) {
          // Any exception from the post becomes error 762 carrying the original text.
          throw new ipe67ap(762, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Could not post asynchronous receipt: "), ipe67y.a(ex)));
          }

        }
 else       if (url.g("mailto:")) {
        // Both the mail server and the sender address must be set before any mail is attempted.
        if (mailServer.c("")) {
          throw new ipe67ap(761, nsoftware.core.j2cs.ipe67d.a("Could not mail asynchronous receipt: you must specify a mail server."));
          }

        if (mailFrom.c("")) {
          throw new ipe67ap(761, nsoftware.core.j2cs.ipe67d.a("Could not mail asynchronous receipt: you must specify smtpFrom."));
          }

        try {
          // mailto: is seven characters long, so a(7) leaves only the recipient.
          nsoftware.core.j2cs.ipe67d recipient = nsoftware.core.j2cs.ipe67d.a(url.a(7));
          ipe67de mailer = new ipe67de(null, this);
          mailer.u(mailServer);
          mailer.g(mailSubject);
          mailer.k(mailFrom);
          mailer.a(ft);
          mailer.s(recipient);
          mailer.aa();
          }
 catch (ipe67y ex) {
          throw new ipe67ap(761, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Could not mail asynchronous receipt: "), ex.a()));
          }

        }
 else {
        throw new ipe67ap(702, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unrecognized value for ReceiptDeliveryOption: "), fh));
        }

    }

    /// <summary>
    /// Delivers the receipt built by a2. When no receipt is requested or an asynchronous one is, a
    /// plain 200 OK goes out first through b1, unless one was already sent. Then the receipt is
    /// written to the HTTP response when fg is set and fh is empty, or handed to b when both are
    /// set.
    /// </summary>
    public virtual void ay() {
      System.Web.HttpContext context = System.Web.HttpContext.Current;
      ipe67y error = null;
      bool sendOk = false;
      // fg and fh are checked separately, so an asynchronous request with no receipt address still
      // gets an acknowledgement.
      if (fg == null || fg.c("")) {
        if (acknowledged) {
          fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Request was already acknowledged. No response to send."));
          }
 else {
          fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("200 OK returned to client (no receipt requested)"));
          }

        sendOk = !acknowledged;
        }

      if (!fh.c("")) {
        if (acknowledged) {
          fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("200 OK already returned to client. Asynchronous receipt to "), fh), nsoftware.core.j2cs.ipe67d.a(" requested.")));
          }
 else {
          fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("200 OK returned to client. Asynchronous receipt to "), fh), nsoftware.core.j2cs.ipe67d.a(" requested.")));
          }

        sendOk = !acknowledged;
        }

      // This check follows the log lines but comes before any send, so a missing HttpContext
      // throws 721 even for asynchronous delivery.
      if (context == null) {
        throw new ipe67ap(721, nsoftware.core.j2cs.ipe67d.a("There is no HTTP environment in which to send a response."));
        }

      if (sendOk) {
        b1();
        }

      LogResponse();
      // The synchronous receipt goes in the same response; its absence is reported as error 705.
      if (!fg.c("") && fh.c("")) {
        try {
          if (ft == null) {
            throw new ipe67ap(705, nsoftware.core.j2cs.ipe67d.a("There is no receipt to send."));
            }

          System.Web.HttpResponse response = context.Response;
          // The receipt header text is parsed into name and value pairs, so each one becomes its
          // own response header.
          ipe67di headers = new ipe67di();
          headers.c(fn);
          headers.b();
          for (int index = 0; index < headers.c(); index++) {
            response.AddHeader(nsoftware.core.j2cs.ipe67d.a(headers.a(index)), nsoftware.core.j2cs.ipe67d.a(headers.b(index)));
            }

          // Content-Length matches the ft bytes written next.
          response.AddHeader("Content-Length", string.Concat((object) "", (object) ft.Length));
          response.BinaryWrite(ft);
          response.Flush();
          // A failure to end the request is only logged, because the receipt has already been
          // flushed.
          try {
            context.ApplicationInstance.CompleteRequest();
            }
 catch (System.Exception closeError) {
            LogError(nsoftware.core.j2cs.ipe67d.a(string.Concat("Error in closing response :", closeError.Message)));
            }

          }
 catch (System.Exception ex) {
          // The error is kept rather than thrown so that the InSitu report below still runs.
          LogError(ipe67y.a(ex));
          if (ex is ipe67ap) {
            error = (ipe67ap) ex;
            }
 else {
            error = new ipe67ap(771, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Exception: "), ipe67y.a(ex)));
            }

          }

        }
 else       if (!fg.c("") && !fh.c("")) {
        try {
          b(fh, ft);
          if (fs.e()) {
            fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("Asynchronous receipt delivered successfully."));
            }

          }
 catch (System.Exception ex) {
          if (fs.e()) {
            nsoftware.core.j2cs.ipe67d failure = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FAILURE delivering asynchronous receipt: "), ipe67y.a(ex));
            fs.a(nsoftware.core.j2cs.ipe67d.a(".debug"), debugInfo);
            fs.a(nsoftware.core.j2cs.ipe67d.a(".debug"), nsoftware.core.j2cs.ipe67d.a(ex.StackTrace));
            fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), failure);
            fs.a(nsoftware.core.j2cs.ipe67d.a(".err"), failure);
            }

          if (ex is ipe67y) {
            error = (ipe67y) ex;
            }
 else {
            error = new ipe67ap(771, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Exception: "), ipe67y.a(ex)));
            }

          }

        }

      // InSitu status is written before any error is rethrown, so a failed send still produces a
      // _N status file.
      if (inSituRequest != null) {
        WriteInSituReceiptReport(error);
        }
 else {
        debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Receiver] Not doing InSitu currently.\r\n"));
        }

      if (error != null) {
        throw error;
        }

    }

    /// <summary>
    /// Returns the text after prefix up to the nearest terminator character, or to the end when
    /// none follows, searching from start; a missing prefix gives empty text. With "a;
    /// filename=x.txt; b", prefix "filename=" and terminators ";\r", the result is "x.txt".
    /// </summary>
    private static nsoftware.core.j2cs.ipe67d ExtractValue(nsoftware.core.j2cs.ipe67d text, int start, nsoftware.core.j2cs.ipe67d prefix, nsoftware.core.j2cs.ipe67d terminators) {
      int found = text.e().IndexOf(prefix.e(), start);
      int valueStart, valueEnd, index, position;
      nsoftware.core.j2cs.ipe67d result;
      if (found == -1) {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }
 else {
        valueStart = found + prefix.d();
        valueEnd = text.d();
        for (index = 0; index < terminators.d(); index++) {
          position = text.a(terminators.b(index), valueStart);
          if (position != -1 && valueEnd > position) {
            valueEnd = position;
            }

          }

        result = nsoftware.core.j2cs.ipe67d.a(text.a(valueStart, valueEnd));
        }

      return result;
    }

    /// <summary>
    /// Used for plain messages: the digest of the whole body goes into ew and ex is cleared, so bw
    /// labels it sha1.
    /// </summary>
    private void ComputeMic(byte[] data) {
      ex = null;
      ew = ipe67b5.f(ipe67ev.a(data));
    }

    /// <summary>
    /// Only checks that a subject name is set; the store itself is not opened here.
    /// </summary>
    private bool HasCertificate() {
      bool result = !certSubject.c("");
      return result;
    }

    private void VerifySignature() {
      // The protocol parameter is searched from the multipart/signed position in the inner
      // headers.
      int signedIndex = smime.y().e().IndexOf("multipart/signed");
      signatureType = ExtractValue(smime.y(), signedIndex, nsoftware.core.j2cs.ipe67d.a("protocol=\""), nsoftware.core.j2cs.ipe67d.a("\""));
      nsoftware.core.j2cs.ipe67d message = nsoftware.core.j2cs.ipe67d.a("");
      // Any other protocol sets the integrity flag without an attempt at verification.
      if (!signatureType.e("application/pkcs7-signature")) {
        processingErrors |= integrityFailedFlag;
        message = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The incoming message was signed with a "), signatureType), nsoftware.core.j2cs.ipe67d.a(" signature. Only signatures of type \"application/pkcs7-signature\"")), nsoftware.core.j2cs.ipe67d.a(" may be read."));
        }
 else {
        try {
          if (partnerCert == null || partnerCert.Length == 0) {
            processingErrors |= authenticationFailedFlag;
            throw new ipe67ap(0, nsoftware.core.j2cs.ipe67d.a("You must specify your trading partner's certificate before processing signed messages."));
            }

          if (!ipe67b5.b(partnerCert).c("*")) {
            smime.a(partnerCert);
            }

          // After verification the signer's certificate replaces partnerCert, and the digest smime
          // reports is recorded in fo.
          smime.ad();
          partnerCert = smime.aj();
          if (smime.ai()) {
            fo = nsoftware.core.j2cs.ipe67d.a("sha1");
            }
 else           if (smime.t()) {
            fo = nsoftware.core.j2cs.ipe67d.a("md5");
            }

          smime.f(false);
          smime.e(false);
          }
 catch (ipe67y ex) {
          // Error code 201 counts as an authentication failure; any other code counts as an
          // integrity failure.
          if (ex.c() == 201) {
            processingErrors |= authenticationFailedFlag;
            }
 else {
            processingErrors |= integrityFailedFlag;
            }

          message = ex.a();
          }

        }

      // Untolerated flags throw 731 or 732. When all flags are tolerated, the signed content is
      // reparsed and its first part's body and headers replace smime's, so later steps read the
      // inner content.
      if ((processingErrors & (integrityFailedFlag | authenticationFailedFlag)) != 0) {
        if ((processingErrors & authenticationFailedFlag) != 0 && (tolerableErrors & authenticationFailedFlag) == 0) {
          throw new ipe67ap(731, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to authenticate signature: "), message));
          }

        if ((processingErrors & integrityFailedFlag) != 0 && (tolerableErrors & integrityFailedFlag) == 0) {
          throw new ipe67ap(732, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to verify content integrity: "), message));
          }

        ipe67fe parser = new ipe67fe(new object(), new object());
        parser.a(smime.e());
        parser.f(smime.y());
        parser.ac();
        smime.d(parser.r(0));
        smime.f(parser.m(0));
        }

    }

    /// <summary>
    /// encryptionType is set before trying, so logs and InSitu checks treat the message as
    /// encrypted even if decryption fails.
    /// </summary>
    private void Decrypt() {
      encryptionType = nsoftware.core.j2cs.ipe67d.a("application/pkcs7-mime");
      if (!HasCertificate()) {
        processingErrors |= decryptionFailedFlag;
        throw new ipe67ap(741, nsoftware.core.j2cs.ipe67d.a("Unable to decrypt message: a certificate was not specified."));
        }

      try {
        smime.a(certStoreType);
        smime.c(certStorePassword);
        smime.b(certStore);
        smime.e(certSubject);
        smime.s();
        }
 catch (System.Exception ex) {
        System.Exception failure = ex;
        // The secondary store is tried only when its name, password and subject are all set, and
        // always as store type 2. Success there makes a2 sign with that store too.
        if (!secondaryStore.c("") && !secondaryStorePassword.c("") && !secondaryStoreSubject.c("")) {
          try {
            smime.a(2);
            smime.c(secondaryStorePassword);
            smime.b(secondaryStore.f());
            smime.e(secondaryStoreSubject);
            smime.s();
            failure = null;
            signWithSecondary = true;
            }
 catch (System.Exception secondaryError) {
            failure = secondaryError;
            }

          }

        if (failure != null) {
          processingErrors |= decryptionFailedFlag;
          throw new ipe67ap(712, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to decrypt message: "), ipe67y.a(ex)));
          }

        }

    }

    /// <summary>
    /// Writes a bare 200 OK when no receipt is requested or an asynchronous one is. For a
    /// synchronous receipt it returns without writing, leaving the response to ay.
    /// </summary>
    public void b1() {
      System.Web.HttpContext context = System.Web.HttpContext.Current;
      if (fg == null || fg.c("")) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("200 OK returned to client (no receipt requested)"));
        }
 else       if (!fh.c("")) {
        fs.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("200 OK returned to client. Asynchronous receipt to "), fh), nsoftware.core.j2cs.ipe67d.a(" requested.")));
        }
 else {
        return;
        }

      // acknowledged is set before the HttpContext check, so ay does not try to acknowledge again
      // even if this call throws.
      acknowledged = true;
      if (context == null) {
        throw new ipe67ap(721, nsoftware.core.j2cs.ipe67d.a("There is no HTTP environment in which to send a response."));
        }

      System.Web.HttpResponse response = context.Response;
      response.StatusCode = 200;
      // The length 6 is the six characters of "200 OK".
      response.AddHeader("Content-Length", "6");
      response.Write("200 OK");
      response.Flush();
      try {
        context.ApplicationInstance.CompleteRequest();
        }
 catch (System.Exception ex) {
        LogError(nsoftware.core.j2cs.ipe67d.a(string.Concat("Error in closing response :", ex.Message)));
        }

    }

    private void Decompress() {
      // eq is set before trying, so a failed decompression still counts as compressed for the logs
      // and the InSitu checks.
      eq = 1;
      try {
        smime.c();
        }
 catch (System.Exception ex) {
        processingErrors |= decompressionFailedFlag;
        throw new ipe67ap(712, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unable to decompress message: "), ipe67y.a(ex)));
        }

    }

    /// <summary>
    /// Removes layers in a fixed order: decrypt if enveloped, decompress if compressed, verify if
    /// signed, then decompress again. This covers compression both outside and inside the
    /// signature.
    /// </summary>
    private void UnwrapMessage(nsoftware.core.j2cs.ipe67d headers, byte[] body) {
      smime = new ipe67dg(new object(), new object());
      if (useCryptoApi) {
        smime.bi(nsoftware.core.j2cs.ipe67d.a("UseCryptoAPI=true"));
        }

      smime.d(body);
      smime.f(headers);
      nsoftware.core.j2cs.ipe67d micAlgorithm = GetMicAlgorithm();
      // A digest is requested from smime only when GetMicAlgorithm names an algorithm.
      bool computeMic = !micAlgorithm.c("");
      smime.f(false);
      smime.e(computeMic);
      if (smime.y().e().IndexOf("application/pkcs7-mime") != -1 && smime.y().e().IndexOf("enveloped-data") != -1) {
        Decrypt();
        }

      if (smime.y().e().IndexOf("application/pkcs7-mime") != -1 && smime.y().e().IndexOf("compressed-data") != -1) {
        Decompress();
        }

      bool useSha1;
      if (smime.y().e().IndexOf("multipart/signed") != -1) {
        // With the crypto API, the digest follows fo when fo names md5 or sha1, and otherwise the
        // chosen algorithm. The two smime switches always get opposite values, so exactly one
        // digest is on.
        if (computeMic && useCryptoApi) {
          useSha1 = true;
          if (fo.c("md5")) {
            useSha1 = false;
            }
 else           if (fo.c("sha1")) {
            useSha1 = true;
            }
 else {
            useSha1 = micAlgorithm.e().Equals("sha1");
            }

          smime.e(useSha1);
          smime.f(!useSha1);
          }

        VerifySignature();
        }

      if (smime.y().e().IndexOf("application/pkcs7-mime") != -1 && smime.y().e().IndexOf("compressed-data") != -1) {
        Decompress();
        }

      nsoftware.core.j2cs.ipe67d fileNamePrefix = nsoftware.core.j2cs.ipe67d.a("filename=");
      nsoftware.core.j2cs.ipe67d disposition = nsoftware.core.j2cs.ipe67d.a(ipe67au.b(smime.y(), nsoftware.core.j2cs.ipe67d.a("Content-Disposition")).e());
      int prefixIndex = 0;
      // A quoted filename runs to the closing quote, and an unquoted one runs to ';' or CR;
      // filename="a b.edi" gives a b.edi.
      if ((prefixIndex = disposition.f(nsoftware.core.j2cs.ipe67d.a(fileNamePrefix))) != -1) {
        if (disposition.a(prefixIndex + fileNamePrefix.d()).StartsWith("\"")) {
          fileName = ExtractValue(disposition, 0, nsoftware.core.j2cs.ipe67d.a(fileNamePrefix, nsoftware.core.j2cs.ipe67d.a("\"")), nsoftware.core.j2cs.ipe67d.a("\""));
          }
 else {
          fileName = ExtractValue(disposition, 0, fileNamePrefix, nsoftware.core.j2cs.ipe67d.a(";\r"));
          }

        }

      // Both digests come from smime, and bw later prefers ew.
      ex = smime.z();
      ew = smime.ab();
      nsoftware.core.j2cs.ipe67d innerContentType = ipe67au.b(smime.y(), nsoftware.core.j2cs.ipe67d.a("Content-Type"));
      if (innerContentType.e().IndexOf("multipart") != -1) {
        isMultipart = true;
        }

      // When the content will not be split later, the body becomes ediData now. It is
      // base64-decoded when the inner Content-Transfer-Encoding equals base64 exactly.
      if (!processMimeHeaders || !isMultipart) {
        if (ipe67au.b(smime.y(), nsoftware.core.j2cs.ipe67d.a("Content-Transfer-Encoding")).e().Equals("base64")) {
          ediData = ipe67b5.g(smime.e());
          }
 else {
          ediData = smime.e();
          }

        fj = ipe67au.b(smime.y(), nsoftware.core.j2cs.ipe67d.a("Content-Type"));
        }

    }

    /// <summary>
    /// Does nothing when headers were supplied separately. Otherwise the header block is cut from
    /// the front of a8, which keeps only the body; a null body throws 704.
    /// </summary>
    private void SplitHeaders() {
      if (!a7.c("")) {
        return;
        }

      if (a8 == null) {
        throw new ipe67ap(704, nsoftware.core.j2cs.ipe67d.a("No message to process."));
        }

      try {
        ipe67b7 splitter = new ipe67b7(a8);
        a7 = splitter.mo;
        a8 = splitter.b;
        }
 catch (System.Exception) {
        // Any failure while splitting is reported as error 702.
        throw new ipe67ap(702, nsoftware.core.j2cs.ipe67d.a("Request does not contain headers, or the headers could not be parsed."));
        }

    }

    /// <summary>
    /// Reads the request from the HTTP context first when no body is present. Headers are split and
    /// parsed only when marked dirty, so repeated calls do no extra work.
    /// </summary>
    public void bv() {
      EnsureRequestRead();
      if (headersDirty) {
        SplitHeaders();
        ParseHeaderFields(false);
        headersDirty = false;
        }

      debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Receiver] Finished parsing headers.\r\n"));
    }

    private void WriteFile(string path, string text) {
      WriteFile(path, ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(text)));
    }

    private void WriteFile(string path, byte[] data) {
      // FileMode.Create replaces any existing file of the same name.
      System.IO.FileStream stream = new System.IO.FileStream(path, FileMode.Create);
      stream.Write(data, 0, data.Length);
      stream.Close();
    }

    /// <summary>
    /// A missing entry is never written. An entry of kind ipe67ef.b is written only on failure, and
    /// every other entry is always written.
    /// </summary>
    private bool ShouldWrite(ipe67cg entry, bool succeeded) {
      bool result;
      if (entry == null) {
        result = false;
        }
 else       if (succeeded && entry.a == ipe67ef.b) {
        result = false;
        }
 else {
        result = true;
        }

      return result;
    }

    /// <summary>
    /// Writes status files named after the report entries into the status directory. These are an
    /// empty .sts marker, an .uld copy of the request, and _P or _N files for the decryption,
    /// signature and decompression steps that actually happened.
    /// </summary>
    private void WriteInSituParseReport(ipe67y error) {
      string message = "";
      if (error != null) {
        message = nsoftware.core.j2cs.ipe67d.a(error.a());
        inSituMessage = message;
        }

      debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] After-parse report. Message: ", message, "\r\n")));
      ipe67a9 report = inSituRequest.u;
      // A request without a parse report entry writes nothing beyond the debug line.
      if (report == null) {
        return;
        }

      string statusDir = inSituFiles.b();
      string path;
      // The marker uses succeeded = true, so an entry of kind ipe67ef.b never writes it.
      if (ShouldWrite(report.a, true)) {
        path = string.Concat(statusDir, report.a.b, ".sts");
        WriteFile(path, "");
        }

      bool succeeded = error == null;
      if (ShouldWrite((ipe67cg) report.b, succeeded)) {
        string uploadPath = string.Concat(statusDir, report.b.b, ".uld");
        // Kind ipe67ef.d saves the raw headers and body; other kinds save only the extracted EDI
        // data.
        if (report.b.a == ipe67ef.d) {
          System.IO.FileStream stream = new System.IO.FileStream(uploadPath, FileMode.Create);
          byte[] headerBytes = ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(a7, nsoftware.core.j2cs.ipe67d.a("\r\n")));
          stream.Write(headerBytes, 0, headerBytes.Length);
          stream.Write(a8, 0, a8.Length);
          stream.Close();
          }
 else {
          WriteFile(uploadPath, ediData);
          }

        }

      // For an entry named X, failed decryption writes X_N.sts holding the error text, and a
      // passed check writes an empty X_P.sts.
      if (ShouldWrite(report.c, succeeded) && !encryptionType.c("")) {
        bool passed = (processingErrors & decryptionFailedFlag) == 0;
        string statusPath = string.Concat(statusDir, report.c.b, passed ? "_P" : "_N", ".sts");
        WriteFile(statusPath, passed ? "" : message);
        }

      if (ShouldWrite(report.d, succeeded) && !signatureType.c("")) {
        bool passed = (processingErrors & (integrityFailedFlag | authenticationFailedFlag)) == 0;
        string statusPath = string.Concat(statusDir, report.d.b, passed ? "_P" : "_N", ".sts");
        WriteFile(statusPath, passed ? "" : message);
        }

      if (ShouldWrite(report.e, succeeded) && eq != 0) {
        bool passed = (processingErrors & decompressionFailedFlag) == 0;
        string statusPath = string.Concat(statusDir, report.e.b, passed ? "_P" : "_N", ".sts");
        WriteFile(statusPath, passed ? "" : message);
        }

    }

    /// <summary>
    /// Compares the message with what the InSitu file expected. The payload digest is checked
    /// first, then encryption, signature, compression, receipt request, signed receipt request,
    /// sync or async delivery and, for async, whether the address contains https.
    /// </summary>
    private bool MatchesInSituRequest() {
      bool matches = true;
      byte[] expectedHash = inSituRequest.r;
      byte[] receivedHash = ipe67ev.a(ediData);
      // A digest mismatch replaces inSituMessage, while each later mismatch appends a line to it.
      if (!ipe67b3.a(expectedHash, receivedHash)) {
        matches = false;
        inSituMessage = "Received file mismatch.";
        }

      object[] parts;
      if (inSituRequest.i != !encryptionType.c("")) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nEncryption mismatch. Expected: ";
        parts[2] = inSituRequest.i;
        parts[3] = "; Received: ";
        parts[4] = !encryptionType.c("");
        inSituMessage = string.Concat(parts);
        }

      if (inSituRequest.h != !signatureType.c("")) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nSignature mismatch. Expected: ";
        parts[2] = inSituRequest.h;
        parts[3] = "; Received: ";
        parts[4] = !signatureType.c("");
        inSituMessage = string.Concat(parts);
        }

      if (inSituRequest.g != eq.Equals(1)) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nCompression mismatch. Expected: ";
        parts[2] = inSituRequest.g;
        parts[3] = "; Received: ";
        parts[4] = eq.Equals(1);
        inSituMessage = string.Concat(parts);
        }

      if (inSituRequest.l != !fg.c("")) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nMDN request mismatch. Expected: ";
        parts[2] = inSituRequest.l;
        parts[3] = "; Received: ";
        parts[4] = !fg.c("");
        inSituMessage = string.Concat(parts);
        }

      if (inSituRequest.m != !fk.c("")) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nMDN signature request mismatch. Expected: ";
        parts[2] = inSituRequest.m;
        parts[3] = "; Received: ";
        parts[4] = !fk.c("");
        inSituMessage = string.Concat(parts);
        }

      // n expects a synchronous receipt, which here means fh is empty.
      if (inSituRequest.n != fh.c("")) {
        matches = false;
        parts = new object[5];
        parts[0] = inSituMessage;
        parts[1] = "\r\nMDN sync request mismatch. Expected: ";
        parts[2] = inSituRequest.n;
        parts[3] = "; Received: ";
        parts[4] = fh.c("");
        inSituMessage = string.Concat(parts);
        }

      if (!inSituRequest.n && inSituRequest.o != !(fh.e().IndexOf("https") == -1)) {
        matches = false;
        inSituMessage = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(inSituMessage), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(string.Concat((object) "\r\nMDN async SSL request mismatch. Expected: ", (object) inSituRequest.o, (object) "; Received: ")), fh)));
        }

      return matches;
    }

    private void WriteInSituReceiptReport(ipe67y error) {
      bool sent = error == null;
      string message = nsoftware.core.j2cs.ipe67d.a(sent ? new nsoftware.core.j2cs.ipe67d("") : error.a());
      // received is true only when no processing flag was set and every InSitu expectation
      // matched.
      bool received = processingErrors == 0;
      if (received) {
        received = MatchesInSituRequest();
        }

      string statusDir = inSituFiles.b();
      ipe67er receiptReport = inSituRequest.t;
      ipe67cg overallEntry = inSituRequest.w;
      if (receiptReport != null) {
        if (receiptReport.a != null) {
          // The send status file is written unless the entry is of kind ipe67ef.b and the send
          // worked.
          if (receiptReport.a.a != ipe67ef.b || error != null) {
            string statusPath = string.Concat(statusDir, receiptReport.a.b, sent ? "_P" : "_N", ".sts");
            WriteFile(statusPath, sent ? "" : message);
            }

          }

        if (receiptReport.b != null) {
          if (((ipe67cg) receiptReport.b).a != ipe67ef.b || error != null) {
            string uploadPath = string.Concat(statusDir, receiptReport.b.b, ".uld");
            // Kind ipe67ef.d saves the receipt headers and body; other kinds save only the body.
            if (receiptReport.b.a == ipe67ef.d) {
              System.IO.FileStream stream = new System.IO.FileStream(uploadPath, FileMode.Create);
              byte[] headerBytes = ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(fn, nsoftware.core.j2cs.ipe67d.a("\r\n")));
              stream.Write(headerBytes, 0, headerBytes.Length);
              stream.Write(ft, 0, ft.Length);
              stream.Close();
              }
 else {
              WriteFile(uploadPath, ft);
              }

            }

          }

        }

      if (overallEntry != null) {
        // The overall status passes only if both sending and receiving passed; a failure file
        // names whichever side failed.
        bool passed = sent && received;
        string details = "";
        if (!passed) {
          if (!received) {
            details = string.Concat(details, "Receive failed: ", inSituMessage, "\r\n");
            }

          if (!sent) {
            details = string.Concat(details, "Send MDN failed: ", message, "\r\n");
            }

          }

        string statusPath = string.Concat(statusDir, overallEntry.b, passed ? "_P" : "_N", ".sts");
        WriteFile(statusPath, passed ? "" : details);
        }

    }

    /// <summary>
    /// A missing or empty body triggers aw, which reads the request from the current HTTP context.
    /// </summary>
    private void EnsureRequestRead() {
      if (a8 == null || a8.Length == 0) {
        aw();
        }

    }

    /// <summary>
    /// Resets the results of the previous request, reads, parses and logs the request, checks the
    /// requested receipt options, unwraps the message and splits multipart content. An ipe67y error
    /// is logged and rethrown only after the InSitu parse report, so status files exist even on
    /// failure.
    /// </summary>
    public void ch() {
      ipe67y error = null;
      try {
        signWithSecondary = false;
        fa = nsoftware.core.j2cs.ipe67d.a("");
        ft = null;
        processingErrors = 0;
        encryptionType = nsoftware.core.j2cs.ipe67d.a("");
        signatureType = nsoftware.core.j2cs.ipe67d.a("");
        eq = 0;
        // fo is kept when the crypto API is in use, so an algorithm chosen earlier carries over.
        if (!useCryptoApi) {
          fo = nsoftware.core.j2cs.ipe67d.a("");
          }

        EnsureRequestRead();
        if (headersDirty) {
          bv();
          }

        LogRequest();
        if (inSituFiles != null) {
          inSituFiles.f(nsoftware.core.j2cs.ipe67d.a(inSituRequestDir));
          inSituFiles.j(nsoftware.core.j2cs.ipe67d.a(inSituPayloadDir));
          inSituFiles.l(nsoftware.core.j2cs.ipe67d.a(inSituStatusDir));
          inSituFiles.c(nsoftware.core.j2cs.ipe67d.a(inSituArchiveDir));
          inSituFiles.i(nsoftware.core.j2cs.ipe67d.a(inSituLogDir));
          inSituFiles.d(nsoftware.core.j2cs.ipe67d.a(inSituMyId));
          // The InSitu file is looked up by sender fc and receiver fd.
          inSituRequest = b(nsoftware.core.j2cs.ipe67d.a(fc), nsoftware.core.j2cs.ipe67d.a(fd));
          }

        // A requested receipt protocol that lacks pkcs7-signature is flagged, and it throws 733
        // unless tolerated.
        if (!fk.c("") && fk.e().IndexOf("pkcs7-signature") == -1) {
          processingErrors |= unsupportedProtocolFlag;
          if ((tolerableErrors & unsupportedProtocolFlag) == 0) {
            throw new ipe67ap(733, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Unsupported signature protocol "), fk), nsoftware.core.j2cs.ipe67d.a(" requested.")));
            }

          }

        // fl "optional, sha256" contains neither sha1 nor md5, so bit 32 is set, and 734 is thrown
        // unless tolerableErrors has that bit.
        if (!fl.c("") && fl.e().IndexOf("sha1") == -1 && fl.e().IndexOf("md5") == -1) {
          processingErrors |= unsupportedMicFlag;
          if ((tolerableErrors & unsupportedMicFlag) == 0) {
            throw new ipe67ap(734, nsoftware.core.j2cs.ipe67d.a("Unsupported MIC algorithms requested."));
            }

          }

        if (contentType.e().StartsWith("multipart/encrypted")) {
          throw new ipe67ap(711, nsoftware.core.j2cs.ipe67d.a("The AS2 message was encrypted with an unknown protocol."));
          }

        // Only signed or pkcs7-mime bodies go through smime. Plain bodies are digested as they are
        // and used directly as ediData.
        if (contentType.e().StartsWith("multipart/signed") || contentType.e().StartsWith("application/pkcs7-mime")) {
          UnwrapMessage(a7, a8);
          }
 else {
          fj = contentType;
          if (fj.e().IndexOf("multipart") != -1) {
            isMultipart = true;
            }

          ComputeMic(a8);
          ediData = a8;
          }

        // The body is rebuilt as one MIME entity (headers, the ipe67b5.pg separator, then the
        // body) so that mimeParser can split it.
        if (processMimeHeaders && isMultipart) {
          byte[] separator = ipe67b5.pg.f();
          byte[] headerBytes;
          if (smime != null) {
            ediData = smime.e();
            headerBytes = smime.y().f();
            }
 else {
            headerBytes = new nsoftware.core.j2cs.ipe67d(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Content-Type: "), contentType), ipe67b5.pg))).f();
            }

          // With h header bytes and s separator bytes, the body is copied to offset h + s of the
          // entity.
          byte[] entity = new byte[(int) (headerBytes.Length + ediData.Length + separator.Length)];
          Array.Copy((System.Array) headerBytes, 0, (System.Array) entity, 0, headerBytes.Length);
          Array.Copy((System.Array) separator, 0, (System.Array) entity, headerBytes.Length, separator.Length);
          Array.Copy((System.Array) ediData, 0, (System.Array) entity, headerBytes.Length + separator.Length, ediData.Length);
          mimeParser.ab();
          mimeParser.a(entity, 0, entity.Length);
          mimeParser.ac();
          int partCount = mimeParser.z();
          // Part 0 becomes the EDI data and its content type, read back from the file mimeParser
          // wrote; later parts are the attachments counted by b9.
          if (partCount > 0) {
            fj = mimeParser.p(0);
            nsoftware.core.j2cs.ipe67d partFile = mimeParser.v(0);
            try {
              ediData = new byte[(int) new nsoftware.core.j2cs.ipe67x(nsoftware.core.j2cs.ipe67d.a(partFile)).h()];
              nsoftware.core.j2cs.ipe67e input = new nsoftware.core.j2cs.ipe67e(nsoftware.core.j2cs.ipe67d.a(partFile));
              input.a(ediData, 0, ediData.Length);
              input.c();
              }
 catch (System.IO.IOException ioError) {
              throw new ipe67ap(751, ipe67y.a((System.Exception) ioError));
              }

            }

          }

        LogEdiData();
        }
 catch (ipe67y ex) {
        LogError(ipe67y.a((System.Exception) ex));
        error = ex;
        }

      if (inSituRequest != null) {
        WriteInSituParseReport(error);
        }
 else {
        debugInfo = nsoftware.core.j2cs.ipe67d.a(debugInfo, nsoftware.core.j2cs.ipe67d.a("[AS2Receiver] Finished with ParseRequest. "));
        }

      if (error != null) {
        throw error;
        }

    }

    /// <summary>
    /// Adds a custom receipt field, or replaces its value when the name already exists, keeping
    /// both lists aligned.
    /// </summary>
    public void b(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
      int index;
      if ((index = customReportNames.b((object) name)) == -1) {
        customReportNames.e(name);
        customReportValues.e(value);
        }
 else {
        customReportValues.a(index, (object) value);
        }

    }

    /// <summary>
    /// Appends the custom value for name to fa and marks its index used, so the final loop of
    /// BuildMdnReport skips it. Returns false when name has no custom value.
    /// </summary>
    private bool AppendCustomReportField(nsoftware.core.j2cs.ipe67d name, bool[] used) {
      int index = customReportNames.b((object) name);
      bool result;
      if (index != -1) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(name, nsoftware.core.j2cs.ipe67d.a(": ")), (nsoftware.core.j2cs.ipe67d) customReportValues.a(index)), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        used[index] = true;
        result = true;
        }
 else {
        result = false;
        }

      return result;
    }

    /// <summary>
    /// When fl names both algorithms, the first one wins: "sha1, md5" gives sha1 and "md5, sha1"
    /// gives md5. en values 2, 3 and 4 override the request entirely.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d GetMicAlgorithm() {
      int requested = 0;
      int sha1Index, md5Index;
      if (!fl.c("")) {
        sha1Index = fl.e().IndexOf("sha1");
        md5Index = fl.e().IndexOf("md5");
        if (sha1Index != -1 && md5Index == -1) {
          requested = 1;
          }
 else         if (sha1Index == -1 && md5Index != -1) {
          requested = 5;
          }
 else         if (sha1Index == -1 && md5Index == -1) {
          requested = 0;
          }
 else {
          requested = sha1Index < md5Index ? 1 : 5;
          }

        }

      nsoftware.core.j2cs.ipe67d result;
      if (en == 3) {
        result = nsoftware.core.j2cs.ipe67d.a("md5");
        }
 else       if (en == 2) {
        result = nsoftware.core.j2cs.ipe67d.a("sha1");
        }
 else       if (en == 4) {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }
 else       if (requested == 1) {
        result = nsoftware.core.j2cs.ipe67d.a("sha1");
        }
 else       if (requested == 5) {
        result = nsoftware.core.j2cs.ipe67d.a("md5");
        }
 else       if (en == 1) {
        result = nsoftware.core.j2cs.ipe67d.a("sha1");
        }
 else {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }

      return result;
    }

    /// <summary>
    /// Example: fk containing pkcs7-signature with eo 0 gives pkcs7-signature, while eo 2 gives
    /// empty text whatever fk holds.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d GetReceiptSignatureProtocol() {
      int requested = 0;
      if (fk.e().IndexOf("pkcs7-signature") != -1) {
        requested = 1;
        }

      nsoftware.core.j2cs.ipe67d result;
      if (eo == 1) {
        result = nsoftware.core.j2cs.ipe67d.a("pkcs7-signature");
        }
 else       if (eo == 2) {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }
 else       if (requested == 1) {
        result = nsoftware.core.j2cs.ipe67d.a("pkcs7-signature");
        }
 else {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }

      return result;
    }

    /// <summary>
    /// Uses fm verbatim when it is set. Otherwise the flags left after removing suppressedErrors
    /// select the success text, the no-data text for -1, or an error list with one line per set
    /// flag.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d BuildReportText() {
      long errors;
      nsoftware.core.j2cs.ipe67d text, result;
      if (fm != null && !fm.c("")) {
        result = fm;
        }
 else {
        errors = processingErrors & ~suppressedErrors;
        text = nsoftware.core.j2cs.ipe67d.a("");
        if (errors == 0L) {
          // The success text names the parties through the overridable az and a0, while the
          // failure text below uses fc and fd directly.
          text = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The incoming message from "), az()), nsoftware.core.j2cs.ipe67d.a(" to ")), a0()), nsoftware.core.j2cs.ipe67d.a(" with Id ")), ff), nsoftware.core.j2cs.ipe67d.a(" was received successfully. This is not a ")), nsoftware.core.j2cs.ipe67d.a("guarantee that the message has been processed by the receiving translator.\r\n"));
          if (!warningText.c("")) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\nA warning has occurred: "), warningText));
            }

          result = text;
          }
 else         if (errors == -1L) {
          result = nsoftware.core.j2cs.ipe67d.a("No EDI data has been processed.");
          }
 else {
          text = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("The incoming message from "), fc), nsoftware.core.j2cs.ipe67d.a(" to ")), fd), nsoftware.core.j2cs.ipe67d.a(" with Id ")), ff), nsoftware.core.j2cs.ipe67d.a(" was NOT processed successfully. The following error(s) ")), nsoftware.core.j2cs.ipe67d.a("have occurred:\r\n"));
          if ((errors & unsupportedProtocolFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nAn unsupported signature protocol was requested."));
            }

          if ((errors & unsupportedMicFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nUnsupported MIC algorithms were requested."));
            }

          if ((errors & decryptionFailedFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nThe message could not be decrypted."));
            }

          if ((errors & authenticationFailedFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nThe sender could not be authenticated."));
            }

          if ((errors & integrityFailedFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nThe message integrity check failed."));
            }

          if ((errors & decompressionFailedFlag) != 0L) {
            text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\nThe message could not be decompressed."));
            }

          text = nsoftware.core.j2cs.ipe67d.a(text, nsoftware.core.j2cs.ipe67d.a("\r\n"));
          result = text;
          }

        }

      return result;
    }

    /// <summary>
    /// Only the first matching flag is reported, in the order protocol, MIC, decryption,
    /// authentication, integrity, decompression. ep 0 with flags 8 and 4 gives
    /// "automatic-action/MDN-sent-automatically; processed/Error: authentication-failed".
    /// </summary>
    private nsoftware.core.j2cs.ipe67d BuildDisposition() {
      nsoftware.core.j2cs.ipe67d mode = nsoftware.core.j2cs.ipe67d.a("");
      if (ep == 0) {
        mode = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("automatic-action/MDN-sent-automatically; "));
        }
 else       if (ep == 1) {
        mode = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("manual-action/MDN-sent-automatically; "));
        }
 else       if (ep == 2) {
        mode = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("manual-action/MDN-sent-manually; "));
        }

      long errors = processingErrors & ~suppressedErrors;
      nsoftware.core.j2cs.ipe67d result;
      if (errors == 0L && warningText.c("")) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed"));
        }
 else       if (errors == 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Warning: ")), warningText);
        }
 else       if ((errors & unsupportedProtocolFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("failed/Failure: unsupported format"));
        }
 else       if ((errors & unsupportedMicFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("failed/Failure: unsupported MIC-algorithms"));
        }
 else       if ((errors & decryptionFailedFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Error: decryption-failed"));
        }
 else       if ((errors & authenticationFailedFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Error: authentication-failed"));
        }
 else       if ((errors & integrityFailedFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Error: integrity-check-failed"));
        }
 else       if ((errors & decompressionFailedFlag) != 0L) {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Error: decompression-failed"));
        }
 else {
        result = nsoftware.core.j2cs.ipe67d.a(mode, nsoftware.core.j2cs.ipe67d.a("processed/Error: unexpected-processing-error"));
        }

      return result;
    }

    /// <summary>
    /// Empty when no algorithm is chosen or no digest exists, so the field is left out; bw already
    /// ends the line with CRLF.
    /// </summary>
    private nsoftware.core.j2cs.ipe67d BuildMicLine() {
      nsoftware.core.j2cs.ipe67d micAlgorithm = GetMicAlgorithm();
      nsoftware.core.j2cs.ipe67d result;
      if (micAlgorithm.c("")) {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }
 else       if (bw().c("")) {
        result = nsoftware.core.j2cs.ipe67d.a("");
        }
 else {
        result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Received-Content-MIC: "), bw());
        }

      return result;
    }

    internal protected virtual nsoftware.core.j2cs.ipe67d az() {
      nsoftware.core.j2cs.ipe67d result = fc;
      return result;
    }

    internal protected virtual nsoftware.core.j2cs.ipe67d a0() {
      nsoftware.core.j2cs.ipe67d result = fd;
      return result;
    }

    /// <summary>
    /// Each standard field takes a custom value of the same name when one exists, and otherwise a
    /// generated one; custom fields not yet used are appended at the end.
    /// </summary>
    private void BuildMdnReport() {
      fa = nsoftware.core.j2cs.ipe67d.a("");
      bool[] used = new bool[customReportNames.c()];
      for (int index = 0; index < used.Length; index++) {
        used[index] = false;
        }

      // A generated Reporting-UA line is added only when reportingUA is non-empty.
      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Reporting-UA"), used) && reportingUA != null && !reportingUA.c("")) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Reporting-UA: "), reportingUA), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Reporting-UA"), used);
      AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("MDN-Gateway"), used);
      // Both recipient fields use a0 passed through ipe67au.c.
      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Original-Recipient"), used)) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Original-Recipient: rfc822;"), ipe67au.c(a0())), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Final-Recipient"), used)) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Final-Recipient: rfc822;"), ipe67au.c(a0())), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Original-Message-ID"), used)) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Original-Message-ID: "), ff), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Disposition"), used)) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Disposition: "), BuildDisposition()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
        }

      if (!AppendCustomReportField(nsoftware.core.j2cs.ipe67d.a("Received-Content-MIC"), used)) {
        fa = nsoftware.core.j2cs.ipe67d.a(fa, BuildMicLine());
        }

      for (int index = 0; index < used.Length; index++) {
        if (!used[index]) {
          object[] parts = new object[4];
          parts[0] = customReportNames.a(index);
          parts[1] = ": ";
          parts[2] = customReportValues.a(index);
          parts[3] = "\r\n";
          fa = nsoftware.core.j2cs.ipe67d.a(fa, nsoftware.core.j2cs.ipe67d.a(string.Concat(parts)));
          }

        }

    }

    /// <summary>
    /// Looks up an incoming InSitu request, appending its trace to debugInfo.
    /// </summary>
    internal ipe67j b(string fromId, string toId) {
      ipe67j result = a(fromId, toId, true, inSituFiles, ref debugInfo);
      return result;
    }

    /// <summary>
    /// Scans every *.xml file in the request directory and keeps the newest whose sender and
    /// receiver match, with the two swapped when not incoming. That file is moved to the directory
    /// from files.e and its parsed request returned; the result is null when nothing matches.
    /// </summary>
    internal static ipe67j a(string fromId, string toId, bool incoming, ipe67ft files, ref nsoftware.core.j2cs.ipe67d log) {
      log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] Looking for InSitu File from ", fromId, ".\r\n")));
      System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(files.a());
      System.IO.FileInfo[] candidates = directory.GetFiles("*.xml");
      long newestTicks = 0L;
      int newestIndex = -1;
      ipe67j newestRequest = null;
      int index;
      System.IO.FileInfo candidate;
      ipe67j request;
      string sender, receiver;
      long ticks;
      System.IO.FileInfo chosen;
      ipe67j result;
      for (index = 0; index < candidates.Length; index++) {
        candidate = candidates[index];
        // A file that fails to parse is logged and skipped, and the search goes on.
        try {
          log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] Examining file in directory : ", candidate.FullName, "\r\n")));
          request = files.n(candidate.FullName);
          sender = incoming ? request.d : request.e;
          receiver = incoming ? request.e : request.d;
          string[] parts = new string[7];
          parts[0] = "[AS2Receiver, InSitu] Looking for ";
          parts[1] = fromId;
          parts[2] = "; this file from ";
          parts[3] = sender;
          parts[4] = " to ";
          parts[5] = receiver;
          parts[6] = ".\r\n";
          log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat(parts)));
          if (sender.Equals(fromId) && receiver.Equals(toId)) {
            log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] Timestamp is ", candidate.LastWriteTime.ToString("r", System.Globalization.DateTimeFormatInfo.InvariantInfo), ".\r\n")));
            ticks = candidate.LastWriteTime.Ticks;
            // Only a strictly newer time replaces the choice, so among equal times the first file
            // found is kept.
            if (ticks > newestTicks) {
              newestTicks = ticks;
              newestIndex = index;
              newestRequest = request;
              }

            }

          }
 catch (System.Exception ex) {
          log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] An InSitu error has occured. ", ex.Message, "\r\n\r\nDebug info: \r\n", files.nl)));
          }

        }

      if (newestIndex == -1) {
        result = null;
        }
 else {
        chosen = candidates[newestIndex];
        log = nsoftware.core.j2cs.ipe67d.a(log, nsoftware.core.j2cs.ipe67d.a(string.Concat("[AS2Receiver, InSitu] Returning the file ", chosen.FullName, ".\r\n")));
        // Copying with overwrite and then deleting acts as a move that replaces any file of that
        // name already there.
        System.IO.File.Copy(chosen.FullName, string.Concat(files.e(), chosen.Name), true);
        System.IO.File.Delete(chosen.FullName);
        result = newestRequest;
        }

      return result;
    }

    /// <summary>
    /// Builds fa if it is empty, then a two-part multipart/report holding the text and the
    /// disposition fields. The report is signed when a pkcs7-signature receipt is wanted and a
    /// subject is set, and the result is stored as fn and ft.
    /// </summary>
    public virtual void a2() {
      if (fa.c("")) {
        BuildMdnReport();
        }

      nsoftware.core.j2cs.ipe67d reportText = BuildReportText();
      ipe67fe composer = new ipe67fe(new object(), new object());
      composer.a(true);
      nsoftware.core.j2cs.ipe67d headers = nsoftware.core.j2cs.ipe67d.a("");
      composer.u(2);
      composer.e(0, nsoftware.core.j2cs.ipe67d.a("text/plain"));
      composer.a(0, ipe67b5.b(reportText));
      composer.e(1, nsoftware.core.j2cs.ipe67d.a("message/disposition-notification"));
      composer.a(1, ipe67b5.b(fa));
      composer.h(nsoftware.core.j2cs.ipe67d.a("MDNBoundary"));
      composer.i();
      headers = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Content-Type: multipart/report; report-type=disposition-notification; boundary=\""), composer.y()), nsoftware.core.j2cs.ipe67d.a("\"")), nsoftware.core.j2cs.ipe67d.a("\r\n"));
      if (GetReceiptSignatureProtocol().e("pkcs7-signature") && HasCertificate()) {
        ipe67dg signer = new ipe67dg(new object(), new object());
        if (useCryptoApi) {
          signer.bi(nsoftware.core.j2cs.ipe67d.a("UseCryptoAPI=true"));
          }

        // The store follows signWithSecondary, so a message decrypted with the secondary store is
        // answered with that store.
        if (!signWithSecondary) {
          signer.a(certStoreType);
          signer.c(certStorePassword);
          signer.b(certStore);
          signer.e(certSubject);
          }
 else {
          signer.a(2);
          signer.c(secondaryStorePassword);
          signer.b(secondaryStore.f());
          signer.e(secondaryStoreSubject);
          }

        signer.d(composer.t());
        signer.f(headers);
        signer.b(nsoftware.core.j2cs.ipe67d.a(GetMicAlgorithm().g()));
        signer.ac();
        headers = signer.y();
        ft = signer.e();
        }
 else {
        ft = composer.t();
        }

      // With bc empty the headers are stored as they are; otherwise they pass through b first.
      if (bc.c("")) {
        fn = headers;
        }
 else {
        fn = b(headers);
        }

      // This check runs after ft and fn are set, so an unsigned receipt already exists when the
      // error is thrown.
      if (GetReceiptSignatureProtocol().e("pkcs7-signature") && !HasCertificate()) {
        throw new ipe67ap(741, nsoftware.core.j2cs.ipe67d.a("The control has been configured to create a signed receipt, but a cert was not specified, or was not found."));
        }

    }

    /// <summary>
    /// Returns the value of the first header whose name matches, or empty text when a7 is null or
    /// no header matches.
    /// </summary>
    public nsoftware.core.j2cs.ipe67d u(nsoftware.core.j2cs.ipe67d name) {
      if (a7 == null) {
        return nsoftware.core.j2cs.ipe67d.a("");
        }

      ipe67di headers = new ipe67di();
      headers.c(a7);
      headers.b();
      for (int index = 0; index < headers.c(); index++) {
        if (headers.a(index).e(nsoftware.core.j2cs.ipe67d.a(name))) {
          return headers.b(index);
          }

        }

      return nsoftware.core.j2cs.ipe67d.a("");
    }

    /// <summary>
    /// a2 runs in finally, so a receipt reflecting the recorded flags is built even after ch
    /// throws. A parse error takes precedence over a receipt error, and a receipt error that is not
    /// an ipe67ap becomes 801.
    /// </summary>
    public virtual void a3() {
      ipe67y error = null;
      try {
        try {
          ch();
          }
 catch (ipe67y ex) {
          error = ex;
          }

        }
 finally {
        try {
          a2();
          }
 catch (System.Exception ex) {
          if (error == null) {
            if (ex is ipe67ap) {
              error = (ipe67ap) ex;
              }
 else {
              error = new ipe67ap(801, ipe67y.a(ex));
              }

            }

          }

        }

      if (error != null) {
        throw error;
        }

    }

  }

}
