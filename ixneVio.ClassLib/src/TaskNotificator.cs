/*
 * Job step that groups tasks by their responsible user and sends each user one notification
 * message over a named channel. Run collects tasks for the configured scope, finds the channel,
 * and creates and initializes a sender. It then builds one message per user with text and/or HTML
 * attachments, sends them, and marks the tasks of each successful message with NotificationSent.
 * All of this runs in one write transaction that is committed after sending. Errors while building
 * or sending are logged and recorded as a ChannelSendError task, and the step still returns Ok. A
 * missing channel or sender throws out of Run instead.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Xml.XPath;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Channels;

using Quavito.Eva.Core.Persistence;

using Exception = System.Exception;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Sends notifications for tasks of ResponisbleUsers
	/// </summary>
	[Serializable]
	public class TaskNotificator : ixneVio.ClassLib.JobStep
	{	private string _channelName;
		[NonSerialized()]
		private CoreChannel _coreChannel = null;
		[NonSerialized()]
		private IChannelSender _channelSender = null;
		/// <summary>
		/// Selects the tasks CollectTasks returns: the current job's own tasks, or all unnotified
		/// tasks of this node.
		/// </summary>
		private TaskCollectionScope _collectionScope;
		private ContentType _messageContentType;
		private string _urlRef;
		[NonSerialized()]
		private LogContext _lc = null;

		[TypeConverter(typeof( SendChannelTypeConverter ))]
		[Description("Over which channel the notifications should be sent")]
		public string ChannelName
		{
			get { return _channelName; }
			set { _channelName = value; }
		}

		public TaskCollectionScope CollectionScope
		{
			get { return _collectionScope; }
			set { _collectionScope = value; }
		}

		[Description("Please select Text ,Html or TextAndHtml")]
		public ContentType MessageContentType
		{
			get{ return _messageContentType; }
			set{ _messageContentType = value; }
		}

		public string URLRef
		{
			get { return _urlRef; }
			set { _urlRef = value; }
		}

		[Browsable(false)]
		protected LogContext lc
		{	get
			{	if (_lc == null)
				{	_lc = Job.Environment.CreateLogContext("TaskNotificator", "");
				}
				return _lc;
			}
		}

		/// <summary>
		/// Default Ctor
		/// </summary>
		public TaskNotificator()
		{
		}

		/// <summary>
		/// overriden run method.
		/// </summary>
		/// <returns></returns>
		override public ActionState Run()
		{	using(ITransaction t = App.WriteTransaction() )
			{	ArrayList tasks = CollectTasks(this.CollectionScope);
				// This returns before the channel lookup, so an empty scope needs no valid channel
				// and sends nothing.
				if (tasks.Count == 0)
				{	lc.Trace("No messages to notify");
					return ActionState.Ok;
				}
				_coreChannel = App.Node.FindChannel(ChannelName);
				if (_coreChannel == null)
				{	throw new Exception("Channel " + ChannelName + " cannot be found");
				}
				_channelSender = Channels.Utils.CreateChannelSender(_coreChannel, this.Job.Environment.JobSpec.Event);
				if (_channelSender == null)
					throw new Exception("ChannelSender for " + ChannelName + " cannot be created");
				_channelSender.Initialize(_coreChannel.Channel);
				lc.Trace("Initiating notification sending for {0} Tasks", tasks.Count);
				try
				{	Hashtable messages = this.CreateNotificationMessages( tasks);
					if ((messages != null) && (messages.Count > 0))
						this.SendMessages(_channelSender, messages);
				}
				catch (System.Exception e)
				{	lc.Exception(e);
					// The failure becomes a task on the job environment instead of a failed step.
					// The commit below still runs.
					this.Job.Environment.AddTask(TaskMessage.ChannelSendError, e.Message, _coreChannel, _coreChannel);
				}
				if (_channelSender is IDisposable)
					(_channelSender as IDisposable).Dispose();
				t.Commit();
			}
			return ActionState.Ok;
		}

		private ArrayList CollectTasks(TaskCollectionScope tcs)
		{
			ArrayList collectedTasks = new ArrayList();
			// A scope value outside the two cases leaves the list empty, which Run treats as
			// nothing to notify.
			switch (tcs)
			{	case TaskCollectionScope.JobTasks:
					collectedTasks.AddRange(this.Job.Environment.ProcessInstance.Tasks);
					break;
				// Picks tasks of this node whose NotificationSent is false or null and whose
				// process instance belongs to this node and ended more than five minutes ago. For
				// example, a run at 10:00 only takes instances that ended before 09:55.
				case TaskCollectionScope.AllNonReportedNodeTasks:
					Query pQuery = App.CreateQuery(typeof (ProcessInstance));
					pQuery.Criterion = ((pQuery.Field("Node") == App.Node) &
										(pQuery.Field("EndDate") < DateTime.Now.AddMinutes(-5)));
					Query tQuery = App.CreateQuery(typeof (Task));
					tQuery.Criterion = ((tQuery.Field("Node") == App.Node) &
										( tQuery.Bracket( (tQuery.Field("NotificationSent") == false) |
													tQuery.Field("NotificationSent").IsNull()) ) &
										 (tQuery.Field("ProcessInstance").IsIn(pQuery)));
					collectedTasks.AddRange(tQuery.Execute());
					break;
			}
			return collectedTasks;
		}

		private void SendMessages(IChannelSender sender, Hashtable msgs)
		{	ArrayList sendConfirmations = new ArrayList();
			// Flags are set only after every message is sent and after the optional SendBatch.
			// They are set only for the tasks in the Tag of a state info whose Success is true.
			foreach (DictionaryEntry de in msgs)
			{	IChannelMessage msg = de.Value as IChannelMessage;
				lc.LogTrace("Sending notification for user: {0}", ((User)de.Key).Name);
				IChannelMessageStateInfo msgState = SendMessage(sender, msg);
				sendConfirmations.Add(msgState);
			}
			if (sender is IChannelBatchSender)
				(sender as IChannelBatchSender).SendBatch();
			foreach ( IChannelMessageStateInfo cmsi in sendConfirmations )
			{	if (cmsi.Success)
				{	foreach (Task t in (cmsi.Message as SimpleChannelMessage).Tag as ArrayList)
						t.NotificationSent = true;
				}
			}
		}

		/// <summary>
		/// A send that throws is turned into a state info with ErrorCode 9999 and the exception
		/// text. This way one failing message does not stop the messages for other users.
		/// </summary>
		private IChannelMessageStateInfo SendMessage( IChannelSender cs, IChannelMessage msg )
		{	IChannelMessageStateInfo cms = null;
			try
			{	cms = cs.SendMessage(msg);
			}
			catch (System.Exception e)
			{	lc.Exception(e);
				SimpleChannelStateInfo scsi = new SimpleChannelStateInfo();
				scsi.ErrorCode = 9999;
				scsi.ErrorText = e.Message;
				cms = scsi;
			}
			return cms;
		}

		private Hashtable CreateNotificationMessages( ArrayList tasks)
		{	Hashtable msgs = new Hashtable();
			NotificationTools nt = new NotificationTools();
			foreach ( Task t in tasks )
			{	if (t.ResponsibleUser != null )
				{	if (t.ResponsibleUser.NotificationAddress == null || t.ResponsibleUser.NotificationAddress == string.Empty)
					{	lc.Info("Unable to send notification for user {0}: No notification address available", t.ResponsibleUser.Name);
						continue;
					}
					// Messages are keyed by the user object, so all tasks of one user share one
					// message. The Hashtable matches users through their Equals and GetHashCode.
					SimpleChannelMessage scm = (msgs[t.ResponsibleUser] as SimpleChannelMessage) ;
					SimpleChannelAttachment scat = null;
					// The first task of a user creates the message, its recipient, a new GUID id
					// in "N" format and an empty task list in Tag. It also creates one attachment
					// per selected content type, written for that task. Each later task of the
					// same user is appended through CreateNotificationMessageText to every
					// existing attachment.
					if (scm == null)
					{	scm = new SimpleChannelMessage();
						msgs[t.ResponsibleUser] = scm;
						scm.Subject = "ixneVio Notification for: " + t.ResponsibleUser.Name;
						scm.Recipient = new SimpleChannelAddress();
						scm.Recipient.Uri = t.ResponsibleUser.NotificationAddress;
						scm.SystemUniqueId = System.Guid.NewGuid().ToString("N");
						scm.Tag = new ArrayList();
						// With TextAndHtml both branches run, so the message gets two attachments.
						if (_messageContentType == ContentType.Text || _messageContentType == ContentType.TextAndHtml)
						{	this.CreateTextAttachment(scm, scat, t, nt);
						}
						if (_messageContentType == ContentType.Html || _messageContentType == ContentType.TextAndHtml)
						{	this.CreateHtmlAttachment(scm, scat, t, nt);
						}
					}
					else
						foreach (SimpleChannelAttachment a in scm.Attachments)
						{	nt.CreateNotificationMessageText(a.Content, t, _urlRef);
						}

					(scm.Tag as ArrayList).Add(t);
				}
			}
			return msgs;
		}

		/// <summary>
		/// The attachment parameter is replaced at once, so the caller's scat stays null, and the
		/// attachment is reached only through scm. Its file name is the task's Oid followed by
		/// .txt.
		/// </summary>
		private void CreateTextAttachment(SimpleChannelMessage scm, SimpleChannelAttachment textAttch, Task t, NotificationTools nt)
		{	textAttch = scm.CreateAttachment(new System.IO.MemoryStream()) as SimpleChannelAttachment;
			textAttch.FileName = t.Oid.ToString() + ".txt";
			textAttch.ContentType = AttachmentContentType.Text;
			nt.CreateNotificationMessageText(textAttch.Content, t, _urlRef);
		}
		private void CreateHtmlAttachment(SimpleChannelMessage scm, SimpleChannelAttachment htmlAttch, Task t, NotificationTools nt)
		{	htmlAttch = scm.CreateAttachment(new System.IO.MemoryStream()) as SimpleChannelAttachment;
			htmlAttch.FileName = t.Oid.ToString() + ".htm";
			htmlAttch.ContentType = AttachmentContentType.Html;
			nt.CreateNotificationMessageHTML(htmlAttch.Content, t, _urlRef);
		}

		/// <summary>
		/// JobTasks reads only the current process instance, while AllNonReportedNodeTasks runs a
		/// store query over the whole node.
		/// </summary>
		public enum TaskCollectionScope
		{
			JobTasks,
			AllNonReportedNodeTasks
		}
	}
}
