/*
 * Exception for As2receiver errors; the internal constructor wraps a core.ipe67y, and the public
 * ones forward their arguments to SynoVelException.
 */
namespace nsoftware.SynoVel {
  using System;

public class SynoVelAs2receiverException : SynoVelException {
  public SynoVelAs2receiverException() : base() {}
  public SynoVelAs2receiverException(string msg) : base(msg) {}
  public SynoVelAs2receiverException(string msg, System.Exception e) : base(msg, e) {}
  internal SynoVelAs2receiverException(core.ipe67y e) : base(e) {}
}

}
