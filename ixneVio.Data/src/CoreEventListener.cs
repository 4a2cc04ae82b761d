/*
 * Holds one persisted event-listener record that links an IEventListener implementation to a Node,
 * the JobDef it belongs to and a User. Initialize creates the implementation, records its type
 * name and links it back. The EventListener getter can later find it again by querying the type
 * named in ListenerTypeName. Commits and deletions are reported to the Application through
 * RegisterChange, and each commit stamps the current session id onto the record.
 */
using System;
using System.Data;
using ixneVio.Api;
using Quavito.Eva;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Collections;
using Quavito.Goma.Attributes;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
    [Table("CoreEventListener", typeof(CoreEventListener))]
    [PersistentClass("CoreEventListener", typeof(InstanceTable))]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	[ManagedClass(Application = typeof(Application))]
	public class CoreEventListener : IComparable
	{
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Name = "Name";
			public const string Active = "Active";
			public const string JobDef = "JobDef";
			public const string Node = "Node";
			public const string EventListener = "EventListener";
			public const string ListenerTypeName = "ListenerTypeName";
			public const string ListenerSystemType = "ListenerSystemType";
			public const string LastTimeTriggered = "LastTimeTriggered";
			public const string User = "User";
			public const string LastChanged = "LastChanged";
			public const string LastChangeSessionId = "LastChangeSessionId";
		}
		
		[Quavito.Goma.Attributes.DataField()]
		private Quavito.Eva.Core.IData _data;

		[ManagedField(), Column("Oid", Oid = true, Mandatory = true), PersistentField("Oid")]
    	public System.Guid Oid
    	{
			get
			{
				return (System.Guid)_data["Oid"];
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
				return (Application)_data.Application;
			}
		}
		
		[Column("Name", Mandatory = true, DimensionOne = 120), ManagedField( Mandatory = true), VisibilityContext("Default", 2), PersistentField("Name")]
    	public string Name
    	{
			get
			{
				return (string)_data["Name"];
			}
			set
			{
				_data["Name"] = value;
			}
		}
		
		[Column("Active"), ManagedField(), VisibilityContext("Default", 1), PersistentField("Active")]
    	public bool Active
    	{
			get
			{
				return (bool)_data["Active"];
			}
			set
			{
				_data["Active"] = value;
			}
		}

		/// <summary>
		/// The choices come from GetAccessableJobs, which returns the Node's accessible jobs.
		/// </summary>
		[Column("JobDef_oid", Mandatory = true), ManagedField( Mandatory = true), Relationship(typeof(JobDef), Reference = true), Reference("JobDefJobDefCoreEventListenerEventListenerBase", typeof(JobDef), Association = true, Second = true, Bidirectional = false), ValueSet("GetAccessableJobs", ImplicitValidation = false), VisibilityContext("Default", 5), PersistentField("JobDef")]
    	public JobDef JobDef
    	{
			get
			{
				return (JobDef)_data["JobDef"];
			}
			set
			{
				_data["JobDef"] = value;
			}
		}
		
		[Column("Node_oid", Mandatory = true), ManagedField( Mandatory = true), Relationship(typeof(Node), PairField = "EventListeners", Part = true, Reference = true), Reference("CoreEventListenerEventListenersNodeNode", typeof(Node), Part = true), PersistentField("Node")]
    	public Node Node
    	{
			get
			{
				return (Node)_data["Node"];
			}
			set
			{
				_data["Node"] = value;
			}
		}
		
		
		[ManagedField(ProxyField = true), Relationship(typeof(IEventListener), Reference = true, PairField = "CoreEventListener")]
		public IEventListener EventListener
		{
			get
			{
				// The as cast means a stored value that is not an IEventListener counts as missing
				// and leads to the query.
				IEventListener lst = _data["EventListener"] as IEventListener;
				if(lst == null)
				{
					// Finds the instance whose CoreEventListener field points back here. The first
					// match is cached; with no match, null is returned and the next read queries
					// again.
					Query q = this.Application.CreateQuery( this.ListenerSystemType );
					q.Criterion = q.Field("CoreEventListener") == this;
					IReadSet set = q.Execute();
					if(set.Count > 0)
					{
						lst = set[0] as IEventListener;
						_data["EventListener"] = lst;
					}
				}
				return lst;
			}
			set
			{
				// The type name is recorded before the value is stored, and a field-changed
				// notification for "EventListener" is raised after the store. A null value fails
				// at GetType before anything changes.
				ListenerTypeName = value.GetType().FullName;
				_data["EventListener"] = value;
				_data.RaiseFieldChanged("EventListener");
			}
		}
		
		
        [ManagedMethod(MethodType.Initialize)]
		public void Initialize( Type listenerType )
		{
			// The second line reads the getter, which returns the value just cached. listenerType
			// must implement IEventListener, or the setter gets null.
			this.EventListener = this.Application.CreateInstance( listenerType ) as IEventListener;
			this.EventListener.CoreEventListener = this;
		}
		
		[Column("ListenerTypeName", Mandatory = true), ManagedField( Mandatory = true), VisibilityContext("Default", 3), PersistentField("ListenerTypeName")]
    	public string ListenerTypeName
    	{
			get
			{
				return (string)_data["ListenerTypeName"];
			}
			set
			{
				_data["ListenerTypeName"] = value;
			}
		}
		
    	[ManagedField(ProxyField = true)]
    	public Type ListenerSystemType
    	{
			get
			{
				// Only Type.GetType is used here. Because ListenerTypeName holds a FullName rather
				// than an assembly-qualified name, it only finds types in the calling assembly or
				// mscorlib.
				return Type.GetType(ListenerTypeName);
			}
		}
		
		/// <summary>
		/// Same ordering as other Name-described records: a null or foreign argument gives 1, and a
		/// null own Name gives -1.
		/// </summary>
		public int CompareTo(object obj)
		{
			CoreEventListener item = (obj as CoreEventListener);
			if (item == null)
				return 1;
			if (this.Name == null)
				return -1;
			return this.Name.CompareTo(item.Name);
		}
		
		[Column("LastTimeTriggered"), Formatter(typeof(DateTimeFormatter), "DisplayFormatString=G"), ManagedField(), VisibilityContext("Default", 4), PersistentField("LastTimeTriggered")]
    	public System.DateTime LastTimeTriggered
    	{
			get
			{
				return (System.DateTime)_data["LastTimeTriggered"];
			}
			set
			{
				_data["LastTimeTriggered"] = value;
			}
		}
		
		[Column("User_oid", Mandatory = true), ManagedField( Mandatory = true), Relationship(typeof(User), Reference = true), Reference("UserUserCoreEventListenerCoreEventListener", typeof(User), Association = true, Second = true, Bidirectional = false), ValueSet("GetUserList", ImplicitValidation = false), PersistentField("User")]
    	public User User
    	{
			get
			{
				return (User)_data["User"];
			}
			set
			{
				_data["User"] = value;
			}
		}
		
		/// <summary>
		/// Reports that deletion is not allowed for any instance, whatever its state.
		/// </summary>
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete()
		{
			return false;
		}
		
		/// <summary>
		/// The deletion is registered with the Application first, then the linked listener is
		/// removed, then this record's data.
		/// </summary>
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			this.Application.RegisterChange( ChangeType.Delete, this);
			if(this.EventListener != null)
				this.Application.DeleteInstance(EventListener);
			_data.Delete();
		}

		[Column("LastChanged"), Formatter(typeof(DateTimeFormatter), "DisplayFormatString=G"), ManagedField(Default = "01/01/1980"), PersistentField("LastChanged", ChangedAt = true)]
    	public System.DateTime LastChanged
    	{
			get
			{
				return (System.DateTime)_data["LastChanged"];
			}
			set
			{
				_data["LastChanged"] = value;
			}
		}
		
        /// <summary>
        /// Runs on commit: it registers a Change and stamps the current Application session id, so
        /// LastChangeSessionId shows which session last committed this record.
        /// </summary>
        [ManagedMethod(MethodType.OnCommit)]
		public void OnCommit()
		{
			this.Application.RegisterChange( ChangeType.Change, this);
			this.LastChangeSessionId = this.Application.SessionId;
		}

		[Column("LastChangeSessionId"), ManagedField(), PersistentField("LastChangeSessionId")]
    	public System.Guid LastChangeSessionId
    	{
			get
			{
				return (System.Guid)_data["LastChangeSessionId"];
			}
			set
			{
				_data["LastChangeSessionId"] = value;
			}
		}
		
		/// <summary>
		/// Value set for JobDef, named in its ValueSet attribute.
		/// </summary>
		public IReadSet GetAccessableJobs()
		{
			return this.Node.AccessableJobs;
		}


		/// <summary>
		/// Value set for User, named in its ValueSet attribute.
		/// </summary>
		public IReadSet GetUserList()
		{
			return this.Node.Users;
		}

	}
}
