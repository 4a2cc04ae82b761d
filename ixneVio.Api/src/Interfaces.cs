/*
 * Contracts between the integration core and its plug-ins: servers and sessions, messages with
 * attachments and their store, documents, jobs, mappings, readers and writers that turn streams
 * into map objects, entity analysis and containerization, logging, tasks and lookups. Several
 * reading contracts are cursors: an Initialize call binds a stream, job or reader, then a MoveNext
 * or Read method advances and a Current property or return value exposes the item. A session comes
 * from IServer.Logon and is the entry point for creating messages, running jobs, counters, locks
 * and tasks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;


namespace ixneVio.Api
{
	/// <summary>
	/// Type is read-only, so an address keeps its AddressType once created while Name, Uri and
	/// Options stay editable.
	/// </summary>
	public interface IAddress
	{
		AddressType Type { get; }
		string Name { get; set; }
		string Uri { get; set; }
		string Options { get; set; }
	}

	/// <summary>
	/// Message is the owning message; Id and Oid are separate numeric and Guid identities, as on
	/// IMessage.
	/// </summary>
	public interface IAttachment
	{
		IMessage Message { get; }
		int Id { get; }
		Guid Oid { get; }
		string Filename { get; set; }
		Stream OpenCreationStream();
		Stream OpenReadStream();
	}

	public interface IBackendLookupTableProvider
	{
		/// <summary>
		/// GetReferencesSupported lists the BackendRef values a provider can answer through
		/// GetLookupValues.
		/// </summary>
		ILookupTableEntry[] GetLookupValues(string BackendRef);
		string[] GetReferencesSupported();
	}

	public interface IBackendObjectReceiver
	{
		bool ReceiveObject(object backendObject);
	}

	/// <summary>
	/// Cursor over backend objects in the IEnumerator style: Initialize with the running job, then
	/// call MoveNext and read Current while it returns true.
	/// </summary>
	public interface IBackendObjectSender
	{
		void Initialize(IJob runningJob);
		bool MoveNext();
		IMapObjectRoot Current { get; }
	}

	/// <summary>
	/// Bulk form of a sender: Initialize, enumerate Objects, then Finalize.
	/// </summary>
	public interface IBackendObjectSenderOld
	{
		void Initialize();
		IEnumerable Objects { get; }
		void Finalize();
	}

	public interface IBackendTaskDispatcher
	{
		void Initialize();
		void DispatchTask(ITask task);
	}

	/// <summary>
	/// A channel's sender or recipient address; it carries exactly the IAddress members.
	/// </summary>
	public interface IChannelAddress : IAddress
	{
	}

	/// <summary>
	/// Counts carried from one containerization call to the next: documents written so far and the
	/// offset of the first document.
	/// </summary>
	public interface IContainerizationHint
	{
		int NumDocsWritten { get; }
		int StartDocOffset { get; }
	}

	public interface ICoreReadElement
	{
		string Tag { get; }
		string RawContent { get; }
		long Offset { get; }
	}

	public interface IDocument
	{
		string DocType { get; }
		string DocSubType { get; }
		string StandardMain { get; }
		string StandardSub { get; }
		string StandardVersion { get; }
		string CommunicationId { get; }
		string DocNumber { get; }
		string DocDate { get; }
		bool HasFileAttached { get; }
		Stream OpenCreationStream();
		Stream OpenReadStream();
	}

	public interface IEntity
	{
		EntityNodeType NodeType { get; }
		string NodeTag { get; }
		int Offset { get; }
	}

	/// <summary>
	/// Initialize with a stream, then call ReadNext and read Current while it returns true;
	/// NodeType tells an interchange from a document and Offset places it in the stream.
	/// </summary>
	public interface IEntityAnalyzer
	{
		void Initialize(Stream s);
		bool ReadNext();
		IEntity Current { get; }
	}

	/// <summary>
	/// AppendObject receives the hint returned by the previous call and returns a new one, so the
	/// caller threads that state from document to document.
	/// </summary>
	public interface IEntityContainerizer
	{
		IContainerizationHint AppendObject(IContainerizationHint prevHint, IEntityInterchange iInterchange, Stream s, IObjectWriter ow, IMapObjectDocument iDoc);
	}

	public interface IEntityDocument : IEntity
	{
		string TypeName { get; }
		string DocType { get; }
		string DocSubType { get; }
		string DocNumber { get; }
		DateTime DocDate { get; }
		string Reference { get; }
	}

	public interface IEntityInterchange : IEntity
	{
		IInterchangeAddress Sender { get; }
		IInterchangeAddress Recipient { get; }
		string Reference { get; }
		string RawContent { get; }
	}

	public interface IEventManager
	{
		IListenerEvent ActiveEvent { get; }
		void ActiveEventIsHandled();
	}

	/// <summary>
	/// WantsString tells a caller which check to use: CheckString on decoded text or CheckBytes on
	/// the raw input.
	/// </summary>
	public interface IFileTypeRecognizer
	{
		EdiFileType FileType { get; }
		bool WantsString { get; }
		bool CheckString(string input);
		bool CheckBytes(byte[] input);
	}

	/// <summary>
	/// An interchange's sender or recipient; it carries exactly the IAddress members, and the
	/// containerizers cast it to IAddress.
	/// </summary>
	public interface IInterchangeAddress : IAddress
	{
	}

	public interface IJob
	{
		string Name { get; }
		Version Version { get; }
		string Description { get; }
		bool IsChanged { get; }
		void Save(Stream s);
	}

	/// <summary>
	/// Marker for what a listener hands to the event manager, which reads only its type name.
	/// </summary>
	public interface IListenerEvent
	{
	}

	/// <summary>
	/// Enter and Leave bracket nested actions, and StartProgressAction/EndProgressAction bracket a
	/// progress range (min to max) whose position is Progress; messages and progress changes are
	/// reported through OnLogMessage and OnProgress.
	/// </summary>
	public interface ILogContext
	{
		void Log(LogMsgType logLevel, string msg, params object[] args);
		void Debug(string msg, params object[] args);
		void Trace(string msg, params object[] args);
		void Info(string msg, params object[] args);
		void Struct(string msg, params object[] args);
		void Warning(string msg, params object[] args);
		void Error(string msg, params object[] args);
		void Critical(string msg, params object[] args);
		void Fatal(string msg, params object[] args);
		void Exception(Exception e);
		void Enter(string action);
		bool Leave();
		void StartProgressAction(string name);
		void StartProgressAction();
		void StartProgressAction(int min, int max);
		void StartProgressAction(string name, int min, int max);
		void EndProgressAction();
		int Progress { get; set; }
		event LogMessageHandler OnLogMessage;
		event LogProgressHandler OnProgress;
	}

	public interface ILogEntry
	{
		LogMsgType LogType { get; }
		DateTime Time { get; }
		string Module { get; }
		string Action { get; }
		string Message { get; }
		int Indent { get; }
		string ToString();
	}

	public interface ILoggingObject
	{
		ILogContext Log { get; set; }
	}

	public interface ILookupTableEntry
	{
		string Key { get; }
		string Description { get; }
	}

	/// <summary>
	/// Document-level variables live in an untyped Hashtable; GetFrameValueString reads one by key
	/// as text.
	/// </summary>
	public interface IMapObjectDocument
	{
		Hashtable DocumentFrameVariables { get; }
		string GetFrameValueString(string key);
	}

	public interface IMapObjectElement
	{
		string Name { get; }
		object Instance { get; }
	}

	/// <summary>
	/// Marker for plug-in classes whose [MappingFunction] methods a mapping may call. It is looked
	/// up by its full name as a string.
	/// </summary>
	public interface IMapFunctionExtender
	{
	}

	/// <summary>
	/// Placeholder element type of a list whose item type is only known at run time.
	/// </summary>
	public interface IMapMetaDynamicType
	{
	}

	/// <summary>
	/// Marker for a record (segment, group or composite) of a map object. Callers find it by the
	/// simple name "IMapObjectItem", so the name must stay as it is.
	/// </summary>
	public interface IMapObjectItem
	{
	}

	public interface IMapObjectMeta
	{
		string Name { get; }
		Type MetaType { get; }
	}

	public interface IMapObjectProvider
	{
		string[] GetAvailableSelections();
		IMapObjectRoot ProvideObject(string selection);
	}

	/// <summary>
	/// Marker for the root class of a map object (a whole document). Callers find it by the
	/// simple name "IMapObjectRoot".
	/// </summary>
	public interface IMapObjectRoot
	{
	}

	public interface IMapping
	{
		string Name { get; }
		Version Version { get; }
		string Description { get; }
		string SourceTypeName { get; }
		string TargetTypeName { get; }
		bool IsChanged { get; }
		void Save(Stream s);
	}

	public interface IMessage
	{
		int Id { get; }
		Guid Oid { get; }
		string Key { get; }
		string Subject { get; set; }
		string RefExternal { get; set; }
		string ComRef { get; set; }
		string ComSender { get; set; }
		string ComReceiver { get; set; }
		MessageDirection Direction { get; set; }
		DateTime EntryDate { get; }
		MessageState State { get; set; }
		IAttachment CreateAttachment();
	}

	public interface IMessageStore
	{
		string CalculateFileName(IAttachment a);
		string CalculateFileName(IDocument d);
		Stream OpenReadStream(IAttachment a);
		Stream OpenStream(IAttachment a);
		Stream OpenCreationStream(IAttachment a);
		Stream OpenOriginalReadStream(IAttachment a);
		Stream OpenNewVersionCreationStream(IAttachment a);
		Stream OpenReadStream(IDocument d);
		Stream OpenCreationStream(IDocument d);
		void DeleteFile(IAttachment a);
		void DeleteFile(IDocument d);
		bool FileExists(IAttachment a);
		bool FileExists(IDocument d);
	}

	public interface INullableType
	{
		bool IsNull { get; }
		object Value { get; }
	}

	/// <summary>
	/// Initialize binds the stream and text encoding and comes first; PositionOnDocument can move
	/// to a document reference before ReadNextObject reads the next map object, optionally as a
	/// given Type.
	/// </summary>
	public interface IObjectReader
	{
		void Initialize(Stream s, Encoding encoding);
		bool PositionOnDocument(string doc_ref);
		IMapObjectDocument ReadNextObject();
		IMapObjectDocument ReadNextObject(Type t);
	}

	/// <summary>
	/// Adds element-level access: ReadNextElement advances, CurrentElementTag and
	/// CurrentElementString expose the element, and PushBackElement or PushBackElements return
	/// input to be read again; maxElements limits a single ReadNextObject.
	/// </summary>
	public interface IObjectReaderEx : IObjectReader
	{
		IMapObjectDocument ReadNextObject(Type t, int maxElements);
		bool ReadNextElement();
		void PushBackElement();
		string GetDocumentRef();
		void PushBackElements(string elements);
		string CurrentElementTag { get; }
		string CurrentElementString { get; }
	}

	/// <summary>
	/// Builds a document step by step: set Document and ObjectMeta or ObjectMetaType, read
	/// elements, append them, and use CheckEndCondition to stop.
	/// </summary>
	public interface IObjectReaderEx2 : IObjectReader
	{
		IMapObjectDocument Document { get; set; }
		IMapObjectMeta ObjectMeta { get; set; }
		Type ObjectMetaType { get; set; }
		ICoreReadElement CurrentReadElement { get; }
		IMapObjectElement CurrentDocumentElement { get; }
		bool ReadNextElement();
		bool ReadDocumentElement();
		bool AppendCurrentElement();
		bool AppendElement(IMapObjectElement element);
		bool CheckEndCondition();
	}

	/// <summary>
	/// Initialize with the output stream and encoding before any WriteObject.
	/// </summary>
	public interface IObjectWriter
	{
		void Initialize(Stream s, Encoding encoding);
		void WriteObject(IMapObjectDocument o);
	}

	/// <summary>
	/// Cancel lets a long operation be asked to stop; Info passes status text to the caller.
	/// </summary>
	public interface IProgress
	{
		bool Cancel { get; set; }
		void Info(string info);
	}

	public interface IServer
	{
		ISession Logon(string UserName, string Password);
		string Hostname { get; }
		void RestartEventManager();
		void RefreshEventManager();
		void ThrowBack(string message);
		void GCCollect();
	}

	/// <summary>
	/// Messages are created between StartMessageCreation and FinishMessageCreation, each in a named
	/// box such as those GetMessageBoxes returns.
	/// </summary>
	public interface ISession
	{
		void StartMessageCreation();
		IMessage CreateMessage(string msgBox);
		void FinishMessageCreation();
		bool RunJob(string JobName);
		bool RunJob(string JobName, ICollection messages);
		bool RunJob(string JobName, IListenerEvent listenerEvent);
		bool HasJobs();
		ILogContext LogContext { get; set; }
		IServer Server { get; }
		bool[] SendObjects(ICollection list, bool @async);
		void ChangeSessionNode(string nodeName);
		string NodeName { get; }
		string UserName { get; }
		string[] GetAccessibleNodeNames();
		string[] GetJobNames();
		string[] GetMessageBoxes();
		long GetNextCounterValue(string counterName);
		long GetNextCounterValue(string counterName, string refInstanceKey);
		/// <summary>
		/// The out flag reports whether a new counter instance was created for refInstanceKey.
		/// </summary>
		long GetNextCounterValue(string counterName, string refInstanceKey, out bool newCounterInstanceAdded);
		long GetCurrentCounterValue(string counterName);
		long GetCurrentCounterValue(string counterName, string refInstanceKey);
		/// <summary>
		/// SetLock and ClearLock return whether the lock on lockKey was taken or released.
		/// </summary>
		bool SetLock(string lockKey);
		bool ClearLock(string lockKey);
		int StatNumMessages { get; }
		int StatNumDocuments { get; }
		int StatNumTasks { get; }
		int StatNumErrors { get; }
		string[] GetTaskInfo();
		/// <summary>
		/// CreateTask returns the new task's Guid, which CheckIfTaskIsOpen accepts later.
		/// </summary>
		Guid CreateTask(TaskMessage tm, string msg);
		bool CheckIfTaskIsOpen(Guid taskRef);
		void RefreshEventManager();
		void ThrowEvent(IListenerEvent eventInfo);
		void Logoff();
	}

	public interface ISystemVariableConsumer
	{
		IDictionary Variables { get; set; }
	}

	/// <summary>
	/// Done can be set to close a task; the band of its TaskMessage gives its severity.
	/// </summary>
	public interface ITask
	{
		Guid Oid { get; }
		TaskMessage TaskMessage { get; set; }
		string Info { get; }
		string DisplayName { get; }
		bool Done { get; set; }
		DateTime CreationDate { get; }
		void Delete();
	}

	public interface ITaskStatefulObject
	{
		TaskMessage LevelTaskState { get; }
		TaskMessage TaskState { get; }
		void AddTaskInfo(TaskMessage tm, string info);
	}

	/// <summary>
	/// Alternative to the base Initialize(Stream): the analyser works through an IObjectReader
	/// limited to the given types.
	/// </summary>
	public interface ITypedEntityAnalyzer : IEntityAnalyzer
	{
		void Initialize(IObjectReader reader, ICollection types);
	}
}
