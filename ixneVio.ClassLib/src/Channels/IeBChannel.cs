using System;
using System.IO;
using System.Collections;
using ixneVio.Api;

namespace ixneVio.ClassLib.Channels 
{
    #region Enumerated types

	/// <summary>
	/// Determines how to treat the attached file
	/// </summary>
	public enum AttachmentContentType
	{
		/// <summary>
		/// Determined automtically by means of analysis
		/// </summary>
		Auto			= 0,
		/// <summary>
		/// Forced to read as text (EDIFACT)
		/// </summary>
		Text			= 1,
		/// <summary>
		/// Binary
		/// </summary>
		Binary			= 2,
		/// <summary>
		/// HTML text
		/// </summary>
		Html			= 3
    }

    /// <summary>
    /// Http command
    /// </summary>
    internal enum HttpRequestType
    {
        /// <summary>
        /// GET 
        /// </summary>
        Get = 0,
        /// <summary>
        /// POST
        /// </summary>
        Post = 1
    }

    /// <summary>
    /// Http-Message version
    /// </summary>
    internal enum HttpVersion
    {
        /// <summary>
        /// Version 1.0
        /// </summary>
        V10 = 0,
        /// <summary>
        /// Version 1.1
        /// </summary>
        V11 = 1
    }

    #endregion

    #region Declaration of interchange types

    #region IChannelBase

    /// <summary>
    /// Interface for every ixneVio channel sender and receiver
    /// </summary>
    public interface IChannelBase
    {
        /// <summary>
        /// Initialize channel by using specified configuration instance
        /// </summary>
        /// <param name="channelConfig">Configuration instance</param>
        void Initialize(Data.IChannel channelConfig);

        /// <summary>
        /// Read only property, returns the current channel configuration
        /// </summary>
        Data.IChannel ChannelConfig { get;}
    }

    #endregion

    #region IChannelReceiver

    /// <summary>
    /// Interface for all channel receivers
    /// </summary>
    public interface IChannelReceiver : IChannelBase
    {
        /// <summary>
        /// Returns true if more messages are available
        /// </summary>
        bool HasMoreMessages { get; }

        /// <summary>
        /// Gets the more messages
        /// </summary>
        /// <returns>next message from queue</returns>
        /// <remarks>Pass messages in "processing" state</remarks>
        IChannelMessage ReceiveMessage();
		
        /// <summary>
        /// Reset message state to be "processed"
        /// </summary>
        /// <param name="msg">The message to be committed</param>
        void CommitMessage(IChannelMessage msg);

		/// <summary>
		/// Reset message state from "processing" to "received"
		/// </summary>
		/// <param name="msg"></param>
		void RollbackMessage( IChannelMessage msg );
    }

    /// <summary>
    /// Message object returned by the receiver
    /// </summary>
    public interface IChannelMessage
    {
        /// <summary>
        /// Sender address
        /// </summary>
        IChannelAddress Sender { get;set; }
        /// <summary>
        /// Recipient address
        /// </summary>
        IChannelAddress Recipient { get;set; }

        /// <summary>
        /// Subject line of the message.
        /// </summary>
        string Subject { get;set; }        

		/// <summary>
		/// Message identification
		/// </summary>
		string MessageId { get;set; }

		/// <summary>
		/// The System generated message id
		/// </summary>
		string SystemUniqueId { get; }

		/// <summary>
		/// Returns true if this message is a dedicated notification message
		/// </summary>
		bool IsNotificationMessage { get; }

		/// <summary>
		/// Data-element 1004 of Reference message UNH of a notification message
		/// </summary>
		string NotifiedMessageId { get; }

		/// <summary>
		/// Returns true for a positive notification message
		/// </summary>
		bool PositiveNotification { get; }

		/// <summary>
		/// State text of a notification message
		/// </summary>
		/// <remarks>
		/// state(AckMessageStatus.ExchangeRef.1004)+state(AckMessageStatus.ExchangeRef.1008)
		/// </remarks>
		string NotifiedStateText { get; }

		/// <summary>
		/// The user agent that generated the notification
		/// </summary>
		/// <value>state(RefMesRff.OriginatorDomainInfo.E0010) or state(RefMesRff.OriginatorDomainInfo.E0004)</value>
		string NotificationSenderUA { get; }

		/// <summary>
		/// If true indicates that for this message a notification message is required
		/// </summary>
		/// <remarks>state(MsgHeader.remark.C0641)=="03" And state(MsgHeader.remark.C0701)=="03"</remarks>
		bool NotificationRequested { get; }

		/// <summary>
		/// Only set for outgoing message
		/// </summary>
		/// <remarks>state(MsgHeader.remark.Recipient)</remarks>
		IChannelAddress NotificationRecipient { get; }

		/// <summary>
		/// MD-5 hash of message content (base64)
		/// </summary>
		/// <value>state(MsgHeader.OriginalMessage.{attachmentname}.MD5) " Default value: "</value>
        string Md5HashBase64 { get; }

        /// <summary>
        /// SHA-1 hash of message content (base64)
        /// </summary>
        string Sha1HashBase64 { get; }

        /// <summary>
        /// Meta attachments list
        /// </summary>
        ICollection Attachments { get; }

        /// <summary>
        /// Creates and returns a new attachment of this message from the given stream.
        /// </summary>
        IChannelAttachment CreateAttachment(System.IO.Stream s);
    }
    #endregion

    #region IChannelSender
    /// <summary>
    /// IChannelMessage parameters to efu
    /// </summary>
    public interface IChannelMessageStateInfo
    {
        /// <summary>
        /// Result of sending one message: the message, whether it succeeded, and an error code and
        /// text.
        /// </summary>
        IChannelMessage Message { get; }
        bool Success { get; }
        int ErrorCode { get; }
        string ErrorText { get; }

        /// <summary>
        /// Used to store additional information between message preparation and sending
        /// </summary>
        object Tag { get; set; }
    }

    #endregion

    #region IChannelSender
    /// <summary>
    /// Interface for all channel senders
    /// </summary>
    public interface IChannelSender : IChannelBase
    {
        /// <summary>
        /// Sends out a message and returns a IChannelMessageParmaters value to determine the state of the transfer
        /// </summary>
        /// <param name="message">IChannelMessage passed by receiver</param>
        /// <returns>IChannelMessageParameters to determine the result of the transfer</returns>
        IChannelMessageStateInfo SendMessage(IChannelMessage message);
    }
    #endregion    

    #region IChannelBatchSender
    /// <summary>
    /// Interface for all batch-Channel senders
    /// </summary>
    public interface IChannelBatchSender : IChannelSender
    {
        /// <summary>
        /// The messages are sent out and a IChannelMessageParmaters value is returned to determine the state of the transfer
        /// </summary>
        /// <returns>Array of IChannelMessageParameters to determine the state of transfer of each single message</returns>
        IChannelMessageStateInfo[] SendBatch();
    }
    #endregion    
    
    #region IChannelNotificationSender

    /// <summary>
    /// Interface for All channel senders that also may send notifications
    /// </summary>
    public interface IChannelNotificationSender
    {
        /// <summary>
        /// The positive notification is sent out and message parameters passed as value IChannelMessageParmaters that determine the message state
        /// </summary>
        /// <param name="message">The concerned message</param>
        /// <returns>IChannelMessageParameters to determine the transfer result</returns>
        /// <remarks>
        /// Make shure message.MessageId and message.NotifiedMessageId are set correctly for the notification
        /// </remarks>
        IChannelMessageStateInfo SendNotificationMessage(IChannelMessage message);
    }
    #endregion

    #region IChannelAttachment

    /// <summary>
    /// One attachment: name, size in bytes, how its content is handled, and the content stream.
    /// </summary>
    public interface IChannelAttachment
    {
        string FileName { get; set; }
        long Size { get; }
        AttachmentContentType ContentType { get; }
        System.IO.Stream Content { get; set; }
    }

    #endregion    

    #region IProxyableChannel

	/// <summary>
	/// Event raised by proxy channels when an event requires to publish a message
	/// </summary>
	public interface IChannelProxyEvent : ixneVio.Api.IListenerEvent
	{
		/// <summary>
		/// Channel configuration object
		/// </summary>
		IProxyableChannel Channel { get; }
		/// <summary>
		/// Channel configuration type
		/// </summary>
		Type ChannelConfigType { get; }
		/// <summary>
		/// Node identification of the target node
		/// </summary>
		System.Guid RouteToNodeOid { get; }
		/// <summary>
		/// Address of the target node the event is routed to.
		/// </summary>
		string Uri { get; }
	}

    /// <summary>
    /// Interface for Proxy-enabled channels
    /// </summary>
    public interface IProxyableChannel : IChannelBase
    {
        /// <summary>
        /// Returns ixneVio.Api.IListenerEvent instance for interested listeners
        /// </summary>
        /// <returns>ixneVio.Api.IListenerEvent instance</returns>
        IChannelProxyEvent GetProxyEvent();

        /// <summary>
        /// Reconfiguration of the channel, but with the same hostname
        /// </summary>
        /// <param name="channelConfig">Configuration instance for the channel</param>
        void Reconfigure(ixneVio.Data.IChannel channelConfig);
    }
    #endregion

    #endregion
}
