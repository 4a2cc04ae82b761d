/*
 * Carries a proxyable channel together with its configuration type, a target node id and a URI. It
 * owns the channel once set: Dispose releases it, and nothing else in the class uses these values.
 */
using System;

using ixneVio.Api;

namespace ixneVio.ClassLib.Channels
{
	public class ChannelProxyEvent: IChannelProxyEvent
	{
		private IProxyableChannel _channel;
		private Type _channelConfigType;
		private Guid _routeToNodeOid;
		private string _uri;

		public IProxyableChannel Channel
		{
			get
			{
				return _channel;
			}
			set
			{
				_channel = value;
			}
		}

		public Type ChannelConfigType
		{
			get
			{
				return _channelConfigType;
			}
			set
			{
				_channelConfigType = value;
			}
		}

		public Guid RouteToNodeOid
		{
			get
			{
				return _routeToNodeOid;
			}
			set
			{
				_routeToNodeOid = value;
			}
		}

		public string Uri
		{
			get
			{
				return _uri;
			}
			set
			{
				_uri = value;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the channel only if it implements IDisposable, then clears the field, so a
		/// second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if( _channel != null )
			{
				if( _channel is IDisposable )
					(_channel as IDisposable).Dispose();
				_channel = null;
			}
		}

		#endregion
	}
}
