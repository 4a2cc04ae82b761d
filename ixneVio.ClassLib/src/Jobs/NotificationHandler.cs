using System;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core;
using Quavito.Collections;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using System.ComponentModel;
using ixneVio.ClassLib.Channels;


namespace ixneVio.ClassLib.Jobs
{
	/// <summary>
	/// A JobStep that detects outgoing messages, gets their IChannelMessage and observes new IChannelMessages
	/// to be made notified of their commitment. 
	/// </summary>
	[Serializable]
	[LazySerialize]
	public class NotificationHandler : WorkflowBox
	{
		
		/// <summary>
		/// Default Committed; the state given here is written to every matching message, unless it is None.
		/// </summary>
		private MessageState _stateToSet = MessageState.CommittedByRemote;
		[Description("The state the message should receive, if this actions succeeds, or None if no state should be set")]
        public MessageState MessageStateToSet
		{
			get { return _stateToSet; }
			set	{ _stateToSet = value;}
		}

		
		private string _msgBoxName;
		[Description("The MessageBox where the committed messages are searched for. Leave blank to search the whole Node's messages")]
		[TypeConverter(typeof(MsgBoxListTypeConverter))]
		public string MessageBoxName
		{
			get { return _msgBoxName; }
			set	
			{	
				_msgBoxName = value;
				// Setting a non-empty box name switches CommitMode to ByFixedMessageBox; clearing
				// the name does not switch it back.
				if (value != null && value != string.Empty)
				{
					CommitMode = MessageCommitMode.ByFixedMessageBox;
				}

			}
		}

		#region Configuration
		private MessageCommitMode _commitMode = MessageCommitMode.ByCurrentNode;
		/// <summary>
		/// In which way messages will be handled
		/// </summary>
		[Description("Which messages will be committed")]
		public MessageCommitMode CommitMode
		{
			get { return _commitMode; }
			set { _commitMode = value; }
		}


		public enum MessageCommitMode
		{
			/// <summary>
			/// The message will be handled only if it resides in the MessageBox 
			/// Specified as MessageBoxName
			/// </summary>
			ByFixedMessageBox,
			
			/// <summary>
			/// The message will be handled only if it resides in a MessageBox, which belongs
			/// to the current Node only; if it resides in a MessageBox of another Node,
			/// it will be ignoerde.
			/// </summary>
			ByCurrentNode,
			
			/// <summary>
			/// The message will be handled regardless of its MessageBox, even if this
			/// belongs to another Node or doesn't exist anymore.
			/// </summary>
			Global
		}
		#endregion Configuration Fields

		[NonSerialized]
		private LogContext _lc;
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
					_lc = LogMan.CreateLogContext("NotificationHandler", string.Empty);
				return _lc;
			}
		}

		
		[WorkflowMethod(typeof(ChannelMessageHandler))]
		public void HandleChannelMessage(object sender, ChannelMessageHandlerArgs args) 
		{
			lc.Enter("HandleChannelMessage");
			// The result of HandleMessage is discarded; lc.Leave is skipped when it throws.
			HandleMessage(args.ChannelMessage);	
			lc.Leave();
		}
		/// <summary>
		/// get the IChannelMessage's MessageId, search its Message in the Database and set its state
		/// to MessageStateToSet
		/// </summary>
		/// <param name="msg">the IChannelMessage</param>
		/// <returns></returns>
		private bool HandleMessage(IChannelMessage msg)
		{
			bool handled = false;
			using (ITransaction t = App.WriteTransaction())
			{
				// Empty references return before any commit, leaving the transaction to be
				// disposed uncommitted.
				string refID = msg.NotifiedMessageId;
				if (refID == null || refID == string.Empty)
				{
					lc.LogTrace("Empty message commitment; ignoring");
					return false;
				}

				Query q = App.CreateQuery(typeof(Message));
				// Messages are linked by ComRef, and every message with that value is processed,
				// not only the first.
				q.Criterion = q.Field("ComRef") == refID;
				IReadSet set = q.Execute();
				if (set.Count == 0)
				{
					// An unknown reference only raises a CannotLinkMessage task and returns false.
					this.Job.Environment.AddTask(TaskMessage.NotifiedMessageDoesNotExist, "Reference: "+msg.NotifiedMessageId);
				}
				else
				{
					foreach (Message m in set)
					{
						bool relevant = CheckMessage(m);
						if (!relevant)
						{
							lc.Warning("Ignoring message {0} comitted by {1}: Not in correct commit Mode", m.DisplayName, msg.NotificationSenderUA);
							continue;
						}
						lc.Info("Message {0} comitted by {1} setting State {2}", m.DisplayName, msg.NotificationSenderUA, MessageStateToSet);
						if (MessageStateToSet != MessageState.None)
							m.State = MessageStateToSet;
					}
				
					// True once any message matched the reference, even if CommitMode filtered all
					// of them out.
					handled = true;
				}
				t.Commit();
			}
			return handled;
		}

		/// <summary>
		/// Checks a Message according to the CommitMode
		/// </summary>
		/// <param name="m">A message handled by the NotificationHandler</param>
		/// <returns>true if in accordance with CommitMode</returns>
		private bool CheckMessage(Message m)
		{
			bool res = true;
			switch(CommitMode)
			{
				case MessageCommitMode.ByFixedMessageBox:
					// A message without a MessageBox, which Global mode documents as possible,
					// does not match.
					if (m.MessageBox == null || m.MessageBox.Name != _msgBoxName) 
						res =  false;
					break;
				case MessageCommitMode.ByCurrentNode:
					if (m.Node != App.Node) 
						res =  false;
					break;
				case MessageCommitMode.Global:
					break;
			}
			return res;
		}
	}
}
