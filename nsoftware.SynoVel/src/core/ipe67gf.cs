/*
 * Subclass of ipe67aj that adds nothing beyond an empty public constructor.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67gf : ipe67aj {
  public ipe67gf() {
  }
}
}
