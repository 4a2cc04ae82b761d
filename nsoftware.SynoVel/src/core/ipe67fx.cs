/*
 * Same list pattern over plain ipe67fw items in xc, with vd 49: b accepts any ipe67fw, subclasses
 * included, and a replaces xc, creating each item, calling b(false), reading it from inner, then
 * passing inner.n() to its b.
 */
#pragma warning disable 1591

using System;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67fx : ipe67fw {

  internal nsoftware.core.j2cs.ipe67i xc = new nsoftware.core.j2cs.ipe67i();

  public ipe67fx() {
    vd = 49;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    for (int i = 0; i < xc.c(); i++) {
      if (!(xc.d(i) is ipe67fw)) {
        throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Type validation error in SetOfAttributeValues."));
      }

      ((ipe67fw) xc.d(i)).b(inner);
    }

    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xc = new nsoftware.core.j2cs.ipe67i();
    while (!inner.j()) {
      ipe67fw item = new ipe67fw();
      item.b(false);
      item.a(inner);
      item.b(inner.n());
      xc.e(item);
    }

    inner.s();
  }
}
}
