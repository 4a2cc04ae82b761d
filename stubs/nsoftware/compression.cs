// Stand-in for the compression helper ipe67c7, whose file comes from another of the vendor's
// products (there ipe67d names a deflate writer, here the string class) and is left out of the
// build. Raw deflate (aan), zlib (aao) and gzip (c) streams over System.IO.Compression; zlib's
// Adler-32 trailer comes from ipe67br.
using System.IO;
using System.IO.Compression;

namespace nsoftware.core {
  internal class ipe67c7 : ipe67cq {
    public static int aao = 1;
    public static int c = 2;
    public int d = 0;

    public ipe67c7(object component, object parent) : base(parent) { }

    public void a(int format) { d = format; }

    // Decompressing stream over source.
    public Stream b(Stream source) {
      if (d == c) return new GZipStream(source, CompressionMode.Decompress);
      if (d == aao) { source.ReadByte(); source.ReadByte(); }
      return new DeflateStream(source, CompressionMode.Decompress);
    }

    // Compressing stream into target.
    public Stream a(Stream target) {
      if (d == c) return new GZipStream(target, CompressionMode.Compress, true);
      if (d != aao) return new DeflateStream(target, CompressionMode.Compress, true);
      target.WriteByte(0x78); target.WriteByte(0x9C);
      return new Zlib(target);
    }

    private class Zlib : DeflateStream {
      private readonly Stream target;
      private readonly ipe67br sum = new ipe67br();
      public Zlib(Stream target) : base(target, CompressionMode.Compress, true) { this.target = target; }
      public override void Write(byte[] b, int off, int len) { sum.a(b, off, len); base.Write(b, off, len); }
      protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
        if (disposing) target.Write(sum.b(), 0, 4);
      }
    }
  }
}
