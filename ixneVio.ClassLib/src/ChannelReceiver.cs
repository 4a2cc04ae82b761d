/*
 * A workflow job step drains every pending message from a named channel and imports each one as a
 * data message, with its attachments, into the channel's message box. Run does this inside one
 * write transaction: it finds the channel, builds and sets up a receiver, then loops while
 * messages remain. For each message, HandleMessage picks an action from the notification setting,
 * and the receiver commits the message on success or rolls it back on failure. ImportMessage fills
 * the new message, links it to partners through ConnectPartners and FindPartner, and can unpack
 * gzip or zip attachments. Type converters below supply channel and message box names to property
 * editors.
 */
namespace ixneVio.ClassLib
{
	using System;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.IO;


	using ixneVio.Api;
	using ixneVio.BaseLib;
	using ixneVio.ClassLib;
	using ixneVio.ClassLib.Channels;
	using ixneVio.ClassLib.Jobs;
	using ixneVio.Data;
	using Quavito.Eva.Core;
	using Quavito.Eva.Core.Persistence;
	using Exception = System.Exception;
	using Quavito.Collections;

    using ICSharpCode.SharpZipLib.GZip ;
    using ICSharpCode.SharpZipLib.Zip ;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams ;



	[Serializable]
	[WorkflowCategory("Communication")]
	public class ChannelReceiver : JobStep
	{
		string _channelName;
		bool _useRoutedChannel;
		/// <summary>
		/// Backs TryLocalizeMessageBox, which ImportMessage reads.
		/// </summary>
		bool _tryLocalizeMessageBoxc;

		/// <summary>
		/// The Channel where the incoming messages arrive from
		/// </summary>
		[Description("The Channel where the incoming messages arrive from"), 
			TypeConverter(typeof (ReceiveChannelTypeConverter))]
		public string ChannelName
		{
			get
			{
				return _channelName;
			}
			set
			{
				_channelName = value;
			}
		}

		/// <summary>
		/// The state the message should receive, if this actions succeeds, or None if no state should be set
		/// </summary>
		[Description("The state the message should receive, if this actions succeeds, or None if no state should be set")]
		public MessageState MessageStateToSet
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
		/// How incoming notations should be handled
		/// </summary>
		[Description("How incoming notifications should be handled")]
		public NotificationMessageHandling NotificationHandling
		{
			get
			{
				return _notificationHandling;
			}
			set
			{
				_notificationHandling = value;
			}
		}

		/// <summary>
		/// If this is true, then the fixed Channel might have been routed to us
		/// </summary>
		[Description("If this is true, then the fixed Channel might have been routed to us")]
		public bool UseRoutedChannel
		{
			get
			{
				return _useRoutedChannel;
			}
			set
			{
				_useRoutedChannel = value;
			}
		}

		/// <summary>
		/// When using a routed channel, this switch tries to localize 
		/// a public channel Message Entry via it's name  to the local node
		/// </summary>
		[Description("When using a routed channel, this switch tries to localize a public channel Message Entry via it's name to the local node")]
		public bool TryLocalizeMessageBox
		{
			get
			{
				return _tryLocalizeMessageBoxc;
			}
			set
			{
				_tryLocalizeMessageBoxc = value;
			}
		}

		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event ChannelMessageHandler OnNotificationMessage;

		[NonSerialized()]
		LogContext _lc;

		/// <summary>
		/// Created on first access and not serialized, so it is rebuilt after deserialization; the
		/// channel name becomes the log action only if it is already set at that moment.
		/// </summary>
		[Browsable(false), UnSaved()]
		public LogContext lc
		{
			get 
			{		
				if (_lc == null)
				{
					_lc = Job.Environment.CreateLogContext("ChannelReceiver", "");
					if (_channelName != null)
						_lc.Action = _channelName;
				}
				return _lc;
			}
		}

		MessageState _stateToSet = MessageState.InboundReceived;

		NotificationMessageHandling _notificationHandling = NotificationMessageHandling.ForwardToEventAndForget;

		/// <summary>
		/// Set by Run and read by HandleMessage, ImportMessage and ConnectPartners, so those
		/// methods depend on Run having set it first.
		/// </summary>
		CoreChannel _coreChannel;
		IChannelReceiver    _channelReceiver;

		public ChannelReceiver()
		{
		}

		/// <summary>
		/// Returns Ok unless setup or any message failed. A failing message is logged and recorded
		/// as a task, and the loop goes on to the next one. The transaction is committed in the
		/// finally block even after errors.
		/// </summary>
		public override ActionState Run()
		{
			ActionState fr = ActionState.Ok;

			using ( ITransaction tr = App.WriteTransaction() )
			{
				_coreChannel  = App.Node.FindChannel(_channelName);
				// These two throws happen before the try, so they leave Run as exceptions instead
				// of being recorded as tasks; the using block still disposes the transaction.
				if (_coreChannel == null)
					throw new Exception("Channel " + _channelName + " cannot be found");

				_channelReceiver = ClassLib.Channels.Utils.CreateChannelReceiver(_coreChannel, Job.Environment.JobSpec.Event);
				if (_channelReceiver == null)
					throw new Exception("ChannelReceiver for " + _channelName + " cannot be created");

				if ( _channelReceiver is ILoggingObject)
					(_channelReceiver as ILoggingObject).Log = lc;

				try
				{
					// A routed channel is reconfigured through IProxyableChannel instead of
					// initialized.
					if (_useRoutedChannel)
						(_channelReceiver as IProxyableChannel).Reconfigure( _coreChannel.Channel);
					else
						_channelReceiver.Initialize(_coreChannel .Channel);

					// Counts messages for the log only; the pre-increment below makes the first
					// message #1.
					int rc = 0;
					while (_channelReceiver.HasMoreMessages)
					{
						ixneVio.Data.Message im = null;
						IChannelMessage cm = null;
						try
						{
							lc .Trace( "Receiving next message #{0}", ++rc);
							cm = _channelReceiver.ReceiveMessage();

							// A null message goes to the catch below; cm is still null there, so
							// nothing is rolled back and only the task is recorded.
							if (cm == null)
								throw new Exception("Error in Channelreceiver");

							if (HandleMessage(cm, out im))
							{
								string s = "Unknown";
								if (cm .Sender != null)
									s = cm .Sender .Uri;
								lc .Info( "Message #{0} from {1} succesfully handled", rc, s);
								_channelReceiver.CommitMessage(cm);
							}
							else
							{
								lc .Error( "Message #{0} could not be handled", rc);
								_channelReceiver.RollbackMessage(cm);
							}
						}
						catch(Exception x)
						{
							// im may already hold the message ImportMessage created before it
							// threw, because out parameters write directly to the caller's
							// variable. Rollback errors are swallowed so the task is still
							// recorded and the loop continues.
							if (cm != null)
							{
								try
								{
									_channelReceiver.RollbackMessage(cm);
									lc .Error( "Message #{0} could not be handled", rc);
								}
								catch
								{}
							}
							Job.Environment.AddTask(TaskMessage.ChannelErrorOccured, x.Message, im, _coreChannel);
							fr = ActionState.Error;
						}
					}
				}
				catch(Exception x)
				{
					// Catches failures outside the per-message handler, such as from Initialize,
					// Reconfigure or HasMoreMessages; these end the loop.
					lc .Exception( x);
					Job.Environment.AddTask(TaskMessage.ChannelErrorOccured, x.Message, null, _coreChannel);
					fr = ActionState.Error;
				}
				finally
				{
					if (_channelReceiver is IDisposable )
						(_channelReceiver as IDisposable).Dispose();

					// If the commit fails, the transaction is rolled back instead, and Run still
					// returns its earlier result.
					try
					{
						tr.Commit();
					}
					catch (Exception rx)
					{
						lc .Critical( "Unable to commit database changes unconditional rollback; Exception was {0}", rx.Message);
						tr.Rollback();
					}
				}
			}

			return fr;
		}

		/// <summary>
		/// handles a newly received message
		/// </summary>
		bool HandleMessage( IChannelMessage msg, out Message importMessage)
		{
			// A true result makes Run commit the message on the channel, and false makes it roll
			// the message back.
			importMessage = null;
			bool fb = false;
			try
			{
				if (!msg .IsNotificationMessage)
					fb = ImportMessage( _coreChannel.MessageBox , msg, out importMessage);
				else
				{
					// A value that matches no case leaves fb false, so Run rolls the message back.
					switch (NotificationHandling)
					{
						case NotificationMessageHandling.ImportAsUsual:
							fb = ImportMessage( _coreChannel.MessageBox , msg, out importMessage);
							break;
						case NotificationMessageHandling.ThrowAway:
							fb = true;
							break;
						case NotificationMessageHandling.ForwardToEventAndForget:
							FireOnNotificationMessage (msg);
							fb = true;
							break;
						case NotificationMessageHandling.ForwardToEventAndImport:
							FireOnNotificationMessage (msg);
							fb = ImportMessage( _coreChannel.MessageBox , msg, out importMessage);
							break;
					}
				}

			}
			finally
			{
				// Attachment streams are closed whether the handling succeeded, failed or threw.
				foreach (IChannelAttachment attm in msg .Attachments)
				{
					if (attm .Content != null)
						attm .Content .Close();
				}
			}
			return fb;
		}

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		void FireOnNotificationMessage (IChannelMessage msg)
		{
			if (OnNotificationMessage == null)
				return;

			ExecutionHelper.Execute(this, OnNotificationMessage, new ChannelMessageHandlerArgs (msg));

		}

		/// <summary>
		/// Always returns true; failures reach the caller only as exceptions.
		/// </summary>
		bool ImportMessage( MessageBox mbxParam, IChannelMessage msg, out Message importMessage)
		{
			MessageBox mbx = mbxParam;
			// Only for routed channels with localizing switched on, and only when the box belongs
			// to another node: a local box with the same name replaces it, and if none is found
			// the given box is kept.
			if (UseRoutedChannel && TryLocalizeMessageBox && mbx .Node != App .Node)
			{
				MessageBox l = App .FindObject(App .Node .MessageBoxes, "Name", mbx .Name) as MessageBox;
				if (l != null)
					mbx = l;
			}

			ixneVio.Data.Message m = mbx .CreateMessage();
			importMessage = m;
			m.Direction = _coreChannel .MessageDirection;
			if (msg .Sender != null)
				m .ComSender = msg.Sender.Uri;
			if (msg .Recipient != null)
				m .ComReceiver = msg.Recipient.Uri;
			m .ComRef = msg .MessageId;
			m .ComAddressType = _coreChannel .Channel .AddressType;
			m .Subject = msg .Subject;
			// The notification goes to the explicit notification recipient if there is one,
			// otherwise to the message's receiver. The hashes are copied only in this case.
			if (msg .NotificationRequested)
			{
				m .NotificationRequested = true;
				if (msg.NotificationRecipient != null)
					m .ComNotificationReceiver  = msg .NotificationRecipient .Uri;
				else 
					m .ComNotificationReceiver = m .ComReceiver;
				m.ComSha1HashBase64 = msg.Sha1HashBase64;
				m.ComMd5HashBase64 = msg.Md5HashBase64;
			}
			else if (msg .IsNotificationMessage)
				m .IsNotificationMessage = true;

			m .DelegatedJob = Job.Environment .RunningMainJob;
			Job.Environment.LockMessage(m);
			Job.Environment.ProcessInstance .AddMessage(m);

			// Problems with partners are recorded as tasks but do not stop the import.
			ConnectPartners(m, msg);

			foreach (IChannelAttachment attm in msg.Attachments)
			{
				// Missing or zero-length content creates no attachment.
				if (attm .Content == null || attm .Content .Length == 0)
				{
					if (attm .Content != null)
						attm.Content .Close();
					lc .Info( "Ignoring empty attachment from in msg {0}", msg.Subject);
					continue;
				}

				Attachment a = m.CreateAttachment();
				a.Filename = attm .FileName;
				Stream os = a.OpenCreationStream();
				Stream ifs = attm.Content;
				// The content stream may be replaced by a decompressing stream, and for zip
				// content the attachment takes the entry's file name.
				if (_coreChannel .AutoUncompress != AutoUncompressHandling .None)
				{
					string by;
					ifs = AnalyseGetUnzippedStream(ifs, _coreChannel .AutoUncompress, out by);
					if (by != null)
						a .Filename = by;
				}
				FileTools.WriteThrough(ifs, os);
				a.Size = (int)os.Length;
				os.Close();
				// For the gzip and inflater streams, IsStreamOwner is true, so closing them also
				// closes the original content stream.
				ifs.Close();
				a .DisposeCreationStream();    
			}
			Job.InputMessages.Add(m);
			// The state is set last, after the attachments are written, unless it is None.
			if (MessageStateToSet != MessageState.None)
				m.State = MessageStateToSet;

			return true;
		}

		/// <summary>
		/// Detects compression from the first bytes and rewinds, so the stream must be seekable. It
		/// returns the original stream unchanged for None, for inputs shorter than 4 bytes and for
		/// unknown formats.
		/// </summary>
		Stream AnalyseGetUnzippedStream(Stream s, AutoUncompressHandling handling, out string newFileName)
		{
			newFileName = null;

			if (handling == AutoUncompressHandling.None)
				return s;

			byte[] magic = new byte[8];
			int rc = s.Read(magic, 0, 8);
			s.Seek(0, SeekOrigin.Begin);
			if (rc < 4)
				return s;
			// 1F 8B is the standard gzip header.
			if ( magic[0] == 0x1F && magic[1] == 0x8b)
			{
				GZipInputStream fis = new GZipInputStream( s );
				fis.IsStreamOwner =  true ;
				return fis;
			}
			// 50 4B 03 04 is the zip local file header signature.
			if ( magic[0] == 0x50 && magic[1] == 0x4B && magic[2] == 0x03 && magic[3] == 0x04)
			{
				ZipFile zip = new ZipFile( s );
				// Only UncompressIfSingleFileContent refuses an archive with several entries; any
				// other mode goes on and takes the first entry.
				if (zip.Size != 1 && handling == AutoUncompressHandling.UncompressIfSingleFileContent)
				{
					lc .Warning( "Will not uncompress {0}. It has {1} entries (more than one)", zip .Name, zip.Size);
					// Not owning the stream keeps s open when the zip is closed, so s can be
					// rewound and returned as is.
					zip .IsStreamOwner = false;
					zip .Close();
					s.Seek(0, SeekOrigin.Begin);
					return s;
				}
				ZipEntry fe = zip[0];
				// Strips folders from the entry name, so "in/order.xml" becomes "order.xml".
				newFileName  = Path.GetFileName( fe.Name);
				Stream es = zip.GetInputStream( fe );
				InflaterInputStream fis = es as InflaterInputStream;
				// An entry stream that is not an inflater, such as a stored entry, is returned
				// without changing ownership.
				if (fis == null)
					return es;
				fis.IsStreamOwner =  true;
				return fis;
			}
			return s;
		}

		/// <summary>
		/// Fills Partner from the sender side and OwnLocation from the recipient side. If an
		/// address is missing while its validation is Required, a task is recorded and the method
		/// returns without setting either partner.
		/// </summary>
		void ConnectPartners(ixneVio.Data.Message m, IChannelMessage cm)
		{
			if (cm.Recipient == null && 
				_coreChannel.RecipientValidation == ChannelAddressValidation.Required )
			{
				Job.Environment.AddTask(TaskMessage.CannotFindAddress, "Recipient address is null", m, m);
				return ;
			}

			if (cm.Sender == null && 
				_coreChannel.SenderValidation == ChannelAddressValidation.Required )
			{
				Job.Environment.AddTask(TaskMessage.CannotFindAddress, "Sender address is null", m, m);
				return ;
			}

			IChannelAddress recAddr =  cm.Recipient;
			IChannelAddress senAddr = cm.Sender;

			Partner DefRecp = _coreChannel.DefaultRecipient;
			Partner DefSend = _coreChannel.DefaultSender;
			ChannelAddressValidation RecVal = _coreChannel.RecipientValidation;
			ChannelAddressValidation SenVal = _coreChannel.SenderValidation;


			// perform role exchange
			if (m.Direction == MessageDirection.Outbound)
			{
				recAddr = cm.Sender;
				senAddr = cm.Recipient;

				DefRecp = _coreChannel.DefaultSender;
				DefSend = _coreChannel.DefaultRecipient;
				RecVal = _coreChannel.SenderValidation;
				SenVal = _coreChannel.RecipientValidation;
			}

			Partner RecValue = null;
			// None leaves the partner null. FixedPartner uses the default when one exists and
			// otherwise falls through to the address lookup. If nothing is found, Required records
			// a task; any other mode uses the default, which may itself be null.
			if (RecVal != ChannelAddressValidation.None)
			{
				if (RecVal == ChannelAddressValidation.FixedPartner && DefRecp != null)
					RecValue = DefRecp;
				else if (recAddr != null)
					RecValue = FindPartner( PartnerType.SystemPartner, recAddr.Type, recAddr.Uri );
				
				if (RecValue == null)
				{
					if (RecVal == ChannelAddressValidation.Required)
						Job.Environment.AddTask(TaskMessage.CannotFindPartner, recAddr.Uri + "[" + recAddr.Type.ToString () + "]", m, m);
					else
						RecValue = DefRecp;
				}
			}
			

			Partner SenValue = null;
			if (SenVal != ChannelAddressValidation.None)
			{
				if (SenVal == ChannelAddressValidation.FixedPartner && DefSend != null)
					SenValue = DefSend;
				else if (senAddr != null)
					SenValue = FindPartner( PartnerType.TradingPartner, senAddr.Type, senAddr.Uri );
				
				if (SenValue == null)
				{
					if (SenVal == ChannelAddressValidation.Required)
						Job.Environment.AddTask(TaskMessage.CannotFindPartner, senAddr.Uri + "[" + senAddr.Type.ToString () + "]", m, m);
					else
						SenValue = DefSend;
				}
			}


			m.Partner = SenValue;

			// attach always, regardless of direction
			m.OwnLocation = RecValue;
		}

		/// <summary>
		/// Searches this node's addresses with the given type and URI, then keeps only those whose
		/// partner has type pt. For example, with matches A (not default) and B (default), B's
		/// partner is returned; with only A, A's partner is returned; with no match, null.
		/// </summary>
		Partner FindPartner( PartnerType pt, AddressType at, string uri )
		{	
			Query q = App.CreateQuery(typeof (AddressBase));
			q .Criterion = q.Field("Node") == App .Node
				& q .Field("AddressType") == at
				& q .Field("Uri") == uri;

			IReadSet addresses = q.Execute();
			if (addresses .Count == 0)
				return null;

			Partner pRetVal = null;
			foreach (AddressBase ab in addresses)
			{
				if (ab .Partner .Type == pt)
				{
					if (ab .IsDefault)
						return ab .Partner;
					else if (pRetVal == null)
						pRetVal = ab .Partner;
				}
			}
			return pRetVal;
		}
	}


	/// <summary>
	/// Carries the received channel message to OnNotificationMessage handlers.
	/// </summary>
	public class ChannelMessageHandlerArgs : EventArgs 
	{
		public IChannelMessage ChannelMessage;

		public ChannelMessageHandlerArgs(IChannelMessage channelMessage)
		{
			ChannelMessage = channelMessage;
		}
	}
	


    #region Helperclass ChannelTypeConverter
    /// <summary>
    /// Lists channel names of one direction for a property editor: every matching channel on the
    /// job's own node, then only public matching channels on each ancestor node. The list is not
    /// exclusive, so other names can still be typed in.
    /// </summary>
    public class ChannelTypeConverter : StringConverter
    {
        ChannelDirection _channelDirection;

        public ChannelTypeConverter(ChannelDirection cd): base()
        {
			_channelDirection = cd;
        }
            
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            WorkflowBox jsInstance = context.Instance as WorkflowBox;
            // No list is offered unless the edited object is a WorkflowBox.
            if (jsInstance == null)
                return null;

            StringCollection sc = new StringCollection();
            using (jsInstance.Job.LocalApp.ReadTransaction())
            {
                foreach (CoreChannel  m in jsInstance.Job .JobDef .Node .Channels  )
                {
                    if (m .ChannelDirection == _channelDirection)
                        sc .Add (m .Name);
                }

				Node n = jsInstance .Job .JobDef .Node .ParentNode;
				while (n != null)
				{
					foreach (CoreChannel m in n .Channels)
					{
						if (m .ChannelDirection == _channelDirection && m .Public ) 
							sc .Add (m .Name);
					}
					n = n.ParentNode;
				}
            }

            return new StandardValuesCollection(sc);
        }
    }
    #endregion        

	/// <summary>
	/// Limits the list to receive channels; ChannelName uses it.
	/// </summary>
	public class ReceiveChannelTypeConverter : ChannelTypeConverter 
	{
		public ReceiveChannelTypeConverter():base (ChannelDirection.Receive)
		{}
	}

    /// <summary>
    /// Lists the names of all message boxes on the job's node, without restricting typed input.
    /// </summary>
    public class MsgBoxListTypeConverter : StringConverter
    {
        public MsgBoxListTypeConverter(): base()
        {}

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            WorkflowBox jsInstance = context.Instance as WorkflowBox;
            if (jsInstance == null)
                return null;

            StringCollection sc = new StringCollection();
            using (jsInstance.Job.LocalApp.ReadTransaction())
            {
                foreach (MessageBox mb in jsInstance.Job.JobDef.Node.MessageBoxes)
                {
                    sc.Add(mb.Name);
                }
            }
            return new StandardValuesCollection(sc);
        }
    }


}
