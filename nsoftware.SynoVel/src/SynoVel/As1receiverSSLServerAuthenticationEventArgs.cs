/*
 * Lets a handler inspect the server certificate offered while a secure connection is set up, and
 * decide whether to accept it. The certificate is held as raw bytes, and CertEncoded derives a
 * string form from those same bytes; subject, issuer and status arrive as text. Accept is the only
 * writable member, so it carries the handler's decision back to the raising code.
 */
using System;
using nsoftware;
using nsoftware.core.j2cs;
namespace nsoftware.SynoVel{

  public class As1receiverSSLServerAuthenticationEventArgs : EventArgs {
    internal byte[] _CertEncodedB = null;
    public byte[] CertEncodedB {
      get {
        byte[] val = _CertEncodedB;
        return val;
      }
    }
    
    /// <summary>
    /// Computed from the byte field on every read rather than stored, so it always matches
    /// CertEncodedB.
    /// </summary>
    public string CertEncoded {      
      get {
          string val = ipe67a.a(_CertEncodedB);
          return val;
      }
    }

    internal string _CertSubject = null;
    public string CertSubject {
      get {
        string val = _CertSubject;
        return val;
      }
    }

    internal string _CertIssuer = null;
    public string CertIssuer {
      get {
        string val = _CertIssuer;
        return val;
      }
    }

    internal string _Status = null;
    public string Status {
      get {
        string val = _Status;
        return val;
      }
    }

    /// <summary>
    /// Defaults to false, so the certificate stays unaccepted unless a handler sets this.
    /// </summary>
    internal bool _Accept = false;
    public bool Accept {
      get {
        bool val = _Accept;
        return val;
      }
      set {
        _Accept = value;
      }
    }

    public As1receiverSSLServerAuthenticationEventArgs() {}
  }
}
