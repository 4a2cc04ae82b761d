/*
 * Wraps RNGCryptoServiceProvider; a(int) takes four random bytes, keeps the low 28 bits (0 to
 * 268435455) and returns them modulo aValue, which must not be zero.
 */
#pragma warning disable 1591

using System.Text;
using System.Security.Cryptography;

using nsoftware.core.j2cs;

namespace nsoftware.core {
internal class ipe67ei {
  private RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

  public ipe67ei() {
  }

  public void a(byte[] bytes) {
    rng.GetBytes(bytes);
  }

  public int a(int aValue) {
    byte[] buffer = new byte[4];
    a(buffer);
    long value = ((((buffer[0] << 24) | (buffer[1] << 16)) | (buffer[2] << 8)) | buffer[3]) & 268435455;
    int retVal = (int)((long)(value % aValue));
    return retVal;
  }
}
}
