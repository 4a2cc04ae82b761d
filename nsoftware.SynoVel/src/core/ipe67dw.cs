/*
 * Encodes and decodes a list xf of ipe67gd items: b writes each into a new ipe67eu, passes vd (49
 * here) to it and appends the bytes to der; a replaces xf with a new list and calls b(false) on
 * each new item before it reads from inner.
 */
#pragma warning disable 1591

using System;

using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67dw : ipe67fw {

  internal nsoftware.core.j2cs.ipe67i xf = new nsoftware.core.j2cs.ipe67i();

  public ipe67dw() {
    vd = 49;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    for (int i = 0; i < xf.c(); i++) {
      if (!(xf.d(i) is ipe67gd)) {
        throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Type validation error in SetOfAttributeValues."));
      }

      ((ipe67gd) xf.d(i)).b(inner);
    }

    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xf = new nsoftware.core.j2cs.ipe67i();
    while (!inner.j()) {
      ipe67gd item = new ipe67gd();
      item.b(false);
      item.a(inner);
      xf.e(item);
    }

    inner.s();
  }
}
}
