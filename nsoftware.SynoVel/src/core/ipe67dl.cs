/*
 * Subclass of ipe67gl that adds nothing beyond an empty public constructor.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67dl : ipe67gl {
  public ipe67dl() {
  }
}
}
