/*
 * Defines a stored message box that belongs to a node and holds messages, plus a view object that
 * lists the box's messages, or the attachments, interchanges or documents reached from them. Every
 * property reads or writes a keyed slot in `_data`, using the string keys in each nested Fields
 * class. The view keeps its list in the ListObjects slot. Setters of the normal filters, and
 * ChangeQuery, clear that slot and raise a change; the next read rebuilds it through one of two
 * query builders, chosen by Update. Both builders chain subqueries from message to attachment to
 * interchange to document, stopping at the level the view type asks for. The update-mode fields
 * don't clear the list themselves, so callers set them and then call ExecuteUpdate.
 */
using ixneVio.Api;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Collections;
using Quavito.Goma;
using Query = Quavito.Eva.Core.Persistence.Query;
using Quavito.Goma.Attributes;
using System;
using System.ComponentModel;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
	/// <summary>
	/// A stored box that is part of its Node and aggregates its messages; it also carries default
	/// filter values that each new view copies.
	/// </summary>
	[Resource("SingleIcon", ResourceType.Image, "MessageBoxSingleIcon")]
	[Table("MessageBox", typeof(MessageBox))]
	[Resource("SingleName", ResourceType.String, "MessageBoxCaption")]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("MessageBox", typeof(InstanceTable))]
	public class MessageBox : IComparable
	{
		/// <summary>
		/// Store behind every property. Each getter casts the slot value, so a slot holding another
		/// type throws InvalidCastException on read.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private IData _data;

		// OID
		[ManagedField]
		[Column("Oid", Oid = true, Mandatory = true)]
		[PersistentField("Oid")]
		public Guid Oid
		{
			get { return (Guid)_data[Fields.Oid]; }
			set { _data[Fields.Oid] = value; }
		}

		// Application
		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		// Node
		[ManagedField(Mandatory = true)]
		[Reference("MessageBoxMessageBoxesNodeNode", typeof(Node), Part = true)]
		[Column("Node_oid", Mandatory = true)]
		[PersistentField("Node")]
		[Relationship(typeof(Node), Reference = true, Part = true, PairField = "MessageBoxes")]
		public Node Node
		{
			get { return (Node)_data[Fields.Node]; }
			set { _data[Fields.Node] = value; }
		}
		// Name
		[VisibilityContext("Default", 2)]
		[VisibilityContext("Lookup", 20)]
		[ManagedField]
		[Column("Name")]
		[PersistentField("Name")]
		public string Name
		{
			get { return (string)_data[Fields.Name]; }
			set { _data[Fields.Name] = value; }
		}
		// BoxType
		[VisibilityContext("Lookup", 10)]
		[VisibilityContext("Default", 1)]
		[ManagedField(Default = BoxType.Private)]
		[Column("BoxType")]
		[PersistentField("BoxType")]
		public BoxType BoxType
		{
			get { return (BoxType)_data[Fields.BoxType]; }
			set { _data[Fields.BoxType] = value; }
		}
		// Messages
		[ManagedField]
		[Relation("MessageMessagesMessageBoxMessageBox", typeof(Message), Aggregation = true)]
		[Relationship(typeof(Message), Container = true, Relation = true, PairField = "MessageBox")]
		[PersistentField("Messages")]
		public IReadSet Messages
		{
			get { return (IReadSet)_data[Fields.Messages]; }
		}

		// CreateMessage
		[ManagedMethod(MethodType.Create, Property = "Messages")]
		public Message CreateMessage()
		{
			// The new message is inserted into Messages right away, so it appears in the set
			// before anything is saved.
			Message element = (Message)Application.CreateInstance(typeof(Message), this);
			(_data[Fields.Messages] as Quavito.Collections.ISet).Insert(element);
			return element;
		}


		// ViewList
		[ManagedField(ProxyField = true)]
		public IReadSet ViewList
		{
			get
			{
				// Built anew on each read, with no caching. Without ViewDocuments it returns this
				// box's messages.
				Query msgQuery = this.Application.CreateQuery(typeof(Message));
				msgQuery.Criterion = msgQuery.Field("MessageBox") == this;

				if (!ViewDocuments)
					return msgQuery.Execute();

				// Each level keeps rows whose parent reference is in the previous query. The
				// result is the documents of interchanges of attachments of messages in this box.
				Query attQuery = this.Application.CreateQuery(typeof(Attachment));
				attQuery.Criterion = attQuery.Field("Message").IsIn(msgQuery);

				Query intQuery = this.Application.CreateQuery(typeof(Interchange));
				intQuery.Criterion = intQuery.Field("Attachment").IsIn(attQuery);

				Query docQuery = this.Application.CreateQuery(typeof(Document));
				docQuery.Criterion = docQuery.Field("Interchange").IsIn(intQuery);

				return docQuery.Execute();
			}
		}
		// ViewFinished
		[ManagedField]
		public bool ViewFinished
		{
			get { return (bool)_data[Fields.ViewFinished]; }
			set { _data[Fields.ViewFinished] = value; }
		}
		// ViewDocuments
		[ManagedField]
		public bool ViewDocuments
		{
			get { return (bool)_data[Fields.ViewDocuments]; }
			set { _data[Fields.ViewDocuments] = value; }
		}

		// MyView
		[ManagedField(ProxyField = true)]
		[Relationship(typeof(MsgBoxView), Reference = true, PairField = "MessageBox")]
		public MsgBoxView MyView
		{
			get
			{
				// Each read creates a new view, so filter changes made on an earlier view are not
				// carried over. MessageBox is assigned again after creation to make sure the link
				// is set.
				MsgBoxView mbv = this.Application.CreateInstance(typeof(MsgBoxView), this) as MsgBoxView;
				mbv.MessageBox = this;
				return mbv;
			}
		}


		// CanDelete
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete()
		{
			// Deleting is allowed only when the owning node grants the named right.
			if (this.Node.HasRight("CanDeleteMessageBox"))
				return true;
			return false;
		}
		// Delete
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		private MessageBox() { }

		#region IComparable Members

		/// <summary>
		/// Orders boxes by Name using culture-aware string comparison. For example, a box named
		/// "Inbox" compared with "Archive" returns a positive value, so "Archive" sorts first. A
		/// null or non-MessageBox argument returns 1. A null own name returns -1 even when the
		/// other name is also null. A non-null name compared with a null one returns 1.
		/// </summary>
		public int CompareTo(object obj)
		{
			MessageBox mb = obj as MessageBox;
			if (mb == null)
				return 1;

			if (this.Name == null)
				return -1;
			return this.Name.CompareTo(mb.Name);
		}

		#endregion

		#region Fields
		/// <summary>
		/// Slot keys for `_data`; each must equal the field name used by the attributes and the
		/// property, so renaming one means renaming the other.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Node = "Node";
			public const string Name = "Name";
			public const string BoxType = "BoxType";
			public const string Messages = "Messages";
			public const string ViewList = "ViewList";
			public const string ViewFinished = "ViewFinished";
			public const string ViewDocuments = "ViewDocuments";
			public const string MyView = "MyView";
			public const string FilterMaxState = "FilterMaxState";
			public const string FilterMinTaskState = "FilterMinTaskState";
			public const string FilterNewerThanMinutes = "FilterNewerThanMinutes";

		}
		#endregion

		// FilterMaxState
		[VisibilityContext("Default", 3)]
		[Column("FilterMaxState")]
		[PersistentField("FilterMaxState")]
		[ManagedField(Default = MessageState.Max)]
		public MessageState FilterMaxState
		{
			get { return (MessageState)_data[Fields.FilterMaxState]; }
			set { _data[Fields.FilterMaxState] = value; }
		}

		// FilterMinTaskState
		[ManagedField(Default = TaskMessage.Pending)]
		[ValueSet("GetTaskStateValues", ImplicitValidation = false)]
		[VisibilityContext("Default", 4)]
		[Column("FilterMinTaskState")]
		[PersistentField("FilterMinTaskState")]
		public TaskMessage FilterMinTaskState
		{
			get { return (TaskMessage)_data[Fields.FilterMinTaskState]; }
			set { _data[Fields.FilterMinTaskState] = value; }
		}
		// FilterNewerThanMinutes
		[ManagedField(Default = 60)]
		[Column("FilterNewerThanMinutes")]
		[VisibilityContext("Default", 5)]
		[PersistentField("FilterNewerThanMinutes")]
		public int FilterNewerThanMinutes
		{
			get { return (int)_data[Fields.FilterNewerThanMinutes]; }
			set { _data[Fields.FilterNewerThanMinutes] = value; }
		}

		/// <summary>
		/// Supplies the choices for FilterMinTaskState, named by the ValueSet attribute. A new set
		/// of six states, from None to Failed, is built on each call.
		/// </summary>
		public IReadSet GetTaskStateValues()
		{
			Quavito.Collections.Set scResult = new Quavito.Collections.Set();
			scResult.Insert(TaskMessage.None);
			scResult.Insert(TaskMessage.New);
			scResult.Insert(TaskMessage.Started);
			scResult.Insert(TaskMessage.Pending);
			scResult.Insert(TaskMessage.Completed);
			scResult.Insert(TaskMessage.Failed);

			return scResult;
		}

	}

	/// <summary>
	/// Holds filter settings and a cached result list for one message box. Only the fields in
	/// `_data` are managed; `_update` is a plain field.
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	public class MsgBoxView
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;
		/// <summary>
		/// Chooses the builder ListObjects uses: false for ExecuteQuery, true for
		/// ExecuteQueryUpdate. Changing it raises no change and clears nothing.
		/// </summary>
		private bool _update;

		// Application
		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		// MessageBox
		[ManagedField]
		[Relationship(typeof(MessageBox), Reference = true, PairField = "MyView")]
		public MessageBox MessageBox
		{
			get { return (MessageBox)_data[Fields.MessageBox]; }
			set { _data[Fields.MessageBox] = value; }
		}

		// Initialize
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(MessageBox mb)
		{
			// `_update` is set first so the first list uses the normal filters. Each of the three
			// filter assignments calls ChangeQuery, which only clears the list, so no query runs
			// until ListObjects is read.
			_update = false;
			this.MessageBox = mb;
			this.FilterMaxState = mb.FilterMaxState;
			this.FilterMinTaskState = mb.FilterMinTaskState;
			this.FilterNewerThanMinutes = mb.FilterNewerThanMinutes;
		}


		// FilterMaxState
		[ManagedField(Default = MessageState.Max)]
		public MessageState FilterMaxState
		{
			get { return (MessageState)_data[Fields.FilterMaxState]; }
			set
			{
				_data[Fields.FilterMaxState] = value;
				ChangeQuery();
			}
		}

		// FilterMinTaskState
		[ManagedField(Default = TaskMessage.Pending)]
		[ValueSet("GetTaskStateValues", ImplicitValidation = false)]
		public TaskMessage FilterMinTaskState
		{
			get { return (TaskMessage)_data[Fields.FilterMinTaskState]; }
			set
			{
				_data[Fields.FilterMinTaskState] = value;
				ChangeQuery();
			}
		}
		// FilterNewerThanMinutes
		[ManagedField(Default = 60)]
		public int FilterNewerThanMinutes
		{
			get { return (int)_data[Fields.FilterNewerThanMinutes]; }
			set
			{
				_data[Fields.FilterNewerThanMinutes] = value;
				ChangeQuery();
			}
		}

		// ListObjects
		[ManagedField]
		[Relationship(typeof(IListObjectDummy), Relation = true)]
		public IReadSet ListObjects
		{
			get
			{
				// A null slot means the list is stale. After a rebuild the result is stored. When
				// the builder itself returns null for a view type it doesn't handle, every read
				// runs the builder again.
				IReadSet objectList = (IReadSet)_data[Fields.ListObjects];
				if (objectList == null)
				{
					if (_update)
					{
						objectList = this.ExecuteQueryUpdate();
					}
					else
					{
						objectList = this.ExecuteQuery();
					}
					_data[Fields.ListObjects] = objectList;
				}
				return objectList;
			}
		}

		/// <summary>
		/// The state, task and age filters and the EntryDate order apply only to the message query.
		/// The deeper levels are narrowed only by membership in the level above.
		/// </summary>
		private IReadSet ExecuteQuery()
		{
			Query query;
			query = this.Application.CreateQuery(typeof(Message));
			query.Criterion = query.Field("MessageBox") == this.MessageBox;
			ApplyFilters(query);
			query.OrderByFields.AddOrderBy("EntryDate", SortType.Descending);

			// ViewType picks the depth: Messages stops here, Attachments one level down,
			// Interchanges two, and Documents three.
			if (ViewType == MsgBoxViewType.Messages)
				return query.Execute();

			Query attQuery = this.Application.CreateQuery(typeof(Attachment));
			attQuery.Criterion = attQuery.Field("Message").IsIn(query);
			if (ViewType == MsgBoxViewType.Attachments)
				return attQuery.Execute();

			Query intQuery = this.Application.CreateQuery(typeof(Interchange));
			intQuery.Criterion = intQuery.Field("Attachment").IsIn(attQuery);
			if (ViewType == MsgBoxViewType.Interchanges)
				return intQuery.Execute();

			Query docQuery = this.Application.CreateQuery(typeof(Document));
			docQuery.Criterion = docQuery.Field("Interchange").IsIn(intQuery);
			if (ViewType == MsgBoxViewType.Documents)
			{
				// A document's EntryDate is its message's and has no column, so the documents are
				// sorted after the query, newest first.
				ClassComparer byEntryDate = this.Application.CreateComparer(typeof(Document));
				byEntryDate.Sort("EntryDate", SortType.Descending);
				return docQuery.Execute().Sort(byEntryDate);
			}
			return null;
		}

		private void ApplyFilters(Quavito.Goma.Query query)
		{
			// Starting from null, each enabled condition is OR-ed in. With the defaults (Max,
			// Pending, 60), a message is kept if its State is below Max, or its TaskState is at
			// least Pending, or it arrived in the last 60 minutes.
			QueryElement qeFilters = null;

			if (this.FilterMaxState != MessageState.None)
				qeFilters |= query.Field("State") < this.FilterMaxState;

			if (this.FilterMinTaskState != TaskMessage.None)
				qeFilters |= query.Field("TaskState") >= this.FilterMinTaskState;

			// A value of -1 turns the age condition off. Otherwise it compares against local time:
			// at 14:30 with 60 minutes, only EntryDate after 13:30 passes.
			if (this.FilterNewerThanMinutes != -1)
			{
				if (query.MetaClass.Type == typeof(Message) || query.MetaClass.Type == typeof(Document))
				{
					qeFilters |= query.Field("EntryDate") > DateTime.Now.Subtract(TimeSpan.FromMinutes(this.FilterNewerThanMinutes));
				}
			}
			// Bracketing keeps the OR group together, so it is AND-ed as a whole with the
			// MessageBox criterion and cannot bring in other boxes' messages.
			query.Criterion &= query.Bracket(qeFilters);
		}


		// ViewType
		[ManagedField(Default = MsgBoxViewType.Messages)]
		public MsgBoxViewType ViewType
		{
			get { return (MsgBoxViewType)_data[Fields.ViewType]; }
			set
			{
				_data[Fields.ViewType] = value;
				ChangeQuery();
			}
		}

		/// <summary>
		/// Clears the cached list and announces the change, so anything bound to ListObjects reads
		/// it again and triggers a rebuild. No query runs here.
		/// </summary>
		public void ChangeQuery()
		{
			_data[Fields.ListObjects] = null;
			_data.RaiseFieldChanged(Fields.ListObjects);
		}

		public IReadSet GetTaskStateValues()
		{
			Quavito.Collections.Set scResult = new Quavito.Collections.Set();
			scResult.Insert(TaskMessage.None);
			scResult.Insert(TaskMessage.New);
			scResult.Insert(TaskMessage.Started);
			scResult.Insert(TaskMessage.Pending);
			scResult.Insert(TaskMessage.Completed);
			scResult.Insert(TaskMessage.Failed);
			return scResult;
		}

		// Update
		public bool Update
		{
			get { return _update; }
			set
			{
				_update = value;
			}
		}

		// ExecuteUpdate
		public void ExecuteUpdate()
		{
			this.ChangeQuery();
		}

		/// <summary>
		/// Unlike ExecuteQuery, the filters here apply to the query of the chosen level, not to the
		/// messages. ViewTypeUpdate is matched by exact, case-sensitive text, and any other value
		/// returns null.
		/// </summary>
		private IReadSet ExecuteQueryUpdate()
		{
			Query query;
			query = this.Application.CreateQuery(typeof(Message));
			query.Criterion = query.Field("MessageBox") == this.MessageBox;

			if (this.ViewTypeUpdate == "Messages")
			{
				this.ApplyUpdateMessageFilters(query);
				query.OrderByFields.AddOrderBy("EntryDate", SortType.Descending);
				return query.Execute();
			}

			Query attQuery = this.Application.CreateQuery(typeof(Attachment));
			attQuery.Criterion = attQuery.Field("Message").IsIn(query);
			if (this.ViewTypeUpdate == "Attachments")
			{
				this.ApplyUpdateAttachmentFilters(attQuery);
				return attQuery.Execute();
			}

			Query intQuery = this.Application.CreateQuery(typeof(Interchange));
			intQuery.Criterion = intQuery.Field("Attachment").IsIn(attQuery);
			if (this.ViewTypeUpdate == "Interchanges")
			{
				this.ApplyUpdateInterchangeFilters(intQuery);
				return intQuery.Execute();
			}

			Query docQuery = this.Application.CreateQuery(typeof(Document));
			docQuery.Criterion = docQuery.Field("Interchange").IsIn(intQuery);
			if (this.ViewTypeUpdate == "Documents")
			{
				this.ApplyUpdateDocumentFilters(docQuery);
				// Sorted after the query, as EntryDate is the message's and has no column here.
				ClassComparer byEntryDate = this.Application.CreateComparer(typeof(Document));
				byEntryDate.Sort("EntryDate", SortType.Descending);
				return docQuery.Execute().Sort(byEntryDate);
			}
			return null;
		}

		private void ApplyUpdateMessageFilters(Quavito.Goma.Query query)
		{
			QueryElement qeFilters = null;

			//Datum
			if (this.DateFrom < Convert.ToDateTime("01/01/2099") && this.DateTo > Convert.ToDateTime("01/01/1901") && this.DateFrom > this.DateTo && this.DateEnabled)
			{
				// Together these keep EntryDate between DateTo and DateFrom, both included. The
				// state and task terms that follow are OR-ed onto this range.
				qeFilters |= query.Field("EntryDate") <= this.DateFrom;
				qeFilters &= query.Field("EntryDate") >= this.DateTo;
			}
			// Status
			if (this.FilterMaxStateUpdate != MessageState.None)
				qeFilters |= query.Field("State") < this.FilterMaxStateUpdate;
			// Task
			if (this.FilterMinTaskStateUpdate != TaskMessage.None)
				qeFilters |= query.Field("TaskState") >= this.FilterMinTaskStateUpdate;
			// Search och satt Column
			if (this.Search != null && this.Search != string.Empty && this.Search != "search text" && this.SearchEnabled)
			{
				switch (this.Column)
				{
					case "Partner":						
						// Compares against the first partner whose name matches the search text. A
						// Column value not listed in the switch adds no term.
						Partner p = this.GetPartner(this.Search);
						qeFilters &= query.Field("Partner") == p;
						break;
					case "Subject":
						qeFilters &= query.Field("Subject").IsLike(this.Search);
						break;
					case "DocSubType":
						qeFilters &= query.Field("State").IsLike(this.Search);
						break;
					case "DocNumber":
						qeFilters &= query.Field("TaskState").IsLike(this.Search);
						break;
				}
			}
			// With no term built, the criterion stays just the link to the parent query.
			if (qeFilters != null)
				query.Criterion &= query.Bracket(qeFilters);
		}

		/// <summary>
		/// Attachments have no date filter, only state, task and a search on Filename or Size.
		/// </summary>
		private void ApplyUpdateAttachmentFilters(Quavito.Goma.Query query)
		{
			QueryElement qeFilters = null;

			// Status
			if (this.FilterMaxStateUpdate != MessageState.None)
				qeFilters |= query.Field("State") < this.FilterMaxStateUpdate;
			// Task
			if (this.FilterMinTaskStateUpdate != TaskMessage.None)
				qeFilters |= query.Field("TaskState") >= this.FilterMinTaskStateUpdate;
			// Search och satt Column
			if (this.Search != null && this.Search != string.Empty && this.Search != "search text" && this.SearchEnabled)
			{
				switch (this.Column)
				{
					case "Filename":
						qeFilters &= query.Field("Filename").IsLike(this.Search);
						break;
					case "Size":
						qeFilters &= query.Field("Size").IsLike(this.Search);
						break;
				}
			}
			if (qeFilters != null)
				query.Criterion &= query.Bracket(qeFilters);
		}

		/// <summary>
		/// Interchanges are filtered by search only, on Partner or on one of the Edi columns.
		/// </summary>
		private void ApplyUpdateInterchangeFilters(Quavito.Goma.Query query)
		{
			QueryElement qeFilters = null;
			// Search och satt Column
			if (this.Search != null && this.Search != string.Empty && this.Search != "search text" && this.SearchEnabled)
			{
				switch (this.Column)
				{
					case "Partner":
						Partner p = this.GetPartner(this.Search);
						qeFilters &= query.Field("Partner") == p;
						break;
					case "EdiReference":
						qeFilters &= query.Field("EdiReference").IsLike(this.Search);
						break;
					case "EdiSender":
						qeFilters &= query.Field("EdiSender").IsLike(this.Search);
						break;
					case "EdiRecipient":
						qeFilters &= query.Field("EdiRecipient").IsLike(this.Search);
						break;
				}
			}
			if (qeFilters != null)
				query.Criterion &= query.Bracket(qeFilters);
		}

		/// <summary>
		/// Documents use DocDate rather than EntryDate for the date range, with the same bound
		/// rules as for messages.
		/// </summary>
		private void ApplyUpdateDocumentFilters(Quavito.Goma.Query query)
		{
			QueryElement qeFilters = null;

			//Datum
			if (this.DateFrom < Convert.ToDateTime("01/01/2099") && this.DateTo > Convert.ToDateTime("01/01/1901") && this.DateFrom > this.DateTo && this.DateEnabled)
			{
				qeFilters |= query.Field("DocDate") <= this.DateFrom;
				qeFilters &= query.Field("DocDate") >= this.DateTo;
			}
			// Search och satt Column
			if (this.Search != null && this.Search != string.Empty && this.Search != "search text" && this.SearchEnabled)
			{
				switch (this.Column)
				{
					case "DocType":
						qeFilters &= query.Field("DocType").IsLike(this.Search);
						break;
					case "DocSubType":
						qeFilters &= query.Field("DocSubType").IsLike(this.Search);
						break;
					case "DocNumber":
						qeFilters &= query.Field("DocNumber").IsLike(this.Search);
						break;
				}
			}
			if (qeFilters != null)
				query.Criterion &= query.Bracket(qeFilters);
		}

		/// <summary>
		/// Looks only among Parent-type partners of this box's node whose Name is like the given
		/// text, and takes the first result the query returns. An empty name, or no match, gives
		/// null.
		/// </summary>
		private Partner GetPartner(string name)
		{
			Partner partner = null;
			if (name != null && name != string.Empty)
			{
				Query query = this.Application.CreateQuery(typeof(Partner));
				query.Criterion = query.Field("Node") == this.MessageBox.Node & query.Field("Type") == PartnerType.Parent & query.Field("Name").IsLike(name);

				IReadSet partners = query.Execute();
				if (partners.Count > 0)
					partner = partners[0] as Partner;
			}
			return partner;
		}

		#region Fields
		public class Fields
		{
			public const string MessageBox = "MessageBox";
			public const string FilterMaxState = "FilterMaxState";
			public const string FilterMinTaskState = "FilterMinTaskState";
			public const string FilterNewerThanMinutes = "FilterNewerThanMinutes";
			public const string ListObjects = "ListObjects";
			public const string ViewType = "ViewType";
			public const string FilterMaxStateUpdate = "FilterMaxStateUpdate";
			public const string FilterMinTaskStateUpdate = "FilterMinTaskStateUpdate";
			public const string ViewTypeUpdate = "ViewTypeUpdate";
			public const string DateFrom = "DateFrom";
			public const string DateTo = "DateTo";
			public const string Search = "Search";
			public const string Column = "Column";
			public const string DateEnabled = "DateEnabled";
			public const string SearchEnabled = "SearchEnabled";
		}
		#endregion

		// ViewTypeUpdate
		[ManagedField(Default = "Messages")]
		public string ViewTypeUpdate
		{
			// Expected values are "Messages", "Attachments", "Interchanges" and "Documents", as
			// matched in ExecuteQueryUpdate.
			get { return (string)_data[Fields.ViewTypeUpdate]; }
			set { _data[Fields.ViewTypeUpdate] = value; }
		}
		// DateFrom
		[ManagedField(Default = "01/01/2099")]
		public DateTime DateFrom
		{
			get { return (DateTime)_data[Fields.DateFrom]; }
			set { _data[Fields.DateFrom] = value; }
		}
		// DateTo
		[ManagedField(Default = "01/01/1901")]
		public DateTime DateTo
		{
			get { return (DateTime)_data[Fields.DateTo]; }
			set { _data[Fields.DateTo] = value; }
		}
		// Search
		[ManagedField(Default = "search text")]
		public string Search
		{
			get { return (string)_data[Fields.Search]; }
			set { _data[Fields.Search] = value; }
		}
		// Column
		[ManagedField(Default = "Partner")]
		public string Column
		{
			get { return (string)_data[Fields.Column]; }
			set { _data[Fields.Column] = value; }
		}
		// FilterMaxStateUpdate
		[ManagedField(Default = MessageState.Max)]
		public MessageState FilterMaxStateUpdate
		{
			get { return (MessageState)_data[Fields.FilterMaxStateUpdate]; }
			set { _data[Fields.FilterMaxStateUpdate] = value; }
		}
		// FilterMinTaskStateUpdate
		[ManagedField(Default = TaskMessage.Pending)]
		public TaskMessage FilterMinTaskStateUpdate
		{
			get { return (TaskMessage)_data[Fields.FilterMinTaskStateUpdate]; }
			set { _data[Fields.FilterMinTaskStateUpdate] = value; }
		}
		// DateEnabled
		[ManagedField(Default = true)]
		public bool DateEnabled
		{
			get { return (bool)_data[Fields.DateEnabled]; }
			set { _data[Fields.DateEnabled] = value; }
		}
		// SearchEnabled
		[ManagedField(Default = false)]
		public bool SearchEnabled
		{
			get { return (bool)_data[Fields.SearchEnabled]; }
			set { _data[Fields.SearchEnabled] = value; }
		}
	}
}
