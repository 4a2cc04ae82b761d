/*
 * Holds typed text messages for a data adapter. A message is a fixed pair of type and text. The
 * collection keeps messages in the order they were added and tells its adapter after each add and
 * each actual remove, so the adapter can update what it shows. Removing by type works on a
 * snapshot of the list.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Gui
{
	/// <summary>A message shown by an adapter, e.g. a validation error.</summary>
	public class Message : IMessage
	{
		private readonly MessageType _messageType;
		private readonly string _text;

		public Message(MessageType messageType, string text)
		{
			_messageType = messageType;
			_text = text;
		}

		public MessageType MessageType
		{
			get { return _messageType; }
		}

		public string Text
		{
			get { return _text; }
		}
	}

	/// <summary>The messages of a <see cref="DataAdapter"/>; changes are reported to the adapter.</summary>
	public class MessageCollection : IEnumerable
	{
		private readonly ArrayList _messages = new ArrayList();
		private readonly DataAdapter _adapter;

		internal MessageCollection(DataAdapter adapter)
		{
			_adapter = adapter;
		}

		public int Count
		{
			get { return _messages.Count; }
		}

		public void Add(IMessage message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			// No duplicate check: the same message can be added twice and the adapter is told
			// twice; Remove then takes out only the first occurrence.
			_messages.Add(message);
			_adapter.InternalAddedMessage(message);
		}

		public void Add(MessageType messageType, string text)
		{
			Add(new Message(messageType, text));
		}

		public bool Contains(IMessage message)
		{
			return _messages.Contains(message);
		}

		public void Remove(IMessage message)
		{
			// The adapter is told only about a message that was present, so removing an absent
			// message does nothing.
			if (_messages.Contains(message))
			{
				_messages.Remove(message);
				_adapter.InternalRemovedMessage(message);
			}
		}

		/// <summary>Removes all messages of the given type.</summary>
		public void Clear(MessageType messageType)
		{
			// Loops over a copied array because Remove changes the list, and enumerating a live
			// ArrayList while it changes would throw.
			foreach (IMessage message in (IMessage[])_messages.ToArray(typeof(IMessage)))
			{
				if (message.MessageType == messageType)
				{
					Remove(message);
				}
			}
		}

		public bool Contains(MessageType messageType)
		{
			foreach (IMessage message in _messages)
			{
				if (message.MessageType == messageType)
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return _messages.GetEnumerator();
		}
	}
}
