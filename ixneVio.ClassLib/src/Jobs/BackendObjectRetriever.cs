/*
 * Pulls objects from a pluggable backend sender and writes them as XML documents into attachments
 * of messages in a named MessageBox. Run creates and configures the sender and looks up the
 * MessageBox. It then loops over MoveNext and Current, calling CreateMessage for each object
 * inside its own write transaction. CreateMessage puts consecutive objects that share root type,
 * sender, recipient and interchange reference into one message, keeping the open writer,
 * attachment and message in the _last* fields between calls. CloseLastWriter ends that open
 * output, and Run calls it after the loop so the last document is completed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Text;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib;

using System.Xml;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	[WorkflowCategory("Communication")]
	public class BackendObjectRetriever : JobStep
	{
		[NonSerialized]
		private LogContext _lc;

		private string _backendTypeName;
		[NonSerialized]
		private IBackendObjectSender _BackendInstance;

		private string _msgBoxName;
		[NonSerialized]
		private MessageBox _messageBox;

		/// <summary>
		/// Grouping key of the message currently being written, compared against each new root in
		/// CreateMessage.
		/// </summary>
		private Type _lastType;
		private string _lastRecipient;
		private string _lastSender;
		private string _lastInterchangeReference;

		/// <summary>
		/// Open output of the current group, which stays open across Run's per-object transactions
		/// until CloseLastWriter.
		/// </summary>
		private Message _lastMessage;
		private Attachment _lastAttachment;
		private XmlTextWriter _lastWriter;

		#region Constructor

		public BackendObjectRetriever()
		{
		}

		#endregion

		[Browsable(false)]
		[UnSaved]
		public LogContext lc
		{
			get
			{
				if (_lc == null)
				{
					// Created on first access, so Job and Job.Environment must be set by then; the
					// action is the backend type name when that type resolves.
					_lc = Job.Environment.CreateLogContext("BackendObjectRetriever", "");
					if (BackendType != null)
					{
						_lc.Action = BackendType.Name;
					}
				}
				return _lc;
			}
		}

		[Browsable(false)]
		public string BackendTypeName
		{
			get { return _backendTypeName; }
			set { _backendTypeName = value; }
		}

		[UnSaved]
		[TypeConverter(typeof(BackendObjectSenderTypeList))]
		virtual public Type BackendType
		{
			// Resolved from the stored name on every read; the setter keeps only the full type
			// name.
			get { return PluginManager.GetTypeByName(_backendTypeName); }
			set { _backendTypeName = value.FullName; }
		}

		protected IBackendObjectSender BackendInstance
		{
			get { return _BackendInstance; }
			set { _BackendInstance = value; }
		}

		[Description("The MessageBox where the retrieved messages will be placed; should be Outgoing")]
		[TypeConverter(typeof(MsgBoxListTypeConverter))]
		public string MsgBoxName
		{
			get { return _msgBoxName; }
			set { _msgBoxName = value; }
		}

		#region Implement Base
		public override ActionState Run()
		{
			ActionState ret = ActionState.Ok;

			try
			{
				// The cleanup at the end of Run clears the instance, so a new sender is created on
				// each run unless one was assigned through BackendInstance beforehand.
				if (_BackendInstance == null)
				{
					lc.LogInfo("Creating Backend Instance");
					_BackendInstance = (IBackendObjectSender)PluginManager.CreateInstance(BackendType);
				}
				if (_BackendInstance == null)
				{
					throw new Exception("Unable to create BackendInstance of type " + _backendTypeName);
				}

				// Optional interfaces of the sender receive the app, this step's log context and
				// the node's system variables before Initialize is called.
				if (_BackendInstance is IAppBoundObject)
				{
					lc.LogTrace("BackendObjectSender is AppBound; setting AppContext");
					(_BackendInstance as IAppBoundObject).App = Job.App;
				}
				if (_BackendInstance is ILoggingObject)
				{
					lc.LogTrace("BackendObjectSender is LoggingObject; setting LogContext");
					(_BackendInstance as ILoggingObject).Log = lc;
				}
				if (_BackendInstance is ISystemVariableConsumer)
				{
					using (App.ReadTransaction())
					{
						lc.Trace("BackendObjectSender is ISystemVariableConsumer; setting Variables");
						(_BackendInstance as ISystemVariableConsumer).Variables = App.Node.GetSystemVariables();
					}
				}

				_messageBox = Job.LocalApp.FindObject(Job.LocalApp.Node.MessageBoxes, "Name", MsgBoxName) as MessageBox;
				if (_messageBox == null)
				{
					throw new Exception("Cannot find MessageBox \"" + MsgBoxName + "\"");
				}

				lc.LogInfo("Initializing BackendObjectSender");

				_BackendInstance.Initialize(Job);
				int transferCount = 0;

				while (_BackendInstance.MoveNext())
				{
					// Each object is converted and committed in its own write transaction, so
					// objects handled before a failure stay committed.
					using (Quavito.Eva.Core.ITransaction tx = Job.LocalApp.WriteTransaction())
					{
						IMapObjectRoot rootInstance = _BackendInstance.Current;
						CreateMessage(rootInstance);
						transferCount++;
						lc.LogInfo("Object {0} retrieved.", rootInstance.GetType().Name);

						tx.Commit();
					}

				}

				lc.LogInfo("{0} Objects retrieved.", transferCount);
			}
			catch (Exception ex)
			{
				// On failure a BackendSenderFailed task is recorded in a separate write
				// transaction, the exception is logged, and Error is returned instead of
				// rethrowing.
				using (Quavito.Eva.Core.ITransaction tx = Job.LocalApp.WriteTransaction())
				{
					Job.Environment.AddTask(TaskMessage.BackendSenderFailed, ex.Message);
					tx.Commit();
				}

                lc.Exception(ex);
				ret = ActionState.Error;
			}

			// Runs after both success and failure, so the last group's document is ended before
			// the sender is disposed and dropped.
			CloseLastWriter();
			//Cleanup
			if (_BackendInstance != null)
			{
				if (_BackendInstance is IDisposable)
				{
					(_BackendInstance as IDisposable).Dispose();
				}
				_BackendInstance = null;
			}

			return ret;
		}

		protected virtual void CreateMessage(IMapObjectRoot rootInstance)
		{
			MapObjectDocument doc = new MapObjectDocument(rootInstance);
			Type rootType = rootInstance.GetType();

			// Get Header Info from the interchange header
			string documentNumber = doc.GetFrameValueString("DocumentNumber");
			string recipient = doc.GetFrameValueString("InterchangeRecipient");
			string sender = doc.GetFrameValueString("InterchangeSender");
			string interchangeReference = doc.GetFrameValueString("InterchangeReference");
			string subType = doc.GetFrameValueString("DocumentSubType");
			DateTime docDate = DateTime.MinValue;

			if (doc.GetFrameValue("DocumentDate") is DateTime)
			{
				docDate = (DateTime)doc.GetFrameValue("DocumentDate");
			}

			XmlTextWriter xmlWriter = null;
			Message msg = null;
			Attachment attach = null;

			// if the last type, sender, recipient and Interchange Reference are the same, we don't have to create a new message,
			// otherwise close the last writer and create a new one
			if (_lastType != null && _lastType == rootType && _lastRecipient == recipient &&
				_lastSender == sender && _lastInterchangeReference == interchangeReference)
			{
				msg = _lastMessage;
				attach = _lastAttachment;
				xmlWriter = _lastWriter;
			}
			else
			{
				// A changed key ends the previous group's document before a new message,
				// attachment and writer are created.
				CloseLastWriter();
				msg = _messageBox.CreateMessage();
				// The message is registered with the process instance and the job's input
				// messages, and is delegated to the running main job.
				Job.Environment.ProcessInstance.AddMessage(msg);
				Job.InputMessages.Add(msg);
				msg.DelegatedJob = Job.Environment.RunningMainJob;
				msg.Subject = rootType.Name + " " + documentNumber;
				msg.Direction = MessageDirection.Inbound;

				attach = msg.CreateAttachment();
				attach.EdiFileType = EdiFileType.Xml;

				if (interchangeReference == null || interchangeReference == string.Empty)
				{
					attach.Filename = "BackendReceiver.dat";
				}
				else
				{
					attach.Filename = interchangeReference;
				}

                xmlWriter = new XmlTextWriter(attach.OpenCreationStream(), Encoding.Default);
				xmlWriter.Formatting = Formatting.Indented;
				xmlWriter.WriteStartDocument(false);
				// Flushing first makes BaseStream.Position count everything written so far; that
				// position becomes the Interchange Offset attribute.
				xmlWriter.Flush();
				long interchangeOffset = xmlWriter.BaseStream.Position;
				xmlWriter.WriteStartElement("Interchange");
				xmlWriter.WriteAttributeString("Id", documentNumber);
				xmlWriter.WriteAttributeString("Sender", sender);
				xmlWriter.WriteAttributeString("Recipient", recipient);
				xmlWriter.WriteAttributeString("Offset", interchangeOffset.ToString());
			}

			// This flush is needed so the Position read next includes all bytes written before,
			// including earlier Documents of the same group.
			xmlWriter.Flush();
			long docOffset = xmlWriter.BaseStream.Position + 3;
			xmlWriter.WriteStartElement("Document");
			xmlWriter.WriteAttributeString("DocNumber", documentNumber);
			xmlWriter.WriteAttributeString("DocDate", StringTools.ToXmlString(docDate));
			xmlWriter.WriteAttributeString("DocType", rootType.Name);
			xmlWriter.WriteAttributeString("DocSubType", subType);
			xmlWriter.WriteAttributeString("DocFullType", rootType.FullName);
			xmlWriter.WriteAttributeString("CommunicationId", documentNumber);
			xmlWriter.WriteAttributeString("Offset", docOffset.ToString());

			MapDocNavigator navi = new MapDocNavigator(doc);
			XmlReader reader = navi.ReadSubtree();
			// The mapped object tree is copied under Document through an XmlReader over
			// MapDocNavigator; the false argument leaves out default attributes.
			xmlWriter.WriteNode(reader, false);
			xmlWriter.WriteEndElement();
			xmlWriter.Flush();
			// Size is the length of the whole attachment so far, so it grows with each Document
			// added to the same group.
			attach.Size = (int)xmlWriter.BaseStream.Position;

			// Remember for the next Node
			_lastType = rootType;
			_lastWriter = xmlWriter;
			_lastAttachment = attach;
			_lastMessage = msg;
			_lastSender = sender;
			_lastRecipient = recipient;
			_lastInterchangeReference = interchangeReference;
		}

		private void CloseLastWriter()
		{
			if (_lastWriter != null)
			{
				// WriteEndDocument closes any still-open elements, including Interchange, before
				// the stream is flushed and closed.
				_lastWriter.WriteEndDocument();
				_lastWriter.Flush();
				_lastWriter.Close();
				_lastWriter = null;
			}

			if (_lastAttachment != null)
			{
				_lastAttachment.DisposeCreationStream();
				_lastAttachment = null;
			}

			// Clearing _lastType makes the next CreateMessage start a new message even though
			// _lastInterchangeReference is kept.
			_lastMessage = null;
			_lastSender = null;
			_lastRecipient = null;
			_lastType = null;
		}

		#endregion
	}

    public class BackendObjectSenderTypeList : TypeListConverter
    {
        /// <summary>
        /// Supplies the plugin types that implement IBackendObjectSender as choices for the
        /// BackendType property.
        /// </summary>
        public BackendObjectSenderTypeList()
            : base(PluginManager.GetTypesByInterface("IBackendObjectSender"))
        { }
    }

	/// <summary>
	/// Converts the List of MapObjects to a List of possible Types to choose from in the settings
	/// </summary>
	public class BackendObjectTypeList : TypeListConverter
	{
		public BackendObjectTypeList()
			: base(PluginManager.GetTypesByInterface("IBackendObjectReceiver"))
		{ }
	}
}
