/*
 * Checks EDIFACT reading when a UNA header replaces the default separators. EdiSegmentReader
 * positions on a message and splits elements, components and released characters. EdiReader
 * returns the UNA itself as a token when ReturnUNA is set.
 */
using System.IO;
using System.Text;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class EdiReaderTests
	{
		static Stream Bytes(string s)
		{
			return new MemoryStream(Encoding.GetEncoding(28591).GetBytes(s));
		}

		[Fact]
		public void UnaSeparatorsApplyAndPositioningKeepsTheUnh()
		{
			// In UNA order the header sets '|' as the component separator, '*' as the element
			// separator, ',' as the decimal mark, '!' as the release character and '#' as the
			// terminator; so '!*' yields a literal '*' in 'B*'.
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
			// ToString writes the segment with the default '+', ':' and ''' separators, not the
			// ones the UNA set.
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
