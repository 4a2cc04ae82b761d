/*
 * Subclass of ipe67e9 that adds nothing beyond an empty public constructor.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67ao : ipe67e9 {
  public ipe67ao() {
  }
}
}
