/*
 * Checks ANSI X12 handling from input to output. The entity analyzer splits one interchange into
 * an interchange entity followed by one document entity per transaction set. The object reader
 * fills the ORDERS classes declared here, and a mapping built with the EdifactTests helpers turns
 * the order into an ORDRSP. The containerizer then writes that result inside new ISA/GS/GE/IEA
 * envelopes through the writer. The analyzer reports ORDERS by its full type name in the
 * MappingObjects namespace.
 */
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.Api.Segments.AnsiX12;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Containerizers;
using ixneVio.ClassLib.Maps;
using Xunit;

namespace ixneVio.MappingObjects.AnsiX12.Messages.ORDERS
{
	/// <summary>
	/// Each public string field holds one element in order; for example, BEG03 is the third BEG
	/// element, PO555 in the sample, and BEG05 is 20200101.
	/// </summary>
	public class GS : MapObjectItem { public string GS01; public string GS02; public string GS03; public string GS04; public string GS05; public string GS06; public string GS07; public string GS08; }
	public class ST : MapObjectItem { public string ST01; public string ST02; }
	public class BEG : MapObjectItem { public string BEG01; public string BEG02; public string BEG03; public string BEG04; public string BEG05; }
	public class BAK : MapObjectItem { public string BAK01; public string BAK02; public string BAK03; public string BAK04; }
	public class N1 : MapObjectItem { public string N101; public string N102; }
	/// <summary>
	/// MapTrigger on N1 marks where a G_N1 loop starts, so each N1 segment opens a new entry in
	/// ORDERS.G_N1.
	/// </summary>
	public class G_N1 : MapObjectItem { [MapTrigger] public N1 N1; }
	public class CTT : MapObjectItem { public string CTT01; }
	public class SE : MapObjectItem { public string SE01; public string SE02; }

	public class ORDERS : IMapObjectRoot, IMapObjectItem
	{
		[MapInterchangeRecord] public ISA ISA;
		public GS GS;
		public ST ST;
		public BEG BEG;
		/// <summary>
		/// MapListType gives the element type for the untyped ArrayList.
		/// </summary>
		[MapListType(typeof(G_N1))] public ArrayList G_N1;
		public CTT CTT;
		public SE SE;
	}

	public class ORDRSP : IMapObjectRoot, IMapObjectItem
	{
		[MapInterchangeRecord] public ISA ISA;
		public GS GS;
		public ST ST;
		public BAK BAK;
		public SE SE;
	}
}

namespace ixneVio.Tests.Engine
{
	using ixneVio.MappingObjects.AnsiX12.Messages.ORDERS;

	public class AnsiX12Tests
	{
		/// <summary>
		/// One interchange with one 850 transaction set; SE*6 counts the six segments ST, BEG, N1,
		/// N1, CTT and SE.
		/// </summary>
		const string X12 = "ISA*00*          *00*          *ZZ*SENDER         *ZZ*RECEIVER       *200101*1200*U*00401*000000001*0*P*>~" +
			"GS*PO*SENDER*RECEIVER*20200101*1200*1*X*004010~ST*850*0001~BEG*00*SA*PO555**20200101~N1*BY*Buyer Inc~N1*ST*Ship Site~CTT*2~SE*6*0001~GE*1*1~IEA*1*000000001~";

		[Fact]
		public void InterchangeIsAnalyzedReadMappedAndEnveloped()
		{
			byte[] bytes = Encoding.ASCII.GetBytes(X12);
			AnsiX12EntityAnalyzer analyzer = new AnsiX12EntityAnalyzer();
			analyzer.Initialize(new MemoryStream(bytes));
			Assert.True(analyzer.ReadNext());
			IEntityInterchange ic = (IEntityInterchange)analyzer.Current;
			// The sender URI joins the ISA qualifier and ID with *, with the fixed-width padding
			// trimmed off the ID.
			Assert.Equal("ZZ*SENDER", ic.Sender.Uri);
			Assert.Equal("000000001", ic.Reference);
			Assert.True(analyzer.ReadNext());
			IEntityDocument doc = (IEntityDocument)analyzer.Current;
			Assert.Equal("ixneVio.MappingObjects.AnsiX12.Messages.ORDERS.ORDERS", doc.TypeName);
			Assert.Equal("PO555", doc.DocNumber);
			// Offset is the position of the ST segment in the input; the character and byte
			// positions match because the text is ASCII.
			Assert.Equal(X12.IndexOf("ST*850"), doc.Offset);
			Assert.False(analyzer.ReadNext());

			AnsiX12ObjectReader reader = new AnsiX12ObjectReader(new MapObjectMeta(typeof(ORDERS)));
			reader.Initialize(new MemoryStream(bytes), Encoding.ASCII);
			MapObjectDocument source = (MapObjectDocument)reader.ReadNextObject();
			ORDERS order = (ORDERS)source.Root.Instance;
			// ISA08 keeps its fixed-width padding, hence Trim.
			Assert.Equal("RECEIVER", order.ISA.ISA08_I07.Trim());
			Assert.Equal("Ship Site", ((G_N1)order.G_N1[1]).N1.N102);

			Mapping m = new Mapping("850to855");
			m.SourceObjectType = typeof(ORDERS);
			m.TargetObjectType = typeof(ORDRSP);
			// GS02 and GS03 are swapped, so the response runs from receiver back to sender; quoted
			// text is a literal and @ reads a field of the source set.
			EdifactTests.Fill(m.RuleSet, "/ORDERS", "/ORDRSP",
				EdifactTests.Set("GS", "GS", EdifactTests.Rule("GS01", "'PR'"), EdifactTests.Rule("GS02", "@GS03"), EdifactTests.Rule("GS03", "@GS02"), EdifactTests.Rule("GS06", "@GS06")),
				EdifactTests.Set("ST", "ST", EdifactTests.Rule("ST01", "'855'"), EdifactTests.Rule("ST02", "@ST02")),
				EdifactTests.Set("BEG", "BAK", EdifactTests.Rule("BAK01", "'00'"), EdifactTests.Rule("BAK02", "'AC'"), EdifactTests.Rule("BAK03", "@BEG03"), EdifactTests.Rule("BAK04", "@BEG05")));
			MapObjectDocument target = EdifactTests.Run(m, source);

			MemoryStream output = new MemoryStream();
			AnsiX12ObjectWriter writer = new AnsiX12ObjectWriter();
			writer.Initialize(output, Encoding.ASCII);
			writer.WriteLinebreak = false;
			// The envelope takes sender ZZ*ME, receiver 01*YOU and reference 7; ME is padded to 15
			// with 13 spaces and YOU with 12.
			new AnsiX12Containerizer().AppendObject(null, EdifactTests.Interchange("ZZ*ME", "01*YOU", "7"), output, writer, target);
			// Any date and time are allowed in the ISA because the containerizer writes them
			// itself; 7 becomes control number 000000007, and GS04 and GS05 stay empty since no
			// rule fills them.
			Assert.Matches("^ISA\\*00\\* {10}\\*00\\* {10}\\*ZZ\\*ME {13}\\*01\\*YOU {12}\\*\\d{6}\\*\\d{4}\\*\\^\\*00403\\*000000007\\*0\\*P\\*>~" +
				"GS\\*PR\\*RECEIVER\\*SENDER\\*{3}1~ST\\*855\\*0001~BAK\\*00\\*AC\\*PO555\\*20200101~SE\\*4~GE\\*1\\*7~\r?\nIEA\\*1\\*000000007~\r?\n$",
				Encoding.ASCII.GetString(output.ToArray()));
		}

		[Fact]
		public void TwoShortTransactionSetsAreTwoDocuments()
		{
			// Keeps the ISA and GS segments of X12 and replaces the rest with two transaction
			// sets: PO1 with four N1 segments and PO2 with two.
			string x12 = X12.Substring(0, X12.IndexOf("ST*")) +
				"ST*850*0001~BEG*00*SA*PO1**20200101~N1*BY*A~N1*ST*B~N1*SU*C~N1*BT*D~CTT*4~SE*8*0001~" +
				"ST*850*0002~BEG*00*SA*PO2**20200101~N1*BY*A~N1*ST*B~CTT*2~SE*6*0002~GE*2*1~IEA*1*000000001~";
			AnsiX12EntityAnalyzer analyzer = new AnsiX12EntityAnalyzer();
			analyzer.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(x12)));
			// The first entity is the interchange; the two documents follow.
			Assert.True(analyzer.ReadNext());
			Assert.True(analyzer.ReadNext());
			Assert.Equal("PO1", ((IEntityDocument)analyzer.Current).DocNumber);
			Assert.True(analyzer.ReadNext());
			Assert.Equal("PO2", ((IEntityDocument)analyzer.Current).DocNumber);
			// The offset of the second set points at its own ST, not at the first.
			Assert.Equal(x12.IndexOf("ST*850*0002"), ((IEntityDocument)analyzer.Current).Offset);
			Assert.False(analyzer.ReadNext());
		}
	}
}
