/*
 * Checks that AnsiX12SegmentReader takes its separators from the ISA header, and that
 * PositionOnDocument stops just before the ST with the given control number so that the next Read
 * returns that ST.
 */
using System.IO;
using System.Text;
using ixneVio.BaseLib.AnsiX12;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class AnsiX12SegmentReaderTests
	{
		static string Isa(char el, char comp, char term)
		{
			string[] f = { "00", "".PadRight(10), "00", "".PadRight(10), "ZZ", "SENDER".PadRight(15),
				"ZZ", "RECEIVER".PadRight(15), "200101", "1200", "^", "00403", "000000042", "0", "P", comp.ToString() };
			return "ISA" + el + string.Join(el.ToString(), f) + term;
		}

		static AnsiX12SegmentReader Reader(string s)
		{
			return new AnsiX12SegmentReader(new MemoryStream(Encoding.ASCII.GetBytes(s)));
		}

		[Fact]
		public void SeparatorsComeFromTheIsaAndPositioningKeepsTheSt()
		{
			// With '|', ':' and a newline as the separators, '*' is plain data, so 'c*d' stays one
			// element.
			string x12 = Isa('|', ':', '\n') + "ST|850|1\nSE|2|1\nST|810|2\nN1|a:b|c*d\nSE|3|2\n";
			AnsiX12SegmentReader r = Reader(x12);
			Assert.True(r.PositionOnDocument("2"));
			Assert.True(r.Read());
			Assert.Equal("810", r.CurrentSegment[0, 0]);
			Assert.Equal(x12.IndexOf("ST|810"), r.LastSegmentPosition);
			Assert.True(r.Read());
			Assert.Equal("b", r.CurrentSegment[0, 1]);
			Assert.Equal("c*d", r.CurrentSegment[1, 0]);
		}
	}
}
