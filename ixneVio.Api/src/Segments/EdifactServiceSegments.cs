/*
 * Declares the EDIFACT interchange envelope. UNB opens an interchange with the composite groups
 * S001 to S004 and the control reference DE_0020, all required, followed by optional elements. UNZ
 * closes it with a required count and the same reference.
 */
using System.ComponentModel;

using ixneVio.Api;


namespace ixneVio.Api.Segments
{
		/// <summary>
		/// Interchange header. The member order is the element order of the segment.
		/// </summary>
		public class UNB : EdifactSegment
		{
			[Description("SYNTAX IDENTIFIER"),MapMinOccurs(1)]
			public DG_S001 DG_S001;

			[Description("INTERCHANGE SENDER"),MapMinOccurs(1)]
			public DG_S002 DG_S002;

			[Description("INTERCHANGE RECIPIENT"),MapMinOccurs(1)]
			public DG_S003 DG_S003;

			[Description("DATE/TIME OF PREPARATION"),MapMinOccurs(1)]
			public DG_S004 DG_S004;

			/// <summary>
			/// DE_0020 has the same width of 14 here and in UNZ, so a reference that fits the
			/// header also fits the trailer.
			/// </summary>
			[Description("INTERCHANGE CONTROL REFERENCE"),MapMinOccurs(1),MapSize(14, MapSizeOverflow.Error)]
			public string DE_0020;

			[Description("RECIPIENTS REFERENCE PASSWORD")]
			public DG_S005 DG_S005;

			[Description("APPLICATION REFERENCE"),MapSize(14, MapSizeOverflow.Error)]
			public string DE_0026;

			[Description("PROCESSING PRIORITY CODE"),MapSize(1, MapSizeOverflow.Error)]
			public string DE_0029;

			[Description("ACKNOWLEDGEMENT REQUEST"),MapSize(1, MapSizeOverflow.Error)]
			public NullableNumeric DE_0031;

			[Description("COMMUNICATIONS AGREEMENT ID"),MapSize(35, MapSizeOverflow.Error)]
			public string DE_0032;

			[Description("TEST INDICATOR"),MapSize(1, MapSizeOverflow.Error)]
			public NullableNumeric DE_0035;
		}

		/// <summary>
		/// Interchange trailer. DE_0020 repeats the reference of the UNB.
		/// </summary>
		public class UNZ : EdifactSegment
		{
			/// <summary>
			/// The count is a NullableNumeric limited to 6 characters, so at most 999999.
			/// </summary>
			[Description("INTERCHANGE CONTROL COUNT"),MapMinOccurs(1),MapSize(6, MapSizeOverflow.Error)]
			public NullableNumeric DE_0036;

			[Description("INTERCHANGE CONTROL REFERENCE"),MapMinOccurs(1),MapSize(14, MapSizeOverflow.Error)]
			public string DE_0020;
		}
}
