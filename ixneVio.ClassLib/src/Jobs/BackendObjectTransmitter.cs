/*
 * A workflow box that hands mapped object roots to a backend receiver plugin. The backend type is
 * stored as a name and resolved through the plugin manager on each access. An instance of that
 * type is created on the first PushObject and reused for later calls; it is not serialized. Three
 * workflow entry points each pass their document's root to PushObject and report the outcome in
 * different ways.
 */
namespace ixneVio.ClassLib.Jobs
{
	using System;
	using System.ComponentModel;


	using ixneVio.BaseLib;
	using ixneVio.Api;
	using ixneVio.ClassLib.Maps;
	using ixneVio.Data;
	using Quavito.Eva.Core;


	[Serializable, LazySerialize]
	[WorkflowCategory("Communication")]
	public class BackendObjectTransmitter : WorkflowBox
	{
		[NonSerialized()]
		LogContext _lc;

		string _backendTypeName;

		/// <summary>
		/// Not serialized, so after deserialization PushObject creates it again.
		/// </summary>
		[NonSerialized()]
		IBackendObjectReceiver _BackendInstance;


		/// <summary>
		/// The state to set for the document, if this actions succeeds, or None if no state should be set
		/// </summary>
		[Description("The state to set for the document, if this actions succeeds, or None if no state should be set")]
		public new MessageState DocumentStateToSet
		{
			get
			{
				return _stateToSet;
			}
			set
			{
				_stateToSet = value;
			}
		}


		/// <summary>
		/// Default state Processed; only HandleEntitiyObject applies it.
		/// </summary>
		MessageState _stateToSet = MessageState.Processed;

		public BackendObjectTransmitter()
		{
		}

		[Browsable(false), UnSaved()]
		public LogContext lc
		{
			get 
			{		
				if (_lc == null)
				{
					_lc = Job.Environment.CreateLogContext("BackendObjectTransmitter", "");
					if (BackendType != null)
						_lc.Action = BackendType.Name;
				}
				return _lc;
			}
		}


		/// <summary>
		/// Name of the backend type
		/// </summary>
		[Browsable(false)]
		public string BackendTypeName
		{
			get { return _backendTypeName; }
			set { _backendTypeName = value; }
		}

		/// <summary>
		/// type of the backend object
		/// </summary>
		[TypeConverter(typeof(BackendObjectTypeList)), UnSaved()]
		public virtual Type BackendType
		{
			get 
			{
				// Resolved from the stored name each time it is read; the setter keeps only the
				// type's full name.
				return PluginManager .GetTypeByName(_backendTypeName);
			}
			set
			{
				_backendTypeName = value .FullName;
			}
		}

		[UnSaved(), Browsable(false)]
		public IBackendObjectReceiver BackendInstance
		{
			get { return _BackendInstance; }
			set { _BackendInstance = value; }
		}

		/// <summary>
		/// push MapObject instance to Backend Instance
		/// </summary>
		public virtual bool PushObject(IMapObjectRoot rootInstance)
		{
			// On the first call it creates the backend with a parameterless constructor. It then
			// gives the backend the App, the log context and, inside a read transaction, the
			// node's system variables, but only for the interfaces the backend implements. The
			// cast throws if the created object is not an IBackendObjectReceiver.
			bool fr = true;

			lc.Action = "PushObject";

			if (_BackendInstance == null)
			{
				lc.LogInfo( "Creating Backend Instance [{0}]", BackendTypeName); 
				_BackendInstance =  ( IBackendObjectReceiver )PluginManager.CreateInstance(BackendType, new object[] {});
				if (_BackendInstance == null)
					throw new Exception("Unable to create BackendInstance of type " + _backendTypeName);

				if (_BackendInstance is IAppBoundObject)
				{
					lc.LogTrace( "BackendObjectReceiver is AppBound; setting AppContext"); 
					(_BackendInstance as IAppBoundObject).App = Job.App;
				}

				if (_BackendInstance is ILoggingObject)
				{
					lc.LogTrace( "BackendObjectReceiver is LoggingObject; setting LogContext");
					(_BackendInstance as ILoggingObject).Log = lc;
				}
				
				if (_BackendInstance is ISystemVariableConsumer)
				{
					using ( App.ReadTransaction() )
					{
						lc.Trace( "BackendObjectReceiver is ISystemVariableConsumer; setting Variables");
						(_BackendInstance as ISystemVariableConsumer).Variables = App.Node.GetSystemVariables();
					}
				}
				
			}

			lc.LogInfo( "Calling ReceiveObject");
			// The backend's own result is returned unchanged.
			fr = _BackendInstance.ReceiveObject( rootInstance );
			lc.LogInfo( "PushObject done, Result = {0}", fr);

			return fr;
		}

		public void OnDocumentTranslated(object Translator, DocumentTransformedArgs e)
		{
			lc.LogInfo( "BOTransmitter started"); 
			// The result stays Ok when PushObject returns false; only an exception sets Error and
			// records a task.
			e.ResultState = ActionState.Ok;
			bool brv = false;

			try
			{
				// Passes null when the target is not an IMapObjectRoot.
				brv = PushObject( e.TargetObject as IMapObjectRoot );
				if (!brv)
					e.DocContext.AddInfo(TaskMessage.FailureInBackendObjectTransmitter, "PushObject returned false");
			}
			catch ( Exception x)
			{
				lc.LogError( x.Message); 
				e.ResultState = ActionState.Error;
				Job.Environment.AddTask(TaskMessage.FailureInBackendObjectTransmitter, "BackendObjectTransmitter: " + x .Message, e .OriginDocument, Job);
			}
			lc.LogInfo( "BOTransmitter done: {0}", e .ResultState); 
		}

		[WorkflowMethod(typeof (MapObjectDocumentHandler))]
		public void MapObjectDocument(object Selector, MapObjectDocumentArgs e)
		{
			lc.Action = "OnMapObjectDocument";

			lc.LogInfo( "BOTransmitter started; BackendType {0}", BackendType.Name);
			ActionState fs = ActionState.Ok;
			bool brv = false;

			try
			{
				brv = PushObject( e.Document.Root.Instance as IMapObjectRoot );
				if (!brv)
					fs = ActionState.Error;
			}
			catch ( Exception x)
			{
				lc.LogError( x.Message); 
				fs = ActionState.Error;
				Job.Environment.AddTask(TaskMessage.FailureInBackendObjectTransmitter, "BackendObjectTransmitter: " + x .Message, e .OriginDocument, Job);
			}
            
			// Unlike OnDocumentTranslated, both a false result and an exception set Error here.
			// The info note is added in either case.
			if (fs == ActionState.Error)
				e.DocContext.AddInfo(TaskMessage.FailureInBackendObjectTransmitter, "PushObject returned false");

			e.ResultState = fs;
			lc.LogInfo( "BOTransmitter done: {0}", e .ResultState);
		}

		[WorkflowMethod(typeof (EntityObjectHandler))]
		public void HandleEntitiyObject(object sender, EntityObjectArgs args)
		{		
			bool brv = false;
			string msg = "BackendObjectTransmitter failed";

			lc.Enter("HandleEntityObject");
			lc.Info("BOTransmitter started; BackendType {0}", BackendType.Name);
				

			// A cast that fails, or a document without a root, ends up in the catch and counts as
			// failure.
			try
			{
				Maps.MapObjectDocument oDoc = args .DocObject as Maps.MapObjectDocument;
				IMapObjectRoot oRoot = oDoc .Root .Instance as IMapObjectRoot;

				brv = PushObject( oRoot );
			}
			catch(Exception x)
			{
				brv = false;
				msg = x.Message;
				// The inner exception message is appended on a new, indented line.
				if (x.InnerException != null)
					msg += "\r\n\t" + x.InnerException.Message;
			}

			// The outcome is recorded in a separate write transaction. The finally block disposes
			// it even if recording or the commit throws.
			ITransaction tr = App.WriteTransaction();
			try
			{
				if (!brv)
				{
					lc.Error(msg); 
					Job.Environment.AddTask(TaskMessage.FailureInBackendObjectTransmitter, msg, args.Document);
				}
				else if (args .Document != null)
				{
					// The state changes only on success and with an actual document, and never
					// when DocumentStateToSet is None.
					if (DocumentStateToSet != MessageState.None)
						args .Document .ChangeState(DocumentStateToSet, "Backend object transmitted to: " + BackendType.Name);

					lc .LogInfo( "BOTransmitter: Document {0} sucessfully transmitted.", args .Document .DisplayName);
				}

				tr.Commit();
			}
			finally
			{
				if (tr != null)
					tr.Dispose();
			}
			
			lc.Leave();
		}
	}
}
