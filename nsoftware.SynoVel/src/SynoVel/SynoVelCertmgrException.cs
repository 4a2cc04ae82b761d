using System;
using nsoftware.core;

namespace nsoftware.SynoVel{

  /// <summary>The exception that is thrown when a Certmgr error occurs.</summary>
  public class SynoVelCertmgrException : SynoVelException {
    /// <summary>Initializes a new instance of the SynoVelCertmgrException class.</summary>
    public SynoVelCertmgrException() {}

    /// <summary>Initializes a new instance of the SynoVelCertmgrException class.</summary>
    public SynoVelCertmgrException(string msg) : base(msg) {}

    /// <summary>Initializes a new instance of the SynoVelCertmgrException class.</summary>
    public SynoVelCertmgrException(string msg, Exception e) : base(msg, e) { }

    // Used internally.
    internal SynoVelCertmgrException(ipe67y e) : base(e) {}
  }
}
