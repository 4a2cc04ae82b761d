/*
 * Turns XML parser error codes into fixed messages, choosing the message on the first call to a()
 * and keeping it in na for later calls.
 */
using nsoftware.core.j2cs;
namespace nsoftware.core
{
	internal class XmlParserError : ipe67y
	{

		internal XmlParserError(int A_0) : base (A_0, null)
		{
			
		}

		public override nsoftware.core.j2cs.ipe67d a()
		{
			// A message is chosen only while na is still null, so later calls return the stored
			// one unchanged.
			if (na == null)
			{
				switch (mz)
				{
					case 10201:
						na = nsoftware.core.j2cs.ipe67d.a("Unbalanced element tag.");
						// Code 10201 is rewritten to 201 after its message is set, so mz reads 201
						// from then on.
						mz = 201;
						break;
					case 202:
						na = nsoftware.core.j2cs.ipe67d.a("Unknown element prefix (can't find namespace).");
						break;
					case 203:
						na = nsoftware.core.j2cs.ipe67d.a("Unknown attribute prefix (can't find namespace).");
						break;
					case 204:
						na = nsoftware.core.j2cs.ipe67d.a("Invalid XML markup.");
						break;
					case 205:
						na = nsoftware.core.j2cs.ipe67d.a("Invalid end state for parser..");
						break;
					case 206:
						na = nsoftware.core.j2cs.ipe67d.a("Document contains unbalanced elements.");
						break;
					case 207:
						na = nsoftware.core.j2cs.ipe67d.a("Invalid XPath.");
						break;
					case 208:
						na = nsoftware.core.j2cs.ipe67d.a("No such child.");
						break;
					case 209:
						na = nsoftware.core.j2cs.ipe67d.a("Top element does not match start of path.");
						break;
					case 210:
						na = nsoftware.core.j2cs.ipe67d.a("DOM tree unavailable (set BuildDOM to true and reparse).");
						break;
					default:
						// Unlisted codes fall back to the base lookup; its return value is
						// ignored, and na is returned as it then stands.
						base.a();
						break;
				}
			}
			return na;
		}
	}
}
