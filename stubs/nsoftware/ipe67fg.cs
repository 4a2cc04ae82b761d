// The part of the partial class ipe67fg (AS2 receive core) missing from the tree: b adds the
// addressing headers to the MDN's headers. The MDN goes from the request's recipient (a0) back to
// its sender (az), written as ipe67au.BuildRequestHeaders writes them.
using nsoftware.core.j2cs;

namespace nsoftware.core {
  partial class ipe67fg : ipe67c9, ipe67gh {
    internal ipe67d b(ipe67d headers) {
      return ipe67d.a(ipe67d.a(bd) + ": " + ipe67d.a(ipe67au.QuoteValue(az())) + "\r\n"
        + ipe67d.a(bc) + ": " + ipe67d.a(ipe67au.QuoteValue(a0())) + "\r\n"
        + ipe67d.a(gc) + ": " + ipe67d.a(fe) + "\r\n" + ipe67d.a(headers));
    }
  }
}
