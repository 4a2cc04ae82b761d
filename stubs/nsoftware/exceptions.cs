// Stand-ins for the vendor's core exception classes, missing from the tree: the error base ipe67y
// (code mz, message na) and its coded subclasses, with only the members the code calls.
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  internal class ipe67y : Exception {
    protected internal int mz;
    protected internal ipe67d na;
    public ipe67y() { }
    public ipe67y(int code) { mz = code; }
    public ipe67y(int code, ipe67d message) { mz = code; na = message; }
    public ipe67y(ipe67d message) { na = message; }
    public ipe67y(Exception e) : base(e.Message, e) { na = a(e); }
    // The description; subclasses resolve it from the code while na is null.
    public virtual ipe67d a() { return na == null ? ipe67d.a("") : na; }
    public virtual int c() { return mz; }
    public static ipe67d a(Exception e) { return e is ipe67y ? ((ipe67y)e).a() : ipe67d.a(e.Message); }
    public override string Message { get { return ipe67d.a(a()); } }
  }

  // Coded errors of the certificate, FTP, HTTP, S/MIME and socket layers.
  internal class ipe67a8 : ipe67y { public ipe67a8(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67bg : ipe67y { public ipe67bg(int code) : base(code) { } public ipe67bg(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67cr : ipe67y { public ipe67cr(int code) : base(code) { } public ipe67cr(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67bz : ipe67y { public ipe67bz(int code) : base(code) { } public ipe67bz(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67as : ipe67y { public ipe67as(int code) : base(code) { } }

  // Holds an error raised on another thread until the owner rethrows it.
  internal class ipe67dh : Exception { internal ipe67y a; public ipe67dh(ipe67y e) { a = e; } }
}

namespace nsoftware.SynoVel {
  // Shaped like its siblings, e.g. SynoVelAs1senderException.
  public class SynoVelAs2senderException : SynoVelException {
    internal SynoVelAs2senderException(nsoftware.core.ipe67y e) : base(e) { }
  }
}
