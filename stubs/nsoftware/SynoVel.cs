// Stand-ins for the public nsoftware.SynoVel enums and As2sender event-args classes that the
// components use but the tree lacks. Only the enum members the code names are declared, with the
// values the constructors set as defaults; the event args are shaped like As1senderEventArgs.cs.
using System;

namespace nsoftware.SynoVel {
  public enum As1receiverCertStoreTypes { cstUser = 0 }
  public enum As1receiverCompressionFormats { cfNone = 0 }
  public enum As1receiverFirewallTypes { fwNone = 0 }
  public enum As1receiverMDNMICAlgorithms { mmNone = 0 }
  public enum As1receiverMDNSendingModes { dsmAutomatic = 0 }
  public enum As1receiverReceiptSigningProtocols { spNone = 0 }
  public enum As1receiverSSLCertStoreTypes { sstUser = 0 }
  public enum As1receiverSSLStartModes { sslNone = 3 }
  public enum As1senderCompressionFormats { }
  public enum As1senderFirewallTypes { }
  public enum As1senderSSLCertStoreTypes { }
  public enum As1senderSSLStartModes { }
  public enum As1senderSigningCertStoreTypes { }
  public enum As2receiverCertStoreTypes { }
  public enum As2receiverCompressionFormats { }
  public enum As2receiverFirewallTypes { }
  public enum As2receiverMDNMICAlgorithms { }
  public enum As2receiverMDNSendingModes { }
  public enum As2receiverReceiptSigningProtocols { }
  public enum As2senderCompressionFormats { }
  public enum As2senderFirewallTypes { }
  public enum As2senderProxySSLs { }
  public enum As2senderSSLCertStoreTypes { }
  public enum As2senderSigningCertStoreTypes { }
  public enum As3receiverCertStoreTypes { }
  public enum As3receiverCompressionFormats { }
  public enum As3receiverFirewallTypes { }
  public enum As3receiverMDNMICAlgorithms { }
  public enum As3receiverMDNSendingModes { }
  public enum As3receiverReceiptSigningProtocols { }
  public enum As3receiverSSLCertStoreTypes { }
  public enum As3receiverSSLStartModes { }
  public enum As3senderCompressionFormats { ccNone = 0 }
  public enum As3senderFirewallTypes { fwNone = 0 }
  public enum As3senderSSLCertStoreTypes { cstUser = 0 }
  public enum As3senderSSLStartModes { sslNone = 3 }
  public enum As3senderSigningCertStoreTypes { cstUser = 0 }

  public class As2senderConnectedEventArgs : EventArgs {
    internal int _StatusCode = 0; internal string _Description = null;
    public int StatusCode { get { return _StatusCode; } }
    public string Description { get { return _Description; } }
  }
  public class As2senderDisconnectedEventArgs : EventArgs {
    internal int _StatusCode = 0; internal string _Description = null;
    public int StatusCode { get { return _StatusCode; } }
    public string Description { get { return _Description; } }
  }
  public class As2senderErrorEventArgs : EventArgs {
    internal int _ErrorCode = 0; internal string _Description = null;
    public int ErrorCode { get { return _ErrorCode; } }
    public string Description { get { return _Description; } }
  }
  public class As2senderHeaderEventArgs : EventArgs {
    internal string _Field = null; internal string _Value = null;
    public string Field { get { return _Field; } }
    public string Value { get { return _Value; } }
  }
  public class As2senderSSLServerAuthenticationEventArgs : EventArgs {
    internal byte[] _CertEncodedB = null; internal string _CertSubject = null, _CertIssuer = null, _Status = null; internal bool _Accept = false;
    public byte[] CertEncodedB { get { return _CertEncodedB; } }
    public string CertSubject { get { return _CertSubject; } }
    public string CertIssuer { get { return _CertIssuer; } }
    public string Status { get { return _Status; } }
    public bool Accept { get { return _Accept; } set { _Accept = value; } }
  }
  public class As2senderSSLStatusEventArgs : EventArgs {
    internal string _Message = null;
    public string Message { get { return _Message; } }
  }
  public class As2senderTransferEventArgs : EventArgs {
    internal int _Direction = 0; internal long _BytesTransferred = 0; internal byte[] _TextB = null;
    public int Direction { get { return _Direction; } }
    public long BytesTransferred { get { return _BytesTransferred; } }
    public byte[] TextB { get { return _TextB; } }
  }
}
