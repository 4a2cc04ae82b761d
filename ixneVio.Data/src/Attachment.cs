/*
 * Attachment is a persistent entity whose properties all read and write one IData container, keyed
 * by the names listed in Fields. Its file content is reached only through
 * Application.MessageStore, and at most one creation stream is tracked in _curCreationStream,
 * which the stream and delete methods share. State and task state move upward from interchanges to
 * this attachment and on to its Message, while ClearTaskState resets them downward. Once a
 * creation stream is open, it must be closed with DisposeCreationStream before DeleteAttachedFile
 * or OpenNewVersionCreationStream will run without throwing.
 */
using System;
using System.IO;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Collections;
using ixneVio.Api;


namespace ixneVio.Data
{
	#region Persistence
	[Table("Attachment", typeof(Attachment))]
	[PersistentClass("Attachment", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application = typeof (Application))]
	[Resource("SingleIcon", ResourceType.Image, "AttachmentSingleIcon")]
	[Resource("SingleName", ResourceType.String, "AttachmentSingleCaption")]
	[Formatter(typeof (Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=Filename")]
	public class Attachment : MarshalByRefObject, 
	IAttachment, ITaskStatefulObject, IListObjectDummy,
	IMapObjectItem
	{
		#region Data
		/// <summary>
		/// Holds every persisted value of this attachment, indexed by field name. Each getter casts
		/// the stored object directly, so the stored type must match the property type.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;
		/// <summary>
		/// Holds the stream returned by OpenCreationStream or OpenNewVersionCreationStream until
		/// DisposeCreationStream closes it and sets it back to null. While it is non-null,
		/// OpenReadStream reads the original content, and DeleteAttachedFile and
		/// OpenNewVersionCreationStream throw.
		/// </summary>
		private Stream _curCreationStream = null; 
		#endregion

		#region ixneVio: public properties
		[ManagedField]	
		[PersistentField("Oid")]
		[Column("Oid", Mandatory = true, Oid = true)]
		public System.Guid Oid 
		{
			get 
			{
				return (Guid) _data["Oid"];
			}
			set 
			{
				_data["Oid"] = value;
			}
		}

		public Application Application
		{
			get 
			{
				return (Application) _data.Application;
			}
		}
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(Message), Reference = true, 
		Part = true, PairField="Attachments")]
		[PersistentField("Message")]
		[Column("Message_oid",Mandatory = true)]
		[Reference("AttachmentAttachmentsMessageMessage", typeof(Message), Part=true)]
		[MapIgnore]
		public Message Message
		{
			get 
			{
				return (Message) _data["Message"];
			}
		}
		
		public int Id 
		{
			get
			{
				// Always returns 0, whatever is stored for this attachment.
				return 0;
			}
		}	

		[VisibilityContext("Default", 1)]
		[ManagedField]
		[PersistentField("Filename")]
		[Column("Filename", DimensionOne=254)]
		public string Filename
		{
			get 
			{
				return (string) _data["Filename"];
			}
			set 
			{
				// Keeps the value within the 254-character column. For example, a 300-character
				// name is stored as its first 254 characters. Null and shorter values are stored
				// unchanged.
				if (value != null && value.Length > 254)
				{
					value = value.Substring(0, 254);
				}
				_data["Filename"] = value;
			}
		}

		[ManagedField]	
		[Relationship(typeof(Interchange), Container = true, 
		Relation = true, PairField="Attachment")]
		[PersistentField("Interchanges")]
		[Relation("InterchangeInterchangesAttachmentAttachment", 
			typeof(Interchange), Aggregation = true)]
		[MapListType(typeof(Interchange))]
		[VisibilityContext("Detailed.TreeNode", 1)]
		public IReadSet Interchanges
		{
			get 
			{
				// Each read sorts the related set with a comparer on SequenceNumber. The loops in
				// CreateInterchange, NotifyStateChanged and ClearTaskState therefore see the
				// interchanges in that order.
				return
					((IReadSet)_data["Interchanges"]).Sort(
					Application.CreateComparer(typeof(Interchange),
					new string[] { "SequenceNumber" }));
			}
		}
		
		/// <summary>
		/// Explicit interface implementation that hands out the typed Message as an IMessage.
		/// </summary>
		ixneVio.Api.IMessage ixneVio.Api.IAttachment.Message
		{
			get 
			{
				return Message;
			}
		}

		#endregion

		#region ixneVio: public methods
		public Stream OpenCreationStream()
		{
			if (Application.MessageStore == null)
			{
				throw new InvalidOperationException("No MessageStore");
			}
			// Does not check for an already active stream, unlike OpenNewVersionCreationStream.
			// The new stream simply replaces the tracked one.
			_curCreationStream = 
				Application.MessageStore.OpenCreationStream(this);
			return _curCreationStream;
		}


		

		[ManagedMethod(MethodType.Create, Property="Interchanges")]
		public Interchange CreateInterchange()
		{
			Interchange result =
				(Interchange)_data.Application.CreatePart(typeof (Interchange), 
				this);
			// Sequence numbers start at 1 and follow the highest one in use. For example, with
			// interchanges numbered up to 3 the new one gets 4, also after a deletion.
			int last = 0;
			foreach (Interchange existing in Interchanges)
				last = Math.Max(last, existing.SequenceNumber);
			result.SequenceNumber = last + 1;
			// Adding the part to the Interchanges relation links it to this attachment, so later
			// reads of Interchanges include it.
			_data.Relations["Interchanges"].Add(result);
			return result;
		}


		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			// The record is deleted first and the file second. If a creation stream is still
			// tracked, DeleteAttachedFile throws after the record's delete call has already been
			// made.
			_data.Delete();
			DeleteAttachedFile();			
		}


		public Stream OpenReadStream()
		{
			if (Application.MessageStore == null)
			{
				throw new InvalidOperationException("No MessageStore");
			}
			// While a creation stream is open, readers get the original content rather than the
			// version being written.
			if (_curCreationStream != null)
			{
				return OpenOriginalReadStream();
			}
			return Application.MessageStore.OpenReadStream(this);
		}

		[ManagedField(Default = EdiFileType.None)]
		[PersistentField("EdiFileType")]
		[Column("EdiFileType")]
		public EdiFileType  EdiFileType
		{
			get 
			{
				return (EdiFileType) _data["EdiFileType"];
			}
			set 
			{
				_data["EdiFileType"] = value;
			}
		}

		public void DeleteAttachedFile()
		{
			if (_curCreationStream != null)
			{
				throw new InvalidOperationException(
					"CreationStream seems still active");
			}
			// Without a message store there is no file to remove, so this returns quietly instead
			// of throwing like the open methods do.
			if (Application.MessageStore != null)
			{
				Application.MessageStore.DeleteFile(this);
			}
		}

		public Stream OpenOriginalReadStream()
		{
			if (Application.MessageStore == null)
			{
				throw new InvalidOperationException("No MessageStore");
			}
			return Application.MessageStore.OpenOriginalReadStream(this);
		}

		public Stream OpenNewVersionCreationStream()
		{
			if (Application.MessageStore == null)
			{
				throw new InvalidOperationException("No MessageStore");
			}
			if (_curCreationStream != null)
			{
				throw new InvalidOperationException(
					"CreationStream seems still active");
			}
			_curCreationStream = 
				Application.MessageStore.OpenNewVersionCreationStream(this);
			return _curCreationStream;
		}

		public Stream SaveCreateNewVersion()
		{
			// Reuses the active stream if there is one. Repeated calls therefore return the same
			// stream until DisposeCreationStream is called.
			if (_curCreationStream != null)
			{
				return _curCreationStream;
			}
			return OpenNewVersionCreationStream();
		}

		public void DisposeCreationStream()
		{
			if (_curCreationStream != null)
			{
				// The stream is closed and the field cleared, so the delete and new-version
				// methods work again afterwards. When no stream is tracked, this does nothing.
				_curCreationStream.Close();
				_curCreationStream = null;
			}
		}

		public Stream GetActiveCreationStream()
		{
			return _curCreationStream;
		}

		[VisibilityContext("Default", 20)]
		[ManagedField]
		[Relationship(typeof(EntityAnalyzer), Reference = true)]
		[PersistentField("EntityAnalyzer")]
		[Column("EntityAnalyzer_oid")]
		[Reference("EntityAnalyzerEntityAnalyzerAttachmentAttachment", 
			 typeof(EntityAnalyzer), Association = true,
			Second = true, Bidirectional = false)]
		public EntityAnalyzer EntityAnalyzer
		{
			get 
			{
				return (EntityAnalyzer) _data["EntityAnalyzer"];
			}
			set 
			{
				_data["EntityAnalyzer"] = value;
			}
		}

		public Stream OpenStream()
		{
			if (Application.MessageStore == null)
			{
				throw new InvalidOperationException("No MessageStore");
			}
			return Application.MessageStore.OpenStream(this);
		}

		[VisibilityContext("Default", 30)]
		[ManagedField]
		[PersistentField("Size")]
		[Column("Size")]
		public int Size
		{
			get 
			{
				return (int) _data["Size"];
			}
			set 
			{
				// An unchanged value returns early and skips Message.RecalculateSize. For example,
				// setting 100 twice in a row recalculates only once.
				if ((int) _data["Size"] == value)
				{
					return;
				}
				_data["Size"] = value;
				// The parent Message derives its own size from its attachments, so every real
				// change is pushed up to it.
				Message.RecalculateSize();
			}
		}

		[VisibilityContext("Default", 40)]
		[ManagedField(Default = MessageState.None)]
		[PersistentField("State")]
		[Column("State")]
		public MessageState State
		{
			get 
			{
				return (MessageState) _data["State"];
			}
			set 
			{
				_data["State"] = value;
			}
		}

		/// <summary>
		/// Read-only here; only ApplyTaskState, which only raises it, and ClearTaskState write this
		/// value.
		/// </summary>
		[VisibilityContext("Default", 50)]
		[ManagedField(Default = TaskMessage.None)]
		[PersistentField("TaskState")]
		[Column("TaskState")]
		public TaskMessage TaskState
		{
			get 
			{
				return (TaskMessage) _data["TaskState"];
			}
		}


		/// <summary>
		/// Updating TaskState for this attachment with info about task state in a different branch [attachment]<-[adapter].
		/// </summary>
		public void AddTaskInfo(TaskMessage tm, string info)
		{
			// LevelTaskState acts as a high-water mark. If it is already tm or higher, neither it
			// nor TaskState changes.
			if (tm > LevelTaskState)
			{
				LevelTaskState = tm;
				ApplyTaskState(tm, info);
			}
		}


		/// <summary>
		/// Applies TaskState tm for this attachment.
		/// </summary>
		/// <param name="tm">New TaskState to set.</param>
		/// <param name="info">Info String for TMO Entry.</param>
		public void ApplyTaskState(TaskMessage tm, string info)
		{
			// Only increases are stored and forwarded to the Message. A lower or equal tm leaves
			// both untouched.
			if (tm > TaskState)
			{
				_data["TaskState"] = tm;
				Message.ApplyTaskState(tm, info);
			}
		}


		/// <summary>
		/// Updating State for this attachment with knownledge about state in another branch [message]<-[attachment]<-[adater].
		/// </summary>
		public void NotifyStateChanged(MessageState ms, string info)
		{
			// The state changes only when every interchange has reached at least ms; the first one
			// below ms ends the call. With no interchanges, the loop is skipped and the change
			// always happens.
			foreach (Interchange ic in Interchanges)
			{
				if (ic.State < ms)
				{
					return;
				}
			}
			ChangeState(ms, info);
		}


		/// <summary>
		/// Changes the State of this Attachment to ms.
		/// </summary>
		public void ChangeState(MessageState ms, string info)
		{
			// The attachment's own state is set unconditionally. The Message is notified only when
			// it is behind ms, and it then checks its other attachments in the same way.
			State = ms;
			if (Message.State < ms)
			{
				Message.NotifyStateChanged(ms, info);
			}
		}


		/// <summary>
		/// Resets the task state of this attachment and of its interchanges.
		/// </summary>
		public void ClearTaskState()
		{
			// Both task levels are reset directly, bypassing ApplyTaskState, because that method
			// only accepts increases and could never lower them to None.
			LevelTaskState = TaskMessage.None;
			_data["TaskState"] = TaskMessage.None;
			// Removes the node's open tasks for this object before the interchanges clear their
			// own.
			Message.Node.DeleteAllOpenObjectTasks(this);
			foreach (Interchange ic in Interchanges)
			{
				// Each interchange resets itself, so the clearing reaches the whole branch below
				// this attachment.
				ic.ClearTaskState();
			}
		}

		[ManagedField]
		[PersistentField("SequenceNumber")]
		[Column("SequenceNumber")]
		public int SequenceNumber
		{
			get 
			{
				return (int) _data["SequenceNumber"];
			}
			set 
			{
				_data["SequenceNumber"] = value;
			}
		}
		[ManagedField]
		[PersistentField("LevelTaskState")]
		[Column("LevelTaskState")]
		public TaskMessage LevelTaskState
		{
			get 
			{
				return (TaskMessage) _data["LevelTaskState"];
			}
			set 
			{
				_data["LevelTaskState"] = value;
			}
		}

		[VisibilityContext("Default", 10)]
		[ManagedField(ReferenceField = "Message", 
			 ViewedField = "EntryDate", Default="01/01/1980")]
		public DateTime EntryDate
		{
			// Mirrors the Message's EntryDate through ReferenceField, with a default when none is
			// set. No setter exists, so it cannot be changed from here.
			get 
			{
				return (DateTime) _data["EntryDate"];
			}
		}
		


		#endregion
		#region Internal
		/// <summary>
		/// These constants repeat the keys used with _data. Renaming a key means changing both the
		/// constant and the string literals in the properties.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			
			public const string Message = "Message";
			public const string Filename = "Filename";
			
			public const string Interchanges = "Interchanges";
			public const string EdiFileType = "EdiFileType";
			public const string EntityAnalyzer = "EntityAnalyzer";
			public const string Size = "Size";
			public const string State = "State";
			public const string TaskState = "TaskState";
			public const string SequenceNumber = "SequenceNumber";
			public const string LevelTaskState = "LevelTaskState";

			public const string EntryDate = "EntryDate";


		}

		#endregion

	}
	#endregion
}
