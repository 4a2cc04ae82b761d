/*
 * Owns a socket accepted by PortListener; Dispose closes it and clears the field, so a second call
 * does nothing.
 */
using System;
using System.Net.Sockets;

using ixneVio.Api;

namespace ixneVio.ClassLib
{
	/// <summary>
	///	Event for Port Events
	/// </summary>
	public class PortListenerEvent : IListenerEvent, IDisposable
	{
		private Socket _socket;
		
		public PortListenerEvent(Socket s)
		{
			_socket = s;
		}

		public Socket Socket
		{
			get
			{
				return _socket;
			}
		}
		
		#region IDisposable Member
		
		public void Dispose()
		{
			if (_socket != null)
			{
				_socket.Close();
				_socket = null;
			}
		}

		#endregion
	
	}
}
