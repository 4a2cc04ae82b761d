/*
 * Checks that XmlStreamReader reads an attribute holding backslashes, a comment, text, and a CDATA
 * section whose content contains brackets, each whole and with the expected node type.
 */
using System.IO;
using System.Text;
using System.Xml;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class XmlStreamReaderTests
	{
		[Fact]
		public void PathAttributeCommentAndCDataAreReadWhole()
		{
			string xml = "<Interchange Sender=\"C:\\in\\x.edi\" Type=\"File\"><!--note-->v<![CDATA[a[1]]]></Interchange>";
			XmlStreamReader r = new XmlStreamReader(new MemoryStream(Encoding.ASCII.GetBytes(xml)));
			Assert.True(r.Read());
			Assert.Equal("C:\\in\\x.edi", r.GetAttribute("Sender"));
			Assert.True(r.Read());
			Assert.Equal(XmlNodeType.Comment, r.NodeType);
			Assert.Equal("note", r.Value);
			Assert.True(r.Read());
			Assert.Equal("v", r.Value);
			Assert.True(r.Read());
			Assert.Equal(XmlNodeType.CDATA, r.NodeType);
			// The ']' just before ']]>' belongs to the content, which gives 'a[1]'.
			Assert.Equal("a[1]", r.Value);
			Assert.True(r.Read());
			Assert.Equal(XmlNodeType.EndElement, r.NodeType);
		}
	}
}
