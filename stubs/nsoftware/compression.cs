// Stand-ins for the deflate streams that ipe67c7.cs builds on, missing from the tree, over
// System.IO.Compression: the readers ipe67fr (raw deflate), ipe67by (zlib) and ipe67c6 (gzip),
// and the writers ipe67d (raw deflate), ipe67fv (zlib) and ipe67ea (gzip). The writer ipe67d sits
// in the part of ipe67c7 kept here, where ipe67c7.cs finds it: as nsoftware.core.ipe67d it would
// take the place of the string class j2cs.ipe67d in every core file. zlib's Adler-32 trailer
// comes from ipe67br. The option a(bool) (false in ipe67c7) changes nothing in these streams.
using System;
using System.IO;
using System.IO.Compression;

namespace nsoftware.core {
  internal partial class ipe67c7 {
    internal class ipe67d : j2cs.ipe67l, IDisposable {
      private readonly Stream target;
      private CompressionLevel level = CompressionLevel.Optimal;
      public ipe67d(j2cs.ipe67l output) { target = output.s; }
      public void a(bool option) { }
      // Level 0 stores, 1 to 3 favour speed, higher levels size.
      public void c(int v) { level = v == 0 ? CompressionLevel.NoCompression : v < 4 ? CompressionLevel.Fastest : CompressionLevel.Optimal; }
      protected virtual Stream Open(Stream t, CompressionLevel l) { return new DeflateStream(t, l, true); }
      public override void b(int v) { if (s == null) s = Open(target, level); base.b(v); }
      public override void b(byte[] b, int off, int len) { if (s == null) s = Open(target, level); base.b(b, off, len); }
      public virtual void Dispose() { if (s == null) s = Open(target, level); s.Dispose(); }
    }
  }

  internal class ipe67ea : ipe67c7.ipe67d {
    public ipe67ea(j2cs.ipe67l output) : base(output) { }
    protected override Stream Open(Stream t, CompressionLevel l) { return new GZipStream(t, l, true); }
  }

  internal class ipe67fv : ipe67c7.ipe67d {
    private readonly ipe67br sum = new ipe67br();
    private Stream t;
    public ipe67fv(j2cs.ipe67l output) : base(output) { }
    protected override Stream Open(Stream t, CompressionLevel l) { this.t = t; t.WriteByte(0x78); t.WriteByte(0x9C); return base.Open(t, l); }
    public override void b(int v) { sum.a(new[] { (byte)v }, 0, 1); base.b(v); }
    public override void b(byte[] b, int off, int len) { sum.a(b, off, len); base.b(b, off, len); }
    public override void Dispose() { base.Dispose(); t.Write(sum.b(), 0, 4); }
  }

  internal class ipe67fr : j2cs.ipe67w, IDisposable {
    private readonly Stream source;
    private Stream inflated;
    public ipe67fr(j2cs.ipe67l input) { source = input.s; }
    public void a(bool option) { }
    protected virtual Stream Open(Stream s) { return new DeflateStream(s, CompressionMode.Decompress, true); }
    protected void Begin() { if (inflated == null) inflated = Open(source); }
    public override int a(byte[] b, int off, int len) { Begin(); int n = inflated.Read(b, off, len); return n == 0 && len > 0 ? -1 : n; }
    public void Dispose() { if (inflated != null) inflated.Dispose(); }
  }

  internal class ipe67by : ipe67fr {
    public ipe67by(j2cs.ipe67l input) : base(input) { }
    protected override Stream Open(Stream s) { s.ReadByte(); s.ReadByte(); return base.Open(s); }
  }

  internal class ipe67c6 : ipe67fr {
    public ipe67c6(j2cs.ipe67l input) : base(input) { }
    protected override Stream Open(Stream s) { return new GZipStream(s, CompressionMode.Decompress, true); }
    // Starts the gzip stream, which reads the header.
    public void g() { Begin(); }
  }
}
