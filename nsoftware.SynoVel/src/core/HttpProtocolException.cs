/*
 * Extends ConnectionException with a() messages for codes 143, 151, 152, 153, 155 and 156. Each
 * message is stored in na once, while na is null, and other codes fall through to
 * ConnectionException's lookup.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  class HttpProtocolException : ConnectionException
  {
    internal HttpProtocolException(int code, nsoftware.core.j2cs.ipe67d description) : base(code, description)
    {
    }

    /// <summary>
    /// Passes null for the description, matching ConnectionException's one-argument constructor.
    /// </summary>
    internal HttpProtocolException(int code) : base(code, null)
    {
    }

    /* method getDescription():String */
    public override nsoftware.core.j2cs.ipe67d a()
    {
      if (na == null)
      {
        switch (mz)
        {
          case 151:
            na = nsoftware.core.j2cs.ipe67d.a("HTTP protocol error.");
            break;
          case 152:
            na = nsoftware.core.j2cs.ipe67d.a("No server specified in URL.");
            break;
          case 153:
            na = nsoftware.core.j2cs.ipe67d.a("Specified URLScheme is invalid.");
            break;
          case 143:
            na = nsoftware.core.j2cs.ipe67d.a("Busy performing other action.");
            break;
          case 155:
            na = nsoftware.core.j2cs.ipe67d.a("Range operation is not supported by server. Set range to empty to retrieve the entire page.");
            break;
          case 156:
            na = nsoftware.core.j2cs.ipe67d.a("Invalid cookie index.");
            break;
          // Unlisted codes, including ConnectionException's own, reach that class's switch through
          // base.a(). Its return value is discarded and na is returned.
          default:
            base.a();
            break;
        }
      }

      return na;
    }
  }
}
