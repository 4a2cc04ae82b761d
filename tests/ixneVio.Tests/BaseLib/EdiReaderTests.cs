using System.IO;
using System.Text;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class EdiReaderTests
	{
		const string Interchange = "UNA:+.? 'UNB+UNOC:3+SENDER:14+RECIP+200101:1200+REF1'\r\n"
			+ "UNH+7+ORDERS:D:96A:UN'BGM+220+PO?+1?'X'UNT+3+7'UNZ+1+REF1'";

		static Stream Bytes(string s)
		{
			return new MemoryStream(Encoding.GetEncoding(28591).GetBytes(s));
		}

		[Fact]
		public void InterchangeWithUnaIsReadIntoSegments()
		{
			EdiSegmentReader r = new EdiSegmentReader(Bytes(Interchange));
			Assert.True(r.Read());
			Assert.Equal("UNB", r.CurrentSegment.Name);
			Assert.Equal(0, r.LastSegmentPosition);
			Assert.Equal("3", r.CurrentSegment[0, 1]);
			Assert.Equal("SENDER", r.CurrentSegment[1, 0]);
			Assert.Equal("14", r.CurrentSegment[1, 1]);
			Assert.Equal("REF1", r.CurrentSegment[4, 0]);
			Assert.True(r.Read());
			Assert.Equal("UNH", r.CurrentSegment.Name);
			Assert.Equal(Interchange.IndexOf("UNH"), r.LastSegmentPosition);
			Assert.Equal("96A", r.CurrentSegment[1, 2]);
			Assert.True(r.Read());
			Assert.Equal("PO+1'X", r.CurrentSegment[1, 0]);
			Assert.Equal(Interchange.IndexOf("BGM"), r.LastSegmentPosition);
			Assert.Equal("BGM+220+PO?+1?'X'", r.CurrentSegment.ToString());
			Assert.True(r.Read());
			Assert.True(r.Read());
			Assert.Equal("UNZ", r.CurrentSegment.Name);
			Assert.False(r.Read());
		}

		[Fact]
		public void UnaSeparatorsApplyAndPositioningKeepsTheUnh()
		{
			string edi = "UNA|*,! #UNB*UNOC|3#UNH*1*A#UNT*2*1#UNH*2*B!*|C#X*|*a||b#";
			EdiSegmentReader r = new EdiSegmentReader(Bytes(edi));
			Assert.True(r.PositionOnDocument("2"));
			Assert.True(r.Read());
			Assert.Equal("UNH", r.CurrentSegment.Name);
			Assert.Equal("B*", r.CurrentSegment[1, 0]);
			Assert.Equal("C", r.CurrentSegment[1, 1]);
			Assert.True(r.Read());
			Assert.Null(r.CurrentSegment[0, 0]);
			Assert.Equal("a", r.CurrentSegment[1, 0]);
			Assert.Equal("b", r.CurrentSegment[1, 2]);
			Assert.Equal("X++a::b'", r.CurrentSegment.ToString());

			EdiReader lexer = new EdiReader(Bytes(edi));
			lexer.ReturnTokens |= ReturnTokens.ReturnUNA;
			Assert.True(lexer.Read());
			Assert.Equal(TokenType.UNA, lexer.CurrentToken.Type);
			Assert.Equal("|*,! #", lexer.CurrentToken.Value);
			Assert.True(lexer.Read());
			Assert.Equal(TokenType.SegmentTag, lexer.CurrentToken.Type);
			Assert.True(lexer.Read());
			Assert.Equal(TokenType.DataGroupStart, lexer.CurrentToken.Type);
		}
	}
}
