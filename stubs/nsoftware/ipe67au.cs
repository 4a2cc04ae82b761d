// The part of the partial class ipe67au (AS2 send core, base of the AS1 and AS3 send cores)
// missing from the tree: the members under the names its callers (As1sender, As2sender,
// As3sender, ipe67a4, ipe67bi, ipe67ft, ipe67fg) use, on the fields and methods of ipe67au.cs.
// ab, ac, ai and ah are the hooks the subclasses override. The logger q and the body a1 are
// protected, as the components call methods of the same names on the transport.
using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal partial class ipe67au {
    protected internal virtual void ab() { InitReservedHeaders(); }
    protected internal virtual void ac() { ReadReceiptFromInput(); }
    protected internal virtual ipe67d ai() { return GetOriginator(); }
    protected internal virtual ipe67d ah() { return GetRecipient(); }

    protected internal ipe67d lo { get { return as2FromHeader; } set { as2FromHeader = value; } }
    protected internal ipe67d lp { get { return as2ToHeader; } set { as2ToHeader = value; } }
    protected internal ipe67d lq { get { return as2VersionHeader; } set { as2VersionHeader = value; } }
    protected internal byte[] ld { get { return receiptContent; } set { receiptContent = value; } }
    protected internal ipe67d x { get { return receiptHeaders; } set { receiptHeaders = value; } }
    protected ipe67cd q { get { return logger; } set { logger = value; } }
    protected internal ipe67d r { get { return logDirectory; } set { logDirectory = value; } }
    protected internal ipe67d k { get { return mdnTo; } set { mdnTo = value; } }
    protected byte[] a1 { get { return postData; } set { postData = value; } }
    protected internal bool ls { get { return smimeFlag; } set { smimeFlag = value; } }
    protected internal ipe67d la { get { return mimeHeaders; } set { mimeHeaders = value; } }
    protected internal ipe67d ly { get { return requestHeaders; } set { requestHeaders = value; } }
    protected internal ipe67d lm { get { return debugInfo; } set { debugInfo = value; } }
    internal ipe67d kv { get { return ediFile; } set { ediFile = value; } }
    internal ipe67d kw { get { return ediType; } set { ediType = value; } }
    internal ipe67d kx { get { return as2From; } set { as2From = value; } }
    internal ipe67d ky { get { return as2To; } set { as2To = value; } }

    public ipe67d ca() { return GetAS2From(); } public void ah(ipe67d v) { SetAS2From(v); }
    public ipe67d cb() { return GetAS2To(); } public void af(ipe67d v) { SetAS2To(v); }
    public ipe67d b0() { return GetAS2Version(); } public void ap(ipe67d v) { SetAS2Version(v); }
    public int cd() { return GetAttachmentCount(); } public void d(int v) { SetAttachmentCount(v); }
    public ipe67d o(int i) { return GetAttachment(i); } public void e(int i, ipe67d v) { SetAttachment(i, v); } public void ag(ipe67d v) { AddAttachment(v); }
    public int b8() { return GetCompressionFormat(); } public void n(int v) { SetCompressionFormat(v); }
    public byte[] bs() { return GetEDIData(); } public void h(byte[] v) { SetEDIData(v); } public void f(byte[] b, int off, int len) { SetEDIData(b, off, len); }
    public ipe67d ch() { return GetEDIFile(); } public void ai(ipe67d v) { SetEDIFile(v); }
    public ipe67d bz() { return GetEDIType(); } public void an(ipe67d v) { SetEDIType(v); }
    public ipe67d ce() { return GetEncryptionAlgorithm(); } public void ad(ipe67d v) { SetEncryptionAlgorithm(v); }
    public ipe67d bx() { return GetLogDirectory(); } public void aa(ipe67d v) { SetLogDirectory(v); } public ipe67d b6() { return GetLogFile(); }
    public ipe67d bn() { return GetMDNDeliveryOption(); } public void ao(ipe67d v) { SetMDNDeliveryOption(v); }
    public ipe67d bp() { return GetMDNOptions(); } public void aj(ipe67d v) { SetMDNOptions(v); }
    public ipe67d bl() { return GetMDNTo(); } public void ab(ipe67d v) { SetMDNTo(v); }
    public ipe67d bk() { return GetMessageId(); } public void y(ipe67d v) { messageId = v; }
    public ipe67d bw() { return GetMIC(); } public void z(ipe67d v) { SetMIC(v); }
    public byte[] b4() { return GetReceiptContent(); } public void g(byte[] v) { SetReceiptContent(v); } public void e(byte[] b, int off, int len) { SetReceiptContent(b, off, len); }
    public ipe67d by() { return GetMDNReport(); } public void aq(ipe67d v) { SetMDNReport(v); } public ipe67d b1() { return GetReceiptMessage(); }
    public byte[] cc() { return GetReceiptSignerCert(); } public void f(byte[] v) { SetReceiptSignerCert(v); } public void d(byte[] b, int off, int len) { SetReceiptSignerCert(b, off, len); }
    public ipe67d cf() { return GetReceiptSigningProtocol(); }
    public byte[] bu() { return GetRecipientCert(); } public void j(byte[] v) { SetRecipientCert(v); } public void h(byte[] b, int off, int len) { SetRecipientCert(b, off, len); }
    public ipe67d b3() { return GetReceiptHeaders(); } public void ak(ipe67d v) { SetReceiptHeaders(v); }
    public byte[] b7() { return ipe67b5.b(GetSigningCertStore()); } public void i(byte[] v) { SetSigningCertStore(ipe67b5.b(v)); }
    public void g(byte[] b, int off, int len) { SetSigningCertStore(ipe67b5.b(b, off, len)); }
    public int bv() { return GetSigningCertStoreType(); } public void e(int v) { SetSigningCertStoreType(v); }
    public ipe67d bm() { return GetSigningCertSubject(); } public void ae(ipe67d v) { SetSigningCertSubject(v); }
    public ipe67d b9() { return GetSubject(); } public void al(ipe67d v) { SetSubject(v); }
    public void d(ipe67d name, ipe67d value) { SetHeader(name, value); }
    public void a(ipe67j test) { SetInSituTest(test); } public void a(ipe67ft info) { SetInSituInfo(info); }
    public void bo() { PrepareRequest(); } public void bq() { Send(); } public void b2() { ReadAsyncReceipt(); } public void bt() { VerifyReceipt(); } public void cg() { Reset(); }

    internal static ipe67d b(ipe67d headers, ipe67d name) { return GetHeaderValue(headers, name); }
    internal static ipe67d b(ipe67d text) { return UnquoteValue(text); }
    internal static ipe67d c(ipe67d text) { return QuoteValue(text); }
  }
}
