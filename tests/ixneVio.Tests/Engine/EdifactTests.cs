/*
 * Runs an EDIFACT D96A ORDERS interchange through the analyzer, the object reader, a mapping and
 * the containerizer. It also holds helpers the X12 tests share. Interchange builds envelope data,
 * Set, Fill and Rule assemble a tree of mapping rules, and Run executes a mapping and hands back
 * its first target document. The message classes declared in the MappingObjects namespace give the
 * reader and the mapping their source and target shapes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.Api.Segments;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Containerizers;
using ixneVio.ClassLib.Maps;
using Xunit;

// A message type plug-in as the product's ixneVio.MappingObjects.* assemblies hold them.
namespace ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS
{
	public class C002 : MapObjectItem { public string DE_1001; }
	public class C507 : MapObjectItem { public string DE_2005; public string DE_2380; public string DE_2379; }
	public class C082 : MapObjectItem { public string DE_3039; public string DE_1131; public string DE_3055; }
	/// <summary>
	/// Fields follow the segment's element order: in BGM+220+PO123+9, DG_C002.DE_1001 is 220,
	/// DE_1004 is PO123 and DE_1225 is 9.
	/// </summary>
	public class BGM : EdifactSegment { public C002 DG_C002; public string DE_1004; public string DE_1225; }
	public class DTM : EdifactSegment { public C507 DG_C507; }
	public class NAD : EdifactSegment { public string DE_3035; public C082 DG_C082; }
	/// <summary>
	/// Each NAD starts a new SG2 group because of MapTrigger.
	/// </summary>
	public class SG2 : MapObjectItem { [MapTrigger] public NAD NAD; }

	public class ORDERS : IMapObjectRoot, IMapObjectItem
	{
		[MapInterchangeRecord] public UNB UNB;
		public UNH UNH;
		public BGM BGM;
		[MapListType(typeof(DTM))] public ArrayList DTM;
		[MapListType(typeof(SG2))] public ArrayList SG_2;
		public UNT UNT;
	}

	public class ORDRSP : IMapObjectRoot, IMapObjectItem
	{
		[MapInterchangeRecord] public UNB UNB;
		public UNH UNH;
		public BGM BGM;
		[MapListType(typeof(DTM))] public ArrayList DTM;
		public UNT UNT;
	}
}

namespace ixneVio.Tests.Engine
{
	using ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS;

	public class EdifactTests
	{
		/// <summary>
		/// Two messages in one interchange; UNA sets : and + as separators, ? as release and ' as
		/// terminator, so ?+ in the second BGM is a literal plus; UNT+6+1 counts UNH, BGM, DTM, two
		/// NADs and UNT.
		/// </summary>
		internal const string Edi =
			"UNA:+.? 'UNB+UNOC:3+4012345000009:14+4098765000002:14+200101:1200+REF1'" +
			"UNH+1+ORDERS:D:96A:UN'BGM+220+PO123+9'DTM+137:20200131:102'NAD+BY+4012345000009::9'NAD+SU+4098765000002::9'UNT+6+1'" +
			"UNH+2+ORDERS:D:96A:UN'BGM+220+PO?+124+9'DTM+137:20200201:102'UNT+4+2'UNZ+2+REF1'";

		/// <summary>
		/// Plain envelope data for a containerizer: sender and recipient URIs plus the interchange
		/// reference.
		/// </summary>
		internal static SimpleInterchange Interchange(string sender, string recipient, string reference)
		{
			SimpleInterchange ic = new SimpleInterchange();
			ic.Sender = new SimpleInterchangeAddress();
			ic.Sender.Uri = sender;
			ic.Recipient = new SimpleInterchangeAddress();
			ic.Recipient.Uri = recipient;
			ic.Reference = reference;
			return ic;
		}

		internal static MappingRuleSet Set(string selection, string target, params IRuleExec[] items)
		{
			// Set starts from a new rule set, while Fill also serves an existing one such as
			// Mapping.RuleSet.
			return Fill(new MappingRuleSet(), selection, target, items);
		}

		internal static MappingRuleSet Fill(MappingRuleSet rs, string selection, string target, params IRuleExec[] items)
		{
			rs.Selection = selection;
			rs.Target = target;
			foreach (IRuleExec item in items)
			{
				// A MappingRule is added as a rule and any other item is cast to a nested rule
				// set; an item of another IRuleExec type throws InvalidCastException.
				if (item is MappingRule) rs.AddRule((MappingRule)item); else rs.AddRuleSet((MappingRuleSet)item);
			}
			return rs;
		}

		internal static MappingRule Rule(string target, string selection)
		{
			MappingRule r = new MappingRule();
			r.Target = target;
			r.Selection = selection;
			return r;
		}

		internal static MapObjectDocument Run(Mapping m, MapObjectDocument source)
		{
			// A new MappingContext is attached before InitializeExecute loads the source; when
			// Execute fails, the mapping's issues become the assertion message.
			m.Context = new MappingContext(m);
			m.InitializeExecute(source);
			Assert.True(m.Execute(), m.Issues.ToString());
			// Only the first target document is returned.
			return m.TargetDocumentSet[0];
		}

		[Fact]
		public void InterchangeIsAnalyzedReadMappedAndEnveloped()
		{
			byte[] bytes = Encoding.ASCII.GetBytes(Edi);
			EdifactEntityAnalyzer analyzer = new EdifactEntityAnalyzer();
			analyzer.Initialize(new MemoryStream(bytes));
			ArrayList entities = new ArrayList();
			while (analyzer.ReadNext())
				entities.Add(analyzer.Current);
			// One interchange plus one document per UNH gives three entities.
			Assert.Equal(3, entities.Count);
			IEntityInterchange ic = (IEntityInterchange)entities[0];
			// The URI joins ID, qualifier and an empty third component, hence the trailing colon.
			Assert.Equal("4012345000009:14:", ic.Sender.Uri);
			Assert.Equal("4098765000002:14:", ic.Recipient.Uri);
			Assert.Equal("REF1", ic.Reference);
			IEntityDocument d2 = (IEntityDocument)entities[2];
			Assert.Equal("ORDERS", d2.DocType);
			Assert.Equal("2", d2.Reference);
			// The release character is dropped, so PO?+124 reads as PO+124.
			Assert.Equal("PO+124", d2.DocNumber);
			Assert.Equal("ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS", d2.TypeName);
			Assert.Equal(Edi.IndexOf("UNH+2"), d2.Offset);

			EdifactObjectReader reader = new EdifactObjectReader(new MapObjectMeta(typeof(ORDERS)));
			reader.Initialize(new MemoryStream(bytes), Encoding.ASCII);
			MapObjectDocument doc = (MapObjectDocument)reader.ReadNextObject();
			ORDERS order = (ORDERS)doc.Root.Instance;
			// Only the first message is read; its two NAD segments give two SG2 groups.
			Assert.Equal(2, order.SG_2.Count);
			Assert.Equal("4098765000002", ((SG2)order.SG_2[1]).NAD.DG_C082.DE_3039);

			Mapping m = new Mapping("ORDERS2ORDRSP");
			m.SourceObjectType = typeof(ORDERS);
			m.TargetObjectType = typeof(ORDRSP);
			Fill(m.RuleSet, "/ORDERS", "/ORDRSP",
				Set("UNH", "UNH", Rule("DE_0062", "@DE_0062"),
					Set("DG_S009", "DG_S009", Rule("DE_0065", "'ORDRSP'"), Rule("DE_0052", "@DE_0052"), Rule("DE_0054", "@DE_0054"), Rule("DE_0051", "@DE_0051"))),
				Set("BGM", "BGM", Rule("DE_1004", "PadString(@DE_1004, 8, 'r', '0')"), Set("DG_C002", "DG_C002", Rule("DE_1001", "'231'"))),
				Set("DTM", "DTM", Set("DG_C507", "DG_C507", Rule("DE_2005", "@DE_2005"), Rule("DE_2380", "AddDatesTimes('2020-01-31', 1)"), Rule("DE_2379", "@DE_2379"))));
			MapObjectDocument target = Run(m, doc);

			MemoryStream output = new MemoryStream();
			EdifactObjectWriter writer = new EdifactObjectWriter();
			writer.WriteLinebreak = false;
			writer.Initialize(output, Encoding.ASCII);
			new EdifactContainerizer().AppendObject(null, Interchange("SENDERID:14", "RECIPID:ZZ", "REF7"), output, writer, target);
			string edi = Encoding.ASCII.GetString(output.ToArray());
			// The expected day is built the same culture-dependent way and escaped, since short
			// dates may contain regex characters.
			string day = System.Text.RegularExpressions.Regex.Escape(DateTime.Parse("2020-02-01").ToShortDateString());
			// \d{6}:\d{4} allows the current date and time the containerizer writes; UNT+4+1
			// counts UNH, BGM, DTM and UNT, and UNZ+1 counts the one message.
			Assert.Matches("^UNA:\\+\\.\\? 'UNB\\+UNOC:3\\+SENDERID:14\\+RECIPID:ZZ\\+\\d{6}:\\d{4}\\+REF7'" +
				"UNH\\+1\\+ORDRSP:D:96A:UN'BGM\\+231\\+PO123000'DTM\\+137:" + day + ":102'UNT\\+4\\+1'UNZ\\+1\\+REF7'$", edi);
		}
	}
}
