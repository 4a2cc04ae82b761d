/*
 * Event data for checking a server certificate: read-only certificate details plus an Accept flag
 * that handlers can set.
 */
namespace nsoftware.SynoVel {
  using System;

public class As2receiverSSLServerAuthenticationEventArgs : System.EventArgs {
  internal byte[] _CertEncodedB = null;
  public byte[] CertEncodedB {
    get {
      return _CertEncodedB;
    }
  }
  /// <summary>
  /// Recomputed from CertEncodedB on every read rather than stored.
  /// </summary>
  public string CertEncoded {
    get {
      return nsoftware.core.j2cs.ipe67a.a(CertEncodedB);
    }
  }

  internal string _CertSubject = null;
  public string CertSubject {
    get {
      return _CertSubject;
    }
  }

  internal string _CertIssuer = null;
  public string CertIssuer {
    get {
      return _CertIssuer;
    }
  }

  internal string _Status = null;
  public string Status {
    get {
      return _Status;
    }
  }

  /// <summary>
  /// Defaults to false and is the only property with a public setter.
  /// </summary>
  internal bool _Accept = false;
  public bool Accept {
    get {
      return _Accept;
    }
    set {
  _Accept = value;
    }
  }

}

}
