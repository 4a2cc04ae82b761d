/*
 * List of ipe67ae items in xg with vd 49: b requires every element to be an ipe67ae and writes
 * them into a new ipe67eu before appending to der, and a replaces xg and reads items until
 * inner.j() is true.
 */
#pragma warning disable 1591

using System;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67h : ipe67fw {

  internal nsoftware.core.j2cs.ipe67i xg = new nsoftware.core.j2cs.ipe67i();

  public ipe67h() {
    vd = 49;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    for (int i = 0; i < xg.c(); i++) {
      if (!(xg.d(i) is ipe67ae)) {
        throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Type validation error in RDNSequence."));
      }

      ((ipe67ae) xg.d(i)).b(inner);
    }

    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xg = new nsoftware.core.j2cs.ipe67i();
    while (!inner.j()) {
      ipe67ae item = new ipe67ae();
      item.a(inner);
      xg.e(item);
    }

    inner.s();
  }
}
}
