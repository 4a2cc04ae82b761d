using System;
using System.Collections;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;
using Quavito.Eva.Core;
using Application = ixneVio.Data.Application;
using System.IO;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Base interface to be implemented by all ixneVio session objects
	/// </summary>
	public interface IeBSession : ISession
	{
		#region Accessing session information

        /// <summary>
		/// Returns the application caller of this session
		/// </summary>
        Quavito.Eva.Core.ApplicationSpace AppSpace { get; }

		/// <summary>
		/// Returns the application caller of this session
		/// </summary>
		Application App { get; }

        /// <summary>
        /// A unique idetifier key
        /// </summary>
        Guid Reference { get; }

        /// <summary>
        /// The eb application session object
        /// </summary>
		RuntimeSession RtSession { get; }

		/// <summary>
		/// Returns the corresponding node object
		/// </summary>
		Node Node { get; }

		/// <summary>
		/// Provides access to the user object
		/// </summary>
		User User { get; }

        /// <summary>
        /// Returns connection string for client. In an Object-Request-Broker-based application the Session-object may be located on a different host as the client.
        /// </summary>
        string ClientConnectionString { get; }

        /// <summary>
        /// Returns connection adapter for client. In an Object-Request-Broker-based application the Session-object may be located on a different host as the client.
        /// </summary>
        string ClientConnectionAdapter { get; }
		#endregion

		#region "Job/Message-request handling"

		/// <summary>
		/// Runs the job with the given definition OID on the given input message OIDs.
		/// </summary>
		void RunJob(Guid jd_oid, ICollection input_msg_oids);

		/// <summary>
		/// Name of the process this session is running now, and how many requests wait in its
		/// queue.
		/// </summary>
		string GetRunningProcessName();
		int GetNumRequestsInQueue();

		#endregion

		#region "Message exchange"

		/// <summary>
		/// Get read Stream for a message attachment
		/// </summary>
		/// <param name="oidAttachment">Attachment OID</param>
		/// <returns>.NET System.IO.Stream instance</returns>
		Stream GetReadStreamFor(Guid oidAttachment);

		#endregion

		#region "Message locking"

		/// <summary>
		/// Locks a message. The message can only be locked for VP's
		/// </summary>
		/// <param name="message">The message to lock</param>
		/// <returns>True if locked, else false</returns>
		bool LockMessage(ProcessEnvironment pe, Message message);
		/// <summary>
		/// Unlocks a specified message
		/// </summary>
		/// <param name="message">The message to unlock</param>
		/// <returns>True if locked, else false</returns>
		bool UnlockMessage(Message message);
		/// <summary>
		/// Unlocks all messages locked by a specified VP instance
		/// </summary>
		/// <returns>Count of messages unlocked</returns>
		int UnlockMessages(ProcessEnvironment pe);
		/// <summary>
		/// Unlocks all messages runtime session specified by this session
		/// </summary>
		/// <returns>Count of messages unlocked</returns>
		int UnlockSessionMessages();
		/// <summary>
		/// Set a lock-key of a locked message. A message could be locked while imported, so you can set a lock-key to mark the group of messages.
		/// </summary>
		bool SetLock(ProcessEnvironment pe, string lockKey);
		#endregion
	}

	/// <summary>
	/// Event listener that is actively polled for events
	/// </summary>
	public interface IActiveEventListener
	{
		/// <summary>
		/// Listener that is polled: start, ask HasEvent, check with ValidateEvent, then fetch with
		/// GetEvent, and end.
		/// </summary>
		ixneVio.Data.IEventListener ListenerConfig { get; }
		void StartListen();
		void EndListen();
		bool HasEvent();
		bool ValidateEvent();
		IListenerEvent GetEvent();
	}

	/// <summary>
	/// Object bound to an application
	/// </summary>
	public interface IAppBoundObject
	{
		/// <summary>
		/// Application this object belongs to; it can be set after construction.
		/// </summary>
		Application App { get; set; }
	}

	/// <summary>
	/// Message that can be accessed remotely
	/// </summary>
	public interface IRemoteableMessage
	{
		/// <summary>
		/// Storage key through which the message is reached remotely.
		/// </summary>
		Guid StorageId { get; }
	}

	/// <summary>
	/// Stream container that can be read remotely
	/// </summary>
	public interface IRemoteableStreamContainer
	{
		/// <summary>
		/// Read follows Stream semantics: fill buffer from offset, up to count bytes, returning the
		/// count read; Open before the first read and Close after.
		/// </summary>
		void Open();
		int Read(byte[] buffer, int offset, int count);
		void Close();
	}

    /// <summary>
    /// Job runner step event
    /// </summary>
    [System.Serializable()] public delegate void RunJobStepHandler(object SenderJob, JobStep NextJob);

	/// <summary>
	/// Raised for each channel message handled.
	/// </summary>
	public delegate void ChannelMessageHandler(object sender, ChannelMessageHandlerArgs args);

	public delegate void EntitiesSelected(object selector, EntitySelectionArgs args);

	public delegate void MessageSelected(object selector, MessageSelectedArgs args);

	public delegate void MessagesSelected(object selector, MessageSelectionArgs args);

	/// <summary>
	/// Runs one step and reports whether it ended OK, with an error, or ended the job.
	/// </summary>
	public delegate ActionState RunHandler();
}
