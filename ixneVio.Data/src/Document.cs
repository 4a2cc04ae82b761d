/*
 * A persisted document record that keeps all of its values in one _data record, keyed by field
 * name, and exposes them as typed properties with casts. Links to Interchange, Message,
 * EntityType, an origin Document and two Locations are held the same way. Reading, writing,
 * checking and deleting the document's file go through Application.MessageStore, and each of those
 * calls throws InvalidOperationException when no store is set. Status flows upward: AddTaskInfo
 * raises LevelTaskState and then calls ApplyTaskState, which raises TaskState, forwards it to the
 * Interchange and marks the origin document with ExportAck. ChangeState sets State and notifies
 * the Interchange only when its state is lower.
 */
using System;
using System.IO;
using Quavito.Eva;
using Quavito.Services;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using ixneVio.Api;

namespace ixneVio.Data
{
	#region Document

    [ResourceAttribute("SingleName", ResourceType.String, "DocumentSingleCaption")]
	[ResourceAttribute("SingleIcon", ResourceType.Image, "DocumentSingleIcon")]
	[FormatterAttribute(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
	[ManagedClassAttribute(Application=typeof(Application))]
	[PersistentClass("Document", typeof(Quavito.Goma.InstanceTable))]
	[Table("Document", typeof(Document))]
	public class Document: IListObjectDummy, IDocument, ITaskStatefulObject, IMapObjectItem
	{
		/// <summary>
		/// Backing record for every property below; each property reads or writes the key named in
		/// the nested Fields class, and each getter casts the stored object back to the property's
		/// type.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData _data;

		//Oid
		[ManagedField]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		public Guid Oid
		{
			get
			{
				// Unboxing cast, so the stored value must be a Guid; a null value here throws
				// NullReferenceException.
				return (Guid) ((Quavito.Eva.Core.Persistence.IData)_data)["Oid"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Oid"] = value;
			}
		}

		//Methodentemplate
		/// <summary>
		/// Get application
		/// </summary>
		public Application Application
		{
			get
			{
				// The owning application comes from the data record and is cast to this assembly's
				// Application; the MessageStore members below depend on it.
				return (Application)_data.Application;
			}
		}

		//Interchange
		[MapIgnore]
		[PersistentField("Interchange")]
		[ManagedField(Mandatory=true)]
		[Relationship(typeof(Interchange), Part=true, Reference=true, PairField="Documents")]
		[Reference("DocumentDocumentsInterchangeInterchange", typeof(Interchange), Part=true)]
		[Column("Interchange_oid", Mandatory=true)]
		public Interchange Interchange
		{
			get
			{
				// Read-only in this class, since no setter is declared; ChangeState,
				// ApplyTaskState and EntryDate dereference it without a null check.
				return (Interchange) ((Quavito.Eva.Core.Persistence.IData)_data)["Interchange"];
			}
		}

		//Message
		[MapIgnore]
		[PersistentField("Message")]
		[ManagedField(Mandatory=true)]
		[Relationship(typeof(Message), Reference=true, PairField="Documents")]
		[Reference("MessageMessageDocumentDocuments", typeof(Message), Association=true, Second=true)]
		[Column("Message_oid", Mandatory=true)]
		public Message Message
		{
			get
			{
				// Can differ from the message reached through Interchange.Attachment.Message,
				// which is the one Initialize registers with.
				return (Message) ((Quavito.Eva.Core.Persistence.IData)_data)["Message"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Message"] = value;
			}
		}

		//DocType
		[ManagedField]
		[PersistentField("DocType")]
		[VisibilityContext("Default", 3)]
		[Column("DocType")]
		public string DocType
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["DocType"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["DocType"] = value;
			}
		}

		//DocSubType
		[ManagedField]
		[PersistentField("DocSubType")]
		[VisibilityContext("Default", 4)]
		[Column("DocSubType")]
		public string DocSubType
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["DocSubType"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["DocSubType"] = value;
			}
		}

		//StandardMain
		[ManagedField]
		[PersistentField("StandardMain")]
		[VisibilityContext("Default", 6)]
		[Column("StandardMain")]
		public string StandardMain
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["StandardMain"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["StandardMain"] = value;
			}
		}

		//StandardSub
		[ManagedField]
		[PersistentField("StandardSub")]
		[Column("StandardSub")]
		public string StandardSub
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["StandardSub"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["StandardSub"] = value;
			}
		}

		//StandardVersion
		[ManagedField]
		[PersistentField("StandardVersion")]
		[Column("StandardVersion")]
		public string StandardVersion
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["StandardVersion"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["StandardVersion"] = value;
			}
		}

		//CommunicationId
		[ManagedField]
		[PersistentField("CommunicationId")]
		[VisibilityContext("Default", 8)]
		[Column("CommunicationId")]
		public string CommunicationId
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["CommunicationId"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["CommunicationId"] = value;
			}
		}
		//DocNumber
		
		[Column("DocNumber")]
		[VisibilityContext("Default", 4)]
		[ManagedField]
		[PersistentField("DocNumber")]
		public string DocNumber
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["DocNumber"];
			}
			set
			{
				// Surrounding whitespace is trimmed before storing, so " 4711 " is stored as
				// "4711"; null is stored unchanged.
				if(value!=null) value = value.Trim();
				((Quavito.Eva.Core.Persistence.IData)_data)["DocNumber"] = value;
			}
		}

		//DocDate
		[PersistentField("DocDate")]
		[Column("DocDate")]
		[ManagedField]
		[VisibilityContext("Default", 5)]
		public string DocDate
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["DocDate"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["DocDate"] = value;
			}
		}

		//DisplayName
		[ManagedField(ProxyField=true, Default=0)]
		public string DisplayName
		{
			get
			{
				// Concatenation turns null parts into empty text: DocType "INV" and DocNumber "17"
				// give "INV 17", and a null DocType gives " 17".
				string docname = DocType + " "+ DocNumber;
				// With a trading partner named "P", the example becomes "P: INV 17".
				if(TradingPartner != null)
					docname = TradingPartner.Name + ": " + docname;
				return docname;
			}
		}

		/// <summary>
		/// Private, so code outside this class cannot create a Document with new.
		/// </summary>
		private Document()
		{
		}

		/// <summary>
		/// Stream to write an id invoice document
		/// </summary>
		/// <returns></returns>
		public Stream OpenCreationStream()
		{
			// The store is checked first so a missing store gives a named
			// InvalidOperationException rather than a null dereference.
			if(Application.MessageStore == null) throw new InvalidOperationException("No MessageStore");
			return Application.MessageStore.OpenCreationStream(this);
		}

		[ManagedMethod(Quavito.Eva.MethodType.Delete)]
		public void Delete()
		{
			// Only the record is deleted; the attached file is removed separately through
			// DeleteAttachedFile.
			_data.Delete();
		}


		/// <summary>
		/// Stream to read from an id invoice document
		/// </summary>
		/// <returns></returns>
		public System.IO.Stream OpenReadStream()
		{
			// Same store check as OpenCreationStream.
			if(Application.MessageStore == null)
				throw new InvalidOperationException("No MessageStore");
			return Application.MessageStore.OpenReadStream(this);
		}

		/// <summary>
		/// Check if the document has an attached file
		/// </summary>
		[ManagedField(ProxyField=true)]
		public bool HasFileAttached
		{
			get
			{
				if(Application.MessageStore == null)
					throw new InvalidOperationException("No MessageStore");
				// Throws rather than returning false when no store is configured, so callers
				// reading this flag need a store too.
				return Application.MessageStore.FileExists(this);
			}
		}

		/// <summary>
		/// Delete a file attached to the document
		/// </summary>
		public void DeleteAttachedFile()
		{
			if (Application.MessageStore == null)
				throw new InvalidOperationException("No MessageStore");
			Application.MessageStore.DeleteFile(this);
		}
		
		/// <summary>
		/// Get entry date
		/// </summary>
		[ManagedField(ProxyField=true, Default="01/01/1980")]
		public DateTime EntryDate
		{
			get
			{
				// Walks three links; a null Interchange, Attachment or Message throws
				// NullReferenceException.
				return Interchange.Attachment.Message.EntryDate;
			}
		}

		/// <summary>
		/// Set by ChangeState, which writes it unconditionally, so State can go down as well as up.
		/// </summary>
		[ManagedField(Default=MessageState.None)]
		[PersistentField("State")]
		[Column("State")]
		public MessageState State
		{
			get
			{
				return (MessageState) ((Quavito.Eva.Core.Persistence.IData)_data)["State"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["State"] = value;
			}
		}

		[ManagedMethod(Quavito.Eva.MethodType.Initialize)]
		private void Initialize()
		{
			// Registration happens only when an Interchange is already set; otherwise Initialize
			// does nothing.
			if(Interchange!=null) Interchange.Attachment.Message.AddDocument(this);
		}

		//EntityType
		[Relationship(typeof(EntityType), Reference=true)]
		[ManagedField]
		[Column("EntityType_oid")]
		[PersistentField("EntityType")]
		[Reference("EntityTypeEntityTypeDocumentDocument", typeof(EntityType), Association=true, Second=true, Bidirectional=false)]
		public EntityType EntityType
		{
			get
			{
				return (EntityType) ((Quavito.Eva.Core.Persistence.IData)_data)["EntityType"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["EntityType"] = value;
			}
		}

		//OriginDocument
		[Relationship(typeof(Document), Reference=true)]
		[ManagedField]
		[Column("OriginDocument_oid")]
		[MapIgnore]
		[PersistentField("OriginDocument")]
		[Reference("DocumentDocumentDocumentOriginDocument", typeof(Document), Association=true, First=true, Bidirectional=false)]
		public Document OriginDocument
		{
			get
			{
				return (Document) ((Quavito.Eva.Core.Persistence.IData)_data)["OriginDocument"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["OriginDocument"] = value;
			}
		}

		#region Task Status Handling
		/// <summary>
		/// Haupt-Statusmeldung (nur wenn höher) für diesen Beleg festlegen,
		/// dann auch gleich an Interchange weitergeben.
		/// </summary>
		/// <param name="tm">neuer Task-Status</param>
		public void AddTaskInfo(TaskMessage tm, string info)
		{
			// Only a strictly higher level is taken, comparing enum order. If LevelTaskState is
			// None and a higher tm arrives, both LevelTaskState and TaskState rise. Passing the
			// same tm a second time changes nothing.
			if(tm>LevelTaskState)
			{
				// LevelTaskState is written before ApplyTaskState, which compares against
				// TaskState. The two values can differ because ApplyTaskState is also called
				// directly, for example on an origin document.
				LevelTaskState = tm;
				ApplyTaskState(tm, info);
			}
		}

		[PersistentField("TaskState")]
		[ManagedField(Default=TaskMessage.None)]
		[Column("TaskState")]
		public TaskMessage TaskState
		{
			get
			{
				// No setter; ApplyTaskState and ClearTaskState write this key directly through
				// _data.
				return (TaskMessage) ((Quavito.Eva.Core.Persistence.IData)_data)["TaskState"];
			}
		}

		/// <summary>
		/// Interchange angeben, wenn höhere Meldung 
		/// </summary>
		/// <param name="ms"></param>
		public void ChangeState(MessageState ms, string info)
		{
			// State is overwritten even when ms is lower than before. The Interchange hears about
			// it only when its own State is below ms.
			this.State = ms;
			if(Interchange.State<ms)
				Interchange.NotifyStateChanged(ms, info);
		}

		/// <summary>
		/// TaskState zurücksetzen (alle Meldungen löschen).
		/// </summary>
		public void ClearTaskState()
		{
			// LevelTaskState löschen
			LevelTaskState = TaskMessage.None;
			// TaskState löschen
			((Quavito.Eva.Core.Persistence.IData)_data)["TaskState"] = TaskMessage.None;
			// alle Meldungen (der gesamten Node zu diesem Beleg) löschen
			this.Message.Node.DeleteAllOpenObjectTasks(this);
		}
		#endregion

		/// <summary>
		/// Sequenz im Dokument für die Iterationsmechanismen (event-based)
		/// durch Beginn im Plugin gesetzt (max. Anzahl PO-Items z.B. bei Filterung).
		/// Wird dann einfach in der Schleife hochgezählt.
		/// </summary>
		[ManagedField]
		[Column("SequenceNumber")]
		[PersistentField("SequenceNumber")]
		[VisibilityContext("Default", 30)]
		public int SequenceNumber
		{
			get
			{
				// Unboxing cast, so a stored value that is not an int fails here.
				return (int) ((Quavito.Eva.Core.Persistence.IData)_data)["SequenceNumber"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["SequenceNumber"] = value;
			}
		}

		[ManagedField]
		[PersistentField("StartOffset")]
		[VisibilityContext("Default", 20)]
		[Column("StartOffset")]
		public int StartOffset
		{
			get
			{
				// Unboxing cast like SequenceNumber; a stored value that is not an int fails here.
				return (int) ((Quavito.Eva.Core.Persistence.IData)_data)["StartOffset"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["StartOffset"] = value;
			}
		}

		#region Partner-Resolution

		/// <summary>
        /// Trading Partner of a document
		/// </summary>
		[Relationship(typeof(Partner), Reference=true)]
		[ManagedField(ViewedField="Partner", ReferenceField="Interchange")]
		[VisibilityContext("Default", 1)]
		public Partner TradingPartner
		{
			get
			{
				// Read-only and read from _data by key. Its ManagedField attribute names
				// Interchange as the reference field and Partner as the viewed field.
				return (Partner) ((Quavito.Eva.Core.Persistence.IData)_data)["TradingPartner"];
			}
		}

		/// <summary>
		/// Get Trading Partner GLN
		/// </summary>
		[ManagedField(ProxyField=true)]
		public string TradingPartnerGLN
		{
			get
			{
				// Starts from the empty string, so the result is empty rather than null when there
				// is no partner or the partner's GLN is null.
				var glntp = String.Empty;
				if(TradingPartner!=null)
					glntp += TradingPartner.GLN;
				return glntp;
			}
		}

		/// <summary>
        /// System Partner of a document
		/// </summary>
		[Relationship(typeof(Partner), Relation=true)]
		[ManagedField(ViewedField="OwnLocation", ReferenceField="Interchange")]
		public Partner SystemPartner
		{
			get
			{
				// Read-only, read from _data by key. Its attribute names Interchange as the
				// reference field and OwnLocation as the viewed field.
				return (Partner) ((Quavito.Eva.Core.Persistence.IData)_data)["SystemPartner"];
			}
		}

		/// <summary>
		/// Get System Partner GLN
		/// </summary>
		[ManagedField(ProxyField=true)]
		public string SystemPartnerGLN
		{
			get
			{
				// Same empty-string default as TradingPartnerGLN.
				var gln = String.Empty;
				if(SystemPartner!=null)
					gln += SystemPartner.GLN;
				return gln;
			}
		}

		#endregion

		/// <summary>
		/// Haupt-Statusmeldung für diesen Beleg - nur für den Beleg selbst
		/// </summary>
		[ManagedField]
		[PersistentField("LevelTaskState")]
		[Column("LevelTaskState")]
		public TaskMessage LevelTaskState
		{
			get
			{
				// The document's own highest level, raised only through AddTaskInfo and reset by
				// ClearTaskState.
				return (TaskMessage) ((Quavito.Eva.Core.Persistence.IData)_data)["LevelTaskState"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["LevelTaskState"] = value;
			}
		}

		/// <summary>
		/// Haupt-Task-State in die Documents und Interchange hochtragen, 
		/// wenn ein höherer Task-State vorliegt...
		/// </summary>
		/// <param name="tm">desired task state</param>
		public void ApplyTaskState(TaskMessage tm, string info)
		{
			// Acts only when tm is above the current TaskState, so repeated or lower calls stop
			// here. Interchange must be non-null.
			if(tm>TaskState)
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["TaskState"] = tm;
				// The same level and info are passed to the Interchange.
				Interchange.ApplyTaskState(tm, info);
				// The origin document always receives ExportAck, whatever tm was. Its own
				// ApplyTaskState then repeats this step up the origin chain until a document
				// already holds ExportAck or higher.
				if(OriginDocument != null)
					OriginDocument.ApplyTaskState(TaskMessage.ExportAck, info);
			}
		}

		#region Location Resolution

		/// <summary>
		/// System Location
		/// </summary>
		[Relationship(typeof(Location), Reference=true)]
		[Reference("DocumentDocumentsLocationSystemLocation", typeof(Location), Association=true, First=true, Bidirectional=false)]
		[Column("SystemLocation_oid")]
		[PersistentField("SystemLocation")]
		[ManagedField()]
		public Location SystemLocation
		{
			get
			{
				// Settable link; no attribute here marks it mandatory.
				return (Location) ((Quavito.Eva.Core.Persistence.IData)_data)["SystemLocation"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["SystemLocation"] = value;
			}
		}

		/// <summary>
		/// Partner Location
		/// </summary>
		[Relationship(typeof(Location), Reference=true)]
		[Reference("DocumentDocumentsLocationPartnerLocation", typeof(Location), Association=true, First=true, Bidirectional=false)]
		[PersistentField("PartnerLocation")]
		[Column("PartnerLocation_oid")]
		[ManagedField()]
		public Location PartnerLocation
		{
			get
			{
				// Settable link, stored under its own key and independent of SystemLocation.
				return (Location) ((Quavito.Eva.Core.Persistence.IData)_data)["PartnerLocation"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["PartnerLocation"] = value;
			}
		}

		#endregion

		/// <summary>
		/// Key strings matching those used with _data. The list also names computed members such as
		/// DisplayName, HasFileAttached and EntryDate, which are not stored under those keys by
		/// this class.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Interchange = "Interchange";
			public const string Message = "Message";
			public const string DocType = "DocType";
			public const string DocSubType = "DocSubType";
			public const string StandardMain = "StandardMain";
			public const string StandardSub = "StandardSub";
			public const string StandardVersion = "StandardVersion";
			public const string CommunicationId = "CommunicationId";
			public const string DocNumber = "DocNumber";
			public const string DocDate = "DocDate";
			public const string DisplayName = "DisplayName";
			public const string HasFileAttached = "HasFileAttached";
			public const string EntryDate = "EntryDate";
			public const string State = "State";
			public const string EntityType = "EntityType";
			public const string OriginDocument = "OriginDocument";
			public const string TaskState = "TaskState";
			public const string SequenceNumber = "SequenceNumber";
			public const string StartOffset = "StartOffset";
			public const string TradingPartner = "TradingPartner";
			public const string SystemPartner = "SystemPartner";
			public const string LevelTaskState = "LevelTaskState";
			public const string SystemLocation = "SystemLocation";
			public const string PartnerLocation = "PartnerLocation";
		}
	}

	#endregion
}
