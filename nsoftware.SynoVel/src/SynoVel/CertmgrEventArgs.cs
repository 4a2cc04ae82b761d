using System;
using nsoftware.core;

// CertmgrCertChainEventArgs Class
namespace nsoftware.SynoVel {
  /// <summary>Arguments for the InCertChain event.</summary>
  public class CertmgrCertChainEventArgs : EventArgs {
    /// <summary>Contains the certificate, encoded in Base64.</summary>
    public byte[] CertEncodedB {
      get {
        // This returns the field's own array, so changes a caller makes to it show up in later
        // reads.
        byte[] retval = _CertEncodedB;
        return retval;
      }
    }
    /// <summary>
    /// Stays null until code in this assembly assigns it.
    /// </summary>
    internal byte[] _CertEncodedB = null;

    /// <summary>Contains the certificate, encoded in Base64.</summary>
    public string CertEncoded {
      get {
        // This is computed from CertEncodedB on every read, so it always follows the current byte
        // array.
        string retval = nsoftware.core.j2cs.ipe67a.a(CertEncodedB);
        return retval;
      }
    }

    /// <summary>Contains the subject of the certificate.</summary>
    public string CertSubject {
      get {
        string retval = _CertSubject;
        return retval;
      }
    }
    internal string _CertSubject = null;

    /// <summary>Contains the issuer of the certificate.</summary>
    public string CertIssuer {
      get {
        string retval = _CertIssuer;
        return retval;
      }
    }
    internal string _CertIssuer = null;

    /// <summary>Contains the serial number of the certificate.</summary>
    public string CertSerialNumber {
      get {
        string retval = _CertSerialNumber;
        return retval;
      }
    }
    internal string _CertSerialNumber = null;

    /// <summary>Indicates whether the certificate is trusted.</summary>
    public int TrustStatus {
      get {
        // Reads as 0 when the field was never assigned, so a default and a set value of 0 cannot
        // be told apart.
        int retval = _TrustStatus;
        return retval;
      }
    }
    internal int _TrustStatus = 0;

    /// <summary>Indicates the reason the certificate is trusted or untrusted.</summary>
    public int TrustInfo {
      get {
        // Like TrustStatus, this defaults to 0 when never set.
        int retval = _TrustInfo;
        return retval;
      }
    }
    internal int _TrustInfo = 0;
  }

  // CertmgrCertListEventArgs Class
  /// <summary>Arguments for the InCertList event.</summary>
  public class CertmgrCertListEventArgs : EventArgs {
    /// <summary>Contains the certificate, encoded in Base64.</summary>
    public byte[] CertEncodedB {
      get {
        // This returns the stored array itself rather than a copy, so callers share it.
        byte[] retval = _CertEncodedB;
        return retval;
      }
    }
    internal byte[] _CertEncodedB = null;

    /// <summary>Contains the certificate, encoded in Base64.</summary>
    public string CertEncoded {
      get {
        // This is recomputed from CertEncodedB on each read, with nothing cached between calls.
        string retval = nsoftware.core.j2cs.ipe67a.a(CertEncodedB);
        return retval;
      }
    }

    /// <summary>Contains the subject of the certificate.</summary>
    public string CertSubject {
      get {
        string retval = _CertSubject;
        return retval;
      }
    }
    internal string _CertSubject = null;

    /// <summary>Contains the issuer of the certificate.</summary>
    public string CertIssuer {
      get {
        string retval = _CertIssuer;
        return retval;
      }
    }
    internal string _CertIssuer = null;

    /// <summary>Contains the serial number of the certificate.</summary>
    public string CertSerialNumber {
      get {
        string retval = _CertSerialNumber;
        return retval;
      }
    }
    internal string _CertSerialNumber = null;

    /// <summary>Indicates whether the certificate has an accompanying private key.</summary>
    public bool HasPrivateKey {
      get {
        // Reads false unless the field was assigned, so an unset entry reports no private key.
        bool retval = _HasPrivateKey;
        return retval;
      }
    }
    internal bool _HasPrivateKey = false;
  }

  // CertmgrErrorEventArgs Class
  /// <summary>Arguments for the Error event.</summary>
  public class CertmgrErrorEventArgs : EventArgs {
    /// <summary>Contains an error code.</summary>
    public int ErrorCode {
      get {
        // Defaults to 0 when no code was assigned.
        int retval = _ErrorCode;
        return retval;
      }
    }
    internal int _ErrorCode = 0;

    /// <summary>Contains a textual description of the error.</summary>
    public string Description {
      get {
        // May be null when no description was set.
        string retval = _Description;
        return retval;
      }
    }
    internal string _Description = null;
  }

  // CertmgrKeyListEventArgs Class
  /// <summary>Arguments for the InKeyList event.</summary>
  public class CertmgrKeyListEventArgs : EventArgs {
    /// <summary>The iterator or index of the key store entry.</summary>
    public string KeyContainer {
      get {
        // Null until assigned, and returned as stored without any check.
        string retval = _KeyContainer;
        return retval;
      }
    }
    internal string _KeyContainer = null;

    /// <summary>The key store entry type.</summary>
    public int KeyType {
      get {
        // Reads 0 when unset.
        int retval = _KeyType;
        return retval;
      }
    }
    internal int _KeyType = 0;

    /// <summary>The key entry algorithm ID.</summary>
    public string AlgId {
      get {
        string retval = _AlgId;
        return retval;
      }
    }
    internal string _AlgId = null;

    /// <summary>The key length.</summary>
    public int KeyLen {
      get {
        // Reads 0 when the length was never assigned.
        int retval = _KeyLen;
        return retval;
      }
    }
    internal int _KeyLen = 0;
  }

  // CertmgrStoreListEventArgs Class
  /// <summary>Arguments for the InStoreList event.</summary>
  public class CertmgrStoreListEventArgs : EventArgs {
    /// <summary>The certificate store name. Used as a parameter for the Open method.</summary>
    public string CertStore {
      get {
        // Returned as stored, which is null when unset.
        string retval = _CertStore;
        return retval;
      }
    }
    internal string _CertStore = null;
  }
}
