/*
 * Exception type for this component, derived from SynoVelException; each constructor forwards to
 * the base, and the internal one wraps a CoreException.
 */
using System;

using nsoftware.core;

namespace nsoftware.SynoVel {
  #region SynoVelAs3receiverException
  public class SynoVelAs3receiverException : SynoVelException {
    public SynoVelAs3receiverException() : base() { }
    public SynoVelAs3receiverException(String msg) : base(msg) { }
    public SynoVelAs3receiverException(String msg, System.Exception e) : base(msg, e) { }
    internal SynoVelAs3receiverException(CoreException e) : base(e) { }
  }
  #endregion

}
