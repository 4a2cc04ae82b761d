/*
 * Builds a node A with a type repository, a channel bound to a message box, a trading partner with
 * an address, and a lookup table type with its value provider. Each kind is exported through its
 * ImportExport class, passed through an XML write and read by Dump, and imported into the node B
 * that Db.NewApp returns. The assertions on B check names and settings. They also check that
 * references between imported objects point at B's own objects and not at A's.
 */
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Containerizers;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using ixneVio.ImportExport;
using Quavito.Eva.Core;
using Xunit;
using Application = ixneVio.Data.Application;

namespace ixneVio.Tests.Engine
{
	public class ImportExportTests
	{
		/// <summary>
		/// Written to an XML dump file and read back, as the configuration's export and import do.
		/// </summary>
		static T Dump<T>(T external) where T : IMapObjectRoot
		{
			// Writer and reader get null for the encoding; the written bytes are copied into a new
			// stream so that reading starts at position 0.
			MemoryStream s = new MemoryStream();
			IObjectWriter writer = new XmlObjectWriter();
			writer.Initialize(s, null);
			writer.WriteObject(new MapObjectDocument(external));
			IObjectReader reader = new XmlObjectReader();
			reader.Initialize(new MemoryStream(s.ToArray()), null);
			// ReadNextObject is told the expected root type, and the root instance is cast back to
			// it.
			return (T)((MapObjectDocument)reader.ReadNextObject(typeof(T))).Root.Instance;
		}

		static object Find(Application app, IEnumerable set, string name)
		{
			// Looks up by the Name property in the given set; a missing object fails the test
			// here, not later with a null.
			object o = app.FindObject(set, "Name", name);
			Assert.NotNull(o);
			return o;
		}

		[Fact]
		public void DefinitionsAreExportedAndImportedIntoAnotherNode()
		{
			Node a, b;
			// b is the System node made by NewApp; A is added to the same database.
			Application app = Db.NewApp(out b);
			TypeRepository tr;
			CoreChannel channel;
			Partner partner;
			LookupTableType ltt;
			LookupTableValueProvider provider;
			using (ITransaction tx = app.WriteTransaction())
			{
				a = (Node)app.CreateInstance(typeof(Node));
				a.Name = "A";
				// A part created with A as owner; A's repository, reader, writer and the rest hang
				// off it.
				tr = (TypeRepository)app.CreatePart(typeof(TypeRepository), a);
				tr.Name = "Repo";
				CoreObjectReader reader = tr.CreateObjectReader(typeof(SdfReaderConfig));
				reader.Name = "csv";
				((SdfReaderConfig)reader.ReaderConfig).Seperator = SdfSeperator.Pipe;
				CoreObjectWriter writer = tr.CreateObjectWriter(typeof(EdifactWriterConfig));
				writer.Name = "edi";
				FileTypeRecognizer recognizer = tr.CreateRecognizer();
				recognizer.Name = "rec";
				recognizer.FileMask = "*.csv";
				recognizer.RecognizerTypeName = typeof(TextFileRecognizer).FullName;
				EntityAnalyzer analyzer = tr.CreateEntityAnalyzer();
				analyzer.Name = "ana";
				analyzer.AnalyzerTypeName = typeof(FlatFileAnalyzer).FullName;
				// The analyzer refers to the repository's own recognizer and reader; after import
				// it must refer to the imported recognizer, the very object in repo.Recognizers.
				analyzer.Recognizer = recognizer;
				analyzer.CoreObjectReader = reader;
				EntityContainerizer containerizer = tr.CreateContainerizer();
				containerizer.Name = "env";
				containerizer.CoreObjectWriter = writer;
				containerizer.ContainerizerTypeName = typeof(EdifactContainerizer).FullName;
				EntityType type = tr.CreateEntityType();
				type.Name = "Invoice";
				type.EntityTypeName = typeof(Invoice).FullName;
				type.DefaultContainerizer = containerizer;

				MessageBox box = a.CreateMessageBox();
				box.Name = "In";
				// B gets its own box named In beforehand, and the imported channel is expected to
				// point at this existing box.
				b.CreateMessageBox().Name = "In";
				channel = a.CreateChannel(typeof(HarddiskReceiveChannel));
				channel.Name = "disk";
				channel.MessageBox = box;
				((HarddiskReceiveChannel)channel.Channel).InputPath = "/data/in";
				partner = a.CreateTradingPartner();
				partner.Name = "ACME";
				partner.CreateAddress(AddressType.EdifactUNB).Uri = "4012345000009";

				provider = a.CreateLookupTableValueProvider();
				provider.Name = "units";
				ltt = a.CreateLookupTableType();
				ltt.Name = "Units";
				ltt.ValueProvider = provider;
				// The table comes from the type and the entry from the table; the table is named
				// through the entry's back reference.
				LookupTableEntry entry = ltt.CreateLookupTable().CreateEntry();
				entry.LookupTable.Name = "Default";
				entry.Key = "PCE";
				entry.Val = "ST";
				tx.Commit();
			}

			// Exports take a list of the chosen objects and the application; the imports below
			// only need the target node.
			ExternalTypeRepository repositories = Dump(new ImportExportRepository(new ArrayList { tr }, app).ExportRepository());
			ExternalChannel channels = Dump(new ImportExportChannel(new ArrayList { channel }, app).ExportChannels());
			ExternalPartner partners = Dump(new ImportExportPartner(new ArrayList { partner }, app).ExportPartner());
			ExternalValueProvider providers = Dump(new ImportExportValueProvider(new ArrayList { provider }, app).ExportValueProvider());
			ExternalLookupTable tables = Dump(new ImportExportLookupTable(new ArrayList { ltt }, app).ExportLookupTable());
			new ImportExportRepository(b).ImportRepository(repositories);
			new ImportExportChannel(b).ImportChannels(channels);
			new ImportExportPartner(b).ImportPartner(partners);
			new ImportExportValueProvider(b).ImportValueProvider(providers);
			new ImportExportLookupTable(b).ImportLookupTable(tables);

			using (app.ReadTransaction())
			{
				TypeRepository repo = (TypeRepository)Find(app, b.Repositories, "Repo");
				EntityAnalyzer analyzer = (EntityAnalyzer)Find(app, repo.Analyzers, "ana");
				Assert.Same(Find(app, repo.Recognizers, "rec"), analyzer.Recognizer);
				// The pipe separator set in the reader config survives the round trip.
				Assert.Equal(SdfSeperator.Pipe, ((SdfReaderConfig)analyzer.CoreObjectReader.ReaderConfig).Seperator);
				EntityType type = (EntityType)Find(app, repo.EntityTypes, "Invoice");
				Assert.Equal("edi", type.DefaultContainerizer.CoreObjectWriter.Name);
				// The writer config keeps its concrete type, not just the writer's name.
				Assert.IsType<EdifactWriterConfig>(type.DefaultContainerizer.CoreObjectWriter.WriterConfig);

				CoreChannel imported = (CoreChannel)Find(app, b.Channels, "disk");
				Assert.Equal("/data/in", ((HarddiskReceiveChannel)imported.Channel).InputPath);
				Assert.Same(Find(app, b.MessageBoxes, "In"), imported.MessageBox);
				Partner acme = (Partner)Find(app, b.AllPartners, "ACME");
				Assert.Equal("4012345000009", ((AddressBase)acme.Addresses[0]).Uri);
				LookupTable table = (LookupTable)Find(app, ((LookupTableType)Find(app, b.LookupTableTypes, "Units")).LookupTables, "Default");
				Assert.Equal("ST", table.FindEntry("PCE").Val);
			}
		}
	}
}
