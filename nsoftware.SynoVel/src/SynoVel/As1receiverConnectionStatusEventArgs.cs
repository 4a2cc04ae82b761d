/*
 * Carries the details of a connection status change raised by the receiver: an event name, a
 * numeric status code and a text description, all read-only to handlers.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverConnectionStatusEventArgs : EventArgs {
    /// <summary>
    /// Fields are internal so the raising code can fill them after construction; until then the
    /// strings are null and the code is 0.
    /// </summary>
    internal string _ConnectionEvent = null;
    public string ConnectionEvent {
      get {
        string val = _ConnectionEvent;
        return val;
      }
    }

    internal int _StatusCode = 0;
    public int StatusCode {
      get {
        int val = _StatusCode;
        return val;
      }
    }

    internal string _Description = null;
    public string Description {
      get {
        string val = _Description;
        return val;
      }
    }

    public As1receiverConnectionStatusEventArgs() {}
  }
}
