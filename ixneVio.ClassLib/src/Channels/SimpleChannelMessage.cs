using System;
using System.Collections;
using System.IO;

using ixneVio.Api;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for ChannelMessage.
  /// </summary>
  public class SimpleChannelMessage : IChannelMessage
  {
    #region Construction and baseclass overrides

    public SimpleChannelMessage()
    {
      // The list is created here so Attachments is never null. The HTTP sender posts one request
      // per entry, in list order.
      _attachments = new ArrayList();
    }

    #endregion
    #region IchannelMessage Implementation

    public IChannelAddress Sender
    {
      get{return _sender;}
      set{_sender = value;}
    }
    public IChannelAddress Recipient
    {
      get{return _recipient;}
      set{_recipient = value;}
    }
    public string Subject
    {
      get{return _subject;}
      set{_subject = value;}
    }
    public string MessageId
    {
      get{return _messageId;}
      set{_messageId = value;}
    }

    public string SystemUniqueId
    {
      get{return _systemUniqueId;}
      set{_systemUniqueId = value;}
    }

    public ICollection Attachments
    {
      get{return _attachments;}
    }
    /// <summary>
    /// The attachment is added to the list before its content is set. If setting Content throws,
    /// the list still holds an attachment with no content and Size 0.
    /// </summary>
    public IChannelAttachment CreateAttachment(Stream s)
    {
      SimpleChannelAttachment attachment = new SimpleChannelAttachment(this);
      _attachments.Add(attachment);
      attachment.Content = s;
      return attachment;
    }

		/// <summary>
		/// The base 64 encoded md5 hash of the message content
		/// </summary>
		public string Md5HashBase64
		{
			get{return _md5HashBase64;}
			set{_md5HashBase64 = value;}
		}
		/// <summary>
		/// The base 64 encoded sha1 hash of the message content
		/// </summary>
		public string Sha1HashBase64
		{
			get{return _sha1HashBase64;}
			set{_sha1HashBase64 = value;}
		}

		/// <summary>
		/// If true than this message is a notification. This is always a responce (or absence) to
		/// a document that was sent to the network before.
		/// </summary>
    public bool IsNotificationMessage
    {
      get{return _isNotificationMessage;}
      set{_isNotificationMessage = value;}
    }
		/// <summary>
		/// If true than a notification is requested from the recipient, indicating wether the data was
		/// processed correctly.
		/// </summary>
    public bool NotificationRequested
    {
      get{return _notificationRequested;}
      set{_notificationRequested = value;}
    }
		/// <summary>
		/// If this message is a notification than this field contains the MessageId of the
		/// original document for which a notification is told.
		/// <seealso cref="MessageId"/>
		/// </summary>
    public string NotifiedMessageId
    {
      get{return _notifiedMessageId;}
      set{_notifiedMessageId = value;}
    }
		/// <summary>
		/// If this message is a notification than this field has the value true if
		/// the receiving system processed the data correctly.
		/// </summary>
    public bool PositiveNotification
    {
      get{return _positiveNotification;}
      set{_positiveNotification = value;}
    }
		/// <summary>
		/// If this message is a notification than this field contains a textual
		/// summery of what happend (error report or similar).
		/// </summary>
    public string NotifiedStateText
    {
      get{return _notifiedStateText;}
      set{_notifiedStateText = value;}
    }
    /// <summary>
    /// If this message is a notification, then this provides the UserAgent
    /// of the receiver.
    /// </summary>
    public string NotificationSenderUA
    {
      get{return _notificationSenderUA;}
      set{_notificationSenderUA = value;}
    }
    /// <summary>
    /// This is the address (usually the uri) where a client has requested
    /// to be notified. If not specified it will be in the "Sender" Property.
    /// If you want to ask a third person to be notified than this property
    /// contains the "Uri" of the address you want to be notified.
    /// </summary>
    public IChannelAddress NotificationRecipient
    {
      // This returns only the stored value; it does not fall back to Sender when unset.
      get{return _notificationRecipient;}
      set{_notificationRecipient = value;}
    }
		/// <summary>
		/// You may add any Tag you want when using the client api.
		/// </summary>
    public object Tag
    {
      get{return _tag;}
      set{_tag = value;}
    }
    #endregion
    #region members
    // Data
    IChannelAddress _sender;
    IChannelAddress _recipient;
    string _subject;
    string _messageId;
    ArrayList _attachments;
    string _md5HashBase64;
    string _sha1HashBase64;
    /// <summary>
    /// The notification fields below only carry meaning when IsNotificationMessage is true. Their
    /// defaults describe an ordinary document that requests no notification.
    /// </summary>
    bool _isNotificationMessage = false;
    bool _notificationRequested = false;
    string _notifiedMessageId = null;
    bool _positiveNotification = false;
    string _notifiedStateText = null;
    string _notificationSenderUA = null;
    IChannelAddress _notificationRecipient = null;
    string _systemUniqueId = null;
    object _tag;
    #endregion
  }
}
