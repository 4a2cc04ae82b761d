/*
 * Shared object identifier strings wrapped in ipe67d, grouped by standard; ipe67at compares
 * signature results against j and k.
 */
#pragma warning disable 1591


using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67ee {

  /// <summary>
  /// PKCS #1 rsaEncryption.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d a = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.1.1");
  /// <summary>
  /// b is PKCS #7 data; g and h below are envelopedData and signedData.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d b = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.7.1");
  /// <summary>
  /// c, d, e and f are RC2-CBC, DES-EDE3-CBC, DES-CBC and RC4.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d c = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.3.2");
  public static nsoftware.core.j2cs.ipe67d d = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.3.7");
  public static nsoftware.core.j2cs.ipe67d e = nsoftware.core.j2cs.ipe67d.a("1.3.14.3.2.7");
  public static nsoftware.core.j2cs.ipe67d f = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.3.4");
  public static nsoftware.core.j2cs.ipe67d g = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.7.3");
  public static nsoftware.core.j2cs.ipe67d h = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.7.2");
  /// <summary>
  /// commonName, the same string as q.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d i = nsoftware.core.j2cs.ipe67d.a("2.5.4.3");
  /// <summary>
  /// j is SHA-1 and k is MD5.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d j = nsoftware.core.j2cs.ipe67d.a("1.3.14.3.2.26");
  public static nsoftware.core.j2cs.ipe67d k = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.2.5");
  /// <summary>
  /// l is the messageDigest attribute; m and n are the compressed-data content type and the zlib
  /// compression algorithm.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d l = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.9.4");
  public static nsoftware.core.j2cs.ipe67d m = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.9.16.1.9");
  public static nsoftware.core.j2cs.ipe67d n = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.9.16.3.8");
  /// <summary>
  /// o and p are md2WithRSAEncryption and md5WithRSAEncryption.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d o = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.1.2");
  public static nsoftware.core.j2cs.ipe67d p = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.1.4");
  /// <summary>
  /// q to x are the X.500 attributes commonName, organizationalUnitName, organizationName,
  /// countryName, localityName, stateOrProvinceName, streetAddress and title.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d q = nsoftware.core.j2cs.ipe67d.a("2.5.4.3");
  public static nsoftware.core.j2cs.ipe67d r = nsoftware.core.j2cs.ipe67d.a("2.5.4.11");
  public static nsoftware.core.j2cs.ipe67d s = nsoftware.core.j2cs.ipe67d.a("2.5.4.10");
  public static nsoftware.core.j2cs.ipe67d t = nsoftware.core.j2cs.ipe67d.a("2.5.4.6");
  public static nsoftware.core.j2cs.ipe67d u = nsoftware.core.j2cs.ipe67d.a("2.5.4.7");
  public static nsoftware.core.j2cs.ipe67d v = nsoftware.core.j2cs.ipe67d.a("2.5.4.8");
  public static nsoftware.core.j2cs.ipe67d w = nsoftware.core.j2cs.ipe67d.a("2.5.4.9");
  public static nsoftware.core.j2cs.ipe67d x = nsoftware.core.j2cs.ipe67d.a("2.5.4.12");
  /// <summary>
  /// y is userid and z is mail; aa is PKCS #9 emailAddress and ab is domainComponent.
  /// </summary>
  public static nsoftware.core.j2cs.ipe67d y = nsoftware.core.j2cs.ipe67d.a("0.9.2342.19200300.100.1.1");
  public static nsoftware.core.j2cs.ipe67d z = nsoftware.core.j2cs.ipe67d.a("0.9.2342.19200300.100.1.3");
  public static nsoftware.core.j2cs.ipe67d aa = nsoftware.core.j2cs.ipe67d.a("1.2.840.113549.1.9.1");
  public static nsoftware.core.j2cs.ipe67d ab = nsoftware.core.j2cs.ipe67d.a("0.9.2342.19200300.100.1.25");
}
}
