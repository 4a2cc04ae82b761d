/*
 * Tests the mapping engine's flat-file and XML readers and writers with small map classes. HEAD
 * and LINE are fixed-width records, Invoice and Order are roots holding a HEAD and a list of LINE,
 * the key-value classes carry four-digit external names, and TAGGED has an external attribute
 * name. Write runs a writer into a memory stream as ASCII and normalizes line ends, and Read runs
 * a reader over a string to read one Invoice document. Together they let each test compare exact
 * text or round-trip a document through several formats. Rates supplies a mapping function for the
 * one mapping test.
 */
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;
using Xunit;

namespace ixneVio.Tests.Engine
{
	/// <summary>
	/// The MapSize widths set the fixed-length layout: after the four-letter record tag, Number
	/// takes 6 characters and Date takes 8.
	/// </summary>
	public class HEAD : MapObjectItem { [MapSize(6)] public string Number; [MapSize(8)] public string Date; }
	/// <summary>
	/// Quantity is an int, so fixed-length output zero-pads it to 5 digits (5 becomes 00005), while
	/// Article is space-padded to 4 characters.
	/// </summary>
	public class LINE : MapObjectItem { [MapSize(4)] public string Article; [MapSize(5)] public int Quantity; }

	public class Invoice : IMapObjectRoot, IMapObjectItem
	{
		public HEAD HEAD;
		[MapListType(typeof(LINE))] public ArrayList LINE;
	}

	public class Order : IMapObjectRoot, IMapObjectItem
	{
		public string Id;
		/// <summary>
		/// Reading XML leaves NOTE null even when a NOTE element is present in the input, as the
		/// whitespace test expects.
		/// </summary>
		[MapIgnore(Ignore = false, Scope = MapIgnoreScope.OnRead)] public HEAD NOTE;
		/// <summary>
		/// Total has only a getter and returns Id, so a Total attribute in the input changes
		/// nothing and reads back as the Id.
		/// </summary>
		[MapIgnore(Ignore = false, Scope = MapIgnoreScope.OnWrite)] public string Total { get { return Id; } }
		/// <summary>
		/// HEAD is the trigger record: in delimited input each HEAD starts a new Order document.
		/// </summary>
		[MapTrigger] public HEAD HEAD;
		[MapListType(typeof(LINE))] public ArrayList LINE;
	}

	/// <summary>
	/// In key-value input each line is a four-digit key followed by its value, so 01015 sets
	/// Quantity to 5.
	/// </summary>
	public class KV_LINE : MapObjectItem { [MapTrigger, MapExternalName("0100")] public string Article; [MapExternalName("0101")] public string Quantity; }
	public class KV_ORDER : IMapObjectRoot, IMapObjectItem
	{
		/// <summary>
		/// A 0001 line opens a message, and the key-value test shows it belongs to the message that
		/// follows, even when its value is empty.
		/// </summary>
		[MapExternalName("0001")] public string Type;
		[MapExternalName("0002")] public string Sender;
		[MapListType(typeof(KV_LINE))] public ArrayList LINE;
	}

	public class TAGGED : IMapObjectRoot, IMapObjectItem { [MapExternalName("order-no")] public string OrderNo; }

	public class Rates : IMapFunctionExtender
	{
		readonly decimal _rate;
		public Rates(decimal rate) { _rate = rate; }
		/// <summary>
		/// Net divides the gross value by the rate given to the constructor: a gross of 12 at rate
		/// 1.2 gives 10.
		/// </summary>
		[MappingFunction] public string Net(string gross) { return (decimal.Parse(gross) / _rate).ToString(); }
	}

	public class FlatFileTests
	{
		static string Write(IObjectWriter writer, MapObjectDocument doc)
		{
			MemoryStream s = new MemoryStream();
			writer.Initialize(s, Encoding.ASCII);
			writer.WriteObject(doc);
			// Line ends are normalized to LF so the expected strings can be written with \n
			// whatever the writer emits.
			return Encoding.ASCII.GetString(s.ToArray()).Replace("\r\n", "\n");
		}

		static MapObjectDocument Read(IObjectReader reader, string text)
		{
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(text)), Encoding.ASCII);
			// The requested type is always Invoice, so Read suits only Invoice-shaped input.
			return (MapObjectDocument)reader.ReadNextObject(typeof(Invoice));
		}

		[Fact]
		public void DelimitedFixedLengthAndXmlAreReadAndWritten()
		{
			SDFObjectReaderEx sdfReader = new SDFObjectReaderEx();
			sdfReader.SeperatorType = SdfSeperator.Semicolon;
			MapObjectDocument doc = Read(sdfReader, "HEAD;INV1;20200131\nLINE;A1;5\nLINE;B2;12\n");
			SDFObjectWriter sdfWriter = new SDFObjectWriter();
			sdfWriter.SeperatorType = SdfSeperator.Pipe;
			// Reading with semicolons and writing with pipes shows the separator is a setting of
			// each reader and writer, not part of the document.
			Assert.Equal("HEAD|INV1|20200131\nLINE|A1|5\nLINE|B2|12\n", Write(sdfWriter, doc));

			string fixedText = Write(new FixedLengthObjectWriter(), doc);
			// Strings are padded with trailing spaces and numbers with leading zeros to their
			// MapSize widths: INV1 fills 6 characters with two spaces, and 12 becomes 00012.
			Assert.Equal("HEADINV1  20200131\nLINEA1  00005\nLINEB2  00012\n", fixedText);
			FixedLengthObjectReaderEx fixedReader = new FixedLengthObjectReaderEx();
			// The reader takes the record type from the first four characters, where the writer
			// put the tags HEAD and LINE.
			fixedReader.RecordTagPosition = 0;
			fixedReader.RecordTagLength = 4;
			doc = Read(fixedReader, fixedText);

			string xml = Write(new XmlObjectWriter(), doc);
			// With default settings the XML writer puts field values in attributes.
			Assert.Contains("<LINE Article=\"B2\" Quantity=\"12\"", xml);
			Invoice invoice = (Invoice)Read(new XmlObjectReader(), xml).Root.Instance;
			Assert.Equal("20200131", invoice.HEAD.Date);
			Assert.Equal(12, ((LINE)invoice.LINE[1]).Quantity);
		}

		[Fact]
		public void EveryDocumentOfAFileKeepsItsFirstRecord()
		{
			SDFObjectReaderEx reader = new SDFObjectReaderEx();
			reader.SeperatorType = SdfSeperator.Semicolon;
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("HEAD;INV1;20200131\nLINE;A1;5\nHEAD;INV2;20200201\nLINE;B2;12\n")), Encoding.ASCII);
			Assert.Equal("INV1", ((Order)((MapObjectDocument)reader.ReadNextObject(typeof(Order))).Root.Instance).HEAD.Number);
			Order second = (Order)((MapObjectDocument)reader.ReadNextObject(typeof(Order))).Root.Instance;
			// The second document starts at its own HEAD, so reading the first must not swallow
			// that record, and the second's first line is B2 with quantity 12.
			Assert.Equal("INV2", second.HEAD.Number);
			Assert.Equal(12, ((LINE)second.LINE[0]).Quantity);
		}

		[Fact]
		public void XmlWithoutWhitespaceIsReadWhole()
		{
			XmlObjectReader reader = new XmlObjectReader();
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("<?xml version=\"1.0\"?><Order Id=\"7\"><NOTE Number=\"X\" /><HEAD Number=\"INV1\" /><LINE Article=\"A1\" Quantity=\"5\" /></Order>")), Encoding.ASCII);
			Order order = (Order)((MapObjectDocument)reader.ReadNextObject(typeof(Order))).Root.Instance;
			Assert.Equal("7", order.Id);
			Assert.Null(order.NOTE);
			Assert.Equal("INV1", order.HEAD.Number);
			Assert.Single(order.LINE);

			// A property without a setter is not read, even if it is ignored only on writing.
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("<Order Id=\"8\" Total=\"9\"><HEAD Number=\"INV2\" /></Order>")), Encoding.ASCII);
			Assert.Equal("8", ((Order)((MapObjectDocument)reader.ReadNextObject(typeof(Order))).Root.Instance).Total);

			// Malformed XML halfway through is an error, not the end of the document.
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("<Order Id=\"7\"><HEAD Number=\"INV1\" /><LINE Article=\"A1\" Quantity=\"5\" /><LINE Article=\"B2\" Quantity=5 /></Order>")), Encoding.ASCII);
			// Quantity=5 lacks quotes, so the parser must throw instead of the reader returning a
			// partial Order.
			Assert.Throws<System.Xml.XmlException>(() => reader.ReadNextObject(typeof(Order)));
		}

		[Fact]
		public void KeyValueMessagesKeepTheirOwnFields()
		{
			ediBoxInhouseObjectReader reader = new ediBoxInhouseObjectReader();
			// The empty 0001 line splits the stream into two messages with senders S1 and S2; the
			// second read passes no type after the first call named one.
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("0002S1\n0100A1\n01015\n0001\n0002S2\n0100B2\n")), Encoding.ASCII);
			KV_ORDER first = (KV_ORDER)((MapObjectDocument)reader.ReadNextObject(typeof(KV_ORDER))).Root.Instance;
			KV_ORDER second = (KV_ORDER)((MapObjectDocument)reader.ReadNextObject()).Root.Instance;
			Assert.Equal("S1", first.Sender);
			Assert.Equal("S2", second.Sender);
			Assert.Equal("B2", ((KV_LINE)second.LINE[0]).Article);

			// The 0001 line that starts the next message is that message's own.
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("0001ORDERS\n0002S1\n0001INVOIC\n0002S2\n")), Encoding.ASCII);
			Assert.Equal("ORDERS", ((KV_ORDER)((MapObjectDocument)reader.ReadNextObject(typeof(KV_ORDER))).Root.Instance).Type);
			second = (KV_ORDER)((MapObjectDocument)reader.ReadNextObject()).Root.Instance;
			Assert.Equal("INVOIC", second.Type);
			Assert.Equal("S2", second.Sender);
		}

		[Fact]
		public void KeyValueFileWithATrailingBlankLineIsAnalysedAndRead()
		{
			string text = "0001ORDERS\n0002R1\n0004S1\n0006REF\n0030PO1\n030020200131\n\n";
			ixneVio.ClassLib.Analyzers.ediBoxInhouseEntityAnalyzer analyzer = new ixneVio.ClassLib.Analyzers.ediBoxInhouseEntityAnalyzer();
			analyzer.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(text)));
			// Two reads reach the document node and a third returns false, so the trailing blank
			// line adds no further node.
			Assert.True(analyzer.ReadNext());
			Assert.True(analyzer.ReadNext());
			Assert.Equal(EntityNodeType.Document, analyzer.Current.NodeType);
			Assert.False(analyzer.ReadNext());

			ediBoxInhouseObjectReader reader = new ediBoxInhouseObjectReader();
			// The object reader also accepts a blank line after the last record and still reads
			// the line item.
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("0002S1\n0100A1\n\n")), Encoding.ASCII);
			Assert.Equal("A1", ((KV_LINE)((KV_ORDER)((MapObjectDocument)reader.ReadNextObject(typeof(KV_ORDER))).Root.Instance).LINE[0]).Article);
		}

		[Fact]
		public void XmlAttributesTakeTheirExternalNames()
		{
			TAGGED tagged = new TAGGED();
			tagged.OrderNo = "7";
			string xml = Write(new XmlObjectWriter(), new MapObjectDocument(tagged));
			// The writer must use the external name order-no for the attribute, and the reader
			// must map it back to OrderNo.
			Assert.Contains("<TAGGED order-no=\"7\"", xml);
			XmlObjectReader reader = new XmlObjectReader();
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(xml)), Encoding.ASCII);
			Assert.Equal("7", ((TAGGED)((MapObjectDocument)reader.ReadNextObject(typeof(TAGGED))).Root.Instance).OrderNo);
		}

		static MapObjectDocument Invoice(int quantity)
		{
			SDFObjectReaderEx reader = new SDFObjectReaderEx();
			reader.SeperatorType = SdfSeperator.Semicolon;
			// Only the second line's quantity varies, so callers can test how numbers are written.
			return Read(reader, "HEAD;INV1;20200131\nLINE;A1;5\nLINE;B2;" + quantity + "\n");
		}

		[Fact]
		public void XmlWithValuesAsElementTextIsReadBackWhole()
		{
			XmlObjectWriter writer = new XmlObjectWriter();
			// PropertyAsText writes each value as the text of a child element named after the
			// field rather than as an attribute, and the reader must take that form back whole.
			writer.XMLBehaviour = XmlObjectWriter.XMLProperty.PropertyAsText;
			string xml = Write(writer, Invoice(12));
			Assert.Contains("<Quantity>12</Quantity>", xml);
			Invoice invoice = (Invoice)Read(new XmlObjectReader(), xml).Root.Instance;
			Assert.Equal("20200131", invoice.HEAD.Date);
			Assert.Equal(2, invoice.LINE.Count);
			Assert.Equal(12, ((LINE)invoice.LINE[1]).Quantity);
		}

		[Fact]
		public void AMappingFunctionThatCannotBeCalledFailsTheMapping()
		{
			Mapping m = new Mapping("Net");
			m.SourceObjectType = typeof(Invoice);
			m.TargetObjectType = typeof(Invoice);
			// The rule sets HEAD.Number from Rates.Net applied to HEAD.Date, built with the rule
			// helpers of EdifactTests.
			EdifactTests.Fill(m.RuleSet, "/Invoice", "/Invoice", EdifactTests.Set("HEAD", "HEAD", EdifactTests.Rule("Number", "Rates.Net(@Date)")));
			m.Context = new MappingContext(m);
			m.InitializeExecute(Invoice(12));
			// The failed call must show as Execute returning false rather than as an exception.
			Assert.False(m.Execute());
		}

		[Fact]
		public void NegativeNumberIsPaddedAfterItsSignAndReadBack()
		{
			// A negative number keeps its sign in front and is zero-padded after it to the width
			// of 5: -3 becomes -0003, which reads back as -3.
			string text = Write(new FixedLengthObjectWriter(), Invoice(-3));
			Assert.Contains("LINEB2  -0003\n", text);
			FixedLengthObjectReaderEx reader = new FixedLengthObjectReaderEx();
			reader.RecordTagPosition = 0;
			reader.RecordTagLength = 4;
			Assert.Equal(-3, ((LINE)((Invoice)Read(reader, text).Root.Instance).LINE[1]).Quantity);
		}
	}
}
