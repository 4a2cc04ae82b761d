/*
 * Pairs an ipe67ao (xa) and an ipe67fw (xb): b writes both into a new ipe67eu and appends its
 * bytes to der, and a reads them back in that order.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67ae : ipe67fw {

  internal ipe67ao xa = new ipe67ao();
  internal ipe67fw xb = new ipe67fw();

  public ipe67ae() {
    vd = 48;
    xb.b(false);
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    xa.b(inner);
    xb.b(inner);
    inner.o();
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xa.a(inner);
    xb.a(inner);
    xb.d(inner);
    inner.s();
  }
}
}
