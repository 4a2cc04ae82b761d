/*
 * Static Triple DES helpers over TripleDESCryptoServiceProvider with PKCS7 padding: b encrypts and
 * a decrypts a whole buffer in one TransformFinalBlock call.
 */
#pragma warning disable 1591

using System;
using System.Security.Cryptography;

namespace nsoftware.core {
internal class ipe67fd {
  public static byte[] b(byte[] dataIn, byte[] key, byte[] iv) {
    ICryptoTransform transform = null;
    SymmetricAlgorithm algorithm = new TripleDESCryptoServiceProvider();
    algorithm.Padding = PaddingMode.PKCS7;
    // The IV is copied so the provider gets its own array; the provider checks key and IV lengths,
    // and bad padding on decrypt throws CryptographicException.
    byte[] ivCopy = new byte[iv.Length];
    Array.Copy(iv, 0, ivCopy, 0, iv.Length);
    transform = algorithm.CreateEncryptor(key, ivCopy);
    byte[] retVal = transform.TransformFinalBlock(dataIn, 0, dataIn.Length);
    return retVal;
  }

  public static byte[] a(byte[] dataIn, byte[] key, byte[] iv) {
    ICryptoTransform transform = null;
    SymmetricAlgorithm algorithm = new TripleDESCryptoServiceProvider();
    algorithm.Padding = PaddingMode.PKCS7;
    byte[] ivCopy = new byte[iv.Length];
    Array.Copy(iv, 0, ivCopy, 0, iv.Length);
    transform = algorithm.CreateDecryptor(key, ivCopy);
    byte[] retVal = transform.TransformFinalBlock(dataIn, 0, dataIn.Length);
    return retVal;
  }

}
}
