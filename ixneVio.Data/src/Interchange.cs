/*
 * Persists an EDI interchange that belongs to an Attachment and owns an ordered set of Documents,
 * with every field value kept in the `_data` store under its field name. Documents are created
 * through `CreateDocument`, which gives each one the next sequence number, and `Documents` always
 * returns them sorted by that number. Message state and task state flow upward: the interchange
 * raises its own values and passes them on to its Attachment. Its state only advances once all of
 * its documents have reached that state. `Sender` and `Recipient` have no storage of their own;
 * each maps onto `Partner` or `OwnLocation` according to the direction of the attachment's
 * message.
 */
using System;

using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

using Quavito.Goma.Attributes;

using Quavito.Collections;

using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	[Resource("SingleName", ResourceType.String, "InterchangeSingleCaption")]
	[Resource("SingleIcon", ResourceType.Icon, "InterchangeSingleIcon")]
	[Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter),
		 "DescribingField=EdiReference")]
	[PersistentClass("Interchange", typeof(Quavito.Goma.InstanceTable))]
	[Table("Interchange", typeof(Interchange))]
	public class Interchange : ITaskStatefulObject, IListObjectDummy, IMapObjectItem
	{
		/// <summary>
		/// Backing store for every persisted field, keyed by the strings in `Fields`; each getter
		/// casts the stored object back to its property type.
		/// </summary>
		[DataField]
		private IData _data;

		/// <summary>
		/// In-memory counter that is not persisted; zero means it has not yet been seeded from the
		/// existing documents.
		/// </summary>
		private int _lastSequenceNumber;

		[PersistentField("Oid"),
		 ManagedField,
		 Column("Oid", Oid = true, Mandatory = true)]
		public System.Guid Oid
		{
			set
			{
				_data["Oid"] = value;
			}
			get
			{
				return (System.Guid)_data["Oid"];
			}
		}

		public Application Application
		{
			get
			{
				return (Application) _data.Application;
			}
		}

		[ManagedField(Mandatory = true),
		 Relationship(typeof(Attachment), Part=true, Reference=true,
			PairField="Interchanges"),
		 MapIgnore,
		 PersistentField("Attachment"),
		 Column("Attachment_oid", Mandatory = true),
		 Reference("InterchangeInterchangesAttachmentAttachment",
			typeof(Attachment), Part = true)]
		public Attachment Attachment
		{
			get
			{
				return (Attachment) _data["Attachment"];
			}
		}

		[ManagedField,
		 VisibilityContext("Detailed.TreeNode", 1),
		 VisibilityContext("Default.TreeNode", 1),
		 Relationship(typeof(Document), Container = true, Relation = true,
			PairField="Interchange"),
		 PersistentField("Documents"),
		 MapListType(typeof(Document)),
		 Relation("DocumentDocumentsInterchangeInterchange",
			typeof(Document), Aggregation = true)]
		public IReadSet Documents
		{
			get
			{
				// A new sorted view is built on each read, ordered by `SequenceNumber`, so
				// iteration follows creation order as numbered by `CreateDocument`.
				return ((IReadSet) _data["Documents"])
					.Sort(Application.CreateComparer(typeof(Document),
					new string[] {"SequenceNumber"}));
			}
		}

		[ManagedField,
		 VisibilityContext("Default", 42),
		 PersistentField("EdiSender"),
		 Column("EdiSender")]
		public string EdiSender
		{
			set
			{
				_data["EdiSender"] = value;
			}
			get
			{
				return (string)_data["EdiSender"];
			}
		}

		[ManagedField,
		 VisibilityContext("Default", 44),
		 PersistentField("EdiRecipient"),
		 Column("EdiRecipient")]
		public string EdiRecipient
		{
			set
			{
				_data["EdiRecipient"] = value;
			}
			get
			{
				return (string)_data["EdiRecipient"];
			}
		}

		[ManagedField,
		 VisibilityContext("Default", 40),
		 PersistentField("EdiReference"),
		 Column("EdiReference")]
		public string EdiReference
		{
			set
			{
				_data["EdiReference"] = value;
			}
			get
			{
				return (string)_data["EdiReference"];
			}
		}

		[ManagedMethod(MethodType.Create, Property="Documents")]
		public Document CreateDocument()
		{
			// The new document is created as a part owned by this interchange, then numbered
			// before it is added to the relation below.
			Document doc = (Document) _data.Application.CreatePart(
					typeof(Document), this);
			// On the first insert of this instance the counter starts at the highest existing
			// sequence number, so numbering continues after documents already loaded. If that is
			// zero the check runs again on the next insert.
			if (_lastSequenceNumber == 0)
			{
				foreach (Document existing in Documents)
				{
					if (existing.SequenceNumber > _lastSequenceNumber)
						_lastSequenceNumber = existing.SequenceNumber;
				}
			}
			// With a highest existing number of 3 the first new one gets 4, the next 5.
			doc.SequenceNumber = ++_lastSequenceNumber;
			_data.Relations["Documents"].Add(doc);
				
			return doc;
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		[ManagedField,
		 VisibilityContext("Default", 1),
		 Relationship(typeof(Partner), Reference=true),
		 PersistentField("Partner"),
		 Column("Partner_oid"),
		 Reference("InterchangeInterchangePartnerPartner",
			typeof(Partner), Association=true, First=true,
			Bidirectional=false)]
		public Partner Partner
		{
			set { _data["Partner"] = value; }
			get { return (Partner)_data["Partner"]; }
		}

		[ManagedField,
		 VisibilityContext("Default", 2),
		 Relationship(typeof(Partner), Reference=true),
 		 PersistentField("OwnLocation"),
		 Column("OwnLocation_oid"),
		 Reference("InterchangeInterchangePartnerOwnLocation",
			typeof(Partner), Association=true, First=true,
			Bidirectional=false)]
		public Partner OwnLocation
		{
			set { _data["OwnLocation"] = value; }
			get { return (Partner)_data["OwnLocation"]; }
		}

		[ManagedField,
		 PersistentField("RawContent"),
		 Column("RawContent", DimensionOne = 4096)]
		public string RawContent
		{
			set
			{
				_data["RawContent"] = value;
			}
			get
			{
				return (string)_data["RawContent"];
			}
		}

		[ManagedField(Default=MessageState.None),
		 PersistentField("State"),
		 Column("State")]
		public MessageState State
		{
			set { _data["State"] = value; }
			get { return (MessageState) _data["State"]; }
		}

		[ManagedField(Default=TaskMessage.None),
		 PersistentField("TaskState"),
		 Column("TaskState")]
		public TaskMessage TaskState
		{
			// There is no setter; the value changes only through `ApplyTaskState`, which only
			// raises it, and `ClearTaskState`, which resets it to None.
			get { return (TaskMessage)_data["TaskState"]; }
		}
		

		/// <summary>
		/// Ignores any message that is not above `LevelTaskState`, so the recorded level only ever
		/// rises; a higher message also goes to `ApplyTaskState`, which compares it separately
		/// against `TaskState`.
		/// </summary>
		public void AddTaskInfo(TaskMessage tm, string info)
		{
			if (tm > LevelTaskState)
			{
				LevelTaskState = tm;
				ApplyTaskState(tm, info);
			}
		}
		
		/// <summary>
		/// Raises `TaskState` only if the new value is higher and passes it on to the Attachment,
		/// so the attachment sees at least the highest task state of this interchange.
		/// </summary>
		public void ApplyTaskState(TaskMessage tm, string info)
		{
			if (tm > TaskState)
			{
				_data["TaskState"] = tm;
				Attachment.ApplyTaskState(tm, info);
			}
		}

		/// <summary>
		/// Sets `State` unconditionally, even when that lowers it, but only notifies the Attachment
		/// when the attachment's own state is still below the new one.
		/// </summary>
		public void ChangeState(MessageState ms, string info)
		{
			State = ms;
			if (Attachment.State < ms)
				Attachment.NotifyStateChanged(ms, info);
		}

		/// <summary>
		/// Advances this interchange only when every document has reached at least `ms`; one
		/// lagging document stops it without any change. With no documents, the state changes at
		/// once.
		/// </summary>
		public void NotifyStateChanged(MessageState ms, string info)
		{
			foreach (Document doc in Documents)
			{
				if (doc.State < ms)
					return;
			}
			ChangeState(ms, info);
		}

		/// <summary>
		/// Resets both task levels to None, removes the open tasks held for this object on the
		/// message's node, then clears each document in turn. The Attachment's task state is left
		/// unchanged.
		/// </summary>
		public void ClearTaskState()
		{
			LevelTaskState = TaskMessage.None;
			_data["TaskState"] = TaskMessage.None;

			Attachment.Message.Node.DeleteAllOpenObjectTasks(this);

			foreach (Document doc in Documents)
			{
				doc.ClearTaskState();
			}
		}

		[ManagedField,
		 PersistentField("SequenceNumber"),
		 Column("SequenceNumber")]
		public int SequenceNumber
		{
			set { _data["SequenceNumber"] = value; }
			get { return (int) _data["SequenceNumber"]; }
		}

		[ManagedField,
		 VisibilityContext("Default", 50),
		 PersistentField("StartOffset"),
		 Column("StartOffset")]
		public int StartOffset
		{
			set { _data["StartOffset"] = value; }
			get { return (int)_data["StartOffset"]; }
		}

		[ManagedField,
		 PersistentField("LevelTaskState"),
		 Column("LevelTaskState")]
		public TaskMessage LevelTaskState
		{
			set { _data["LevelTaskState"] = value; }
			get { return (TaskMessage)_data["LevelTaskState"]; }
		}

		[ManagedField(Default = "01/01/1980", ViewedField = "EntryDate",
	ReferenceField = "Attachment"),
		 VisibilityContext("Default", 3)]
		public DateTime EntryDate
		{
			get { return (DateTime) _data["EntryDate"]; }
		}

		/// <summary>
		/// Proxy with no stored value: for an inbound message the sender is the `Partner`,
		/// otherwise it is `OwnLocation`. Reading or writing needs `Attachment` and its `Message`
		/// to be set. The change event is raised under "Sender" so that listeners on the proxy see
		/// it too.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public Partner Sender
		{
			set
			{
				if (Attachment.Message.Direction == MessageDirection.Inbound)
					Partner = value;
				else
					OwnLocation = value;

				_data.RaiseFieldChanged("Sender");
			}
			get
			{
				if (Attachment.Message.Direction == 
					MessageDirection.Inbound)
					return Partner;
				else
					return OwnLocation;
			}
		}
		
		/// <summary>
		/// Mirror image of `Sender`: for an inbound message the recipient is `OwnLocation`,
		/// otherwise it is `Partner`.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public Partner Recipient
		{
			set
			{
				if (Attachment.Message.Direction 
					== MessageDirection.Inbound)
					OwnLocation = value;
				else
					Partner = value;
				_data.RaiseFieldChanged("Recipient");
			}
			get
			{
				if (Attachment.Message.Direction == MessageDirection.Inbound)
					return OwnLocation;
				else
					return  Partner;
			}
		}

		/// <summary>
		/// Field-name constants that match the keys used with `_data` and the persistent field
		/// names.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Attachment = "Attachment";
			public const string Documents = "Documents";
			public const string EdiSender = "EdiSender";
			public const string EdiRecipient = "EdiRecipient";
			public const string EdiReference = "EdiReference";
			public const string Partner = "Partner";
			public const string OwnLocation = "OwnLocation";
			public const string RawContent = "RawContent";
			public const string State = "State";
			public const string TaskState = "TaskState";
			public const string SequenceNumber = "SequenceNumber";
			public const string StartOffset = "StartOffset";
			public const string LevelTaskState = "LevelTaskState";
			public const string EntryDate = "EntryDate";
			public const string Sender = "Sender";
			public const string Recipient = "Recipient";
		}
	}
}
