/*
 * Runs stored jobs end to end on a node whose Harddisk channels point at a fresh temp folder, then
 * checks what the run left behind. Setup writes the input files and builds the channels, an
 * EDIFACT type repository and a stored "Send" job. Run stores a "Convert" job that receives,
 * analyses, selects ORDERS and loads them, chains the test's extra boxes after the loader and
 * delegates created messages to "Send", then waits for the end of the run. ServerDouble answers
 * session and message store calls and keeps attachment content as files in its own temp folder.
 * The tests then check the in and out folders, the process state, tasks and attachments, and one
 * test drives a FileListener directly.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using System.Threading;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Containerizers;
using ixneVio.ClassLib.Jobs;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS;
using Quavito.Eva.Core;
using Stimulsoft.Report;
using Xunit;
using Application = ixneVio.Data.Application;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using EntityAnalyzer = ixneVio.Data.EntityAnalyzer;

namespace ixneVio.Tests.Engine
{
	/// <summary>
	/// The server's part for a process environment (its session) and for attachments (its message
	/// store), answering only the members the jobs use.
	/// </summary>
	internal class ServerDouble : RealProxy
	{
		readonly Application _app;
		/// <summary>
		/// A folder per proxy, named with a fresh Guid, so two applications never share attachment
		/// files; it is created only when a stream for writing is first opened.
		/// </summary>
		readonly string _store = Path.Combine(Path.GetTempPath(), "ixstore" + Guid.NewGuid().ToString("N"));

		ServerDouble(Type t, Application app) : base(t) { _app = app; }

		/// <summary>
		/// The transparent proxy can be cast to T, and every member called on it is routed to
		/// Invoke below.
		/// </summary>
		internal static T Create<T>(Application app) { return (T)new ServerDouble(typeof(T), app).GetTransparentProxy(); }

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object[] a = call.Args;
			object result = null;
			// The backing file is named after the attachment's Oid in "N" format (32 hex digits,
			// no dashes), and is worked out only when the first argument is an IAttachment.
			string file = a.Length > 0 && a[0] is IAttachment ? Path.Combine(_store, ((IAttachment)a[0]).Oid.ToString("N")) : null;
			// Property getters arrive as "get_" plus the property name; any member not listed gets
			// a null return value.
			switch (call.MethodName)
			{
				case "get_App": result = _app; break;
				case "get_Node": result = _app.Node; break;
				case "get_LogContext": result = LogMan.CreateLogContext("Test", ""); break;
				// Locks are always granted and UnlockMessages reports that none were released.
				case "LockMessage": case "SetLock": result = true; break;
				case "UnlockMessages": result = 0; break;
				// OpenCreationStream creates or truncates the file, while OpenStream below keeps
				// existing content by opening or creating it.
				case "OpenCreationStream": Directory.CreateDirectory(_store); result = File.Create(file); break;
				case "OpenReadStream": case "OpenOriginalReadStream": result = File.OpenRead(file); break;
				case "OpenStream": Directory.CreateDirectory(_store); result = new FileStream(file, FileMode.OpenOrCreate); break;
				case "FileExists": result = File.Exists(file); break;
			}
			// No out arguments are returned; the caller's logical call context is passed back
			// unchanged.
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}
	}

	/// <summary>
	/// Hands each object on without its source document, as an object made without one arrives.
	/// </summary>
	[Serializable]
	public class SourceDropper : WorkflowBox
	{
		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnEntityObject;

		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntityObject(object sender, EntityObjectArgs args)
		{
			// Raises the event with a null source document but the same object, which is what
			// ObjectsWithoutSourceDocumentShareAContainerPerInputFile relies on.
			ExecutionHelper.Execute(this, OnEntityObject, new EntityObjectArgs(null, args.DocObject));
		}
	}

	/// <summary>
	/// An event whose connection the peer has already reset, so releasing it throws.
	/// </summary>
	public class ResetEvent : IListenerEvent, IDisposable
	{
		public void Dispose()
		{
			// Any code that releases this event gets an IOException instead of a normal return.
			throw new IOException("Connection reset by peer");
		}
	}

	public class JobTests
	{
		static void Link(WorkflowBox from, WorkflowBox to, Type handler)
		{
			// The pointer is named after the handler type and joins from's out descriptor to to's
			// in descriptor for that type; Link(job, box) wires the job's own start output to its
			// first box.
			from.AddOutPointer(new WorkflowPointer(handler.Name, from.FindOutDescriptor(handler), to.FindInDescriptor(handler)));
		}

		/// <summary>
		/// Both callers call this inside a write transaction and commit it afterwards.
		/// </summary>
		static JobDef Store(Node node, Job job)
		{
			JobDef jd = node.CreateJobDef();
			jd.Job = job;
			jd.SaveJob();
			return jd;
		}

		static CoreChannel Channel(Node node, string name, Type type, MessageBox box)
		{
			CoreChannel channel = node.CreateChannel(type);
			channel.Name = name;
			channel.MessageBox = box;
			return channel;
		}

		/// <summary>
		/// A node with an inbound and an outbound Harddisk channel on dir/in and dir/out, an EDIFACT
		/// type repository, and a stored job "Send" that sends the messages handed to it.
		/// </summary>
		static Application Setup(string dir, out Node node, params string[] files)
		{
			Directory.CreateDirectory(Path.Combine(dir, "in"));
			Directory.CreateDirectory(Path.Combine(dir, "out"));
			// files holds name and content pairs, e.g. "order.edi", Edi, "broken.edi", "UNA:+."
			// writes two files; an odd count throws at files[i + 1].
			for (int i = 0; i < files.Length; i += 2)
				File.WriteAllText(Path.Combine(dir, "in", files[i]), files[i + 1]);
			Application app = Db.NewApp(out node);
			// Attachment streams go through the proxy, so received content lands in the proxy's
			// temp folder.
			app.MessageStore = ServerDouble.Create<IMessageStore>(app);
			using (ITransaction tx = app.WriteTransaction())
			{
				MessageBox inbox = node.CreateMessageBox();
				inbox.Name = "In";
				MessageBox outbox = node.CreateMessageBox();
				outbox.Name = "Out";
				CoreChannel receiver = Channel(node, "in", typeof(HarddiskReceiveChannel), inbox);
				receiver.MessageDirection = MessageDirection.Inbound;
				// ZipsWithAStoredEntryOrWithTwoEntriesAreReceived checks this setting: an archive
				// with one entry is unpacked and one with two entries is kept as it came.
				receiver.AutoUncompress = AutoUncompressHandling.UncompressIfSingleFileContent;
				((HarddiskReceiveChannel)receiver.Channel).InputPath = Path.Combine(dir, "in");
				((HarddiskReceiveChannel)receiver.Channel).InputFileMask = "*.edi";
				((HarddiskReceiveChannel)receiver.Channel).FileHandling = FileHandling.Delete;
				CoreChannel sender = Channel(node, "out", typeof(HarddiskSendChannel), outbox);
				((HarddiskSendChannel)sender.Channel).OutputPath = Path.Combine(dir, "out");

				// The edifact reader reads ORDERS and the analyzer uses it with the inbound
				// EDIFACT recognizer; Invoice objects are written by the plain containerizer
				// through the semicolon CSV writer.
				TypeRepository tr = (TypeRepository)app.CreatePart(typeof(TypeRepository), node);
				tr.Name = "Repo";
				CoreObjectReader reader = tr.CreateObjectReader(typeof(EdifactReaderConfig));
				reader.Name = "edifact";
				CoreObjectWriter writer = tr.CreateObjectWriter(typeof(SdfWriterConfig));
				writer.Name = "csv";
				((SdfWriterConfig)writer.WriterConfig).Seperator = SdfSeperator.Semicolon;
				FileTypeRecognizer recognizer = tr.CreateRecognizer();
				recognizer.Active = true;
				recognizer.Direction = MessageDirection.Inbound;
				recognizer.RecognizerTypeName = typeof(EdifactTypeRecognizer).FullName;
				EntityAnalyzer analyzer = tr.CreateEntityAnalyzer();
				analyzer.AnalyzerTypeName = typeof(EdifactEntityAnalyzer).FullName;
				analyzer.Recognizer = recognizer;
				analyzer.CoreObjectReader = reader;
				analyzer.PartnerIdentification = PartnerIdentificationType.None;
				EntityContainerizer containerizer = tr.CreateContainerizer();
				containerizer.Name = "plain";
				containerizer.ContainerizerTypeName = typeof(PlainContainerizer).FullName;
				containerizer.CoreObjectWriter = writer;
				EntityType orders = tr.CreateEntityType();
				orders.Name = "ORDERS";
				orders.EntityTypeName = typeof(ORDERS).FullName;
				orders.DefaultObjectReader = reader;
				EntityType invoice = tr.CreateEntityType();
				invoice.Name = "Invoice";
				invoice.EntityTypeName = typeof(Invoice).FullName;
				invoice.DefaultContainerizer = containerizer;

				// "Send" passes its start signal to a ChannelSender fixed to the "out" channel, so
				// every message delegated to it ends up in dir/out.
				Job send = new Job("Send");
				ChannelSender channelSender = new ChannelSender();
				channelSender.FixedChannelName = "out";
				send.AddItem(channelSender);
				Link(send, channelSender, typeof(RunHandler));
				Store(node, send);
				tx.Commit();
			}
			return app;
		}

		/// <summary>
		/// Stores a job that receives, analyses, selects and loads the ORDERS documents, hands them
		/// through the given boxes and delegates the created messages to "Send"; then runs it as
		/// the server does.
		/// </summary>
		static ProcessEnvironment Run(Application app, Node node, params WorkflowBox[] boxes)
		{
			Guid oid;
			using (ITransaction tx = app.WriteTransaction())
			{
				Job job = new Job("Convert");
				ChannelReceiver receive = new ChannelReceiver();
				receive.ChannelName = "in";
				ixneVio.ClassLib.EntityAnalyzer analyze = new ixneVio.ClassLib.EntityAnalyzer();
				EntitySelector select = new EntitySelector();
				select.SelectEntityTypeName = "ORDERS";
				EntityLoader load = new EntityLoader();
				DelegatorJob delegateSend = new DelegatorJob();
				delegateSend.DelegateJob = "Send";
				delegateSend.UseOutputMessages = true;
				delegateSend.StartImmdediately = true;
				// Every box must be added to the job before it is linked.
				foreach (WorkflowBox box in new WorkflowBox[] { receive, analyze, select, load, delegateSend })
					job.AddItem(box);
				Link(job, receive, typeof(RunHandler));
				Link(receive, analyze, typeof(RunHandler));
				Link(analyze, select, typeof(RunHandler));
				// The selector starts the delegator through RunHandler and hands the selected
				// entities to the loader through EntitiesSelected.
				Link(select, delegateSend, typeof(RunHandler));
				Link(select, load, typeof(EntitiesSelected));
				// Extra boxes form one chain after the loader, joined by EntityObjectHandler; with
				// no boxes the loaded objects go nowhere further.
				WorkflowBox previous = load;
				foreach (WorkflowBox box in boxes)
				{
					job.AddItem(box);
					Link(previous, box, typeof(EntityObjectHandler));
					previous = box;
				}
				oid = Store(node, job).Oid;
				tx.Commit();
			}
			// The session is the proxy, so the environment reads the application, node and log
			// context from it.
			ProcessEnvironment pe = new ProcessEnvironment(ServerDouble.Create<IeBSession>(app));
			pe.Initialize(app);
			ManualResetEvent done = new ManualResetEvent(false);
			// The handler is attached before RunJob so an end that comes quickly is not missed.
			pe.OnEndRun += delegate { done.Set(); };
			pe.RunJob(new JobSpec(oid));
			// Fails the test if the run has not ended within 60 seconds.
			Assert.True(done.WaitOne(60000));
			return pe;
		}

		[Fact]
		public void StoredJobReceivesConvertsAndSendsFiles()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			// "broken.edi" holds only a UNA header, which the analyzer cannot recognize, while
			// "order.edi" holds the sample ORDERS interchange.
			Application app = Setup(dir, out node, "order.edi", EdifactTests.Edi, "broken.edi", "UNA:+.");
			using (ITransaction tx = app.WriteTransaction())
			{
				Mapping m = new Mapping("ORDERS2Invoice");
				m.SourceObjectType = typeof(ORDERS);
				m.TargetObjectType = typeof(Invoice);
				// BGM segments become HEAD records whose Number comes from DE_1004 and whose Date
				// comes from DE_2380 of the sibling DTM segment.
				EdifactTests.Fill(m.RuleSet, "/ORDERS", "/Invoice",
					EdifactTests.Set("BGM", "HEAD", EdifactTests.Rule("Number", "@DE_1004"), EdifactTests.Rule("Date", "../DTM/DG_C507/@DE_2380")));
				MapDef map = node.CreateMapping();
				map.Mapping = m;
				map.SaveMapping();
				map.Name = "ORDERS2Invoice";
				tx.Commit();
			}
			EntityTransformer transform = new EntityTransformer();
			transform.MappingName = "ORDERS2Invoice";
			EntityMessageCreator create = new EntityMessageCreator();
			create.MsgBoxName = "Out";
			ProcessEnvironment pe = Run(app, node, transform, create);

			// Both input files are deleted, the broken one included, because the inbound channel's
			// FileHandling is Delete.
			Assert.Equal(new string[0], Directory.GetFiles(Path.Combine(dir, "in")));
			string[] sent = Directory.GetFiles(Path.Combine(dir, "out"));
			Assert.Single(sent);
			// One out file with one HEAD line per ORDERS document; carriage returns are removed so
			// line endings don't affect the comparison.
			Assert.Equal("HEAD;PO123;20200131\nHEAD;PO+124;20200201", File.ReadAllText(sent[0]).Trim().Replace("\r", ""));
			using (app.ReadTransaction())
			{
				// The broken file makes the run end DoneWithErrors and leaves exactly one task
				// saying its content could not be analysed.
				Assert.Equal(ProcessingState.DoneWithErrors, pe.ProcessInstance.State);
				Task task = (Task)Assert.Single(node.Tasks);
				Assert.Equal(TaskMessage.UnableToAnalyseContent, task.TaskMessage);
			}
		}

		[Fact]
		public void ReportIsRenderedForEachDocumentOfAZippedFileAndSent()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			Application app = Setup(dir, out node);
			// The gzip file keeps the .edi name so the channel's "*.edi" mask still picks it up.
			using (Stream gz = new System.IO.Compression.GZipStream(File.Create(Path.Combine(dir, "in", "order.edi")), System.IO.Compression.CompressionMode.Compress))
			{
				byte[] edi = System.Text.Encoding.ASCII.GetBytes(EdifactTests.Edi);
				gz.Write(edi, 0, edi.Length);
			}
			using (ITransaction tx = app.WriteTransaction())
			{
				Reports report = node.CreateReports();
				report.Name = "Orders";
				report.SourceType = typeof(ORDERS).FullName;
				// ${DocumentNumber} is filled in per document, so each document's export gets its
				// own file name.
				report.Output = "ORDERS_${DocumentNumber}.csv";
				// An empty report layout is enough; the test checks only file names and that the
				// output is not empty.
				report.ReportData = new StiReport().SaveToByteArray();
				tx.Commit();
			}
			ReportGenerator generate = new ReportGenerator();
			generate.ReportName = "Orders";
			ReportMessageCreator create = new ReportMessageCreator();
			create.MsgBoxName = "Out";
			create.OutType = ReportMessageCreator.ReportOutputType.CSV;
			ProcessEnvironment pe = Run(app, node, generate, create);

			// One exported report per document, in the file the report's Output names.
			string[] sent = Array.ConvertAll(Directory.GetFiles(Path.Combine(dir, "out")), Path.GetFileName);
			// Ordinal order puts '+' (0x2B) before '1' (0x31), which is why "ORDERS_PO+124.csv"
			// comes first.
			Array.Sort(sent, StringComparer.Ordinal);
			Assert.Equal(new string[] { "ORDERS_PO+124.csv", "ORDERS_PO123.csv" }, sent);
			Assert.NotEqual(0, new FileInfo(Path.Combine(dir, "out", sent[0])).Length);
			using (app.ReadTransaction())
				Assert.Equal(ProcessingState.SuccessfullyDone, pe.ProcessInstance.State);
		}

		/// <summary>
		/// Every entry holds the same sample EDI text; stored entries are written uncompressed.
		/// </summary>
		static void Zip(string file, bool stored, params string[] names)
		{
			using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(file)))
			{
				byte[] edi = System.Text.Encoding.ASCII.GetBytes(EdifactTests.Edi);
				foreach (string name in names)
				{
					ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(name);
					if (stored)
						entry.CompressionMethod = ICSharpCode.SharpZipLib.Zip.CompressionMethod.Stored;
					zip.PutNextEntry(entry);
					zip.Write(edi, 0, edi.Length);
				}
			}
		}

		[Fact]
		public void ZipsWithAStoredEntryOrWithTwoEntriesAreReceived()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			Application app = Setup(dir, out node);
			Zip(Path.Combine(dir, "in", "stored.edi"), true, "order.edi");
			Zip(Path.Combine(dir, "in", "two.edi"), false, "a.edi", "b.edi");
			// The archive's size is read now because the run deletes the input file.
			long packed = new FileInfo(Path.Combine(dir, "in", "two.edi")).Length;
			Run(app, node);

			// The stored entry is unpacked under its own name; the archive of two entries is
			// kept as it came.
			Assert.Equal(new string[0], Directory.GetFiles(Path.Combine(dir, "in")));
			// Each attachment as "name size": the single stored entry shows up under its entry
			// name with the text's length (ASCII, so one byte per character), the two-entry
			// archive under its own name with its packed size.
			using (app.ReadTransaction())
				Assert.Equal(new string[] { "order.edi " + EdifactTests.Edi.Length, "two.edi " + packed },
					app.CreateQuery(typeof(Attachment)).Execute().Cast<Attachment>().Select(a => a.Filename + " " + a.Size).OrderBy(a => a));
		}

		[Fact]
		public void DocumentsOfTwoInterchangesFromTwoSendersLeaveInTwoEnvelopes()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			// The second interchange repeats the sample from its UNB segment on, with the sender
			// identification replaced, giving one file with two interchanges from two senders.
			Application app = Setup(dir, out node, "orders.edi", EdifactTests.Edi + EdifactTests.Edi.Substring(EdifactTests.Edi.IndexOf("UNB")).Replace("4012345000009:14", "4000000000001:14"));
			using (ITransaction tx = app.WriteTransaction())
			{
				TypeRepository tr = (TypeRepository)Assert.Single(node.Repositories);
				EntityContainerizer containerizer = tr.CreateContainerizer();
				containerizer.Name = "edifact";
				containerizer.ContainerizerTypeName = typeof(EdifactContainerizer).FullName;
				containerizer.CoreObjectWriter = tr.CreateObjectWriter(typeof(EdifactWriterConfig));
				containerizer.CoreObjectWriter.Name = "edifact";
				// ORDERS documents are now written back as EDIFACT instead of CSV.
				foreach (EntityType type in tr.EntityTypes)
					if (type.Name == "ORDERS") type.DefaultContainerizer = containerizer;
				tx.Commit();
			}
			EntityMessageCreator create = new EntityMessageCreator();
			create.MsgBoxName = "Out";
			Run(app, node, create);

			// Each file: its envelope's sender, the documents in it, its trailer.
			string[] sent = Directory.GetFiles(Path.Combine(dir, "out"));
			// Each out file is reduced to its UNB sender, its UNH headers and its UNZ+2 trailer;
			// the two results are sorted so the order of the out files doesn't matter.
			Assert.Equal(new string[] { "UNB+UNOC:3+4000000000001:14 UNH UNH UNZ+2", "UNB+UNOC:3+4012345000009:14 UNH UNH UNZ+2" },
				sent.Select(f => string.Join(" ", Regex.Matches(File.ReadAllText(f), "UNB\\+UNOC:3\\+[^+]+|UNH|UNZ\\+2").Cast<Match>().Select(m => m.Value))).OrderBy(e => e));
		}

		[Fact]
		public void ObjectsWithoutSourceDocumentShareAContainerPerInputFile()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			Application app = Setup(dir, out node, "order.edi", EdifactTests.Edi);
			using (ITransaction tx = app.WriteTransaction())
			{
				TypeRepository tr = (TypeRepository)Assert.Single(node.Repositories);
				// The Invoice type's plain containerizer is switched to one container per input
				// file and reused for ORDERS.
				EntityContainerizer plain = tr.EntityTypes.Cast<EntityType>().First(t => t.Name == "Invoice").DefaultContainerizer;
				plain.Scope = ContainerizationScope.PerInputFile;
				tr.EntityTypes.Cast<EntityType>().First(t => t.Name == "ORDERS").DefaultContainerizer = plain;
				tx.Commit();
			}
			EntityMessageCreator create = new EntityMessageCreator();
			create.MsgBoxName = "Out";
			// SourceDropper sits between the loader and the message creator, so the creator gets
			// objects without a source document.
			Run(app, node, new SourceDropper(), create);

			// Both documents of the file in one container.
			string sent = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(dir, "out"))));
			// Each ORDERS document writes one CSV line starting with "UNH;", so two such lines
			// mean both documents share the single container.
			Assert.Equal(2, Regex.Matches(sent, "^UNH;", RegexOptions.Multiline).Count);
		}

		[Fact]
		public void ARunOfAJobNoLongerStoredLeavesTheEarlierRunAsItWas()
		{
			Node node;
			Application app = Setup(Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N")), out node);
			// A first run with no extra boxes, whose instance is kept to be checked later.
			ProcessEnvironment pe = Run(app, node);
			ProcessInstance first = pe.ProcessInstance;
			// a second subscriber is told of the end as well
			ManualResetEvent ended = new ManualResetEvent(false);
			pe.OnEndRun += delegate { ended.Set(); };
			// No job is stored under this fresh Guid.
			pe.RunJob(new JobSpec(Guid.NewGuid()));
			// Polls until the second run has finished.
			while (pe.IsRunning)
				Thread.Sleep(50);
			Assert.True(ended.WaitOne(10000));
			using (app.ReadTransaction())
				Assert.Equal(ProcessingState.SuccessfullyDone, first.State);
			Assert.Null(pe.ProcessInstance);
		}

		[Fact]
		public void ARunThatThrowsAfterAnOkRunEndsWithErrors()
		{
			Node node;
			Application app = Setup(Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N")), out node);
			ProcessEnvironment pe = Run(app, node);
			// Reruns the same stored job, now carrying an event whose Dispose throws.
			JobSpec js = new JobSpec(pe.RunningMainJob.Oid);
			js.Event = new ResetEvent();
			pe.RunJob(js);
			while (pe.IsRunning)
				Thread.Sleep(50);
			using (app.ReadTransaction())
				Assert.Equal(ProcessingState.DoneWithErrors, pe.ProcessInstance.State);
		}

		[Fact]
		public void AFileListenerWaitsForAFileStillBeingWritten()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ixjob" + Guid.NewGuid().ToString("N"));
			Node node;
			// Both files pass the "*.edi" mask; "written.edi" is the one held open for writing
			// below.
			Application app = Setup(dir, out node, "done.edi", EdifactTests.Edi, "written.edi", "UNA:+.");
			FileListener listener;
			using (ITransaction tx = app.WriteTransaction())
			{
				FileEventListener config = (FileEventListener)node.CreateEventListener(typeof(FileEventListener)).EventListener;
				config.WatchMask = Path.Combine(dir, "in", "*.edi");
				listener = new FileListener(config);
				listener.StartListen();
			}
			foreach (string file in Directory.GetFiles(Path.Combine(dir, "in")))
				File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-1));
			// While "written.edi" is held open for writing, the listener must not report a valid
			// event.
			using (new FileStream(Path.Combine(dir, "in", "written.edi"), FileMode.Open, FileAccess.Write, FileShare.Read))
				Assert.False(listener.HasEvent() && listener.ValidateEvent());
			// Once the handle is closed the event is valid and covers both files.
			Assert.True(listener.HasEvent() && listener.ValidateEvent());
			Assert.Equal(2, ((FileListenerEvent)listener.GetEvent()).FileInfos.Length);
		}
	}
}
