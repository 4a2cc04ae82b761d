/*
 * Describes the X12 interchange header ISA as sixteen required string fields declared in element
 * order, each with a fixed MapSize and MapSizeOverflow.Error. The widths add up to 86 characters.
 * With the tag "ISA" and sixteen element separators that makes 105, and the segment terminator
 * brings it to 106, the length AnsiX12SegmentReader reads for an ISA.
 */
using System.ComponentModel;

using ixneVio.Api;


namespace ixneVio.Api.Segments.AnsiX12
{
		/// <summary>
		/// Interchange control header. Every element has a fixed width (MapSize), and the writer
		/// pads each value to it, so the segment always has the same length.
		/// </summary>
		public class ISA : MapObjectItem
		{
			[Description("Authorization Information Qualifier"),MapMinOccurs(1),MapSize(2, MapSizeOverflow.Error)]
			public string ISA01_I01;
			[Description("Authorization Information"),MapMinOccurs(1),MapSize(10, MapSizeOverflow.Error)]
			public string ISA02_I02;
			[Description("Security Information Qualifier"),MapMinOccurs(1),MapSize(2, MapSizeOverflow.Error)]
			public string ISA03_I03;
			[Description("Security Information"),MapMinOccurs(1),MapSize(10, MapSizeOverflow.Error)]
			public string ISA04_I04;
			[Description("Interchange ID Qualifier"),MapMinOccurs(1),MapSize(2, MapSizeOverflow.Error)]
			public string ISA05_I05;
			[Description("Interchange Sender ID"),MapMinOccurs(1),MapSize(15, MapSizeOverflow.Error)]
			public string ISA06_I06;
			/// <summary>
			/// ISA07 is a second Interchange ID Qualifier, the same I05 element as ISA05, so it
			/// pairs with the receiver id in ISA08 as ISA05 does with the sender id in ISA06.
			/// </summary>
			[Description("Interchange ID Qualifier"),MapMinOccurs(1),MapSize(2, MapSizeOverflow.Error)]
			public string ISA07_I05;
			[Description("Interchange Receiver ID"),MapMinOccurs(1),MapSize(15, MapSizeOverflow.Error)]
			public string ISA08_I07;
			[Description("Interchange Date"),MapMinOccurs(1),MapSize(6, MapSizeOverflow.Error)]
			public string ISA09_I08;
			[Description("Interchange Time"),MapMinOccurs(1),MapSize(4, MapSizeOverflow.Error)]
			public string ISA10_I09;
			[Description("Repetition Separator"),MapMinOccurs(1),MapSize(1, MapSizeOverflow.Error)]
			public string ISA11_I65;
			[Description("Interchange Control Version Number"),MapMinOccurs(1),MapSize(5, MapSizeOverflow.Error)]
			public string ISA12_I11;
			[Description("Interchange Control Number"),MapMinOccurs(1),MapSize(9, MapSizeOverflow.Error)]
			public string ISA13_I12;
			[Description("Acknowledgment Requested"),MapMinOccurs(1),MapSize(1, MapSizeOverflow.Error)]
			public string ISA14_I13;
			[Description("Usage Indicator"),MapMinOccurs(1),MapSize(1, MapSizeOverflow.Error)]
			public string ISA15_I14;
			/// <summary>
			/// ISA16 is the last element, so its single character is the 105th of the segment,
			/// which AnsiX12SegmentReader takes as the component separator.
			/// </summary>
			[Description("Component Element Separator"),MapMinOccurs(1),MapSize(1, MapSizeOverflow.Error)]
			public string ISA16_I15;
		}
}
