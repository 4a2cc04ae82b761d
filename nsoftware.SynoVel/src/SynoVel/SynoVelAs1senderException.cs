/*
 * Exception for As1sender errors: the public constructors follow the usual Exception forms, and an
 * internal one wraps an ipe67y through the base class.
 */
using System;

using nsoftware.core;
using nsoftware.core.j2cs;



namespace nsoftware.SynoVel{
	/// <summary>
	///	Exception class for SynoVel As1sender
	/// </summary>
	public class SynoVelAs1senderException : SynoVelException 
	{
		public SynoVelAs1senderException() : base() {}

		public SynoVelAs1senderException(String msg) : base(msg) {}

		public SynoVelAs1senderException(String msg, Exception e) : base(msg,e) {}

		internal SynoVelAs1senderException(ipe67y e) : base(e) {}
	}
	
}
