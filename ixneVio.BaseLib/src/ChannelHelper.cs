using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Remoting helpers for clients of the server.
	/// </summary>
	public class ChannelHelper
	{
		private static TcpChannel _callbackChannel;

		/// <summary>
		/// Registers, once per process, a TCP channel on a free port so that the server can call
		/// back into this client, e.g. to raise the log events of a running job.
		/// </summary>
		public static void CheckSetupCallbackChannel()
		{
			lock (typeof(ChannelHelper))
			{
				if (_callbackChannel != null)
					return;
				IDictionary props = new Hashtable();
				props["port"] = 0;
				props["name"] = "ixneVio.Callback";
				BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
				serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
				_callbackChannel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverProvider);
				ChannelServices.RegisterChannel(_callbackChannel, false);
			}
		}
	}
}
