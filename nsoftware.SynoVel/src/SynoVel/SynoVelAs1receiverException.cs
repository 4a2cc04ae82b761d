/*
 * Gives the receiver its own exception type. Each constructor forwards straight to
 * SynoVelException, so the code and message handling live entirely in that base class.
 */
using System;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.SynoVel{
	public class SynoVelAs1receiverException : SynoVelException{

    
    public SynoVelAs1receiverException()
            : base() {}

    public SynoVelAs1receiverException(string msg)
                : base(msg) {}

    public SynoVelAs1receiverException(string msg, Exception e)
                : base(msg, e) { }

    internal SynoVelAs1receiverException(ipe67y e) : base(e)
    {   }

  }
}
