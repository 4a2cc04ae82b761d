/*
 * Turns each rendered report into an exported file attached to a new message in a configured
 * MessageBox. ContainerizeObject loads the rendered bytes and exports them, in the format chosen
 * by OutType, into a memory stream. Inside a write transaction it then creates the message and
 * attachment, registers the message with the job's output messages and commits. The MessageBox is
 * looked up by name on first use and cached. Further helpers pick an entity type and containerizer
 * for a document, build a message with an interchange and addressing data, and fill document
 * fields from frame values; they share lazily built, non-serialized caches.
 */
namespace ixneVio.ClassLib.Jobs
{
	using System;
	using ixneVio.Api;
	using ixneVio.Data;
	using ixneVio.BaseLib;
	using ixneVio.ClassLib.Maps;
	using ixneVio.ClassLib.Analyzers;
	using System.IO;

	using Quavito.Eva.Core;
	using Quavito.Services;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using Stimulsoft.Report;

	/// <summary>
	/// the ReportMessageCreator places each rendered report as an exported file into a MessageBox
	/// </summary>
	[Serializable]
	[LazySerialize]
	public class ReportMessageCreator : WorkflowBox
	{   
		/// <summary>
		/// Export formats; each value selects one export branch in ContainerizeObject.
		/// </summary>
		public enum ReportOutputType
		{
			PDF,GIF,JPG,CSV,XLS,DOC
		}

		private ReportOutputType _ReportOutputType = ReportOutputType.PDF;
		private bool _searchParentRepository = false;
		[NonSerialized]
		private System.Collections.Hashtable _entityTypeHash = null;
		[NonSerialized]
		private System.Collections.ArrayList _accessableTypes = null;
		/// <summary>
		/// Open containers scanned by FindContainerizer and filled through CacheContainerizer;
		/// created lazily by the Containerizers property.
		/// </summary>
		[NonSerialized]
		private System.Collections.ArrayList _containerizers = null;
		[NonSerialized]
		private LogContext __lc = null;
		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				if (__lc == null)
				{
					__lc = Job.Environment.CreateLogContext("EntityMessageCreator", string.Empty);
				}
				return __lc;
			}
		}
		/// <summary>
		/// the MessageBox the created Messages should be placed into
		/// </summary>
		[TypeConverter(typeof(MsgBoxListTypeConverter))]
		[Description("The MessageBox where the created messages will be placed")]
		public string MsgBoxName
		{
			get { return _msgBoxName; }
			set { _msgBoxName = value; }
		}

		public ReportOutputType OutType
		{
			get{return _ReportOutputType;}
			set{_ReportOutputType = value;}
		}
		/// <summary>
		/// Returns the MessageBox Entity
		/// </summary>
		[NonSerialized]
		private MessageBox _messageBox = null;
		private string _msgBoxName ="";
		/// <summary>
		/// Looked up by MsgBoxName among the node's message boxes. A null result is not cached, so
		/// the lookup repeats on the next access until a box is found.
		/// </summary>
		private MessageBox MessageBox
		{
			get
			{
				if (_messageBox == null)
				{
					_messageBox = App.FindObject(App.Node.MessageBoxes, "Name", MsgBoxName) as MessageBox;
				}
				return _messageBox;
			}
		}
		private ArrayList Containerizers
		{
			get
			{
				if (_containerizers == null)
				{
					_containerizers = new ArrayList();
				}
				return _containerizers;
			}
		}
		public bool SearchParentRepository
		{
			get{return _searchParentRepository;}
			set{_searchParentRepository = value;}
		}
		private bool _incrementInterchangeCounter = true;
		/// <summary>
		/// When true, CreateContainerizer advances the recipient's last sent interchange reference
		/// and uses it as the EDI reference.
		/// </summary>
		public bool IncrementInterchangeCounter
		{
			get{return _incrementInterchangeCounter;}
			set{_incrementInterchangeCounter = value;}
		}


		/// <summary>
		/// EventHandler for rendered reports
		/// </summary>
		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void ContainerizeObject(object senderObject, EntityObjectArgs args)
		{
			_logContext.Enter("ContainerizeObject");
			// A missing box aborts the call with an exception before any report is loaded.
			if (MessageBox == null)
			{
				throw new Exception("Cannot find MessageBox " + _msgBoxName);
			}
			try
			{
				_logContext.Trace("Document: {0}", args.Document);

				// create Report instance
				StiReport report = new StiReport();
				// load the rendered Report
				report.LoadDocument(args.RenderedReport);


				//set the Output-Type
				MemoryStream _ms = new MemoryStream();
				// One branch per defined OutType writes the export; a value outside the enum
				// leaves the stream empty.
				if(_ReportOutputType == ReportOutputType.PDF)
					report.ExportDocument(StiExportFormat.Pdf,_ms);
				else if (_ReportOutputType == ReportOutputType.GIF)
					report.ExportDocument((StiExportFormat)17,_ms);
				else if (_ReportOutputType == ReportOutputType.JPG)				
					report.ExportDocument((StiExportFormat)21, _ms);
				else if (_ReportOutputType == ReportOutputType.CSV)				
					report.ExportDocument(StiExportFormat.Csv, _ms);
				else if (_ReportOutputType == ReportOutputType.XLS)				
					report.ExportDocument(StiExportFormat.Excel,_ms);
				else if (_ReportOutputType == ReportOutputType.DOC)				
					report.ExportDocument(StiExportFormat.Word2007,_ms);
				_ms.Seek(0,SeekOrigin.Begin);
				
				Message msg = null;
				// Partners come from the interchange first and from the message second; both are
				// null without a source document.
				Partner sender = GetSender(args);
				Partner recipient = GetRecipient(args);

				// Write the document into the message
				using (Quavito.Eva.Core.ITransaction t = this.App.WriteTransaction())
				{
					msg = MessageBox.CreateMessage();
					msg.Recipient = sender;
					msg.Sender = recipient;	
					// Subject and attachment file name both take the name of the loaded report.
					msg.Subject = report.ReportName ;
					Attachment attachment = msg.CreateAttachment();
					attachment.Filename =  report.ReportName;
					Stream outStream = attachment.OpenCreationStream();
					msg.DelegatedJob = Job.JobDef;
					// The message joins the job's output messages inside the same transaction that
					// creates it.
					Job.OutputMessages.Add(msg);
					// The export is copied into the attachment, and that stream is closed before
					// the transaction commits.
					_ms.WriteTo(outStream);
					outStream.Close();
					t.Commit();
				}
				_ms.Close();
			}
			finally
			{
				_logContext.LogLeave();
			}
		}
		/// <summary>
		/// The interchange recipient takes precedence; the message recipient is used only when it
		/// is null.
		/// </summary>
		private Partner GetRecipient(EntityObjectArgs args)
		{
			Partner recipient = null; 
			if (args.Document == null)
			{
				return null;
			}
			recipient = args.Document.Interchange.Recipient;
			if (recipient != null)
			{
				return recipient;
			}
			recipient = args.Document.Message.Recipient;
			return recipient;
		}

		private Partner GetSender(EntityObjectArgs args)
		{
			Partner sender = null;
			if (args.Document == null)
			{
				return null;
			}
			sender = args.Document.Interchange.Sender;
			if (sender != null)
			{
				return sender;
			}
			sender = args.Document.Message.Sender;
			return sender;
		}

		private void CacheContainerizer(ReportContainerizer containerizer)
		{
			Containerizers.Add(containerizer);
		}

		/// <summary>
		/// Precedence runs from a recipient type set for this entity type that has a containerizer,
		/// to the recipient's own containerizer, to its template's containerizer, and finally to
		/// the entity type's default. With no recipient, the default is returned directly.
		/// </summary>
		private EntityContainerizer FindEntityContainerizer(
			Partner recipient, 
			EntityType et)
		{
			if (recipient != null)
			{
				foreach (TypeSet ts in recipient.TypeSets)
				{
					if (ts.Type == et &&
						ts.EntityContainerizer != null)
					{
						return ts.EntityContainerizer;
					}
				}
				if (recipient.Containerizer != null)
				{
					return recipient.Containerizer;
				}
				if (recipient.Template != null &&
					recipient.Template.Containerizer != null)
				{
					return recipient.Template.Containerizer;
				}
			}
			return et.DefaultContainerizer;
		}

		private ActiveContainerizer FindContainerizer(
			Partner sender,
			Partner recipient,
			EntityContainerizer ec,
			EntityType et,
			IMapObjectDocument idoc,
			Document newDoc)
		{
			// Individual scope never reuses a container, so the scan is skipped.
			if (ec.Scope == ContainerizationScope.Individual)
			{
				// the container will be created on every call, so don't scan
				return null;
			}
			foreach (ActiveContainerizer ac in Containerizers)
			{
				// A candidate needs the same containerizer, recipient and sender. Per document
				// type scope also needs the same first entity type, and per input file scope the
				// same source attachment.
				if (ac.EntityContainerizer == ec &&
					ac.Recipient == recipient &&
					ac.Sender == sender)
				{

					//if we are in mode "Document", the container must
					//have been started with the same EntityType
					if (ac.EntityContainerizer.Scope == ContainerizationScope.PerDocumentType && ac.FirstEntityType != et)
					{
						continue;
					}

					//if we are in mode "Attachment", the container needs to be
					//created from the same attachment as the source Document
					if (ac.EntityContainerizer.Scope == ContainerizationScope.PerInputFile &&
						ac.SourceDocument.Interchange.Attachment != newDoc.Interchange.Attachment)
					{
						continue;
					}
					// Criteria are compared as whole strings, so '(R1)\t(A)' and '(R1)\t(B)' do
					// not match.
					string criterias = GetAdditionalContainerizationCriterias(idoc);
					if (ac.ContainerizationCriteria != criterias)
					{
						_logContext.Trace("Custom Containiration keys do not match: '{0}' != '{1}'",
							ac.ContainerizationCriteria,
							criterias);
						continue;
					}

					return ac;
				}
			}
			return null;
		}

		/// <summary>
		/// searches for an EntityType that has the same 
		/// type-name and document-subtype as the given
		/// Document
		/// </summary>
		/// <remarks>
		/// if there is a specific subtype, the subtype will be prefered,
		/// and only if no proper entitytype is found, a general one
		/// will be accepted.
		/// </remarks>
		/// <param name="mod"></param>
		/// <returns></returns>
		private EntityType FindType(IMapObjectDocument mod)
		{
			// Cache key example: type 'X.Order' with subtype 'S' gives 'X.Order:S'; without a
			// subtype the key is just 'X.Order'.
			MapObjectDocument modd = mod as MapObjectDocument;
			string typeName = modd.RootMeta.MapObjectType.FullName;
			string docType = modd.GetFrameValueString("DocumentSubType");

			string key = typeName;

			if (docType != null && docType != string.Empty)
			{
				key = key + ":" + docType;
			}

			if (_entityTypeHash == null)
			{
				_entityTypeHash = new System.Collections.Hashtable();
			}

			if (_entityTypeHash.ContainsKey(key))
			{
				return _entityTypeHash[key] as EntityType;
			}

			if (_accessableTypes == null)
			{
				_accessableTypes = new System.Collections.ArrayList(
					this.App.Node.GetAccessableTypes());
			}
			EntityType et = null;
			// Every name match is remembered, and the loop stops at the first one when there is no
			// subtype, or at the first one whose subtype matches. If no subtype matches, the last
			// name match is kept. A null result is cached as well, so a missing type is not
			// searched for again.
			foreach (EntityType e in _accessableTypes)
			{
				if (e.EntityTypeName == typeName)
				{
					et = e;
					if (docType == null  ||
						docType == String.Empty ||
						e.DocumentSubType == docType)
					{
						break;
					}
				}
			}
			_entityTypeHash[key] = et;
			return et;
		}
		private void AddDocument(EntityObjectArgs args, ReportContainerizer ac, MemoryStream ms)
		{
			using (Quavito.Eva.Core.ITransaction t = this.App.WriteTransaction())
			{
				Document doc = ac.Interchange.CreateDocument();
				doc.EntityType = null;
				doc.OriginDocument = args.Document;

				// Number and date are copied from the origin document, with the number trimmed of
				// surrounding whitespace.
				if (doc.OriginDocument != null)
				{
					string docnumber = doc.OriginDocument.DocNumber;

					if (docnumber != null)
					{
						docnumber = docnumber.Trim();
					}
					doc.DocNumber = docnumber;
					doc.DocDate = doc.OriginDocument.DocDate;
				}
				Stream wr = ac.Interchange.Attachment.OpenStream();
				doc.StartOffset = (int)wr.Length;
				try
				{
					wr = ms;
					ac.Interchange.Attachment.Size = (int)wr.Length;
					t.Commit();
				}
				finally
				{
					wr.Close();
				}
			}
		}
		/// <summary>
		/// Each frame value overwrites its document field only when non-empty, while DocType is
		/// always set to the root meta name.
		/// </summary>
		private void AssignDocumentValues(Document d, IMapObjectDocument idoc)
		{
			MapObjectDocument modoc = idoc as MapObjectDocument;

			string s = modoc.GetFrameValueString("DocumentNumber");

			if (s != null && s != string.Empty)
			{
				//don't use String.trim here (see above), 
				//as this is our internal string
				d.DocNumber = s;
			}

			s = modoc.GetFrameValueString("DocumentDate");
			if (s != null && s != string.Empty)
			{
				d.DocDate = s;
			}
			d.DocType = modoc.RootMeta.Name;

			s = modoc.GetFrameValueString("DocumentSubType");
			if (s != null && s != string.Empty)
			{
				d.DocSubType = s;
			}

			s = modoc.GetFrameValueString("DocumentReference");
			if (s != null && s != string.Empty)
			{
				d.CommunicationId = s;
			}
		}
		/// <summary>
		/// Needs args.Document with a message and an interchange attachment. It creates a message
		/// with the source message's direction and subject, an attachment named after the source
		/// attachment, and an interchange. It also builds a detached SimpleInterchange holding the
		/// EDI reference and both partners' default EDI addresses. The result is a
		/// ReportContainerizer holding all of this plus the rendered bytes.
		/// </summary>
		private ReportContainerizer CreateContainerizer(Partner sender, Partner recipient, 
			EntityObjectArgs args
			)
		{
			ReportContainerizer ac = null;
			using (Quavito.Eva.Core.ITransaction t = this.App.WriteTransaction())
			{

				Message msg = MessageBox.CreateMessage();
				msg.Direction = args.Document.Message.Direction;
				msg.Sender = sender;
				msg.Recipient = recipient;
				msg.Subject = args.Document.Message.Subject;
				Attachment attachment = msg.CreateAttachment();
				
				string reportfilename = args.Document.Interchange.Attachment.Filename;

				attachment.Filename = reportfilename;

				Interchange ic = attachment.CreateInterchange();
				ic.Partner = msg.Partner;
				ic.OwnLocation = msg.OwnLocation;

				SimpleInterchangeAddress reci = null;
				if (msg.Recipient != null)
				{
					if (IncrementInterchangeCounter)
					{

						// Pre-increment stores the new value on the partner and uses it here, so a
						// last reference of 41 yields '42'.
						ic.EdiReference = (++msg.Recipient.LastSentInterchangeReference).ToString();
					}
					// Only the default EDI identification address is copied; without one, that
					// side of the SimpleInterchange stays null.
					AddressBase toDefault = msg.Recipient.GetDefaultAddress(AddressType.EdiIdentificationMin);
					if (toDefault != null)
					{
						reci = new SimpleInterchangeAddress();
						reci.Name = toDefault.Name;
						reci.Uri = toDefault.Uri;
						reci.Options = toDefault.Options;
						reci.Type = toDefault.AddressType;
					}
				}
				SimpleInterchangeAddress sendi = null;
				if (msg.Sender != null)
				{
					AddressBase fromDefault = msg.Sender.GetDefaultAddress(AddressType.EdiIdentificationMin);

					if (fromDefault != null)
					{
						sendi = new SimpleInterchangeAddress();
						sendi.Name = fromDefault.Name;
						sendi.Uri = fromDefault.Uri;
						sendi.Options = fromDefault.Options;
						sendi.Type = fromDefault.AddressType;
					}
				}
				SimpleInterchange sic = new SimpleInterchange();
				sic.Reference = ic.EdiReference;
				sic.Sender = sendi;
				sic.Recipient = reci;

				// The message is registered with the job output before the transaction commits.
				Job.OutputMessages.Add(msg);

				ac = new ReportContainerizer();
				ac.Recipient = msg.Recipient;
				ac.Sender = msg.Sender;
				ac.Interchange = ic;
				ac.IInterchange = sic;
				ac.Hint = null;
				ac.ReportDocument = args.RenderedReport;
				_logContext.Trace("ContainerizationCriteria: {0}", ac.ContainerizationCriteria);
				t.Commit();
			}
			return ac;
		}

		/// <summary>
		/// Builds '(ric)\t(store)', where ric is the root's interchange record value and store is
		/// the ContainerizationCriteria frame value. Record 'R1' with store 'A' gives '(R1)\t(A)',
		/// and missing values give '()\t()'.
		/// </summary>
		private string GetAdditionalContainerizationCriterias(IMapObjectDocument idoc)
		{
			string ric = string.Empty;
			string store = string.Empty;

			MapObjectDocument d = idoc as MapObjectDocument;

			if (d.RootMeta.InterchangeRecord != null)
			{
				MetaItem mi = d.RootMeta.InterchangeRecord;
				object o = d.Root.GetValue(mi);
				if (o != null)
				{
					ric = o.ToString();
				}
				
			}
			store = d.GetFrameValueString("ContainerizationCriteria");

			return "(" + ric + ")\t(" + store + ")";
		}
	}

	/// <summary>
	/// Holder for what CreateContainerizer sets up for one rendered report: the partners, the
	/// created interchange and its detached SimpleInterchange copy, and the rendered bytes.
	/// </summary>
	class ReportContainerizer
	{
		public ixneVio.Data.Partner Recipient;
		public ixneVio.Data.Partner Sender;
		public ixneVio.Data.EntityType FirstEntityType;
		public ixneVio.Data.Interchange Interchange;
		public ixneVio.Api.IEntityInterchange IInterchange;
		public ixneVio.Data.EntityContainerizer EntityContainerizer;
		public ixneVio.Api.IContainerizationHint Hint;
		public string ContainerizationCriteria;
		public byte[] ReportDocument;


		public int NumDocumentsWritten
		{
			get
			{
				// Without a hint the count is 0, which is the state CreateContainerizer leaves it
				// in.
				if (Hint != null)
				{
					return Hint.NumDocsWritten;
				}
				else
				{
					return 0;
				}
			}
		}
	}
}
