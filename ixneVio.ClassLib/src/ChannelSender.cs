/*
 * Sends a job's input messages through channels. Run groups the messages into one list per
 * channel, resolving each message's channel either from a fixed name or from its recipient
 * partner, and checking sender and recipient addresses against the channel's validation settings.
 * For each channel it creates a sender, initializes it, or reconfigures it when the channel was
 * routed, sends with retries and disposes it. Everything happens inside one write transaction that
 * is committed at the end. A failure on one channel becomes a task and does not stop the other
 * channels. After sending, successful messages receive MessageStateToSet and a ComRef, and failed
 * ones become ChannelSendError tasks. Attachments may be gzip- or zip-compressed in memory
 * according to the recipient address.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Channels;

namespace ixneVio.ClassLib
{
	[Serializable, WorkflowCategory("Communication")]
	public class ChannelSender : JobStep
	{
		string _fixedChannelName;

		[NonSerialized, Browsable(false)]
		CoreChannel _fixedChannel;

		bool _runWithEmptyMessageList;
		bool _useRoutedChannel;

		[NonSerialized]
		LogContext _lc;

		/// <summary>
		/// Defaults to Processed; with None, message states are left untouched after a successful
		/// send.
		/// </summary>
		MessageState _stateToSet = MessageState.Processed;

		/// <summary>
		/// Holds the messages that resolved to one CoreChannel; AddMessage matches channels by
		/// reference.
		/// </summary>
		class ChannelMessageList
		{
			public CoreChannel Channel;
			public ArrayList Messages = new ArrayList();
		}

		/// <summary>
		/// One outgoing message with the addresses resolved for the channel's address type; either
		/// address may be null when validation allows it.
		/// </summary>
		class ChannelMessage
		{
			public AddressBase Sender;
			public AddressBase Recipient;
			public Message Mesage;
		}


		#region public Props: Channel, RunWithEmptyMessageList

		[TypeConverter(typeof(SendChannelTypeConverter)),
		Description("If the outgoing messages should be fixed to a specific channel. Otherwise Partner's preferences will be taken into account.")]
		public string FixedChannelName
		{
			get { return _fixedChannelName; }
			set { _fixedChannelName = value; }
		}

		[Browsable(false)]
		CoreChannel FixedChannel
		{
			get
			{
				if (_fixedChannelName == null)
					return null;
				if (_fixedChannel == null)
				{
					_fixedChannel = App.Node.FindChannel(_fixedChannelName);
				}
				return _fixedChannel;
			}
		}

		[Description("If this is true, then the fixed Channel gets started, even if there are no messages to sent. This is used for protocol server such as Pop3ChannelSender")]
		public bool RunWithEmptyMessageList
		{
			get { return _runWithEmptyMessageList; }
			set { _runWithEmptyMessageList = value; }
		}

		[Description("If this is true, then the fixed Channel might have been routed to us")]
		public bool UseRoutedChannel
		{
			get { return _useRoutedChannel; }
			set { _useRoutedChannel = value; }
		}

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
				{
					_lc = this.Job.Environment.CreateLogContext("ChannelSender", "");
				}
				return _lc;
			}
		}

		#endregion public Props: Channel, RunWithEmptyMessageList

		public ChannelSender() : base()
		{
		}

		public override ActionState Run()
		{
			// Message states, ComRefs, changed senders and recipients, and tasks are all committed
			// together below; if an exception escapes Run, Commit is not reached.
			using (ITransaction trans = this.App.WriteTransaction())
			{
				ArrayList channelMessageLists;
				ChannelSender.ChannelMessageList cms;
				IChannelSender chanSend;


				lc.Trace("Analyzing messages");
				channelMessageLists = CollectMessages(this.Job.InputMessages);

				lc.Trace("Initiating send for {0} channels", channelMessageLists.Count);

				// Applies only when nothing at all was collected: an empty list for the fixed
				// channel is added so that its sender still starts, for example to serve a
				// protocol.
				if ((channelMessageLists.Count == 0) && _runWithEmptyMessageList && _fixedChannelName != null && _fixedChannelName != String.Empty)
				{
					cms = new ChannelSender.ChannelMessageList();
					cms.Channel = FixedChannel;
					channelMessageLists.Add(cms);
				}

				// Each channel is handled on its own. An exception is logged and recorded as a
				// ChannelErrorOccured task with that channel's messages, the loop goes on, and the
				// sender is disposed in every case.
				foreach (ChannelSender.ChannelMessageList cms2 in channelMessageLists)
				{
					chanSend = null;
					try
					{
						lc.Trace("Initiating send for channel {0}", cms2.Channel.Name);

						chanSend = ixneVio.ClassLib.Channels.Utils.CreateChannelSender(cms2.Channel, Job.Environment.JobSpec.Event);
						if (chanSend == null)
						{
							throw new Exception("Cannot create ChannelSender for " + cms2.Channel.Name);
						}
						if (chanSend is ILoggingObject)
						{
							(chanSend as ILoggingObject).Log = lc;
						}
						// With UseRoutedChannel the sender is cast to IProxyableChannel and
						// reconfigured instead of initialized.
						if (!_useRoutedChannel)
						{
							chanSend.Initialize(cms2.Channel.Channel);
						}
						else
						{
							(chanSend as IProxyableChannel).Reconfigure(cms2.Channel.Channel);
						}
						SendMessages(chanSend, cms2);
					}
					catch (Exception ex)
					{
						this.lc.Exception(ex);
						this.Job.Environment.AddTask(TaskMessage.ChannelErrorOccured, ex.Message, GetDataMessages(cms2.Messages), cms2.Channel);
					}
					finally
					{
						if (chanSend is IDisposable)
						{
							(chanSend as IDisposable).Dispose();
						}
					}
				}

				trans.Commit();
			}
			return ActionState.Ok;
		}

		/// <summary>
		/// Unwraps the ChannelMessage entries into their Message objects so the error task can
		/// reference them.
		/// </summary>
		ArrayList GetDataMessages(ArrayList channelMessageList)
		{
			ArrayList list = new ArrayList(channelMessageList.Count);
			foreach (ChannelMessage cm in channelMessageList)
			{
				list.Add(cm.Mesage);
			}
			return list;
		}

		#region Methode SendMessages(IChannelSender sender, ChannelMessageList cms)

		/// <summary>
		/// Sends each message with retries, calls SendBatch for a batch sender, and then applies
		/// the recorded results to each message.
		/// </summary>
		void SendMessages(IChannelSender sender, ChannelMessageList cms)
		{
			// Keyed by the ChannelMessage instance; a message whose send attempt threw before its
			// result was stored has no entry.
			Hashtable retVals = new Hashtable();
			int retryCount = 0;
			bool isBatchMode = false;

			if (sender is IChannelBatchSender)
			{
				isBatchMode = true;
			}

			lc.Info("Invoking send for {0} messages", cms.Messages.Count);

			// send all messages of this batch
			int i = 0;
			foreach (ChannelMessage cm in cms.Messages)
			{
				i++;
				while (true)
				{
					IChannelMessageStateInfo stateInfo = null;

					try
					{
						string recInfo = "<NoAddressInfo>";
						if (cm.Recipient != null)
							recInfo = cm.Recipient.Uri;
						lc.Trace("Sending Message #{0} to {1}", i, recInfo);
						stateInfo = SendMessage(sender, cm);
						retVals[cm] = stateInfo;
					}
					catch (Exception e)
					{
						lc.Exception(e);
					}

					// A batch sender gets exactly one attempt per message. Otherwise a message is
					// tried up to five times: after failures 1 to 4 the step waits 1, 2, 3 and 4
					// seconds, which is 10 seconds in total, and it gives up after the fifth
					// failure.
					if (isBatchMode || (stateInfo != null && stateInfo.Success))
						break;

					if (++retryCount > 4)
					{
						// ist letzter Versuch - retrycount = 5
						break;
					}

					lc.Warning("Retry attempt #{1} for message #{0} after {2}ms ....", i, retryCount, retryCount * 1000);
					System.Threading.Thread.Sleep(retryCount * 1000);
				}

				// retryCount reaches 5 only when all five attempts failed without a successful
				// result.
				if (retryCount >= 5)
				{
					lc.Warning("Max RetryCount is reached. skipping message #{0}", i);
				}

				// Reset so that each message gets its own five attempts.
				retryCount = 0;
			}

			if (sender is IChannelBatchSender)
			{
				(sender as IChannelBatchSender).SendBatch();
			}

			foreach (ChannelMessage cm in cms.Messages)
			{
				IChannelMessageStateInfo stateInfo = retVals[cm] as IChannelMessageStateInfo;
				if (stateInfo == null)
				{
					this.Job.Environment.AddTask(TaskMessage.ChannelSendError, "Unexpected problem sending the message", cm.Mesage, cm.Mesage);
				}
				else if (!stateInfo.Success)
				{
					this.Job.Environment.AddTask(TaskMessage.ChannelSendError, "Code: " + stateInfo.ErrorCode + "  Info: " + stateInfo.ErrorText, cm.Mesage, cm.Mesage);
				}
				else
				{
					if (MessageStateToSet != MessageState.None)
					{
						// In batch mode the ComRef comes from the state info's message after
						// SendBatch; in single mode SendMessage has already set it from the built
						// message.
						if (isBatchMode && stateInfo.Success)
						{
							if ((stateInfo.Message.MessageId != null) && (stateInfo.Message.MessageId != String.Empty))
							{
								cm.Mesage.ComRef = stateInfo.Message.MessageId;
							}
						}
						cm.Mesage.State = this.MessageStateToSet;
					}
				}
			}
		}

		#endregion Methode SendMessages(IChannelSender sender, ChannelMessageList cms)

		/// <summary>
		/// Builds and sends one message and copies its MessageId into ComRef on success. Any
		/// exception, including one from BuildMessage or a null result from the sender, becomes a
		/// state info with ErrorCode 9999, so the return value is never null.
		/// </summary>
		IChannelMessageStateInfo SendMessage(IChannelSender cs, ChannelMessage cm)
		{
			IChannelMessage im = null;
			IChannelMessageStateInfo stateInfo = null;
			try
			{
				im = BuildMessage(cs, cm);
				stateInfo = cs.SendMessage(im);
				if (stateInfo.Success && im.MessageId != null && im.MessageId != String.Empty)
				{
					cm.Mesage.ComRef = im.MessageId;
				}
			}
			catch (Exception ex)
			{
				lc.Exception(ex);
				SimpleChannelStateInfo ssi = new SimpleChannelStateInfo();
				ssi.ErrorCode = 9999;
				ssi.ErrorText = ex.Message;
				stateInfo = ssi;
			}

			// close input streams
			try
			{
				if (im != null)
				{
					foreach (IChannelAttachment cha in im.Attachments)
					{
						cha.Content.Close();
					}
				}
			}
			catch
			{ }
			return stateInfo;
		}

		#region Methode: BuildMessage(IChannelSender cs, ChannelMessage cm)

		/// <summary>
		/// Copies the subject and the Oid, formatted as 32 hex digits without hyphens. The
		/// compression mode comes from the recipient address, so a message with no recipient
		/// address is sent uncompressed.
		/// </summary>
		IChannelMessage BuildMessage(IChannelSender cs, ChannelMessage cm)
		{
			SimpleChannelMessage msg = new SimpleChannelMessage();

			msg.Subject = cm.Mesage.Subject;
			msg.SystemUniqueId = cm.Mesage.Oid.ToString("N");
			ZipType zipType = ZipType.None;

			if (cm.Sender != null)
			{
				msg.Sender = new SimpleChannelAddress();
				msg.Sender.Name = cm.Sender.Name;
				msg.Sender.Uri = cm.Sender.Uri;
				msg.Sender.Options = cm.Sender.Options;
			}

			if (cm.Recipient != null)
			{
				msg.Recipient = new SimpleChannelAddress();
				msg.Recipient.Name = cm.Recipient.Name;
				msg.Recipient.Uri = cm.Recipient.Uri;
				msg.Recipient.Options = cm.Recipient.Options;
				zipType = cm.Recipient.CompressionMode;
			}

			foreach (Attachment attch in cm.Mesage.Attachments)
			{
				Stream attchCont = null;
				string attchName = attch.Filename;

				if (zipType == ZipType.None)
				{
					attchCont = attch.OpenReadStream();
				}
				else
				{
					attchCont = GetZippedAttachmentStream(attch, zipType, out attchName);
				}
				// The file name may carry the .gz or .zip suffix added by compression.
				SimpleChannelAttachment sca = msg.CreateAttachment(attchCont) as SimpleChannelAttachment;
				sca.FileName = attchName;
			}
			return msg;
		}

		#endregion Methode: BuildMessage(IChannelSender cs, ChannelMessage cm)

		#region Methode GetZippedAttachmentStream(Attachment attch, ZipType type)

		/// <summary>
		/// Compresses the whole attachment in memory, returns the stream positioned at its start
		/// and extends fileName. An unhandled ZipType returns null with the name unchanged.
		/// </summary>
		Stream GetZippedAttachmentStream(Attachment attch, ZipType zipType, out string fileName)
		{
			fileName = attch.Filename;
			switch (zipType)
			{
				case ZipType.None:
					return attch.OpenReadStream();

				case ZipType.GZip:
					{
						MemoryStream inp = new MemoryStream();
						MemoryStream outp = new MemoryStream();
						ICSharpCode.SharpZipLib.GZip.GZipOutputStream gzip = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(inp);
						// IsStreamOwner is false, so closing the gzip stream leaves inp open for
						// the copy into outp; for example, report.txt is sent as report.txt.gz.
						gzip.IsStreamOwner = false;

						using (Stream rOutput = attch.OpenReadStream())
						{
							FileTools.WriteThrough(rOutput, gzip);
						}

						gzip.Finish();
						gzip.Close();
						inp.WriteTo(outp);

						outp.Seek(0, SeekOrigin.Begin);
						fileName += ".gz";
						inp.Close();
						return outp;
					}

				case ZipType.Zip:
					{
						MemoryStream byts = new MemoryStream();
						ICSharpCode.SharpZipLib.Zip.ZipOutputStream zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(byts);
						zip.IsStreamOwner = false;
						zip.SetLevel(5); // 1(min) .. 9(max)
						// The archive holds a single entry under the original file name;
						// report.txt is sent as report.txt.zip.
						ICSharpCode.SharpZipLib.Zip.ZipEntry ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry(attch.Filename);
						zip.PutNextEntry(ze);

						using (Stream rOutput = attch.OpenReadStream())
						{
							FileTools.WriteThrough(rOutput, zip);
						}

						zip.Finish();
						zip.Close();
						byts.Seek(0, SeekOrigin.Begin);
						fileName += ".zip";
						return byts;
					}
			}
			return null;
		}


		#endregion Methode GetZippedAttachmentStream(Attachment attch, ZipType type)



		#region Methode: FindChannel(Message m)		

		/// <summary>
		/// A fixed channel name takes precedence. If it is set but cannot be resolved, a
		/// CannotFindChannel task is added and null is returned without trying the recipient.
		/// Otherwise the recipient's channel is used, then its template's channel. A null result
		/// makes CollectMessages skip the message.
		/// </summary>
		CoreChannel FindChannel(Message m)
		{
			CoreChannel cc = null;

			// Assure FixedChannel is requested
			if (_fixedChannelName != null && _fixedChannelName != String.Empty)
			{
				cc = FixedChannel;
				if (cc == null)
				{
					Job.Environment.AddTask(TaskMessage.CannotFindChannel, "ChannelName " + _fixedChannelName, m, m);

				}
			}
			else
			{

				if (m.Recipient == null)
				{
					Job.Environment.AddTask(TaskMessage.CannotFindAddress, "Message has no recipient", m, m);
				}
				else
				{
					cc = m.Recipient.Channel;

					if (cc == null)
					{
						if (m.Recipient.Template != null)
						{
							cc = m.Recipient.Template.Channel;
						}
					}

					if (cc == null)
					{
						Job.Environment.AddTask(TaskMessage.CannotFindAddress, m.Recipient.Name + ": No default channel", m, m.Recipient);
					}
				}
			}
			return cc;
		}

		#endregion Methode: FindChannel(Message m)		

		#region Methode: CollectMessages(ArrayList input)

		/// <summary>
		/// Changes m.Sender and m.Recipient in place: FixedPartner always takes the channel
		/// default, and other settings take it only when the value is missing and not Required.
		/// Every Required failure adds a CannotFindAddress task and skips the message.
		/// </summary>
		ArrayList CollectMessages(ArrayList input)
		{
			// collect messages corr. to corresponding channels: msgs is a collection of
			// ChannelMessageList.
			ArrayList msgs = new ArrayList();

			// Schleife ueber alle Eingabemessages des JobStep
			foreach (Message m in input)
			{
				AddressBase abRecipient = null;
				AddressBase abSender = null;

				// CoreChannel from Fixed Channel Name oder from Recipient
				CoreChannel cc = FindChannel(m);

				// cc: CoreChannel is not null -> add Messages, elso ignore the messages
				if (cc != null)
				{
					// Validation of sender's address has to be performed according to the Channel's
					// settnings
					// If sender needs not to be separeted - take the default address for this
					// configured channel
					if (cc.SenderValidation == ChannelAddressValidation.FixedPartner)
					{
						m.Sender = cc.DefaultSender;
					}
					else if (m.Sender == null)
					{
						// if the Sender is configured to have and it is not specified in the
						// messsage (m.Sender == null) then Failed, else take the default address
						// for this configured channel.
						if (cc.SenderValidation == ChannelAddressValidation.Required)
						{
							Job.Environment.AddTask(TaskMessage.CannotFindAddress, m.ToString(), m, m);
							continue;
						}
						else
						{
							m.Sender = cc.DefaultSender;
						}
					}

					// E-Mail (SMTP o.ä.), X.400: PSIN: Station auf die aufgelöst wird.
					AddressType ct_recipient = cc.Channel.AddressType;

					// Validation of recipient's address according to the configuration
					if (cc.RecipientValidation == ChannelAddressValidation.FixedPartner)
					{
						// if the IgnoreSender Validation is configured - then the Recipient is
						// ignored also.
						m.Recipient = cc.DefaultRecipient;
					}
					else if (m.Recipient == null)
					{
						// if the Recipient has not been specified in the Message and if the
						// configuration demands the address, then fail, elso take the
						// DefaultRecipient from the configured Channel.						
						if (cc.RecipientValidation == ChannelAddressValidation.Required)
						{
							Job.Environment.AddTask(TaskMessage.CannotFindAddress, m.ToString(), m, m);
							continue;
						}
						else
						{
							m.Recipient = cc.DefaultRecipient;
						}
					}

					#region Description: Search for special addresses

					// Soll auch nur als ERROR ausgewiesen werden, wenn der Sendekanal und der
					// Recipient übereinstimmen.
					if (m.Recipient != null)
					{
						if (m.Documents.Count > 0)
						{
							#region Suche fuer spezifische Adresse fuer Verteiler und DocType
							// A document-type address based on the first document's entity type is
							// tried before the partner's general address of the channel's address
							// type.
							abRecipient = FindAddressExt(m.Direction, m.Recipient, ((Document)m.Documents[0]).EntityType, ct_recipient);
							#endregion Suche fuer spezifische Adresse fuer Verteiler und DocType
						}
						// Falls Addresse keinen spezifischen Recipient gefunden, dann versuche die
						// allgemeine Adresse am partner zu finden.
						if (abRecipient == null)
						{
							#region Suche die generelle Adresse durch Verteilerlock ohne DocType
							abRecipient = m.Recipient.FindAddress(ct_recipient);
							#endregion Suche die generelle Adresse durch Verteilerlock ohne DocType

						}
						if (abRecipient == null && cc.RecipientValidation == ChannelAddressValidation.Required)
						{
							Job.Environment.AddTask(TaskMessage.CannotFindAddress, "Type: " + ct_recipient + " for " + m.Recipient.Name, m, m.Recipient);
							continue;
						}
					}
					if (m.Sender != null)
					{
						// The sender address is looked up with the same address type as the
						// recipient, namely the channel's.
						abSender = m.Sender.FindAddress(ct_recipient);
						if (abSender == null && cc.SenderValidation == ChannelAddressValidation.Required)
						{
							Job.Environment.AddTask(TaskMessage.CannotFindAddress, "Type: " + ct_recipient + " for " + m.Sender.Name, m, m.Sender);
							continue;
						}
					}
					#endregion Description: Search for special addresses

					AddMessage(msgs, m, cc, abRecipient, abSender);
				}
			}
			return msgs;
		}

		#endregion Methode: CollectMessages(ArrayList input)

		/// <summary>
		/// Returns the first address of the given type in the recipient's type set for this
		/// direction and entity type, or null when there is no type set or no address matches.
		/// </summary>
		AddressBase FindAddressExt(MessageDirection dir, Partner recipient, EntityType et, AddressType at)
		{
			TypeSet _ts = recipient.FindTypeSet(dir, et, null);
			if (_ts == null)
			{
				return null;
			}

			foreach (AddressBase ab in _ts.Addresses)
			{
				if (ab.AddressType == at)
				{
					return ab;
				}
			}
			return null;
		}


		#region Methode: AddMessage(ArrayList msgs, Message m, CoreChannel cc, AddressBase recipient, AddressBase sender)
		/// <summary>
		/// Appends to the existing list for the same channel, or else starts a new one, so channels
		/// are sent in the order of their first message.
		/// </summary>
		void AddMessage(ArrayList msgs, Message m, CoreChannel cc, AddressBase abRecipient, AddressBase abSender)
		{
			//ArrayList msgs für die Eingangsmessages dieses JobSteps
			// wenn channel fixiert, dann alle Messages
			// ansonsten alle Messages, die entweder keinen Channel haben oder den selben Channel
			ChannelMessage cm = new ChannelMessage();
			cm.Mesage = m;
			cm.Recipient = abRecipient;
			cm.Sender = abSender;

			foreach (ChannelMessageList ccmsgs in msgs)
			{
				if (ccmsgs.Channel == cc)
				{
					// Eingabenmssages werden tatsächlich versendet, wenn Eingabe fixiert ist, also
					// User gibt eine Auftrag die er nicht als Eingabemessages sieht.
					// Addresse wird jetzt gesucht oder ist die vom Message Objekt.
					ccmsgs.Messages.Add(cm);
					return;
				}
			}
			ChannelMessageList newCc = new ChannelMessageList();
			newCc.Channel = cc;
			newCc.Messages.Add(cm);
			msgs.Add(newCc);
		}

		#endregion Methode: AddMessage(ArrayList msgs, Message m, CoreChannel cc, AddressBase recipient, AddressBase sender)
	}

	#region ChannelTypeConverter SendChannelTypeConverter

	/// <summary>
	/// Limits the designer choice to channels of Send direction through the base converter.
	/// </summary>
	public class SendChannelTypeConverter : ChannelTypeConverter
	{
		public SendChannelTypeConverter()
			: base(ChannelDirection.Send) { }
	}

	#endregion ChannelTypeConverter SendChannelTypeConverter

}
