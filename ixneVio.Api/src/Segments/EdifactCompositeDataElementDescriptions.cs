/*
 * EDIFACT composite data elements of the interchange and message headers, each a MapObjectItem
 * whose public fields are the component data elements. Attributes carry the mapping rules:
 * MapMinOccurs(1) marks mandatory components, MapSize gives the maximum length with
 * MapSizeOverflow.Error rather than a cut, and Description holds the display text. The ToString
 * overrides join the components with the colon, the EDIFACT default component separator, while
 * DG_S009 and DG_S010 declare no ToString of their own.
 */
using System.ComponentModel;

using ixneVio.Api;


namespace ixneVio.Api.Segments
{
	// 	Syntax identifier
	public class DG_S001 : MapObjectItem
	{
		/// <summary>
		/// Four characters hold a syntax identifier such as UNOC, and the version number is a
		/// one-digit NullableNumeric.
		/// </summary>
		[ Description("Syntax identifier"), MapMinOccurs(1), MapSize( 4, MapSizeOverflow.Error ) ]
		public string 					DE_0001;

		// 	Syntax version number
		[ Description("Syntax version number"), MapMinOccurs(1), MapSize( 1, MapSizeOverflow.Error ) ]
		public NullableNumeric 					DE_0002;
	
	

		public override string ToString()
		{
			// A null DE_0001 concatenates as empty text, so the result then begins with the colon
			// followed by DE_0002.
			return (DE_0001 +":"+ DE_0002);
		}
	}

	// 	Sender identification
	public class DG_S002 : MapObjectItem
	{
		// 	Sender identification
		[ Description("Sender identification"), MapMinOccurs( 1 ), MapSize( 35, MapSizeOverflow.Error ) ]
		public string 					DE_0004;
		// 	Partner identification
		//	Used with sender
		[ MapSize( 4, MapSizeOverflow.Error ), Description("Partner identification Used with sender") ]
		public string 					DE_0007;
		// 	Routing address
		[ MapSize( 14, MapSizeOverflow.Error ), Description("Address for reverse") ]
		public string 					DE_0008;
	
	

		public override string ToString()
		{
			// Trailing components are not trimmed: a sender "SENDER01" with no partner or routing
			// entries gives "SENDER01::".
			return (DE_0004 +":"+ DE_0007+":"+ DE_0008);
		}
	}

	// 	Recipient identification
	public class DG_S003 : MapObjectItem
	{
		// 	Recipient identification
		[ MapMinOccurs( 1 ), MapSize( 35, MapSizeOverflow.Error ), Description("Recipient Identification") ]
		public string 					DE_0010;
		// 	Partner identification	
		[ MapSize( 4, MapSizeOverflow.Error ), Description("Partner identification") ]
		public string 					DE_0007;
		// 	Routing address
		[ MapSize( 14, MapSizeOverflow.Error ), Description("Routing address") ]
		public string 					DE_0014;
	
	

		public override string ToString()
		{
			// Same layout as DG_S002 with the recipient first; DE_0007 is the
			// partner-identification element the sender composite also uses.
			return (DE_0010 +":"+ DE_0007+":"+ DE_0014);
		}
	}

	// 	Date/time of preparation
	public class DG_S004 : MapObjectItem
	{
		// 	Date
		[ MapMinOccurs( 1 ), MapSize( 8, MapSizeOverflow.Error ), Description("Date YYMMDD / YYYYMMDD for Syntax Level 4") ]
		public string 					DE_0017;
		// 	Time
		[ MapMinOccurs( 1 ), MapSize( 4, MapSizeOverflow.Error ), Description("Time  HHMM") ]
		public string 					DE_0019;
	
	

		public override string ToString()
		{
			// Size 8 on the date admits both the six-digit and the eight-digit date form, and the
			// result is DATE:TIME with the four-digit HHMM time.
			return (DE_0017 +":"+ DE_0019);
		}
	}


	// 	Application reference
	public class DG_S005 : MapObjectItem
	{
		// 	Recipient's reference/As specified in IA
		[ MapMinOccurs( 1 ), MapSize( 14, MapSizeOverflow.Error ), Description("Recipient's reference/As specified in IA.") ]
		public string 					DE_0022;	
		// 	Recipient's reference/If specified in IA
		[MapSize( 2, MapSizeOverflow.Error ), Description("Recipient's reference/If specified in IA")]
		public string 					DE_0025;
	
		

		public override string ToString()
		{
			// DE_0025 is optional, so a lone reference prints with a trailing colon, e.g.
			// "REF01:".
			return (DE_0022 +":"+ DE_0025);
		}
	}


	// 	Message identifier
	public class DG_S009 : MapObjectItem
	{
		// 	Message type
		[ MapMinOccurs( 1 ), MapSize( 6, MapSizeOverflow.Error ), Description("Message type") ]
		public string 					DE_0065;
		// 	Message version number
		[ MapMinOccurs( 1 ), MapSize( 3, MapSizeOverflow.Error ), Description("Message version number") ]
		public string 					DE_0052;
		// 	Message release number
		[ MapSize( 3, MapSizeOverflow.Error ), MapMinOccurs( 1 ), Description("Message release number") ]
		public string 					DE_0054;
		// 	Controlling agency
		[ MapMinOccurs( 1 ), MapSize( 2, MapSizeOverflow.Error ), Description("Controlling agency") ]
		public string 					DE_0051;
		// 	Association assigned code
		[ MapSize( 6, MapSizeOverflow.Error ), Description("Association assigned code") ]
		public string 					DE_0057;
	
	

		
	}

	// 	Status of the transfer
	public class DG_S010 : MapObjectItem
	{
		// 	Sequence of transfers
		[ Description("Sequence of transfers"), MapMinOccurs( 1 ), MapSize( 2, MapSizeOverflow.Error ) ]
		public NullableNumeric 					DE_0070;
		// 	First and last transfer
		[ MapSize( 1, MapSizeOverflow.Error ), Description("First and last transfer") ]
		public string 					DE_0073;
	
	
		
	}
}
