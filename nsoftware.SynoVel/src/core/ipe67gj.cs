/*
 * Pairs an ipe67s (xj) with an ipe67b1 (xk), writing both into a new ipe67eu that receives vd
 * before being appended to der, and reading them back in order.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67gj : ipe67fw {
  internal ipe67s xj = new ipe67s();
  internal ipe67b1 xk = new ipe67b1();

  public ipe67gj() {
    vd = 48;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    xj.b(inner);
    xk.b(inner);
    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xj.a(inner);
    xk.a(inner);
    inner.s();
  }
}
}
