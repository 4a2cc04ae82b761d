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

  // Coded errors of the certificate, certificate manager, FTP, HTTP, S/MIME and socket layers.
  internal class ipe67a8 : ipe67y { public ipe67a8(int code) : base(code) { } public ipe67a8(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67bf : ipe67y { public ipe67bf(int code) : base(code) { } public ipe67bf(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67bg : ipe67y { public ipe67bg(int code) : base(code) { } public ipe67bg(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67cr : ipe67y { public ipe67cr(int code) : base(code) { } public ipe67cr(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67bz : ipe67y { public ipe67bz(int code) : base(code) { } public ipe67bz(int code, ipe67d m) : base(code, m) { } }
  internal class ipe67as : ipe67y { public ipe67as(int code) : base(code) { } }

  // The error base under the other names some files give it. CodedException (of CodecException,
  // thrown as ipe67gc) keeps code and message in errorCode and messageText, IPEException (of
  // IPEIllegalArgumentException) in ErrorCode and ErrorMessage; their subclasses resolve the
  // message from the code in GetMessage/getErrorMessage, which give the description a().
  internal class CodedException : ipe67y {
    protected internal int errorCode;
    protected internal JavaString messageText;
    internal CodedException(int code, JavaString message) : base(code, message) { errorCode = code; messageText = message; }
    public virtual JavaString GetMessage() { return messageText; }
    public override ipe67d a() { return GetMessage() ?? ipe67d.a(""); }
  }
  internal class ipe67gc : CodecException {
    internal ipe67gc(int code) : base(code) { }
    internal ipe67gc(int code, ipe67d message) : base(code, JavaString.From(ipe67d.a(message))) { }
  }
  internal class IPEException : ipe67y {
    protected internal int ErrorCode;
    protected internal JString ErrorMessage;
    internal IPEException(int code, JString message) : base(code, message) { ErrorCode = code; ErrorMessage = message; }
    public virtual JString getErrorMessage() { return ErrorMessage; }
    public override ipe67d a() { return getErrorMessage() ?? ipe67d.a(""); }
  }
  // The As1receiver's name for the core error.
  internal class SynoVelException : ipe67y { internal SynoVelException(ipe67d message) : base(0, message) { } }
  // The name SynoVelAs3receiverException takes the core error under; it carries the ipe67y over.
  internal sealed class CoreException {
    private readonly ipe67y e;
    private CoreException(ipe67y e) { this.e = e; }
    public static implicit operator CoreException(ipe67y e) { return e == null ? null : new CoreException(e); }
    public static implicit operator ipe67y(CoreException c) { return c == null ? null : c.e; }
  }

  // The I/O errors of the compression layer that ipe67ez tells apart besides ipe67eb, ipe67av and
  // ipe67w: internal error, error with its own message, tar format error.
  internal class ipe67df : System.IO.IOException { }
  internal class ipe67bp : System.IO.IOException { }
  internal class ipe67ed : System.IO.IOException { }

  // Holds an error raised on another thread until the owner rethrows it.
  internal class ipe67dh : Exception { internal ipe67y a; public ipe67dh(ipe67y e) { a = e; } }
}

namespace nsoftware.SynoVel {
  // Shaped like its siblings, e.g. SynoVelAs1senderException.
  public class SynoVelAs2senderException : SynoVelException {
    internal SynoVelAs2senderException(nsoftware.core.ipe67y e) : base(e) { }
  }
}
