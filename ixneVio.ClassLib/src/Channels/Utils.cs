/*
 * Maps a configured channel to the object that sends or receives over it. Each factory compares
 * channel.ChannelSystemType against known channel classes in turn and returns on the first match.
 * Some senders and receivers are constructed directly, others are loaded by full type name through
 * PluginManager, and socket-based ones get the Socket of a PortListenerEvent. When the listener
 * event instead exposes a proxied channel, that channel object itself is returned. A type that
 * matches no branch yields null, so callers must handle a null result.
 */
using System;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Channels
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Returns the sender for the channel's system type, or null when no branch matches;
		/// listenerEvent is consulted only for Pop3 send channels.
		/// </summary>
		public static IChannelSender CreateChannelSender(CoreChannel channel, IListenerEvent listenerEvent)
		{
			Type t = channel.ChannelSystemType;

			if (t == typeof(HttpSendChannel))  
				return new HttpChannelSender();

			// The slot name and type are copied from the configured channel onto the new sender,
			// so channel.Channel must be the ediBOXSendChannel instance that matches the type.
			if (t == typeof(ediBOXSendChannel))
			{
				ediBOXChannelSender s = new ediBOXChannelSender();
				ediBOXSendChannel fc = channel.Channel as ediBOXSendChannel;
				s.SlotName = fc.SlotName;
				s.SlotType = fc.SlotType;
				return s;
			}

			if (t == typeof(HarddiskSendChannel))  
				return new HarddiskChannelSender();

			// Plugin-loaded senders are created from the full type name; the 'as' cast gives null
			// if the created object does not implement IChannelSender.
			if (t == typeof(SmtpSendChannel))  
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.SmtpChannelSender") as IChannelSender;

			if (t == typeof(AS2SendChannel))  
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.AS2ChannelSender") as IChannelSender;

			// A port-listener event supplies the accepted socket; otherwise a proxy event supplies
			// an existing channel object. With neither, control falls through the remaining
			// checks, none of which match Pop3SendChannel, and null is returned.
			if (t == typeof(Pop3SendChannel))
			{
				PortListenerEvent lst = listenerEvent as PortListenerEvent;
				if (lst != null)
					return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.Pop3ChannelSender", lst.Socket) as IChannelSender;
				else
				{
					IChannelProxyEvent evt = listenerEvent as IChannelProxyEvent;
					if (evt != null)
						return evt.Channel as IChannelSender;
				}
			}

			if (t == typeof(FtpSendChannel))  
			{
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.FtpChannelSender") as IChannelSender;
			}

			if (t == typeof(X400SendChannel))  
			   return PluginManager.CreateInstance("ixneVio.X400Channels.X400ChannelSender") as IChannelSender;
                      

			return null;
		}

		/// <summary>
		/// Receiver counterpart of CreateChannelSender; listenerEvent is consulted for the Http,
		/// AS2 and Smtp receive channels only.
		/// </summary>
		public static IChannelReceiver CreateChannelReceiver(CoreChannel channel, IListenerEvent listenerEvent)
		{
			Type t = channel.ChannelSystemType;

			// Http receivers wrap the socket of a port-listener event or reuse a proxied channel
			// object; with neither, the method falls through to null.
			if (t == typeof(HttpReceiveChannel))  
			{
				PortListenerEvent evt = listenerEvent as PortListenerEvent;
				if (evt != null)
					return new HttpChannelReceiver(evt.Socket);
				else
				{
					IChannelProxyEvent evt2 = listenerEvent as IChannelProxyEvent;
					if (evt2 != null)
						return evt2.Channel as IChannelReceiver;
				}
			}

			if (t == typeof(ediBOXReceiveChannel))
			{
				ediBOXChannelReceiver ch = new ediBOXChannelReceiver();
				ediBOXReceiveChannel fc = channel.Channel as ediBOXReceiveChannel;
				ch.SlotName = fc.SlotName;
				ch.SlotType = fc.SlotType;
				return ch;
			}

			if (t == typeof(Pop3ReceiveChannel))
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.PopChannelReceiver") as IChannelReceiver;

			if (t == typeof(HarddiskReceiveChannel))  
				return new HarddiskChannelReceiver();

			// AS2 receivers are built from the listener socket, so this branch expects
			// listenerEvent to be a PortListenerEvent.
			if (t == typeof(AS2ReceiveChannel))  
			{
				PortListenerEvent evt = listenerEvent as PortListenerEvent;
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.AS2ChannelReceiver", evt.Socket) as IChannelReceiver;
			}

			if (t == typeof(SmtpReceiveChannel))  
			{
				PortListenerEvent evt = listenerEvent as PortListenerEvent;
				if (evt != null)
					return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.SmtpChannelReceiver", evt.Socket) as IChannelReceiver;
				else
				{
					IChannelProxyEvent evt2 = listenerEvent as IChannelProxyEvent;
					if (evt2 != null)
						return evt2.Channel as IChannelReceiver;
				}
			}

			if (t == typeof(FtpReceiveChannel))  
				return PluginManager.CreateInstance("ixneVio.ClassLib.Channels.FtpChannelReceiver") as IChannelReceiver;

			if (t == typeof(X400ReceiveChannel))  
			   return PluginManager.CreateInstance("ixneVio.X400Channels.X400ChannelReceiver") as IChannelReceiver;
                      
                    
			return null;
		}
	}
}
