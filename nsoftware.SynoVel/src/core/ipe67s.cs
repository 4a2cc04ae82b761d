/*
 * Forwards encoding and decoding directly to its ipe67d6 xi, without any wrapper of its own.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67s : ipe67fw {
  internal ipe67d6 xi = new ipe67d6();

  public ipe67s() {
  }

  public override void b(ipe67eu der) {
    xi.b(der);
  }

  public override void a(ipe67eu der) {
    xi.a(der);
  }
}
}
