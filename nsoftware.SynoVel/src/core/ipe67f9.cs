/*
 * Pairs an ipe67ge (xl) and an ipe67gl (xm), written and read in that order, and maps RC2 key
 * lengths to the number kept in xl.vh.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67f9 : ipe67fw {
  internal ipe67ge xl = new ipe67ge();
  internal ipe67gl xm = new ipe67gl();

  public ipe67f9() {
    vd = 48;
  }

  /// <summary>
  /// Only three sizes map: 40 to 160, 64 to 120, 128 to 58; a() reverses the table, and any other
  /// value either way throws ipe67y.
  /// </summary>
  public void a(int keyLength) {
    int bits = keyLength;
    switch (bits) {
    case 40:
      xl.vh = 160;
      break;

    case 64:
      xl.vh = 120;
      break;

    case 128:
      xl.vh = 58;
      break;

    default:
      throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Unsupported key size for RC2."));
    }
  }

  public int a() {
    int retVal;
    switch (xl.vh) {
    case 160:
      retVal = 40;
      break;

    case 120:
      retVal = 64;
      break;

    case 58:
      retVal = 128;
      break;

    default:
      throw new ipe67y(nsoftware.core.j2cs.ipe67d.a("Unsupported key size for RC2."));
    }

    return retVal;
  }

  public override void b(ipe67eu der) {
    ipe67eu inner = new ipe67eu();
    xl.b(inner);
    xm.b(inner);
    inner.b(vd);
    der.a(inner.f());
  }

  public override void a(ipe67eu der) {
    ipe67eu inner = der.q();
    e(inner);
    xl.a(inner);
    xm.a(inner);
    inner.s();
  }
}
}
