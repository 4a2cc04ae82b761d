/*
 * Signals the start of a transfer and carries no data of its own.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverStartTransferEventArgs : EventArgs {
    public As1receiverStartTransferEventArgs() {}
  }
}
