/*
 * Signals the end of a transfer; it carries no data of its own.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverEndTransferEventArgs : EventArgs {
    public As1receiverEndTransferEventArgs() {}
  }
}
