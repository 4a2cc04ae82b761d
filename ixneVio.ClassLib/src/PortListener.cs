/*
 * Turns pending TCP connections on the configured port into events. StartListen binds to the
 * configured interface or to all IPv4 interfaces. HasEvent polls without blocking, and GetEvent
 * accepts one connection and hands that socket to a PortListenerEvent.
 */
using System.Net;
using System.Net.Sockets;

using handy = ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Listener for Port Events
	/// </summary>
	public class PortListener : IActiveEventListener
	{
		// object variables
	
		private ixneVio.Data.PortEventListener _listenerConfig;
		
		private Socket _socket;
		
		public PortListener(ixneVio.Data.PortEventListener listenerConfig)
		{
			_listenerConfig = listenerConfig;
		}

		#region IActiveEventListener member

		public void StartListen()
		{
			_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // A null or empty BindInterfaceIP binds to all interfaces; any other text must parse
            // as an address, or IPAddress.Parse throws.
            if ((_listenerConfig.BindInterfaceIP != string.Empty) && (_listenerConfig.BindInterfaceIP != null))
			    _socket.Bind(new IPEndPoint(IPAddress.Parse(_listenerConfig.BindInterfaceIP), _listenerConfig.Port));
            else
                _socket.Bind(new IPEndPoint(IPAddress.Any, _listenerConfig.Port));

			// Up to 20 connections may wait in the backlog before they are accepted.
			_socket.Listen(20);
		}

		public void EndListen()
		{
			_socket.Close();			
		}
			
		public bool HasEvent()
		{
			// A zero timeout returns at once; on a listening socket, readable means a connection
			// is waiting, so Accept in GetEvent does not block.
			return _socket.Poll(0, SelectMode.SelectRead);
		}

		public bool ValidateEvent()
		{
			// No further validation of Port-Connects 
			return true;
		}
		
		public IListenerEvent GetEvent()
		{
			Socket s = _socket.Accept();
			PortListenerEvent pl = new PortListenerEvent(s);

			return pl;
		}

		public ixneVio.Data.IEventListener ListenerConfig
		{
			get
			{
				return _listenerConfig;
			}
		}

		#endregion
	}
}
