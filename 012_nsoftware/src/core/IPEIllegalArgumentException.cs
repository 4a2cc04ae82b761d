namespace nsoftware.core
{
internal class IPEIllegalArgumentException : ipe67y
{
	  internal IPEIllegalArgumentException(int errorCode) : base(errorCode, null) {}

	  public override nsoftware.core.j2cs.ipe67d a()
	  {
     // A message already set is kept, so the code is looked up only once.
     if (na == null) {
	       switch(mz) {
	case 280 : {
			na = nsoftware.core.j2cs.ipe67d.a("Invalid PartIdx index.");
			break;
		}
	case 281 : {
			na = nsoftware.core.j2cs.ipe67d.a("Unknown MIME type.");
			break;
		}
	case 282 : {
			na = nsoftware.core.j2cs.ipe67d.a("No MIME-boundary found.");
			break;
		}
	case 283 : {
			na = nsoftware.core.j2cs.ipe67d.a("No file given.");
			break;
		}
	case 284 : {
			na = nsoftware.core.j2cs.ipe67d.a("Busy performing current action.");
			break;
		}
	case 286 : {
			na = nsoftware.core.j2cs.ipe67d.a("Can\'t read from Message file.");
			break;
		}
	// Codes not listed here, 285 included, go to the base class; its return value is unused, so
	// the result is whatever na holds afterwards.
	default: base.a();
		break;
	}
}
     nsoftware.core.j2cs.ipe67d retVal = na;
	  	return retVal;
	  }
}

}
