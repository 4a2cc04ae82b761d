/*
 * Sends delivery notifications for the job's input messages over a channel chosen by name. Run
 * keeps the messages that ask for a notification, resolves the channel and a sender for it, and
 * sends one notification per message. Afterwards it either sets each successful message's state or
 * records a task for the failure. Everything runs in one write transaction committed in a finally
 * block, so changes made so far are committed even when an exception leaves Run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Channels;
using ixneVio.Data;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
    [Serializable]
    [WorkflowCategory("Communication")]
    public class MessageNotificator : JobStep
    {
        private string _channelName;
        /// <summary>
        /// These are not serialized and are resolved again on each Run.
        /// </summary>
        [NonSerialized] private CoreChannel _coreChannel;
        [NonSerialized] private IChannelSender _channelSender;
        [NonSerialized] private LogContext _lc;

        [TypeConverter(typeof(SendChannelTypeConverter))]
        [Description("Where the notifications should be sent to")]
        public string ChannelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }

        /// <summary>
        /// Defaults to Sent. The value None leaves the message state untouched.
        /// </summary>
        private MessageState _stateToSet = MessageState.Sent;

        [Description("The state the message should receive, if this actions succeeds, or None if no state should be set")]
        public MessageState MessageStateToSet
        {
            get { return _stateToSet; }
            set { _stateToSet = value; }
        }

        [Browsable(false)]
        protected LogContext lc
        {
            get
            {
                if (_lc == null)
                    _lc = Job.Environment.CreateLogContext("MessageNotificator", "");
                return _lc;
            }
        }


        public MessageNotificator()
        {
        }


        public override ActionState Run()
        {
            using (ITransaction TS = App.WriteTransaction())
            {
                try
                {
                    ArrayList msgs = CollectMessages(Job.InputMessages);
                    if (msgs.Count == 0)
                    {
                        lc.Trace("No messages to notify");
                    }
                    else
                    {
                        _coreChannel =
                            App.FindObject(App.Node.Channels, "Name",
                                           _channelName) as CoreChannel;
                        if (_coreChannel == null)
                            throw new Exception("Channel " + _channelName + " cannot be found");

                        _channelSender =
                            Channels.Utils.CreateChannelSender(_coreChannel, Job.Environment.JobSpec.Event);
                        if (_channelSender == null)
                            throw new Exception("ChannelSender for " + _channelName + " cannot be created");

                        _channelSender.Initialize(_coreChannel.Channel);
                        lc.Trace("Initiating notification send for {0} messages", msgs.Count);
                        // Send failures are logged and turned into a task on the channel, and Run
                        // still returns Ok.
                        try
                        {
                            SendMessages(_channelSender, msgs);
                        }
                        catch (Exception ex)
                        {
                            lc.Exception(ex);
                            Job.Environment.AddTask(TaskMessage.GenericException, ex.Message, _coreChannel,
                                                    _coreChannel);
                        }
                        finally
                        {
                            // A sender that implements IDisposable is disposed whether or not
                            // sending succeeded.
                            if (_channelSender is IDisposable)
                                (_channelSender as IDisposable).Dispose();
                        }
                    }
                }
                finally
                {
                    TS.Commit();
                }
            }
            return ActionState.Ok;
        }

        private void SendMessages(IChannelSender sender, ArrayList msgs)
        {
            // Results are keyed by message so each one can be matched up after any batch flush.
            Hashtable results = new Hashtable();
            foreach (Message m in msgs)
            {
                IChannelMessageStateInfo state;
                state = SendMessage(sender, m);
                results[m] = state;
            }

            // A batch sender may queue messages in SendMessage, so the results are read only after
            // SendBatch.
            if (sender is IChannelBatchSender)
                (sender as IChannelBatchSender).SendBatch();

            IChannelMessageStateInfo stateInfo;

            foreach (Message m in msgs)
            {
                stateInfo = results[m] as IChannelMessageStateInfo;
                if (stateInfo.Success)
                {
                    if (MessageStateToSet != MessageState.None)
                        m.State = MessageStateToSet;
                }
                else
                    Job.Environment.AddTask(TaskMessage.ChannelSendError,
                                            "Code: " + stateInfo.ErrorCode + "  Info: " + stateInfo.ErrorText, m, m);
            }
        }


        private IChannelMessageStateInfo SendMessage(IChannelSender cs, Message m)
        {
            IChannelMessage chmsg = null;
            IChannelMessageStateInfo state = null;
            try
            {
                chmsg = BuildMessage(cs, m);
                state = cs.SendMessage(chmsg);
            }
            catch (Exception ex)
            {
                // An exception for one message becomes a state info with error code 9999 and the
                // exception text. The remaining messages are still sent.
                lc.Exception(ex);
                var sil = new SimpleChannelStateInfo();
                sil.ErrorCode = 9999;
                sil.ErrorText = ex.Message;
                state = sil;
            }
            return state;
        }

        private IChannelMessage BuildMessage(IChannelSender cs, Message m)
        {
            // The notification goes back toward the partner: the recipient is the message's
            // notification receiver, and the sender is the address the message was received on.
            var smsg = new SimpleChannelMessage();
            smsg.Subject = "Notification for: " + m.Subject;
            smsg.Recipient = new SimpleChannelAddress();
            smsg.Recipient.Uri = m.ComNotificationReceiver;
            smsg.IsNotificationMessage = true;
            smsg.MessageId = m.ComRef;
            // This is the same address object as Recipient.
            smsg.NotificationRecipient = smsg.Recipient;
            smsg.Sha1HashBase64 = m.ComSha1HashBase64;
            smsg.Md5HashBase64 = m.ComMd5HashBase64;
            smsg.Sender = new SimpleChannelAddress();
            smsg.Sender.Uri = m.ComReceiver;
            // Each notification gets a fresh GUID written as 32 hex digits without hyphens.
            smsg.SystemUniqueId = Guid.NewGuid().ToString("N");
            return smsg;
        }


        private ArrayList CollectMessages(ArrayList input)
        {
            var output = new ArrayList();
            foreach (Message m in input)
            {
                // Skips messages that have errors, that are notifications themselves, or that do
                // not request one.
                if (!m.HasError && !(m.IsNotificationMessage) && m.NotificationRequested)
                {
                    // A message that asks for a notification but has no receiver gets a task
                    // instead and is not sent.
                    if (m.ComNotificationReceiver == null)
                    {
                        Job.Environment.AddTask(TaskMessage.CannotFindNotificationAddress, m.ToString(), m, m);
                    }
                    else
                        output.Add(m);
                }
            }
            return output;
        }
    }
}
