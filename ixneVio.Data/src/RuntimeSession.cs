using System;

using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma.Attributes;

using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// Auto-generated ixneVio data implementation class.
	/// </summary>
	[ManagedClass(Application=typeof(Application))]
	[Table("RuntimeSession", typeof(RuntimeSession))]
	[PersistentClass("RuntimeSession", typeof(Quavito.Goma.InstanceTable))]
	[Resource("SingleName", ResourceType.String, "RuntimeSessionSingleCaption")]
	[Resource("SingleIcon", ResourceType.Image, "RuntimeSessionSingleIcon")]
	[Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
	public class RuntimeSession : System.IComparable
	{
		#region Field
		/// <summary>
		/// All persisted state lives in this data record; every property below reads and writes it
		/// by field name, so a renamed field must keep its name string in step with the Fields
		/// constants.
		/// </summary>
		[DataField]
		private IData _data;
		
		/// <summary>
		/// Attribute marked field.
		/// This is the instance's primary key.
		/// </summary>
		[ManagedField]
		[Column("Oid", Oid=true, Mandatory=true)]
		[PersistentField("Oid")]
		public System.Guid		Oid
		{
			get {
				// The cast unboxes straight to Guid, so a missing or null value throws here rather
				// than yielding Guid.Empty.
				System.Guid value =(System.Guid)_data["Oid"];
				return value;
			}
			set { _data["Oid"]=value; }
		}
		/// <summary>
		/// In order to help facilitate an implicit context.
		/// </summary>
		public Application Application {
			get { return (Application)_data.Application; }
		}
		/// <summary>
		/// Attribute marked field.
		/// </summary>
		/// <example>
		/// &lt;field ref="StartDate"
		/// 	caption="StartDateCaption"
		/// 	hover="StartDateHover"
		/// 	context="Default(3)"
		/// 	/&gt;
		/// </example>
		[ManagedField]
		[Column("StartDate")]
		[PersistentField("StartDate")]
		[Formatter(typeof(Quavito.Eva.Core.Formatters.DateTimeFormatter), "DisplayFormatString=g")]
		[VisibilityContext("Default", 3)]
		public System.DateTime		StartDate
		{
			get {
				// Unboxing to DateTime means an unset start date throws instead of returning
				// DateTime.MinValue.
				System.DateTime value =(System.DateTime)_data["StartDate"];
				return value;
			}
			set { _data["StartDate"]=value; }
		}
		/// <summary>
		/// Attribute marked field.
		/// </summary>
		[ManagedField]
		[Column("EndDate")]
		[PersistentField("EndDate")]
		[Formatter(typeof(Quavito.Eva.Core.Formatters.DateTimeFormatter), "DisplayFormatString=g")]
		[VisibilityContext("Default", 5)]
		public System.DateTime		EndDate
		{
			get {
				// EndDate is not set by Initialize, so reading it on a session that never ended
				// throws if the store holds null.
				System.DateTime value =(System.DateTime)_data["EndDate"];
				return value;
			}
			set { _data["EndDate"]=value; }
		}
		/// <summary>
		/// Attribute marked field.
		/// </summary>
		[ManagedField]
		[Column("State")]
		[PersistentField("State")]
		[VisibilityContext("Default", 4)]
		public ixneVio.Api.SessionState		State
		{
			get {
				ixneVio.Api.SessionState value =(ixneVio.Api.SessionState)_data["State"];
				return value;
			}
			set { _data["State"]=value; }
		}
		/// <summary>
		/// Attribute marked field.
		/// </summary>
		/// <example>
		/// &lt;field ref="User"
		/// 	caption="UserCaption"
		/// 	hover="UserHover"
		/// 	context="Default(1)"
		/// 	/&gt;
		/// </example>
		[ManagedField(Mandatory = true)]
		[PersistentField("User")]
		[Column("User_oid", Mandatory = true)]
		[Relationship(typeof(ixneVio.Data.User), Reference = true)]
		[Reference("UserUserRuntimeSessionRuntimeSession", typeof(ixneVio.Data.User), Second = true, Bidirectional = false, Association = true)]
		[VisibilityContext("Default", 1)]
		public ixneVio.Data.User		User
		{
			get {
				// User is mandatory in the column, and DisplayName and Initialize dereference it
				// without a null check.
				ixneVio.Data.User value =(ixneVio.Data.User)_data["User"];
				return value;
			}
			set { _data["User"]=value; }
		}
		/// <summary>
		/// Attribute marked field.
		/// Run session's node would usually be the same as the session's user's node.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 2)]
		[PersistentField("Node")]
		[Column("Node_oid", Mandatory = true)]
		[Relationship(typeof(ixneVio.Data.Node), Reference = true)]
		[Reference("RuntimeSessionRuntimeSessionNodeNode", typeof(ixneVio.Data.Node), First = true, Bidirectional = false, Association = true)]
		public ixneVio.Data.Node		Node
		{
			get {
				ixneVio.Data.Node value =(ixneVio.Data.Node)_data["Node"];
				return value;
			}
			set { _data["Node"]=value; }
		}
		#endregion

		#region Proxy Field
		/// <summary>
		/// Attribute proxy field.
		/// </summary>
		[ManagedField(ProxyField=true)]
		public System.Guid		Reference {
			// Reference exposes the primary key under a second field name for the framework, so it
			// always equals Oid.
			get { return Oid;}
		}
		/// <summary>
		/// Attribute proxy field.
		/// Returns a user friendly name for the instance.
		/// In this case, it is session user plus session node alongside starting time.
		/// </summary>
		[ManagedField(ProxyField=true, Default=0)]
		public string		DisplayName {
			// Throws if User or Node is null; the date uses the current culture, e.g. "alice @N1
			// on 3/4/2024 10:05:00".
			get { return User.Name + " @" + Node.Name + " on " + StartDate.ToString(); }
		}
		#endregion
		
		#region Field Enum
		public class Fields {
			/// <example>
			/// &lt;field ref="Oid"
			/// 	caption="OidCaption"
			/// 	hover="OidHover"
			/// 	/&gt;
			/// </example>
			public const string Oid="Oid";
			/// <example>
			/// &lt;field ref="StartDate"
			/// 	caption="StartDateCaption"
			/// 	hover="StartDateHover"
			/// 	context="Default(3)"
			/// 	/&gt;
			/// </example>
			public const string StartDate="StartDate";
			/// <example>
			/// &lt;field ref="EndDate"
			/// 	caption="EndDateCaption"
			/// 	hover="EndDateHover"
			/// 	context="Default(5)"
			/// 	/&gt;
			/// </example>
			public const string EndDate="EndDate";
			/// <example>
			/// &lt;field ref="State"
			/// 	caption="StateCaption"
			/// 	hover="StateHover"
			/// 	context="Default(4)"
			/// 	/&gt;
			/// </example>
			public const string State="State";
			/// <example>
			/// &lt;field ref="User"
			/// 	caption="UserCaption"
			/// 	hover="UserHover"
			/// 	context="Default(1)"
			/// 	/&gt;
			/// </example>
			public const string User="User";
			/// <example>
			/// &lt;field ref="Node"
			/// 	caption="NodeCaption"
			/// 	hover="NodeHover"
			/// 	context="Default(2)"
			/// 	/&gt;
			/// </example>
			public const string Node="Node";
			/// <example>
			/// &lt;field ref="Reference"
			/// 	caption="ReferenceCaption"
			/// 	hover="ReferenceHover"
			/// 	/&gt;
			/// </example>
			public const string Reference="Reference";
			/// <example>
			/// &lt;field ref="DisplayName"
			/// 	caption="DisplayNameCaption"
			/// 	hover="DisplayNameHover"
			/// 	/&gt;
			/// </example>
			public const string DisplayName="DisplayName";
			/// <example>
			/// &lt;field ref="ProcessInstances"
			/// 	caption="ProcessInstancesCaption"
			/// 	hover="ProcessInstancesHover"
			/// 	context="Default.TreeNode(1)"
			/// 	/&gt;
			/// </example>
			public const string ProcessInstances="ProcessInstances";
		}
		#endregion

		#region Methods
		/// <summary>
		/// Attribute marked method.
		/// A session is always initialized against a specific user, thus, many properties depend on this method call ( User, Node, StartDate ).
		/// </summary>
		/// <example>
		/// &lt;method ref="Initialize"
		/// 	caption="InitializeCaption"
		/// 	hover="InitializeHover"
		/// 	type="Construction"
		/// 	/&gt;
		/// </example>
		[ManagedMethod(Quavito.Eva.MethodType.Initialize)]
		public void Initialize(ixneVio.Data.User u)
		{
			// Order matters: User must be set before Node is copied from User.Node, so a null user
			// throws here.
			User = u;
			// The session's node is copied once; later changes to the user's node do not move
			// existing sessions.
			Node = User.Node;
			// Local time, not UTC, so start dates compared across time zones or clock changes can
			// misorder.
			StartDate = DateTime.Now;
		}
		#endregion

		#region Reference and Relation Enum
		/// <example>
		/// &lt;field ref="ProcessInstances"
		/// 	caption="ProcessInstancesCaption"
		/// 	hover="ProcessInstancesHover"
		/// 	context="Default.TreeNode(1)"
		/// 	/&gt;
		/// </example>
		[ManagedField]
		[VisibilityContext("Default.TreeNode", 1)]
		[Relationship(typeof(ixneVio.Data.ProcessInstance), Relation = true, PairField = "RuntimeSession")]
		[PersistentField("ProcessInstances")]
		[Relation("ProcessInstanceProcessInstancesRuntimeSessionRuntimeSession", typeof(ProcessInstance), Association = true, Second = true)]
		public Quavito.Collections.IReadSet ProcessInstances {
			get { return (IReadSet)(_data["ProcessInstances"]); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Attribute marked method.
		/// Returns true if user can delete the session.
		/// </summary>
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete() {
			// Both conditions are required: the right is checked on the session's node, and an
			// active session is never deletable.
			if(Node.HasRight("CanCreateNodes") && State != SessionState.Active)
			   return true;
			return false;
		}
		
		/// <summary>
		/// Attribute marked method.
		/// </summary>
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		/// <summary>
		/// Interface.System.IComparable.
		/// Orders sessions by descending start date.
		/// </summary>
		/// <returns>A comparison result that puts the later start date first.</returns>
		public int CompareTo(object obj)
		{
			// Anything that is not a RuntimeSession, including null, sorts after this one because
			// 1 is returned.
			RuntimeSession s = obj as RuntimeSession;
			if(s == null)				
				return 1;
			// Negating the date comparison gives newest first, e.g. a 10:00 session sorts before a
			// 09:00 one.
			return -(this.StartDate.CompareTo(s.StartDate));
		}

		#endregion
	}
}
