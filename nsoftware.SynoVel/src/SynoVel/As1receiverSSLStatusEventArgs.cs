/*
 * Delivers one text status message about the secure connection to handlers; it is null until set
 * internally.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverSSLStatusEventArgs : EventArgs {
    internal string _Message = null;
    public string Message {
      get {
        string val = _Message;
        return val;
      }
    }

    public As1receiverSSLStatusEventArgs() {}
  }
}
