/*
 * Subclass of ipe67fy that adds nothing beyond an empty public constructor.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67b1 : ipe67fy {
  public ipe67b1() {
  }
}
}
