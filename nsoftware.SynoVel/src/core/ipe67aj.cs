/*
 * Pairs an ipe67e9 (xn) with an optional ipe67fw (xo): b writes xo only while xo.c() is true, and
 * a passes !inner.j() to xo after reading xn and reads xo only if xo.c() then reports true.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67aj : ipe67fw {
  internal ipe67e9 xn = new ipe67e9();
  public ipe67fw xo = new ipe67fw();

  public ipe67aj() {
    vd = 48;
    xo.b(false);
    xo.a(true);
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    xn.b(inner);
    if (xo.c()) {
      xo.b(inner);
    }

    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xn.a(inner);
    xo.a(!inner.j());
    if (!xo.c()) {
      inner.s();
    } else {
      xo.a(inner);
      xo.d(inner);
      inner.s();
    }
  }
}
}
