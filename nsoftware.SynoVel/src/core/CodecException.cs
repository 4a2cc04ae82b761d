/*
 * Exception for encoding and decoding errors that turns error codes 445, 446, 447 and 305 into
 * fixed message texts and hands any other code to the base class.
 */
namespace nsoftware.core
{
	internal class CodecException : CodedException
	{
		internal CodecException(int code, nsoftware.core.j2cs.JavaString message) : base(code, message)
		{
		}

		internal CodecException(int code) : base(code, null)
		{
		}

		public override nsoftware.core.j2cs.JavaString GetMessage()
		{
			// A default text is chosen only while messageText is still null, so text that is
			// already set is returned unchanged.
			if (messageText == null)
			{
				switch (errorCode)
				{
					case 445: messageText = nsoftware.core.j2cs.JavaString.From("Error encoding.");
						break;
					case 446: messageText = nsoftware.core.j2cs.JavaString.From("Error decoding.");
						break;
					case 447: messageText = nsoftware.core.j2cs.JavaString.From("No more data.");
						break;
					case 305: messageText = nsoftware.core.j2cs.JavaString.From("Unsupported version.");
						break;
					default:
						base.GetMessage();
						break;
				}
			}
			nsoftware.core.j2cs.JavaString e = messageText;
			return e;
		}
	}
}
