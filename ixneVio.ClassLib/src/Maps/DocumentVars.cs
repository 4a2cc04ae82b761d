/*
 * Six public static string fields, each a key prefixed with "ixneVio.DocumentVars.", give named
 * identifiers for per-document variables such as file name, sender, recipient and subject.
 */
namespace ixneVio.ClassLib.Maps
{
	public class DocumentVars
	{
		public DocumentVars()
		{
		}

		public static string FileName = "ixneVio.DocumentVars.FileName";
		public static string Recipient = "ixneVio.DocumentVars.Recipient";
		public static string TradingPartner = "ixneVio.DocumentVars.TradingPartner";
		public static string Sender = "ixneVio.DocumentVars.Sender";
		public static string SystemPartner = "ixneVio.DocumentVars.SystemPartner";
		public static string Subject = "ixneVio.DocumentVars.Subject";		
	}
}
