/*
 * Same shape as ipe67ae with an ipe67ao (xd) followed by an ipe67fx (xe), written and read in that
 * order, but with no extra d call on decode.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67gd : ipe67fw {

  internal ipe67ao xd = new ipe67ao();
  internal ipe67fx xe = new ipe67fx();

  public ipe67gd() {
    vd = 48;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    xd.b(inner);
    xe.b(inner);
    inner.o();
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xd.a(inner);
    xe.a(inner);
    inner.s();
  }
}
}
