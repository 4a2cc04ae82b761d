/*
 * Error type for the SMTP component that turns fixed numeric codes into readable message text,
 * built once on request and then kept.
 */
using nsoftware.core.j2cs;

namespace nsoftware.core
{
	class SmtpError : ipe67y
	{
	
		
	    internal SmtpError(int code, ipe67d message)
			: base(code, message)
	    {
	    }

		/// <summary>
		/// Passes no message to the base, leaving the text to be chosen from the code in the method
		/// below.
		/// </summary>
		internal SmtpError(int code) : base(code, null)
		{ 	}


        public override ipe67d a()
        {
			// Builds the text only while the stored value is null, so later calls return it
			// unchanged.
			if (na == null)
			{
				switch (mz)
				{
				    case 161: na = ipe67d.a("SMTP protocol error."); break;
					
					case 164: na = ipe67d.a("Please specify a sender (From)."); break;
					
					case 165: na = ipe67d.a("Please specify a recepient (To)."); break;
					
					case 166: na = ipe67d.a("Busy performing current action."); break;
					
					case 162: na = ipe67d.a("Error communicating with server."); break;

					// Any code other than these five goes to the base class.
					default: base.a(); break;
				}
		    }

		    return na;
		}
	}
}
