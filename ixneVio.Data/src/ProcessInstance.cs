/*
 * Exposes a persisted process-run record in which each stored property reads or writes one named
 * slot in the framework-supplied _data object and casts the value on the way out. The class and
 * member attributes map those slots to table columns, relations and UI visibility. DisplayName and
 * the two state icons are computed from stored values on every read. Tasks and Messages are
 * exposed read-only, and new entries go through CreateTask and AddMessage, which write into
 * _data.Relations. CompareTo sorts instances newest first by start time, and CanDelete checks a
 * right on the owning Node.
 */
using System;
using System.Drawing;

using Quavito;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Collections;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Goma.Attributes;

using ixneVio.Api;
using System.Security.Principal;

namespace ixneVio.Data
{
	#region ProcessInstance
	[Table("ProcessInstance",
			 typeof(ProcessInstance))]
	[PersistentClass("ProcessInstance", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application = typeof(Application))]
	[Resource("SingleName", ResourceType.String, "ProcessInstanceSingleCaption")]
	[Resource("SingleIcon", ResourceType.Icon, "ProcessInstanceSingleIcon")]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
	public class ProcessInstance : IComparable
	{
		#region Fields
		/// <summary>
		/// Backing store injected by the framework through the DataField attribute; nothing in this
		/// class assigns it, so every property and method assumes it is already set.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData	_data;
		#endregion

		#region managed and persistent properties

		#region Oid
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField]
		public System.Guid Oid
		{
			get
			{
				System.Guid val = (System.Guid) _data["Oid"];
				return val;
			}
			set
			{
				_data["Oid"] = value;
			}
		}
		#endregion

		public Application Application
		{
			// Returns the data object's application, downcast to this program's Application type;
			// the state icon properties use it to look up bitmaps.
			get { return (Application) _data.Application; }
		}

		#region Node
		/// <summary>
		/// Mandatory owning node; the attributes pair this reference with Node's ProcessInstances
		/// field and mark the instance as a part of that node, and CanDelete checks this node's
		/// rights.
		/// </summary>
		[PersistentField("Node")]
        [Relationship(typeof(Node), Reference=true, PairField="ProcessInstances", Part=true)]
		[Reference("ProcessInstanceProcessInstancesNodeNode", typeof(Node), Part = true)]
		[Column("Node_oid", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		public Node Node
		{
			get
			{
				Node val = (Node) _data["Node"];
				return val;
			}
			set
			{
				_data["Node"] = value;
			}
		}
		#endregion

		#region NumOpenEntities
		[PersistentField("NumOpenEntities")]
		[Column("NumOpenEntities")]
		[ManagedField]
        [VisibilityContext("Default", 5)]
		public int NumOpenEntities
		{
			get
			{
				int val = (int) _data["NumOpenEntities"];
				return val;
			}
			set
			{
				_data["NumOpenEntities"] = value;
			}
		}
		#endregion

		#region State
		/// <summary>
		/// Defaults to ProcessingState.Scheduled; StateIconSmall and StateIconLarge build their
		/// image keys from this value's enum name.
		/// </summary>
		[PersistentField("State")]
		[Column("State")]
		[ManagedField(Default=ProcessingState.Scheduled)]
		[VisibilityContext("Default", 4)]
		public ProcessingState State
		{
			get
			{
				ProcessingState val = (ProcessingState) _data["State"];
				return val;
			}
			set
			{
				_data["State"] = value;
			}
		}
		#endregion

		#region ThreadId
		/// <summary>
		/// Unlike the neighbouring stored fields, this has only a ManagedField attribute, with no
		/// PersistentField or Column mapping, though it still reads and writes the ThreadId slot of
		/// _data.
		/// </summary>
		[ManagedField]
		public int ThreadId
		{
			get
			{
				int val = (int) _data["ThreadId"];
				return val;
			}
			set
			{
				_data["ThreadId"] = value;
			}
		}
		#endregion

		#region Messages
		/// <summary>
		/// Read-only view of the messages, paired with Message's ProcessInstances field; entries
		/// are added through AddMessage, which writes to _data.Relations instead of this set.
		/// </summary>
		[PersistentField("Messages")]
		[Relationship(typeof(Message), Relation=true, PairField="ProcessInstances")]
		[Relation("ProcessInstanceProcessInstancesMessageMessages", typeof(Message), "ProcessInstance_Message", Association = true, First = true)]
		[ManagedField]
		[VisibilityContext("Default", 6)]
		[VisibilityContext("Default.TreeNode", 1)]
		public IReadSet Messages
		{
			get
			{
				IReadSet val = (IReadSet) _data["Messages"];
				return val;
			}
		}
		#endregion

		#region Tasks
		/// <summary>
		/// Read-only view of the tasks, paired with Task's ProcessInstance field; new tasks are
		/// made with CreateTask.
		/// </summary>
		[PersistentField("Tasks")]
		[Relationship(typeof(Task), Relation=true, PairField="ProcessInstance")]
		[Relation("ProcessInstanceProcessInstanceTaskTasks", typeof(Task), Association = true, First = true)]
		[ManagedField]
		public IReadSet Tasks
		{
			get
			{
				IReadSet val = (IReadSet) _data["Tasks"];
				return val;
			}
		}
		#endregion

		#region StartDate
		/// <summary>
		/// Drives both DisplayName and the sort order in CompareTo, and is shown in the general
		/// short date-time form through the g display format string.
		/// </summary>
		[PersistentField("StartDate")]
		[Column("StartDate")]
		[ManagedField()]
		[VisibilityContext("Default", 3)]
		[Formatter(typeof(DateTimeFormatter),"DisplayFormatString=g")]
		public DateTime StartDate
		{
			get
			{
				DateTime val = (DateTime) _data["StartDate"];
				return val;
			}
			set
			{
				_data["StartDate"] = value;
			}
		}
		#endregion

		#region LastTouched
		[PersistentField("LastTouched")]
		[Column("LastTouched")]
		[ManagedField]
		public DateTime LastTouched
		{
			get
			{
				DateTime val = (DateTime) _data["LastTouched"];
				return val;
			}
			set
			{
				_data["LastTouched"] = value;
			}
		}
		#endregion

		#region Name
		[PersistentField("Name")]
		[Column("Name")]
		[ManagedField]
		[VisibilityContext("Default", 2)]
		public string Name
		{
			get
			{
				string val = (string) _data["Name"];
				return val;
			}
			set
			{
				_data["Name"] = value;
			}
		}
		#endregion

		#region RuntimeSession
		/// <summary>
		/// Mandatory reference to the session, paired with RuntimeSession's ProcessInstances field.
		/// </summary>
		[PersistentField("RuntimeSession")]
		[Relationship(typeof(RuntimeSession), Reference=true, PairField="ProcessInstances")]
		[Reference("ProcessInstanceProcessInstancesRuntimeSessionRuntimeSession", typeof(RuntimeSession), Association = true, First = true)]
		[Column("RuntimeSession_oid", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		public RuntimeSession RuntimeSession
		{
			get
			{
				RuntimeSession val = (RuntimeSession) _data["RuntimeSession"];
				return val;
			}
			set
			{
				_data["RuntimeSession"] = value;
			}
		}
		#endregion

		#region DisplayName
		[ManagedField(ProxyField = true)]		
		public string DisplayName
		{
			// Computed on every read and never stored. String concatenation treats a null Name as
			// empty, so a missing name gives a leading space followed by the start time, formatted
			// by DateTime.ToString under the current culture.
			get { return Name + " " + StartDate.ToString(); }
		}
		#endregion

		#region EndDate
		[PersistentField("EndDate")]
		[Column("EndDate")]
		[ManagedField()]
		[Formatter(typeof(DateTimeFormatter),"DisplayFormatString=g")]
		public DateTime EndDate
		{
			get
			{
				DateTime val = (DateTime) _data["EndDate"];
				return val;
			}
			set
			{
				_data["EndDate"] = value;
			}
		}
		#endregion		

		#region StateIconSmall
		[ManagedField(ProxyField = true)]
        [VisibilityContext("Default", 1)]
		public Image StateIconSmall
		{
			get
			{
                // Builds the key from the current state's enum name, so State Scheduled gives
                // "ProcessInstance.StateIcon.Scheduled"; for a value with no enum name,
                // Enum.GetName returns null and the key ends at the trailing dot.
                return Application.SafeGetBitmap("ProcessInstance.StateIcon." + Enum.GetName(typeof(ProcessingState), State));
			}	
		}
		#endregion

		#region StateIconLarge
		[ManagedField(ProxyField = true)]
		public Image StateIconLarge
		{
			get
			{
                // Uses the same key as StateIconSmall, looked up with the extra true argument to
                // SafeGetBitmap.
                return Application.SafeGetBitmap("ProcessInstance.StateIcon." + Enum.GetName(typeof(ProcessingState), State), true);
			}	
		}
		#endregion

		#region ProcessLog
		[PersistentField("ProcessLog")]
		[Column("ProcessLog")]
		[ManagedField()]
		public string ProcessLog
		{
			get
			{
				string val = (string) _data["ProcessLog"];
				return val;
			}
			set
			{
				_data["ProcessLog"] = value;
			}
		}
		#endregion

		#endregion

		#region managed methods

		[ManagedMethod(MethodType.Custom, Property="Tasks")]
		public Task CreateTask()
		{
            // The task is created and attached to Tasks, which also sets its ProcessInstance
            // back-reference.
            Task task  = (Task) _data.Application.CreateInstance(typeof(Task));
			_data.Relations["Tasks"].Add(task);
			return task;
		}


		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			// No rights check is made here; CanDelete is a separate method.
			_data.Delete();
		}

        [ManagedMethod(MethodType.CanDelete)]
        public bool CanDelete()
        {
            // Deletion is allowed only when the owning Node grants the CanDeleteJobs right;
            // otherwise this returns false.
            if (Node.HasRight("CanDeleteJobs"))
                return true;
 
            return false;
        }


		#region AddMessage
		[ManagedMethod(MethodType.Add, Property="Messages")]	
		public void AddMessage(Message m)
		{
			// Adds through _data.Relations because the Messages property exposes only a read-only
			// set.
			_data.Relations["Messages"].Add(m);
		}
		#endregion

		#region Implement the IComparable Interface
		public int CompareTo(Object obj) 
		{     
			ProcessInstance pj = obj as ProcessInstance;
			// Anything that is not a ProcessInstance, null included, gets 1, which places this
			// instance after the other object.
			if (pj == null)	
              return 1;
	 
			// Negating the DateTime comparison reverses the order so later starts come first: if
			// this instance started at 10:00 and the other at 09:00, CompareTo gives a positive
			// value, which is negated to negative, so this one sorts ahead.
			return -(StartDate.CompareTo(pj.StartDate));
		}
		#endregion

		#endregion

        /// <summary>
        /// Sub Class that contains constants for the names of persistent and managed fields.
        /// </summary>
		public class Fields
		{
            /// <summary>The name for the Oid field</summary>
			public const string Oid = "Oid";
            /// <summary>The name for the Node field</summary>
			public const string Node = "Node";
            /// <summary>The name for the NumOpenEntities field</summary>
			public const string NumOpenEntities = "NumOpenEntities";
            /// <summary>The name for the State field</summary>
			public const string State = "State";
            /// <summary>The name for the ThreadId field</summary>
			public const string ThreadId = "ThreadId";
            /// <summary>The name for the Messages field</summary>
			public const string Messages = "Messages";
            /// <summary>The name for the Tasks field</summary>
			public const string Tasks = "Tasks";
            /// <summary>The name for the StartDate field</summary>
			public const string StartDate = "StartDate";
            /// <summary>The name for the LastTouched field</summary>
			public const string LastTouched = "LastTouched";
            /// <summary>The name for the Name field</summary>
			public const string Name = "Name";
            /// <summary>The name for the RuntimeSession field</summary>
			public const string RuntimeSession = "RuntimeSession";
            /// <summary>The name for the DisplayName field</summary>
			public const string DisplayName = "DisplayName";
            /// <summary>The name for the EndDate field</summary>
			public const string EndDate = "EndDate";
            /// <summary>The name for the StateIconSmall field</summary>
			public const string StateIconSmall = "StateIconSmall";
            /// <summary>The name for the ProcessLog field</summary>
			public const string ProcessLog = "ProcessLog";
            /// <summary>The name for the StateIconLarge field</summary>
			public const string StateIconLarge = "StateIconLarge";
		}
	}
	#endregion
}
