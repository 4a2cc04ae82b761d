/*
 * Reports an error to handlers as a numeric code plus a description; both are set inside the
 * assembly and only readable outside it.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverErrorEventArgs : EventArgs {
    internal int _ErrorCode = 0;
    public int ErrorCode {
      get {
        int val = _ErrorCode;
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

    public As1receiverErrorEventArgs() {}
  }
}
