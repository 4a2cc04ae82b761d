// Stand-ins for the vendor's CMS/PKCS#7 object model and RSA/cipher helpers, part of the S/MIME
// engine that is missing from the tree and can't be had: plain holders of the fields the code
// reads and writes, built on the present ASN.1 base ipe67fw (whose a(byte[])/b() read and write a
// single element); the RSA and cipher operations refuse.
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  // A SET/SEQUENCE OF: count a(), element a(i), append a(x).
  internal class ipe67fh<T> : ipe67fw where T : class {
    internal ipe67i yo = new ipe67i();
    public int a() { return yo.c(); }
    public T a(int i) { return (T)yo.a(i); }
    public void a(T item) { yo.e(item); }
  }

  // An [0] EXPLICIT wrapper around one element.
  internal class ipe67fz : ipe67fw { internal ipe67fw xw = new ipe67f3(); }

  internal class ipe67fn : ipe67aj { }                                        // AlgorithmIdentifier
  internal class ipe67e8 : ipe67fw { internal ipe67e9 xx = new ipe67e9(); internal ipe67fz xy = new ipe67fz(); } // ContentInfo
  internal class ipe67ci : ipe67gl { }                                        // content octets
  internal class ipe67cn : ipe67fw { internal ipe67fy xz = new ipe67fy(); internal ipe67fy ya = new ipe67fy(); } // RSA public key
  internal class ipe67ej : ipe67fw {                                          // INTEGER
    private readonly byte[] v;
    public ipe67ej(byte[] value) { v = value; }
    public ipe67ej(string text, int radix) { throw new NotSupportedException(); }
    public byte[] d() { return v; }
  }
  internal class ipe67ay : ipe67fw { internal Tbs yf = new Tbs();            // Certificate
    internal class Tbs : ipe67fw { internal ipe67b1 ye = new ipe67b1(); internal ipe67s d = new ipe67s(); internal Spki g = new Spki(); }
    internal class Spki : ipe67fw { internal ipe67fw c = new ipe67cn(); }
  }
  internal class ipe67ew : ipe67fw { internal ipe67ay yl; internal Other ym;  // CertificateChoices
    internal class Other : ipe67fw { internal Inner yj = new Inner(); }
    internal class Inner : ipe67fw { internal ipe67ay yi = new ipe67ay(); }
  }
  internal class ipe67da : ipe67fw { internal ipe67i yn = new ipe67i(); public void a(ipe67ew c) { yn.e(c); } } // CertificateSet
  internal class ipe67bv : ipe67fw {                                          // SignerInfo
    internal ipe67ge yp = new ipe67ge(); internal ipe67gj yq = new ipe67gj(); internal ipe67fn c = new ipe67fn();
    internal ipe67dw d = new ipe67dw(); internal ipe67fn e = new ipe67fn(); internal ipe67gl f = new ipe67gl();
  }
  internal class ipe67fu : ipe67fw {                                          // SignedData
    internal ipe67ge ys = new ipe67ge(); internal Algs yt = new Algs(); internal ipe67e8 c = new ipe67e8();
    internal ipe67da d = new ipe67da(); internal ipe67fh<ipe67bv> f = new ipe67fh<ipe67bv>();
    internal class Algs : ipe67fw { internal ipe67i yo = new ipe67i(); public void a(ipe67fn alg) { yo.e(alg); } }
  }
  internal class ipe67ep : ipe67fw {                                          // RecipientInfo
    internal ipe67ge xp = new ipe67ge(); internal ipe67gj xq = new ipe67gj(); internal ipe67fn c = new ipe67fn(); internal ipe67gl d = new ipe67gl();
  }
  internal class ipe67fq : ipe67fw {                                          // EnvelopedData
    internal ipe67ge xu = new ipe67ge(); internal ipe67fh<ipe67ep> xv = new ipe67fh<ipe67ep>(); internal Encrypted c = new Encrypted();
    internal class Encrypted : ipe67fw { internal ipe67e9 xs = new ipe67e9(); internal ipe67fn xt = new ipe67fn(); internal ipe67gl c = new ipe67gl(); }
  }
  internal class ipe67f : ipe67fw { internal ipe67fn yx = new ipe67fn(); internal ipe67e8 c = new ipe67e8(); } // CompressedData
  internal class ipe67ad : ipe67fw { internal ipe67fn yu = new ipe67fn(); internal ipe67gl yv = new ipe67gl(); } // DigestInfo

  // RSA private-key blob: headers a and b, modulus c, primes d and e, exponents f and g,
  // coefficient h, private exponent i.
  internal class ipe67gk { internal ipe67bu a; internal ipe67bn b; internal byte[] c, d, e, f, g, h, i; }

  // RSA (PKCS#1) and the 3DES/RC2 content cipher.
  internal static class ipe67dn {
    public static byte[] a(byte[] data, byte[] modulus, byte[] exponent) { throw new NotSupportedException(); }
    public static byte[] a(byte[] data, byte[] modulus, byte[] exponent, bool pad) { throw new NotSupportedException(); }
  }
  internal static class ipe67q {
    public static byte[] b(byte[] data, byte[] key) { throw new NotSupportedException(); }
    public static byte[] a(byte[] data, byte[] key) { throw new NotSupportedException(); }
  }
}
