/*
 * Renders a report for each incoming mapped document and passes the rendered bytes on through an
 * event. HandleEntitiyObject looks up the report template by the configured ReportName inside a
 * read transaction. It then binds the document's root object to the template through a
 * MapTypeBindingList, renders and names the report, and raises OnReportCreated with the saved
 * document bytes. A missing template is filed as a task, not thrown. ReportListTypeConverter
 * offers the accessible report names as suggested values for ReportName in a property editor.
 */
namespace ixneVio.ClassLib.Jobs
{
	using System;
	using ixneVio.ClassLib;
	using ixneVio.Data;
	using ixneVio.BaseLib;
	using ixneVio.ClassLib.Maps;

	using Quavito.Eva.Core;
	using Quavito.Services;
	using System.Collections;
	using System.Collections.Specialized;

	using Stimulsoft.Report;

	using ixneVio.Api;
	using System.Diagnostics;
	using System.ComponentModel;
	/// <summary>
	/// the ReportGenerator renders a report for each incoming document
	/// </summary>
	[Serializable]
	[LazySerialize]
	public class ReportGenerator : WorkflowBox
	{
		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnReportCreated;

		[NonSerialized]
		private LogContext __lc = null;
		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				// Created on first use; the backing field is not serialized, so it is rebuilt
				// after deserialization.
				if (__lc == null)
				{
					__lc = Job.Environment.CreateLogContext("EntityTransformer", string.Empty);
				}
				return __lc;
			}
		}
		protected LogContext LogContext
		{
			get{return _logContext;}
		}
		[TypeConverter(typeof(ReportListTypeConverter))]
		[Description("The Report Template we use")]
		public string ReportName
		{
			get { return _ReportName; }
			set { _ReportName = value; }
		}

		private string _ReportName;
		[NonSerialized]
		private System.Collections.Hashtable _mapHash = null;
		[NonSerialized]
		private ArrayList _accessableTypes = null;
		[NonSerialized]
		private ArrayList _accessableReports = null;
		[NonSerialized]
		private Reports _curReport = null;

		/// <summary>
		/// EventHandler for incoming entity objects
		/// </summary>
		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiyObject(object sender,
			EntityObjectArgs args)
		{
			Document d = args.Document;
			_logContext.Enter("HandleEntityObject");
			try
			{
				Reports report = null;
				// The template lookup runs inside a read transaction. args.DocObject must be a
				// MapObjectDocument, because its root type name is read for the lookup.
				using (Quavito.Eva.Core.ITransaction t = this.App.ReadTransaction())
				{


					_logContext.Trace("Document: {0}", args.Document);

					//find the partner and direction
					Partner partner = null;

					MessageDirection direction = MessageDirection.Unknown;

					// Without a source document the partner stays null and the direction stays
					// Unknown.
					if (args.Document != null)
					{
						partner = args.Document.Interchange.Partner;
						direction = args.Document.Message.Direction;
					}

					//try to find a report.
					report = FindReportTemplate(partner, direction, (args.DocObject as MapObjectDocument).RootMeta.MapObjectType.FullName);
				}

				// A missing template is logged and filed as a transformation task for the
				// document, and no event is raised.
				if (report == null)
				{
					_logContext.Error("Unable to find Report");
					Job.Environment.AddTask(TaskMessage.TransformationException,
						"cannot find report",
						args.Document,
						args.Document);
					return;
				}

				if (report != _curReport)
				{
					_curReport = report;
				}
				byte[] rendered;
				Transform(_curReport, args.DocObject, out rendered, d);

				// Only a non-empty rendering is passed on to OnReportCreated.
				if (rendered.Length > 0)
				{
					FireReportCreated(args.Document, rendered);
				}
			}
			finally
			{
				_logContext.LogLeave();
			}
		}
		private void FireReportCreated(Document d,
			byte[] RenderedReport)
		{
			// With no subscribers, no event args are built.
			if (OnReportCreated == null)
			{
				return;
			}

			EntityObjectArgs args =
				new EntityObjectArgs(d, null, RenderedReport);
			// The outgoing args carry the source document and the rendered bytes but no document
			// object.
			ExecutionHelper.Execute(this, OnReportCreated, args);
		}
		protected Reports FindReportTemplate(Partner p, MessageDirection direction, string typeName)
		{
			Reports r = null;
			// The accessible reports are fetched once and cached in a non-serialized field, so
			// they are refilled after deserialization.
			if (_accessableReports == null)
			{
				_accessableReports = new ArrayList(App.Node.GetAccessibleReports());
			}


			// Matches the Name property against the configured ReportName; the as-cast gives null
			// when the found object is not a Reports.
			r = App.FindObject(_accessableReports, "Name", _ReportName) as Reports;

			return r;
		}
		private bool Transform(
			Reports rp, 
			IMapObjectDocument idoc, 
			out byte[] RenderedReport,
			Document d)
		{
			// create Report instance
			StiReport report = new StiReport();
			// load the Report template
			report.Load(rp.ReportData);

			// The template's source type is resolved by name, and its assembly's CodeBase string
			// becomes the name under which the data is registered.
			Type type = PluginManager.GetTypeByName(rp.SourceType);
			MapObjectMeta omd = new ixneVio.ClassLib.Maps.MapObjectMeta(type);
			
			MapObjectDocument mod = idoc as MapObjectDocument;

			// Wraps the root object so the report engine sees metadata-defined columns and nested
			// lists.
			MapTypeBindingList mt = new MapTypeBindingList(mod.RootMeta.Root, mod.Root.Instance);
			
			report.RegData(
				type.Assembly.CodeBase.ToString(), 
				mt);

			report.Render();
			
			FilenameGenerator fg = new FilenameGenerator();
			// Output decides the report name. A value containing '{' is expanded as a filename
			// mask against the document. An empty value takes the ContainerizationFilename frame
			// value. Any other text is used verbatim, so 'Invoice.pdf' stays 'Invoice.pdf'.
			if (rp.Output.Contains("{"))
			{
				report.ReportName = fg.GenerateFilenameByMask(rp.Output, null, d);
			}
			else if (rp.Output == string.Empty)
			{
				report.ReportName = idoc.GetFrameValueString("ContainerizationFilename");
			}
			else
			{
				report.ReportName = rp.Output;
			}
			// Saves the rendered document, not the template, which is why the receiving box loads
			// it with LoadDocument.
			RenderedReport =  report.SaveDocumentToByteArray();
			return true;
		}

		protected Reports CurReport
		{
			get{return _curReport;}
			set{_curReport = value;}
		}
	}


	public class ReportListTypeConverter  : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			// Not exclusive, so a name outside the list can still be typed in.
			return false;
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			// Without a WorkflowBox as the context instance, no list is offered.
			WorkflowBox wb = context.Instance as WorkflowBox;
			if (wb == null)
			{
				return null;
			}

			StringCollection scol = new StringCollection();
			using (Quavito.Eva.Core.ITransaction t = wb.Job.LocalApp.ReadTransaction())
			{

				// Names come from the job definition's node and are read inside a read
				// transaction.
				foreach (Reports er in wb.Job.JobDef.Node.GetAccessibleReports())
				{
					scol.Add(er.Name);
				}
			}
			return new StandardValuesCollection(scol);
		}

	}

}
