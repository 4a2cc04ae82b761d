/*
 * Reports transfer progress as a count of bytes transferred, held in a long so counts beyond int
 * range still fit.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverTransferEventArgs : EventArgs {
    internal long _BytesTransferred = 0;
    public long BytesTransferred {
      get {
        long val = _BytesTransferred;
        return val;
      }
    }

    public As1receiverTransferEventArgs() {}
  }
}
