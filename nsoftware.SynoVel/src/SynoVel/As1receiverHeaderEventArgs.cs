/*
 * Passes a single header to handlers as a field name and value pair; both stay null until the
 * raising code fills them.
 */
using System;
using nsoftware;
namespace nsoftware.SynoVel{

  public class As1receiverHeaderEventArgs : EventArgs {
    internal string _Field = null;
    public string Field {
      get {
        string val = _Field;
        return val;
      }
    }

    internal string _Value = null;
    public string Value {
      get {
        string val = _Value;
        return val;
      }
    }

    public As1receiverHeaderEventArgs() {}
  }
}
