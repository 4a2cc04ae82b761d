/*
 * Maps a handful of numeric error codes to English messages for an argument-related exception,
 * building the text only when it is first requested and caching it in ErrorMessage; other codes go
 * to the base class's getErrorMessage.
 */
namespace nsoftware.core
{
internal class IPEIllegalArgumentException : IPEException
{
	  /// <summary>
	  /// No message text is supplied here; getErrorMessage produces it from the code on demand.
	  /// </summary>
	  internal IPEIllegalArgumentException(int errorCode) : base(errorCode, null) {}

	  public override nsoftware.core.j2cs.JString getErrorMessage()
	  {
     // Only runs while nothing is cached, so later calls reuse the first lookup.
     if (ErrorMessage == null) {
	       switch(ErrorCode) {
	case 280 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("Invalid PartIdx index.");
			break;
		}
	case 281 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("Unknown MIME type.");
			break;
		}
	case 282 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("No MIME-boundary found.");
			break;
		}
	case 283 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("No file given.");
			break;
		}
	case 284 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("Busy performing current action.");
			break;
		}
	case 286 : {
			ErrorMessage = nsoftware.core.j2cs.JString.FromString("Can\'t read from Message file.");
			break;
		}
	default: base.getErrorMessage();
		break;
	}
}
     // Returns whatever ErrorMessage holds after the switch.
     nsoftware.core.j2cs.JString retVal = ErrorMessage;
	  	return retVal;
	  }
}

}
