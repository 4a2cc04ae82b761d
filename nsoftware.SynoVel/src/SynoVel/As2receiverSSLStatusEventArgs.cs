/*
 * Event data holding one read-only SSL status message.
 */
namespace nsoftware.SynoVel {
  using System;

public class As2receiverSSLStatusEventArgs : System.EventArgs {
  internal string _Message = null;
  public string Message {
    get {
      return _Message;
    }
  }

}

}
