/*
 * EDIFACT message header UNH, section separator UNS and trailer UNT as EdifactSegment subclasses,
 * with UNH embedding the DG_S009 identifier and DG_S010 transfer-status composites.
 */
using System.ComponentModel;

using ixneVio.Api;


namespace ixneVio.Api.Segments
{
		public class UNH : EdifactSegment
		{
			[MapMinOccurs(1),MapSize(14, MapSizeOverflow.Error),Description("MESSAGE REFERENCE NUMBER")]
			public string DE_0062;

			[Description("MESSAGE IDENTIFIER"),MapMinOccurs(1)]
			public DG_S009 DG_S009;

			[MapSize(35, MapSizeOverflow.Error),Description("COMMON ACCESS REFERENCE")]
			public string DE_0068;

			[Description("STATUS OF THE TRANSFER")]
			public DG_S010 DG_S010;
	
		}

		public class UNS : EdifactSegment
		{
			[Description("SECTION IDENTIFICATION"),MapSize(1, MapSizeOverflow.Error),MapMinOccurs(1)]
			public string DE_0081;

	

		}

		public class UNT : EdifactSegment
		{
			/// <summary>
			/// Counts the message's segments, UNH and UNT included, in up to six digits.
			/// </summary>
			[MapMinOccurs(1),Description("NUMBER OF SEGMENTS IN THE MESSAGE"),MapSize(6, MapSizeOverflow.Error)]
			public NullableNumeric DE_0074;

			/// <summary>
			/// Under EDIFACT this must equal UNH.DE_0062, the header's message reference.
			/// </summary>
			[Description("MESSAGE REFERENCE NUMBER"),MapSize(14, MapSizeOverflow.Error),MapMinOccurs(1)]
			public string DE_0062;

	


		}

}
