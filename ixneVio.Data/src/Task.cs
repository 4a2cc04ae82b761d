/*
 * A persisted task record belongs to a node and has a responsible user, a process instance, a
 * message kind and free text, plus a set of source objects it concerns. Every property reads and
 * writes the shared _data store through the keys in Fields. DisplayName and ResolvObject are
 * computed proxies built from stored fields. Marking Done stamps or clears DoneDate, Initialize
 * stamps CreationDate, and CompareTo orders tasks newest first. Source objects are held as
 * ObjectReference wrappers, and a source that implements ITaskStatefulObject is given the task's
 * message and info when it is added.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Api;
using Quavito.Eva.Core;
using Quavito.Collections;
using System.Text;
using System.ComponentModel;

namespace ixneVio.Data
{
    [ManagedClass(Application = typeof(Application))]
    [Table("Task", typeof(Task))]
    [PersistentClass("Task", typeof(InstanceTable))]
    [Resource("SingleName", ResourceType.String, "TaskHeaderSingleCaption")]
    [Resource("SingleIcon", ResourceType.Icon, "TaskHeaderSingleIcon")]
    [Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
   
    public class Task : ITask, System.IComparable
	{
        /// <summary>
        /// Keys into _data; each must match the name used by the field attributes.
        /// </summary>
        public class Fields {
            public const string Oid = "Oid";
            public const string Node = "Node";
            public const string ResponsibleUser = "ResponsibleUser";
            public const string TaskMessage = "TaskMessage";
            public const string DisplayName = "DisplayName";
            public const string ProcessInstance = "ProcessInstance";
            public const string ResolvObjectReference = "ResolvObjectReference";
            public const string ResolvObject = "ResolvObject";
            public const string Done = "Done";
            public const string CreationDate = "CreationDate";
            public const string DoneDate = "DoneDate";
            public const string Info = "Info";
            public const string SourceObjects = "SourceObjects";
            public const string NotificationSent = "NotificationSent";
        }

        [DataField]
        private IData _data;

        [Column("Oid", Mandatory = true, Oid = true)]
        [ManagedField]
        [PersistentField("Oid")]
        public System.Guid Oid
        {
            get
            {
                return (System.Guid)_data[Fields.Oid];
            }
            set
            {
                _data[Fields.Oid] = value;
            }
        }

        public Application Application
        {
            get
            {
                return (Application)_data.Application;
            }
        }

        /// <summary>
        /// Mandatory owning node; the task is marked as a part of the node and paired with its
        /// Tasks collection.
        /// </summary>
        [Relationship(typeof(Node), Reference = true, Part = true, PairField = "Tasks")]
        [PersistentField("Node")]
        [ManagedField(Mandatory = true)]
        [Reference("TaskTasksNodeNode", typeof(Node), Part = true)]
        [Column("Node_oid", Mandatory = true)]
        public Node Node
        {
            get
            {
                return (Node)_data[Fields.Node];
            }
            set
            {
                _data[Fields.Node] = value;
            }
        }

        [Relationship(typeof(User), Reference = true, PairField = "Tasks")]
        [PersistentField("ResponsibleUser")]
        [VisibilityContext("Default", 5)]
        [VisibilityContext("Detailed", 60)]
        [ManagedField]
        [Reference("TaskTasksUserResponsibleUser", typeof(User), Association = true, First = true)]
        [Column("ResponsibleUser_oid")]
        public User ResponsibleUser
        {
            get
            {
                return (User)_data[Fields.ResponsibleUser];
            }
            set
            {
                _data[Fields.ResponsibleUser] = value;
            }
        }

        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            _data.Delete();
        }

        [PersistentField("TaskMessage")]
        [ManagedField(Default = TaskMessage.Correction)]
        [VisibilityContext("Default", 3)]
        [VisibilityContext("Detailed", 30)]
        [Column("TaskMessage")]
        public TaskMessage TaskMessage
        {
            get
            {
                return (TaskMessage)_data[Fields.TaskMessage];
            }
            set
            {
                _data[Fields.TaskMessage] = value;
            }
        }

        [ManagedField(ProxyField = true)]
        [VisibilityContext("Detailed", 10)]
        public string DisplayName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(TaskMessageManager.GetMessage(TaskMessage));
                if (Info != null)
                {
                    sb.Append(": ");
                    sb.Append(Info.Substring(0, Math.Min(20, Info.Length)));
                }
                return sb.ToString();
            }
        }

        [Relationship(typeof(ProcessInstance), Reference = true, PairField = "Tasks")]
        [PersistentField("ProcessInstance")]
        [ManagedField()]
        [Reference("ProcessInstanceProcessInstanceTaskTasks", typeof(ProcessInstance), Association = true, Second = true)]
        [Column("ProcessInstance_oid")]
        public ProcessInstance ProcessInstance
        {
            get
            {
                return (ProcessInstance)_data[Fields.ProcessInstance];
            }
            set
            {
                _data[Fields.ProcessInstance] = value;
            }
        }

        /// <summary>
        /// Private, so no code outside the class can create a task with new.
        /// </summary>
        private Task() 
        { 
        }

        /// <summary>
        /// Has no setter; the wrapper is created on demand by the ResolvObject setter.
        /// </summary>
        [Relationship(typeof(ObjectReference), Container = true, Reference = true)]
        [PersistentField("ResolvObjectReference")]
        [ManagedField()]
        [Reference("ObjectReferenceResolvObjectReferenceTaskTaskHeader", typeof(ObjectReference), Aggregation = true, Bidirectional=false, Constraint = RelationConstraint.NotDefined, OppositeConstraint = RelationConstraint.Restricted)]
        [Column("ResolvObjectReference_oid")]
        public ObjectReference ResolvObjectReference
        {
            get
            {
                return (ObjectReference)_data[Fields.ResolvObjectReference];
            }
        }

        [ManagedField(ProxyField=true)]
        [VisibilityContext("Detailed", 50)]
        public object ResolvObject
        {
            // Null until a wrapper exists, otherwise the object the wrapper points to.
            get
            {
                if (ResolvObjectReference == null)
                {
                    return null;
                }
                else
                {
                    return ResolvObjectReference.Reference;
                }
            }
            // Creates the wrapper on first use, then stores value inside it. The change event is
            // raised by hand because the assignment goes to the wrapper, not to a ResolvObject
            // entry in _data.
            set
            {
                if (ResolvObjectReference == null)
                {
                    _data[Fields.ResolvObjectReference] = Application.CreateInstance(typeof(ObjectReference)) as ObjectReference;
                }
                ResolvObjectReference.Reference = value;
                _data.RaiseFieldChanged(Fields.ResolvObject);
            }
        }

        [PersistentField("Done")]
        [VisibilityContext("Default", 1)]
        [ManagedField]
        [Column("Done")]
        [Resource("SingleIcon", ResourceType.Icon, "TaskHeader.Done.FieldIcon")]
        public bool Done
        {
            get
            {
                return (bool)_data[Fields.Done];
            }
            set
            {
                // Setting the same value does nothing, so a repeated true does not overwrite an
                // existing DoneDate.
                if ((bool)_data[Fields.Done] == value)
                {
                    return;
                }

                _data[Fields.Done] = value;

                // Marking done records the current local time; clearing it stores null in
                // DoneDate.
                if (value == true)
                {
                    _data[Fields.DoneDate] = DateTime.Now;
                }
                else
                {
                    _data[Fields.DoneDate] = null;
                }
            }
        }

        [Formatter(typeof(Quavito.Eva.Core.Formatters.DateTimeFormatter), "DisplayFormatString=g")]
        [VisibilityContext("Detailed", 20)]
        [VisibilityContext("Default", 2)]
        [ManagedField()]
        [Column("CreationDate")]
        [PersistentField("CreationDate")]
        public DateTime CreationDate
        {
            get
            {
                return (DateTime)_data[Fields.CreationDate];
            }
            set
            {
                _data[Fields.CreationDate] = value;
            }
        }

        /// <summary>
        /// Negating the date comparison sorts newer tasks first. A task created at 10:00 compared
        /// with one created at 09:00 gives -1 and comes before it. Anything that is not a Task,
        /// including null, gives 1, so this task sorts after it.
        /// </summary>
        public int CompareTo(object other)
        {
            Task taskOther = other as Task;
            if (taskOther == null)
            {
                return 1;
            }
            else
            {
                return -this.CreationDate.CompareTo(taskOther.CreationDate);
            }
        }

        /// <summary>
        /// The managed Initialize method sets CreationDate to the current local time.
        /// </summary>
        [ManagedMethod(MethodType.Initialize)]
        public void Initialize()
        {
            CreationDate = System.DateTime.Now;
        }
        /// <summary>
        /// Read-only; in this class only the Done setter writes it, and its declared default is
        /// 01/01/1980.
        /// </summary>
        [PersistentField("DoneDate")]
        [ManagedField(Default = "01/01/1980")]
        [Column("DoneDate")]
        public DateTime DoneDate
        {
            get
            {
                return (DateTime)_data[Fields.DoneDate];
            }
        }

        [Column("Info")]
        [VisibilityContext("Default", 2)]
        [ManagedField(Default = "")]
        [PersistentField("Info")]
        [VisibilityContext("Detailed", 70)]
        public string Info
        {
            get
            {
                return (string)_data[Fields.Info];
            }
            set
            {
                _data[Fields.Info] = value;
            }
        }

        /// <summary>
        /// A read-only view of the ObjectReference wrappers. Entries are added and removed through
        /// the methods below, which edit the SourceObjects relation in _data.
        /// </summary>
        [Relationship(typeof(ObjectReference), Relation = true)]
        [PersistentField("SourceObjects")]
        [ManagedField()]
        [Relation("TaskTasksObjectReferenceSourceObjects", typeof(ObjectReference), "Task_ObjectReference", Association = true, First = true, Bidirectional = false, Constraint = RelationConstraint.NotDefined)]
        [VisibilityContext("Default.TreeNode", 1)]
        public IReadSet SourceObjects
        {
            get
            {
                return (IReadSet)_data[Fields.SourceObjects];
            }
        }

        /// <summary>
        /// Wraps srcObject in a new ObjectReference that is already in SourceObjects. An
        /// ITaskStatefulObject source gets the TaskMessage and Info current at this call, so set
        /// them before calling; later edits to the task are not passed on here.
        /// </summary>
        public void AddSourceObject(object srcObject)
        {
            ObjectReference objRef = AddNewObjectReference();
            objRef.Reference = srcObject;

            ITaskStatefulObject taskStObj = srcObject as ITaskStatefulObject;
            if (taskStObj != null)
            {
                taskStObj.AddTaskInfo(TaskMessage, Info);
            }
        }

        /// <summary>
        /// Creates the wrapper through the application and adds it to SourceObjects before
        /// returning it, so the caller only sets its Reference.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = "SourceObjects")]
        public ObjectReference AddNewObjectReference()
        {
            ObjectReference objRef = (ObjectReference)_data.Application.CreateInstance(typeof(ObjectReference));
            AddSourceObjectReference(objRef);
            return objRef;
        }

        [ManagedMethod(MethodType.Add, Property = "SourceObjects")]
        public void AddSourceObjectReference(ObjectReference param)
        {
            _data.Relations["SourceObjects"].Add(param);
        }

        [ManagedMethod(MethodType.Remove, Property = "SourceObjects")]
        public void RemoveSourceObjectReference(ObjectReference param)
        {
            _data.Relations["SourceObjects"].Remove(param);
        }

        /// <summary>
        /// A stored flag with no logic in this class; nothing shown here sets it.
        /// </summary>
        [ManagedField]
        [PersistentField("NotificationSent")]
        [Column("NotificationSent")]
        public bool NotificationSent
        {
            get
            {
                return (bool)_data[Fields.NotificationSent];
            }
            set
            {
                _data[Fields.NotificationSent] = value;
            }
        }
	}
}
