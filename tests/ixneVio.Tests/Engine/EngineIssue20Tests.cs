using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ixneVio.Api;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Containerizers;
using ixneVio.ClassLib.Jobs;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS;
using Quavito.Eva.Core;
using Xunit;
using Application = ixneVio.Data.Application;
using EntityAnalyzer = ixneVio.Data.EntityAnalyzer;

namespace ixneVio.Tests.Engine
{
	public class EngineIssue20Tests
	{
		static void Link(WorkflowBox from, WorkflowBox to, Type handler)
		{
			from.AddOutPointer(new WorkflowPointer(handler.Name, from.FindOutDescriptor(handler), to.FindInDescriptor(handler)));
		}

		static Guid Store(Node node, Job job, params WorkflowBox[] boxes)
		{
			foreach (WorkflowBox box in boxes)
				job.AddItem(box);
			Link(job, boxes[0], typeof(RunHandler));
			JobDef jd = node.CreateJobDef();
			jd.Job = job;
			jd.SaveJob();
			return jd.Oid;
		}

		[Fact]
		public void DocumentsOfTwoInterchangesFromTwoSendersLeaveInTwoEnvelopes()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ix20" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "in"));
			Directory.CreateDirectory(Path.Combine(dir, "out"));
			File.WriteAllText(Path.Combine(dir, "in", "orders.edi"), EdifactTests.Edi + EdifactTests.Edi.Substring(EdifactTests.Edi.IndexOf("UNB")).Replace("4012345000009:14", "4000000000001:14"));
			Node node;
			Application app = Db.NewApp(out node);
			app.MessageStore = ServerDouble.Create<IMessageStore>(app);
			Guid oid;
			using (ITransaction tx = app.WriteTransaction())
			{
				MessageBox outbox = node.CreateMessageBox();
				outbox.Name = "Out";
				CoreChannel receiver = node.CreateChannel(typeof(HarddiskReceiveChannel));
				receiver.Name = "in";
				receiver.MessageBox = node.CreateMessageBox();
				receiver.MessageBox.Name = "In";
				receiver.MessageDirection = MessageDirection.Inbound;
				((HarddiskReceiveChannel)receiver.Channel).InputPath = Path.Combine(dir, "in");
				((HarddiskReceiveChannel)receiver.Channel).InputFileMask = "*.edi";
				CoreChannel sender = node.CreateChannel(typeof(HarddiskSendChannel));
				sender.Name = "out";
				sender.MessageBox = outbox;
				((HarddiskSendChannel)sender.Channel).OutputPath = Path.Combine(dir, "out");

				TypeRepository tr = (TypeRepository)app.CreatePart(typeof(TypeRepository), node);
				tr.Name = "Repo";
				FileTypeRecognizer recognizer = tr.CreateRecognizer();
				recognizer.Active = true;
				recognizer.Direction = MessageDirection.Inbound;
				recognizer.RecognizerTypeName = typeof(EdifactTypeRecognizer).FullName;
				EntityAnalyzer analyzer = tr.CreateEntityAnalyzer();
				analyzer.AnalyzerTypeName = typeof(EdifactEntityAnalyzer).FullName;
				analyzer.Recognizer = recognizer;
				analyzer.CoreObjectReader = tr.CreateObjectReader(typeof(EdifactReaderConfig));
				analyzer.CoreObjectReader.Name = "edifact";
				analyzer.PartnerIdentification = PartnerIdentificationType.None;
				EntityContainerizer containerizer = tr.CreateContainerizer();
				containerizer.Name = "edifact";
				containerizer.ContainerizerTypeName = typeof(EdifactContainerizer).FullName;
				containerizer.CoreObjectWriter = tr.CreateObjectWriter(typeof(EdifactWriterConfig));
				containerizer.CoreObjectWriter.Name = "edifact";
				EntityType orders = tr.CreateEntityType();
				orders.Name = "ORDERS";
				orders.EntityTypeName = typeof(ORDERS).FullName;
				orders.DefaultObjectReader = analyzer.CoreObjectReader;
				orders.DefaultContainerizer = containerizer;

				ChannelSender send = new ChannelSender();
				send.FixedChannelName = "out";
				Store(node, new Job("Send"), send);
				ChannelReceiver receive = new ChannelReceiver();
				receive.ChannelName = "in";
				ixneVio.ClassLib.EntityAnalyzer analyze = new ixneVio.ClassLib.EntityAnalyzer();
				EntitySelector select = new EntitySelector();
				select.SelectEntityTypeName = "ORDERS";
				EntityLoader load = new EntityLoader();
				EntityMessageCreator create = new EntityMessageCreator();
				create.MsgBoxName = "Out";
				DelegatorJob delegateSend = new DelegatorJob();
				delegateSend.DelegateJob = "Send";
				delegateSend.UseOutputMessages = true;
				delegateSend.StartImmdediately = true;
				Link(receive, analyze, typeof(RunHandler));
				Link(analyze, select, typeof(RunHandler));
				Link(select, delegateSend, typeof(RunHandler));
				Link(select, load, typeof(EntitiesSelected));
				Link(load, create, typeof(EntityObjectHandler));
				oid = Store(node, new Job("Convert"), receive, analyze, select, load, create, delegateSend);
				tx.Commit();
			}
			ProcessEnvironment pe = new ProcessEnvironment(ServerDouble.Create<IeBSession>(app));
			pe.Initialize(app);
			ManualResetEvent done = new ManualResetEvent(false);
			pe.OnEndRun += delegate { done.Set(); };
			pe.RunJob(new JobSpec(oid));
			Assert.True(done.WaitOne(60000));

			string[] sent = Directory.GetFiles(Path.Combine(dir, "out"));
			// Each file: its envelope's sender, the documents in it, its trailer.
			Assert.Equal(new string[] { "UNB+UNOC:3+4000000000001:14 UNH UNH UNZ+2", "UNB+UNOC:3+4012345000009:14 UNH UNH UNZ+2" },
				sent.Select(f => string.Join(" ", Regex.Matches(File.ReadAllText(f), "UNB\\+UNOC:3\\+[^+]+|UNH|UNZ\\+2").Cast<Match>().Select(m => m.Value))).OrderBy(e => e));
		}

		[Fact]
		public void TwoShortTransactionSetsAreTwoDocuments()
		{
			string x12 = "ISA*00*          *00*          *ZZ*SENDER         *ZZ*RECEIVER       *200101*1200*U*00401*000000001*0*P*>~GS*PO*SENDER*RECEIVER*20200101*1200*1*X*004010~" +
				"ST*850*0001~BEG*00*SA*PO1**20200101~N1*BY*A~N1*ST*B~N1*SU*C~N1*BT*D~CTT*4~SE*8*0001~" +
				"ST*850*0002~BEG*00*SA*PO2**20200101~N1*BY*A~N1*ST*B~CTT*2~SE*6*0002~GE*2*1~IEA*1*000000001~";
			AnsiX12EntityAnalyzer analyzer = new AnsiX12EntityAnalyzer();
			analyzer.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(x12)));
			Assert.True(analyzer.ReadNext());
			Assert.True(analyzer.ReadNext());
			Assert.Equal("PO1", ((IEntityDocument)analyzer.Current).DocNumber);
			Assert.True(analyzer.ReadNext());
			Assert.Equal("PO2", ((IEntityDocument)analyzer.Current).DocNumber);
			Assert.Equal(x12.IndexOf("ST*850*0002"), ((IEntityDocument)analyzer.Current).Offset);
			Assert.False(analyzer.ReadNext());
		}

		static string Write(IObjectWriter writer, MapObjectDocument doc)
		{
			MemoryStream s = new MemoryStream();
			writer.Initialize(s, Encoding.ASCII);
			writer.WriteObject(doc);
			return Encoding.ASCII.GetString(s.ToArray()).Replace("\r\n", "\n");
		}

		static Invoice Read(IObjectReader reader, string text)
		{
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes(text)), Encoding.ASCII);
			return (Invoice)((MapObjectDocument)reader.ReadNextObject(typeof(Invoice))).Root.Instance;
		}

		static MapObjectDocument Invoice(int quantity)
		{
			SDFObjectReaderEx reader = new SDFObjectReaderEx();
			reader.SeperatorType = SdfSeperator.Semicolon;
			reader.Initialize(new MemoryStream(Encoding.ASCII.GetBytes("HEAD;INV1;20200131\nLINE;A1;5\nLINE;B2;" + quantity + "\n")), Encoding.ASCII);
			return (MapObjectDocument)reader.ReadNextObject(typeof(Invoice));
		}

		[Fact]
		public void XmlWithValuesAsElementTextIsReadBackWhole()
		{
			XmlObjectWriter writer = new XmlObjectWriter();
			writer.XMLBehaviour = XmlObjectWriter.XMLProperty.PropertyAsText;
			string xml = Write(writer, Invoice(12));
			Assert.Contains("<Quantity>12</Quantity>", xml);
			Invoice invoice = Read(new XmlObjectReader(), xml);
			Assert.Equal("20200131", invoice.HEAD.Date);
			Assert.Equal(2, invoice.LINE.Count);
			Assert.Equal(12, ((LINE)invoice.LINE[1]).Quantity);
		}

		[Fact]
		public void NegativeNumberIsPaddedAfterItsSignAndReadBack()
		{
			string text = Write(new FixedLengthObjectWriter(), Invoice(-3));
			Assert.Contains("LINEB2  -0003\n", text);
			FixedLengthObjectReaderEx reader = new FixedLengthObjectReaderEx();
			reader.RecordTagPosition = 0;
			reader.RecordTagLength = 4;
			Assert.Equal(-3, ((LINE)Read(reader, text).LINE[1]).Quantity);
		}
	}
}
