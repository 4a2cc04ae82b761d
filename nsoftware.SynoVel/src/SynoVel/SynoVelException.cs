/*
 * Base exception whose code and message are read from a wrapped internal error object rather than
 * from the standard exception fields. When that object is null, as after the parameterless or
 * serialization constructors, Code reports -1 and Message is built from an empty input.
 */
using System;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Runtime.Serialization;
namespace nsoftware.SynoVel{
  [Serializable]
  public class SynoVelException: System.SystemException {
    private ipe67y ce = null;

    protected SynoVelException(SerializationInfo si, StreamingContext sc) : base(si, sc) {
    }

    public  SynoVelException() : base() {
    }

    public  SynoVelException(string msg) : base() {
      ce = new ipe67y(ipe67d.a(msg));
    }

    public  SynoVelException(string msg, Exception e) : base() {
      ce = new ipe67y( ipe67d.a(msg));
    }

    /// <summary>
    /// Also hands the wrapped object's message to the base class, so the standard message field is
    /// filled on this path.
    /// </summary>
    internal SynoVelException(ipe67y e) : base (ipe67d.a(e.a()))
    {
      ce = e;
    }

    public int Code {
      get {
        int val = ( ce == null ) ? -1 : ce.c();
        return val;
      }
      set {
      }
    }

    public override string Message {
      get {
        string val = ipe67d.a(( ce == null ) ? new ipe67d("") : ce.a());
        return val;
      }
    }  
  }
}
