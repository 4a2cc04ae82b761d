/*
 * Message is a persisted entity whose stored properties read and write a per-instance IData store
 * by field name, while the attributes map each one to a column or a relation. Other properties are
 * computed from the stored ones. Direction decides whether Partner or OwnLocation acts as sender
 * and recipient. Task levels only rise through AddTaskInfo and ApplyTaskState until ClearTaskState
 * resets them on the message and its attachments. On commit the size is summed from the
 * attachments and the state is raised to at least Entry. GetAllMessageTasks walks the message tree
 * to find the tasks that point at any part of it.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Drawing;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma.Attributes;

using Api = ixneVio.Api;

namespace ixneVio.Data {

/// <summary>
/// Represents an ixneVio.Api.IMessage.
/// </summary>
/// <seealso cref="ixneVio.Api.IMessage"/>
[ManagedClass(Application=typeof(Application))]
[PersistentClass("Message", typeof(Quavito.Goma.InstanceTable))]
[Resource("SingleName", ResourceType.String, "MessageSingleCaption")]
[Resource("SingleIcon", ResourceType.Icon, "MessageSingleIcon")]
[Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
[Table("Message", typeof(Message))]
public class Message : MarshalByRefObject, Api.IMessage, IListObjectDummy, Api.ITaskStatefulObject, Api.IMapObjectItem {

  /// <summary>
  /// The class never assigns this store itself; the DataField attribute marks it as the field the
  /// framework fills. Every stored property below indexes it by the same names as the constants in
  /// Fields.
  /// </summary>
  [DataField]
  private Quavito.Eva.Core.IData _data;


  /// <summary>
  /// Oid is read-only and is the key column (Oid = true, Mandatory). GetAllMessageTasks also uses
  /// it to match task references.
  /// </summary>
  [ManagedField]
  [PersistentField("Oid")]
  [Column("Oid", Oid = true, Mandatory = true)]
  public Guid Oid { get { Guid _var = (Guid)_data["Oid"]; return _var; } }

  public Application Application { get { return (Application)_data.Application; } }

  /// <summary>
  /// Id is the constant 0 for every message, so two messages can only be told apart by Oid.
  /// </summary>
  public int Id { get { return 0; } }

  [ManagedField]
  [PersistentField("Key")]
  [Column("_Key")]
  public string Key { get { string _var = (string)_data["Key"]; return _var; } }

  /// <summary>
  /// The column holds 256 characters, and OversizeAction ThrowException applies to longer values.
  /// The other Com* text columns below use 128.
  /// </summary>
  [ManagedField(LookupField=true)]
  [PersistentField("Subject")]
  [VisibilityContext("Default", 3)]
  [Column("Subject", DimensionOne=256, OversizeAction=OversizeActionType.ThrowException)]
  public string Subject { 
    get { string _var = (string)_data["Subject"]; return _var; }
    set { _data["Subject"] = value; }
  }

  [ManagedField]
  [PersistentField("RefExternal")]
  [Column("RefExternal", DimensionOne=128, OversizeAction=OversizeActionType.ThrowException)]
  public string RefExternal { 
    get { string _var = (string)_data["RefExternal"]; return _var; }
    set { _data["RefExternal"] = value; }
  }

  [ManagedField(Default=ixneVio.Api.AddressType.None)]
  [PersistentField("ComAddressType")]
  [Column("ComAddressType")]
  public ixneVio.Api.AddressType ComAddressType { 
    get { ixneVio.Api.AddressType _var = (ixneVio.Api.AddressType)_data["ComAddressType"]; return _var; }
    set { _data["ComAddressType"] = value; }
  }

  [ManagedField(LookupField=true)]
  [PersistentField("ComRef")]
  [Column("ComRef", DimensionOne=128, OversizeAction=OversizeActionType.ThrowException)]
  public string ComRef { 
    get { string _var = (string)_data["ComRef"]; return _var; }
    set { _data["ComRef"] = value; }
  }

  [ManagedField]
  [PersistentField("ComSender")]
  [Column("ComSender", DimensionOne=128, OversizeAction=OversizeActionType.ThrowException)]
  public string ComSender { 
    get { string _var = (string)_data["ComSender"]; return _var; }
    set { _data["ComSender"] = value; }
  }

  [ManagedField]
  [PersistentField("ComReceiver")]
  [Column("ComReceiver", DimensionOne=128, OversizeAction=OversizeActionType.ThrowException)]
  public string ComReceiver { 
    get { string _var = (string)_data["ComReceiver"]; return _var; }
    set { _data["ComReceiver"] = value; }
  }

  [ManagedField]
  [PersistentField("Attachments")]
  [Quavito.Goma.Attributes.Relation("AttachmentAttachmentsMessageMessage", typeof(Attachment), Aggregation = true)]
  [Relationship(typeof(Attachment), Container = true, Relation = true, PairField = "Message")]
  [VisibilityContext("Detailed.TreeNode", 1)]
  [Api.MapListType(typeof(Attachment))]
  public Quavito.Collections.IReadSet Attachments { 
    // Each read sorts the stored set by SequenceNumber through a comparer from Application.
    // Callers therefore see attachments in sequence order, not in storage order.
    get { Quavito.Collections.IReadSet _var = (Quavito.Collections.IReadSet)_data["Attachments"]; return _var.Sort(this.Application.CreateComparer(typeof(Attachment), "SequenceNumber")); }
  }

  [ManagedField]
  [PersistentField("Analyzed")]
  [Column("Analyzed")]
  public bool Analyzed { 
    get { bool _var = (bool)_data["Analyzed"]; return _var; }
    set { _data["Analyzed"] = value; }
  }

  [ManagedField(Default="01/01/1980", LookupField=true)]
  [PersistentField("EntryDate")]
  [VisibilityContext("Default", 6)]
  [Column("EntryDate")]
  [Formatter(typeof(Quavito.Eva.Core.Formatters.DateTimeFormatter), "DisplayFormatString=g")]
  public DateTime EntryDate { 
    get { DateTime _var = (DateTime)_data["EntryDate"]; return _var; }
  }

  [ManagedField]
  [PersistentField("EntryPath")]
  [Column("EntryPath")]
  public string EntryPath { 
    get { string _var = (string)_data["EntryPath"]; return _var; }
    set { _data["EntryPath"] = value; }
  }

  [ManagedField]
  [PersistentField("DelegatedJob")]
  [Quavito.Goma.Attributes.Reference("MessageMessageJobDefDelegatedJob", typeof(JobDef), Association = true, First = true, Bidirectional = false)]
  [Relationship(typeof(JobDef), Reference = true)]
  [Column("DelegatedJob_oid")]
  [VisibilityContext("Default", 5)]
  public JobDef DelegatedJob { 
    get { JobDef _var = (JobDef)_data["DelegatedJob"]; return _var; }
    set { _data["DelegatedJob"] = value; }
  }


  [ManagedField(Mandatory=true)]
  [PersistentField("MessageBox")]
  [Quavito.Goma.Attributes.Reference("MessageMessagesMessageBoxMessageBox", typeof(MessageBox), Part = true)]
  [Relationship(typeof(MessageBox), Part = true, Reference = true, PairField = "Messages")]
  [Column("MessageBox_oid", Mandatory = true)]
  public MessageBox MessageBox { 
    get { MessageBox _var = (MessageBox)_data["MessageBox"]; return _var; }
    set { _data["MessageBox"] = value; }
  }

  [ManagedField]
  [PersistentField("Size")]
  [Column("Size")]
  public int Size { 
    get { int _var = (int)_data["Size"]; return _var; }
    set { _data["Size"] = value; }
  }

  [ManagedMethod(Quavito.Eva.MethodType.Create, Property = "Attachments")]
  public Attachment CreateAttachment() {
    // The attachment is created as a part owned by this message before any number is given to it.
    Attachment att = (Attachment)_data.Application.CreatePart(typeof(Attachment), this);
    // Sequence numbers start at 1 and follow the highest one in use. With attachments numbered up
    // to 2 the new one gets 3, also after a deletion.
    int last = 0;
    foreach (Attachment existing in Attachments)
      last = Math.Max(last, existing.SequenceNumber);
    att.SequenceNumber = last + 1;
    // The number is chosen before this Add, so the loop above only sees attachments that were
    // already in the relation.
    _data.Relations["Attachments"].Add(att);
    return att;
  }


  /// <summary>
  /// The private constructor stops other code from using new. The method marked
  /// MethodType.Initialize supplies the mandatory MessageBox.
  /// </summary>
  private Message() {
  }

  [ManagedMethod(MethodType.Initialize)]
  private void Initialize(MessageBox mbx) {
    // MessageBox is set first; EntryPath is then built from the box's Node name and its own name.
    // A node named N1 and a box named In give "N1.In". A null mbx fails at the EntryPath step.
    // EntryDate has no setter, so this local-time stamp is its only write here.
    this.MessageBox = mbx;
    _data["EntryDate"] = DateTime.Now;
    _data["EntryPath"] = mbx.Node.Name + "." + mbx.Name;
  }

  [ManagedMethod(Quavito.Eva.MethodType.CanDelete)]
  public bool CanDelete() {
    // The check is made against the right "CanDeleteMessageBox" on the Node reached through
    // MessageBox. No check on the message itself is made.
    if (this.Node.HasRight("CanDeleteMessageBox"))
      return true;
    else
      return false;
  }

  [ManagedMethod(MethodType.Delete)]
  public void Delete() {
    // Deletion is handed to the data store, with no extra cleanup of attachments or tasks here.
    _data.Delete();
  }

  [ManagedField]
  [PersistentField("OwnLocation")]
  [Quavito.Goma.Attributes.Reference("MessageMessagePartnerOwnLocation", typeof(Partner), Association = true, First = true, Bidirectional = false)]
  [Relationship(typeof(Partner), Reference = true)]
  [Column("OwnLocation_oid")]
  [VisibilityContext("Default", 3)]
  public Partner OwnLocation { 
    get { Partner _var = (Partner)_data["OwnLocation"]; return _var; }
    set { _data["OwnLocation"] = value; }
  }

  [ManagedField(LookupField=true)]
  [PersistentField("Partner")]
  [Quavito.Goma.Attributes.Reference("MessageMessagePartnerPartner", typeof(Partner), Association = true, First = true, Bidirectional = false)]
  [Relationship(typeof(Partner), Reference = true)]
  [Column("Partner_oid")]
  [VisibilityContext("Default", 2)]
  public Partner Partner { 
    get { Partner _var = (Partner)_data["Partner"]; return _var; }
    set { _data["Partner"] = value; }
  }

  [ManagedField]
  [PersistentField("ProcessInstances")]
  [Quavito.Goma.Attributes.Relation("ProcessInstanceProcessInstancesMessageMessages", typeof(ProcessInstance), "ProcessInstance_Message", Association = true, Second = true)]
  [Relationship(typeof(ProcessInstance), Relation = true, PairField = "Messages")]
  public Quavito.Collections.IReadSet ProcessInstances { 
    get { Quavito.Collections.IReadSet _var = (Quavito.Collections.IReadSet)_data["ProcessInstances"]; return _var; }
    // Assignments are discarded, so this relation cannot be changed through this property.
    set { }
  }

  [ManagedField(ProxyField = true)]
  [VisibilityContext("Default", 8)]
  public string SizeText { get { 
    // Integer division truncates at each step. 500 gives "500 b", 1536 gives "1 kb", and 5,000,000
    // becomes 4882 kb and then "4 mb".
    int scaledSize = Size/1024;
    if (scaledSize < 1) {
        return Size.ToString() + " b";
    }
    else {
      if (scaledSize < 1024) {
        return scaledSize.ToString() + " kb";
      }
      else {
        scaledSize = scaledSize/1024;
        return scaledSize.ToString() + " mb";
      }
    }
   } 
  }

  /// <summary>
  /// Self returns the object itself as a mandatory reference field. MapIgnore keeps it out of
  /// mapping.
  /// </summary>
  [ManagedField(Mandatory=true, ProxyField=true)]
  [Api.MapIgnore]
  [Relationship(typeof(Message), Reference = true)]
  public Message Self { get { return this; } }

  [ManagedField(ProxyField = true)]
  public string DisplayName {
    get {
      // The partner name is followed by a space, then the subject. Partner P1 and subject Inv give
      // "P1 Inv". P1 with no subject gives "P1 " with a trailing space, and neither gives an empty
      // string.
      string s = string.Empty;
      if (this.Partner!=null)
        s = s + Partner.Name + " ";
      if (Subject != null)
        s += Subject;
      return s;
    }
  }

  /// <summary>
  /// This proxy, like PartnerName and PartnerGLN below, returns an empty string rather than null
  /// when the reference is missing.
  /// </summary>
  [ManagedField(ProxyField = true)]
  public string OwnLocationName {
    get {
      string s = string.Empty;
      if (OwnLocation != null) {
        s += OwnLocation.Name;
      }
      return s;
    }
  }

  [ManagedField(ProxyField = true)]
  public string PartnerName {
    get {
      string s = string.Empty;
      if (this.Partner != null) {
        s += this.Partner.Name;
      }
      return s;
    }
  }

  [ManagedField(ProxyField = true)]
  public string PartnerGLN {
    get {
      string s = string.Empty;
      if (this.Partner != null) {
        s += this.Partner.GLN;
      }
      return s;
    }
  }

  [Quavito.Eva.Attributes.Resource("SingleName", ResourceType.String, "X")]
  [ManagedField(ProxyField = true)]
  public Image StateIconSmall {
    // ".Ok" is chosen only when TaskState is None. Any other task level, error or not, picks
    // ".Tasks".
    get { return Application.SafeGetBitmap("Message.StateIcon" + (TaskState == Api.TaskMessage.None ? ".Ok" : ".Tasks")); }
  }

  /// <summary>
  /// The explicit interface member forwards to CreateAttachment, so Api callers get the same
  /// ownership and sequence numbering.
  /// </summary>
  Api.IAttachment ixneVio.Api.IMessage.CreateAttachment() {
    return CreateAttachment();
  }

  [ManagedField]
  [PersistentField("Documents")]
  [Quavito.Goma.Attributes.Relation("MessageMessageDocumentDocuments", typeof(Document), Association = true, First = true)]
  [Relationship(typeof(Document), Relation = true, PairField = "Message")]
  [Api.MapListType(typeof(Document))]
  public Quavito.Collections.IReadSet Documents {
    get { Quavito.Collections.IReadSet _var = (Quavito.Collections.IReadSet)_data["Documents"]; return _var; }
  }

  [ManagedMethod(MethodType.Add, Property = "Documents")]
  public void AddDocument(Document d) {
    // The document is added to the relation with no duplicate check here.
    _data.Relations["Documents"].Add(d);
  }

  [ManagedField(Mandatory = true, Default = ixneVio.Api.MessageDirection.Inbound)]
  [PersistentField("Direction")]
  [Column("Direction", Mandatory = true)]
  public ixneVio.Api.MessageDirection Direction {
    get { ixneVio.Api.MessageDirection _var = (ixneVio.Api.MessageDirection)_data["Direction"]; return _var; }
    set { _data["Direction"] = value; }
  }

  [ManagedField(ProxyField = true)]
  public Partner Sender {
    // Inbound messages take their sender from Partner. Any other direction takes it from
    // OwnLocation.
    get {
      if (Direction == ixneVio.Api.MessageDirection.Inbound)
        return Partner;
      else
        return OwnLocation;
    }
    set {
      if (Direction == ixneVio.Api.MessageDirection.Inbound)
        Partner = value;
      else
        OwnLocation = value;
      // Sender is not stored itself, so a change notification is raised for it after the
      // underlying field is written. Changing Direction later swaps the roles without moving any
      // data.
      _data.RaiseFieldChanged("Sender");
    }
  }

  [ManagedField(ProxyField = true)]
  public Partner Recipient {
    // This mirrors Sender: inbound means OwnLocation is the recipient, and otherwise Partner is.
    get {
      if (Direction == ixneVio.Api.MessageDirection.Inbound)
        return OwnLocation;
      else
        return Partner;
    }
    set {
      if (Direction == ixneVio.Api.MessageDirection.Inbound)
        OwnLocation = value;
      else
        Partner = value;
      _data.RaiseFieldChanged("Recipient");
    }
  }

  /// <summary>
  /// Size is recomputed from the attachments on every commit. A State below Entry is raised to
  /// Entry, and later states are never moved back.
  /// </summary>
  [ManagedMethod(MethodType.OnCommit)]
  public void OnCommit() {
    RecalculateSize();
    if (State<ixneVio.Api.MessageState.Entry)
      State = ixneVio.Api.MessageState.Entry;
  }

  /// <summary>
  /// The sum of the attachment sizes is stored in Size. With no attachments Size becomes 0, and 100
  /// + 200 + 300 gives 600, shown as "600 b".
  /// </summary>
  public void RecalculateSize() {
    int l = 0;
    foreach (Attachment a in Attachments) {
      l += a.Size;
    }
    Size = l;
  }

  public void AddTaskInfo(ixneVio.Api.TaskMessage tm, string info) {
    // Only a level strictly above LevelTaskState is taken. After ErrorStart has been recorded, a
    // lower or equal level changes neither LevelTaskState nor TaskState.
    if (tm>LevelTaskState) {
      LevelTaskState = tm;
      ApplyTaskState(tm, info);
    }
  }

  public void ApplyTaskState(Api::TaskMessage tm, string info) {
    // TaskState has no setter, so it is written to the store here and in ClearTaskState. It only
    // rises here, and a direct call can raise it without touching LevelTaskState.
    if (tm > TaskState) {
      _data["TaskState"] = tm;
    }
  }

  public void NotifyStateChanged(ixneVio.Api.MessageState ms, string info) {
    // State is overwritten unconditionally, so it can move back. OnCommit only raises it.
    State = ms;
  }

  [ManagedField]
  [PersistentField("ComNotificationReceiver")]
  [Column("ComNotificationReceiver", DimensionOne=128, OversizeAction=OversizeActionType.ThrowException)]
  public string ComNotificationReceiver { 
    get { string _var = (string)_data["ComNotificationReceiver"]; return _var; }
    set { _data["ComNotificationReceiver"] = value; }
  }

  [ManagedField]
  [PersistentField("ComMd5HashBase64")]
  [Column("ComMd5HashBase64")]
  public string ComMd5HashBase64 { 
    get { string _var = (string)_data["ComMd5HashBase64"]; return _var; }
    set { _data["ComMd5HashBase64"] = value; }
  }

  [ManagedField]
  [PersistentField("ComSha1HashBase64")]
  [Column("ComSha1HashBase64")]
  public string ComSha1HashBase64 { 
    get { string _var = (string)_data["ComSha1HashBase64"]; return _var; }
    set { _data["ComSha1HashBase64"] = value; }
  }

  [ManagedField]
  [PersistentField("NotificationRequested")]
  [Column("NotificationRequested")]
  public bool NotificationRequested { 
    get { bool _var = (bool)_data["NotificationRequested"]; return _var; }
    set { _data["NotificationRequested"] = value; }
  }

  [ManagedField]
  [PersistentField("IsNotificationMessage")]
  [Column("IsNotificationMessage")]
  public bool IsNotificationMessage { 
    get { bool _var = (bool)_data["IsNotificationMessage"]; return _var; }
    set { _data["IsNotificationMessage"] = value; }
  }

  /// <summary>
  /// True for ErrorStart and for every TaskMessage level ordered above it.
  /// </summary>
  [ManagedField(ProxyField = true)]
  public bool HasError {
    get {
      return TaskState>=Api::TaskMessage.ErrorStart;
    }
  }

  public void ResetTaskState() {
    // If TaskState is already None nothing is done. That includes leaving LevelTaskState, the open
    // tasks and the attachment states as they are.
    if (TaskState > ixneVio.Api.TaskMessage.None) {
      ClearTaskState();
    }
  }

  public void ClearTaskState() {
    // Both levels return to None, then the Node removes the open tasks for this object. Finally
    // each attachment clears its own task state.
    LevelTaskState = Api.TaskMessage.None;
    _data["TaskState"] = Api.TaskMessage.None;
    Node.DeleteAllOpenObjectTasks(this);
    foreach (Attachment a in Attachments) {
      a.ClearTaskState();
    }
  }

  [ManagedField(Mandatory=true, ReferenceField="MessageBox", ViewedField="Node")]
  [Relationship(typeof(Node), Reference = true)]
  public Node Node {
    // Node has no setter; its value is viewed through the MessageBox reference, so it follows
    // whatever box the message belongs to.
    get { Node n = (Node)_data["Node"]; return n; }
  }

  [ManagedField(ProxyField=true)]
  [Relationship(typeof(Task), Relation=true)]
  public Quavito.Collections.IReadSet AllMessageTasks {
    // The task set is queried anew on every read, through GetAllMessageTasks.
    get { return GetAllMessageTasks(); }
  }

  [ManagedField]
  [PersistentField("State")]
  [VisibilityContext("Default", 6)]
  [Column("State")]
  public ixneVio.Api.MessageState State { 
    get { ixneVio.Api.MessageState _var = (ixneVio.Api.MessageState)_data["State"]; return _var; }
    set { _data["State"] = value; }
  }

  [ManagedField(Default = ixneVio.Api.TaskMessage.None)]
  [PersistentField("TaskState")]
  [VisibilityContext("Default", 7)]
  [Column("TaskState")]
  public ixneVio.Api.TaskMessage TaskState {
    get { ixneVio.Api.TaskMessage _var = (ixneVio.Api.TaskMessage)_data["TaskState"]; return _var; }
  }

  public Quavito.Collections.IReadSet GetAllMessageTasks() {
    // Oids are collected from the message, its attachments, their interchanges and the
    // interchanges' documents. The message's own Documents relation is not walked. One attachment
    // with two interchanges of one document each gives 1 + 1 + 2 + 2 = 6 oids.
    ArrayList oids = new ArrayList();
    oids.Add(Oid);
    foreach (Attachment a in Attachments) {
      oids.Add(a.Oid);
      foreach (Interchange i in a.Interchanges) {
        oids.Add(i.Oid);
        foreach (Document d in i.Documents) {
          oids.Add(d.Oid);
        }
      }
    }
    // Two stages are used: the first query finds ObjectReference rows whose RefOid is one of the
    // collected oids. The second finds the tasks whose SourceObjects lie in that set.
    Quavito.Eva.Core.Persistence.Query q1 = Application.CreateQuery(typeof(ObjectReference));
    q1.Criterion = q1.Field("RefOid").IsIn(oids);
    Quavito.Eva.Core.Persistence.Query q2 = Application.CreateQuery(typeof(Task));
    q2.Criterion = q2.Field("SourceObjects").IsIn(q1);
    return q2.Execute();
  }

  /// <summary>
  /// LevelTaskState holds the highest level accepted by AddTaskInfo, kept apart from TaskState,
  /// which ApplyTaskState can also raise directly.
  /// </summary>
  [ManagedField]
  [PersistentField("LevelTaskState")]
  [Column("LevelTaskState")]
  public ixneVio.Api.TaskMessage LevelTaskState {
    get { ixneVio.Api.TaskMessage _var = (ixneVio.Api.TaskMessage)_data["LevelTaskState"]; return _var; }
    set { _data["LevelTaskState"] = value; }
  }

  /// <summary>
  /// Marks the whole tree, meaning the message, its attachments, interchanges and documents, as
  /// Retry, and clears Analyzed so the message is picked up again. Task levels are left
  /// as they are.
  /// </summary>
  public void SetRetryStates() {
    Analyzed = false;
    State = ixneVio.Api.MessageState.Retry;
    foreach (Attachment a in Attachments) {
      a.State = ixneVio.Api.MessageState.Retry;
      foreach (Interchange i in a.Interchanges) {
        i.State = ixneVio.Api.MessageState.Retry;
        foreach (Document d in i.Documents) {
          d.State = ixneVio.Api.MessageState.Retry;
        }
      }
    }
  }

  /// <summary>
  /// MessageBoxName is read-only and viewed through the MessageBox reference as that box's Name.
  /// </summary>
  [ManagedField(ReferenceField="MessageBox", ViewedField="Name")]
  public string MessageBoxName {
    get { string _var = (string)_data["MessageBoxName"]; return _var; }
  }

  /// <summary>
  /// These are string constants equal to the field names used by the properties, stored and proxy
  /// alike, for code that addresses fields by name.
  /// </summary>
  public class Fields {
    public const string Oid = "Oid";
    public const string Key = "Key";
    public const string Subject = "Subject";
    public const string RefExternal = "RefExternal";
    public const string ComAddressType = "ComAddressType";
    public const string ComRef = "ComRef";
    public const string ComSender = "ComSender";
    public const string ComReceiver = "ComReceiver";
    public const string Attachments = "Attachments";
    public const string Analyzed = "Analyzed";
    public const string EntryDate = "EntryDate";
    public const string EntryPath = "EntryPath";
    public const string DelegatedJob = "DelegatedJob";
    public const string MessageBox = "MessageBox";
    public const string Size = "Size";
    public const string OwnLocation = "OwnLocation";
    public const string Partner = "Partner";
    public const string ProcessInstances = "ProcessInstances";
    public const string SizeText = "SizeText";
    public const string Self = "Self";
    public const string DisplayName = "DisplayName";
    public const string StateIconSmall = "StateIconSmall";
    public const string Documents = "Documents";
    public const string Direction = "Direction";
    public const string Sender = "Sender";
    public const string Recipient = "Recipient";
    public const string ComNotificationReceiver = "ComNotificationReceiver";
    public const string ComMd5HashBase64 = "ComMd5HashBase64";
    public const string ComSha1HashBase64 = "ComSha1HashBase64";
    public const string NotificationRequested = "NotificationRequested";
    public const string IsNotificationMessage = "IsNotificationMessage";
    public const string HasError = "HasError";
    public const string Node = "Node";
    public const string AllMessageTasks = "AllMessageTasks";
    public const string State = "State";
    public const string TaskState = "TaskState";
    public const string LevelTaskState = "LevelTaskState";
    public const string MessageBoxName = "MessageBoxName";
  }

}

}
