/*
 * Defines an exception type, derived from ipe67y, whose a() override fills na with a fixed English
 * message chosen by the code in mz. Codes not listed here are left to the base class. The message
 * is built on the first call and then returned unchanged, because the switch runs only while na is
 * null.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  class ConnectionException : ipe67y
  {
    internal ConnectionException(int code, nsoftware.core.j2cs.ipe67d description) : base(code, description)
    {
    }

    /// <summary>
    /// Passes null as the description, so callers need only supply the code.
    /// </summary>
    internal ConnectionException(int code) : base(code, null)
    {
    }

    /* method getDescription():String */
    public override nsoftware.core.j2cs.ipe67d a()
    {
      // A message already stored in na skips the lookup entirely, so the first call's text is kept
      // for every later call.
      if (na == null)
      {
        // Messages
        switch (mz)
        {
          case 100:
            na = nsoftware.core.j2cs.ipe67d.a("Cannot change the RemotePort at this time. A connection is in progress.");
            break;
          case 101:
            na = nsoftware.core.j2cs.ipe67d.a("Cannot change the RemoteHost at this time. A connection is in progress.");
            break;
          case 102:
            na = nsoftware.core.j2cs.ipe67d.a("The RemoteHost address is invalid.");
            break;
          // Case numbers are not in order, and four-digit codes such as 1117, 1105, 1119 and 1120
          // sit among the three-digit ones. Before adding a code, check it against every case,
          // because C# rejects duplicate case labels.
          case 1117:
            na = nsoftware.core.j2cs.ipe67d.a("Action impossible while not connected.");
            break;
          case 104:
            na = nsoftware.core.j2cs.ipe67d.a("Already connected. If you want to reconnect, close the current connection first.");
            break;
          case 1105:
            na = nsoftware.core.j2cs.ipe67d.a("Already connecting. If you want to reconnect, close the current connection first.");
            break;
          case 106:
            na = nsoftware.core.j2cs.ipe67d.a("Cannot change the LocalPort at this time. A connection is in progress.");
            break;
          case 1119:
            na = nsoftware.core.j2cs.ipe67d.a("Cannot change the LocalHost at this time. A connection is in progress.");
            break;
          case 1120:
            na = nsoftware.core.j2cs.ipe67d.a("Connection dropped by remote host.");
            break;
          case 112:
            na = nsoftware.core.j2cs.ipe67d.a("Cannot change MaxLineLength at this time. A connection is in progress.");
            break;
          case 116:
            na = nsoftware.core.j2cs.ipe67d.a("RemotePort cannot be zero. Please specify a valid service port number.");
            break;
          case 135:
            na = nsoftware.core.j2cs.ipe67d.a("Operation would block.");
            break;
          case 211:
            na = nsoftware.core.j2cs.ipe67d.a("Action impossible in control's present state.");
            break;
          case 212:
            na = nsoftware.core.j2cs.ipe67d.a("Action impossible while connected.");
            break;
          case 213:
            na = nsoftware.core.j2cs.ipe67d.a("Action impossible while listening.");
            break;
          case 32000:
            na = nsoftware.core.j2cs.ipe67d.a("Connection closed.");
            break;
          // A code with no case here goes to the base class's a(). Its return value is not used:
          // whatever na holds after that call is what gets returned.
          default:
            base.a();
            break;
        }
      }

      return na;
    }
  }
}
