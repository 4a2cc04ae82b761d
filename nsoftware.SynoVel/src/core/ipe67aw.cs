/*
 * Subclass of ipe67ge that adds nothing beyond an empty public constructor.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67aw : ipe67ge {
  public ipe67aw() {
  }
}
}
