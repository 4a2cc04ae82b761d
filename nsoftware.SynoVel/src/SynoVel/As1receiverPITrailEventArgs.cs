/*
 * Carries one trail entry to handlers: an integer direction and the message text, both assigned
 * internally and read-only.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverPITrailEventArgs : EventArgs {
    internal int _Direction = 0;
    public int Direction {
      get {
        int val = _Direction;
        return val;
      }
    }

    internal string _Message = null;
    public string Message {
      get {
        string val = _Message;
        return val;
      }
    }

    public As1receiverPITrailEventArgs() {}
  }
}
