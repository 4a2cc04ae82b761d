/*
 * Encodes and decodes a list xh of ipe67h items: b writes each into a new ipe67eu, passes vd to it
 * and appends the bytes to der; a rebuilds xh from scratch, reading items until inner.j() is true.
 */
#pragma warning disable 1591

using System;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67d6 : ipe67fw {

  internal nsoftware.core.j2cs.ipe67i xh = new nsoftware.core.j2cs.ipe67i();

  public ipe67d6() {
    vd = 48;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    for (int i = 0; i < xh.c(); i++) {
      // der is only appended after the loop, so a wrong-typed item throws before der changes.
      if (!(xh.d(i) is ipe67h)) {
        throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Type validation error in RDNSequence."));
      }

      ((ipe67h) xh.d(i)).b(inner);
    }

    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xh = new nsoftware.core.j2cs.ipe67i();
    while (!inner.j()) {
      ipe67h item = new ipe67h();
      item.a(inner);
      xh.e(item);
    }

    inner.s();
  }
}
}
