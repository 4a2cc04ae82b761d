// Stand-ins for the core that As1receiver.cs is written against (core.Synovel, its event sink
// core.IDelegateIP and core.JNILocator), missing from the tree; the POP3, S/MIME and MDN engine
// behind it can't be had. Settings are kept and read back (what only the engine would fill reads
// empty), and every mail, parse or receipt operation refuses with "Not available".
using System.Collections;
using System.Runtime.CompilerServices;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal interface IDelegateIP {
    void FireConnectionStatus(synovel connectionEvent, int statusCode, synovel description); void FireEndTransfer();
    void FireError(int errorCode, synovel description); void FireHeader(synovel field, synovel value);
    void FirePITrail(int direction, synovel message); void FireStartTransfer(); void FireTransfer(long bytesTransferred);
    void FireSSLServerAuthentication(byte[] certEncoded, synovel certSubject, synovel certIssuer, synovel status, bool[] accept);
    void FireSSLStatus(synovel message);
  }

  internal static class JNILocator {
    public static byte[] BytesOf(synovel s) { return ipe67b5.b(s); }
  }

  internal class Synovel {
    private readonly Hashtable values = new Hashtable();
    public Synovel(object owner, object context) { }
    public void Dispose() { }

    // A setting's name is the member's name after its get/Set/set prefix.
    private void Put(object v, [CallerMemberName] string m = null) { values[m.Substring(3)] = v; }
    private synovel S([CallerMemberName] string m = null) { return (synovel)values[m.Substring(3)] ?? synovel.fromNETString(""); }
    private byte[] B([CallerMemberName] string m = null) { return (byte[])values[m.Substring(3)] ?? new byte[0]; }
    private int I([CallerMemberName] string m = null) { object v = values[m.Substring(3)]; return v == null ? 0 : (int)v; }
    private void Put(byte[] b, int off, int len, [CallerMemberName] string m = null) { Put(ipe67b5.d(b, off, len), m); }
    private static SynoVelException Na() { return new SynoVelException(ipe67d.a("Not available: this build has no POP3, S/MIME or MDN engine.")); }

    public void SetCertStoreB(byte[] v) { Put(v); } public byte[] getCertStoreB() { return B(); } public void setCertStoreB(byte[] b, int off, int len) { Put(b, off, len); }
    public void SetRequestB(byte[] v) { Put(v); } public byte[] getRequestB() { return B(); } public void setRequestB(byte[] b, int off, int len) { Put(b, off, len); }
    public void SetSSLAcceptServerCertB(byte[] v) { Put(v); } public byte[] getSSLAcceptServerCertB() { return B(); } public void setSSLAcceptServerCertB(byte[] b, int off, int len) { Put(b, off, len); }
    public void SetSSLCertEncodedB(byte[] v) { Put(v); } public byte[] getSSLCertEncodedB() { return B(); } public void setSSLCertEncodedB(byte[] b, int off, int len) { Put(b, off, len); }
    public void SetSSLCertStoreB(byte[] v) { Put(v); } public byte[] getSSLCertStoreB() { return B(); } public void setSSLCertStoreB(byte[] b, int off, int len) { Put(b, off, len); }
    public void SetSignerCertB(byte[] v) { Put(v); } public byte[] getSignerCertB() { return B(); } public void setSignerCertB(byte[] b, int off, int len) { Put(b, off, len); }
    public byte[] getEDIDataB() { return B(); } public byte[] getMDNReceiptB() { return B(); } public byte[] getSSLServerCertB() { return B(); }

    public void SetCertStorePassword(synovel v) { Put(v); } public synovel getCertStorePassword() { return S(); }
    public void SetCertSubject(synovel v) { Put(v); } public synovel getCertSubject() { return S(); }
    public void SetFirewallHost(synovel v) { Put(v); } public synovel getFirewallHost() { return S(); }
    public void SetFirewallPassword(synovel v) { Put(v); } public synovel getFirewallPassword() { return S(); }
    public void SetFirewallUser(synovel v) { Put(v); } public synovel getFirewallUser() { return S(); }
    public void SetFrom(synovel v) { Put(v); } public synovel getFrom() { return S(); }
    public void SetLogDirectory(synovel v) { Put(v); } public synovel getLogDirectory() { return S(); }
    public void SetMDN(synovel v) { Put(v); } public synovel getMDN() { return S(); }
    public void SetMDNReportingUA(synovel v) { Put(v); } public synovel getMDNReportingUA() { return S(); }
    public void SetMDNWarning(synovel v) { Put(v); } public synovel getMDNWarning() { return S(); }
    public void SetMailServer(synovel v) { Put(v); } public synovel getMailServer() { return S(); }
    public void SetPassword(synovel v) { Put(v); } public synovel getPassword() { return S(); }
    public void SetReceiptHeaders(synovel v) { Put(v); } public synovel getReceiptHeaders() { return S(); }
    public void SetReceiptMessage(synovel v) { Put(v); } public synovel getReceiptMessage() { return S(); }
    public void SetRequestHeaders(synovel v) { Put(v); } public synovel getRequestHeaders() { return S(); }
    public void SetSSLCertStorePassword(synovel v) { Put(v); } public synovel getSSLCertStorePassword() { return S(); }
    public void SetSSLCertSubject(synovel v) { Put(v); } public synovel getSSLCertSubject() { return S(); }
    public void SetSendTo(synovel v) { Put(v); } public synovel getSendTo() { return S(); }
    public void SetUser(synovel v) { Put(v); } public synovel getUser() { return S(); }
    public synovel getEDIType() { return S(); } public synovel getEncryptionType() { return S(); } public synovel getLogFile() { return S(); }
    public synovel getMDNMICValue() { return S(); } public synovel getMDNTo() { return S(); } public synovel getMessageId() { return S(); }
    public synovel getMailMessageCc() { return S(); } public synovel getMailMessageDate() { return S(); } public synovel getMailMessageFrom() { return S(); }
    public synovel getMailMessageHeaders() { return S(); } public synovel getMailMessageReplyTo() { return S(); } public synovel getMailMessageSubject() { return S(); }
    public synovel getMailMessageText() { return S(); } public synovel getMailMessageTo() { return S(); } public synovel getMailMessageUID() { return S(); }
    public synovel getRequestedMICAlgorithms() { return S(); } public synovel getRequestedSigningProtocol() { return S(); }
    public synovel getSSLServerCertStatus() { return S(); } public synovel getSignatureType() { return S(); }

    public void SetCertStoreType(int v) { Put(v); } public int getCertStoreType() { return I(); }
    public void SetErrorProcessingFlags(int v) { Put(v); } public int getErrorProcessingFlags() { return I(); }
    public void SetErrorReportingFlags(int v) { Put(v); } public int getErrorReportingFlags() { return I(); }
    public void SetFirewallPort(int v) { Put(v); } public int getFirewallPort() { return I(); }
    public void SetFirewallType(int v) { Put(v); } public int getFirewallType() { return I(); }
    public void SetMDNMICAlgorithm(int v) { Put(v); } public int getMDNMICAlgorithm() { return I(); }
    public void SetMDNSendingMode(int v) { Put(v); } public int getMDNSendingMode() { return I(); }
    public void SetMailMessageNumber(int v) { Put(v); } public int getMailMessageNumber() { return I(); }
    public void SetReceiptSigningProtocol(int v) { Put(v); } public int getReceiptSigningProtocol() { return I(); }
    public void SetSSLCertStoreType(int v) { Put(v); } public int getSSLCertStoreType() { return I(); }
    public void SetSSLStartMode(int v) { Put(v); } public int getSSLStartMode() { return I(); }
    public int getAttachmentCount() { return I(); } public int getCompressionFormat() { return I(); } public int getMailMessageCount() { return I(); }
    public int getMailMessageSize() { return I(); } public int getScanResult() { return I(); }

    // No connection can be made, so the component is never connected.
    public void SetConnected(bool v) { if (v) throw Na(); } public bool getConnected() { return false; }
    public synovel getAttachment(int index) { throw Na(); } public synovel getAttachmentType(int index) { throw Na(); }
    public synovel config(synovel setting) { throw Na(); }
    public void connect() { throw Na(); } public void disconnect() { throw Na(); } public void deleteMessage() { throw Na(); }
    public void createMDNReceipt() { throw Na(); } public void parseHeaders() { throw Na(); } public void parseRequest() { throw Na(); }
    public void processRequest() { throw Na(); } public void readRequest() { throw Na(); } public void sendResponse() { throw Na(); }
  }
}
