/*
 * Hosts the API server over .NET Remoting on a TCP channel and holds the settings read from the
 * application configuration. Start registers a channel on the configured port with a binary
 * formatter, creates the ApiServer and publishes it under the configured URI as IServer. Stop
 * shuts the server down, disconnects it and unregisters the channel. ServerConfig reads its
 * settings once, in its static constructor, and falls back to built-in values where a setting is
 * missing.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using ixneVio.BaseLib;
using ixneVio.Api ;

namespace ixneVio.Server
{
	public class ServerApp
	{
		LogContext _Log;
		ApiServer _ApiServer;

		BinaryServerFormatterSinkProvider _formatter ;
		TcpChannel _channel;
		ObjRef _ApiServerObjRef;
		
		public ServerApp()
		{
			_Log = LogMan.CreateLogContext ("Server", "Constructor");
			_Log.LogTrace("Init Plugin Manager");
			PluginManager.Initialize();
			_Log.LogTrace("Server instance created");
		}

		public ApiServer ApiServer
		{
			get {return _ApiServer;}
		}

		public bool Start()
		{
			_Log.Action = "Startup";
			// regiser remote servers
			_Log.LogTrace("register services");
			_formatter = new BinaryServerFormatterSinkProvider();
			// Full lets remote calls carry types that the default Low filter level rejects.
			_formatter.TypeFilterLevel = TypeFilterLevel.Full;
			IDictionary channelProps = new Hashtable();
			channelProps["port"] = ServerConfig.RemotingPort;
			_channel = new TcpChannel(channelProps, null, _formatter);
			ChannelServices.RegisterChannel(_channel);
			_ApiServer = new ApiServer();
			// Publishes the object as IServer at ServerConfig.RemotingUri, so clients reach it
			// through the channel registered above.
			_ApiServerObjRef = RemotingServices.Marshal(_ApiServer, ServerConfig.RemotingUri, typeof(IServer));
			_Log.LogInfo("startup complete");
			return true;
		}

		public bool Stop()
		{
			_Log.Action = "Shutdown";
			// unregister remote servers	
			_Log.LogTrace("stopping services");
			// Each step has its own try, so a failure is logged and the remaining steps still run.
			try
			{
				_ApiServer.Shutdown();
			}
			catch(Exception ex)
			{
				_Log.Exception(ex);
			}
			try
			{
				RemotingServices.Disconnect(_ApiServer);
			}
			catch(Exception ex)
			{
				_Log.Exception(ex);
			}
			try
			{
				ChannelServices.UnregisterChannel(_channel);
			}
			catch(Exception ex)
			{
				_Log.Exception(ex);
			}
			_ApiServerObjRef = null;
			_ApiServer = null;
			_channel = null;
			_formatter = null;
			_Log.LogInfo("Shutdown complete");
			return true;
		}
	}

    public class ServerConfig
    {
        public static string ConnectionString;
        public static string ConnectionAdapter;
        public static string ClientConnectionString;
        public static string ClientConnectionAdapter;
		public static string MessageStorePath;
		public static int MessageStoreFileBufferSize = 32768;
		public static bool AutoRegister_ebSlots;
		public static string TempFilePath;
		public static int RemotingPort = 9999;
		public static string RemotingUri ="ixneVio.ApiServer";
		public static Hashtable ebSlotTypes;
		/// <summary>
		/// Runs once, before any member of ServerConfig is first used, so later edits to the
		/// configuration file are not picked up.
		/// </summary>
		static ServerConfig()
		{
			ConnectionAdapter      = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ConnectionAdapter"] ;
			if (ConnectionAdapter  == null || ConnectionAdapter == string.Empty ) {
				ConnectionAdapter  = "Quavito.Eva.DbAdapter.Ado" ;
			}
			ConnectionString       = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ConnectionString"] ;
			if (ConnectionString   == null || ConnectionString  == string.Empty) {
				ConnectionString   = "server=.;database=ixneVio;uid=ixneVio;pwd=PASSWORD_PLACEHOLDER" ;
			}
            // Resolved after ConnectionString, so a missing client setting copies the server one;
            // the client adapter below falls back the same way.
            ClientConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ClientConnectionString"];
            if (ClientConnectionString == null || ClientConnectionString == string.Empty)
            {
                ClientConnectionString = ConnectionString;
            }
            ClientConnectionAdapter = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ClientConnectionAdapter"];
            if (ClientConnectionAdapter == null || ClientConnectionAdapter == string.Empty)
            {
                ClientConnectionAdapter = ConnectionAdapter;
            }

			MessageStorePath = System.Configuration.ConfigurationSettings.AppSettings ["ixneVio.MessageStorePath"];
			if (MessageStorePath == null || MessageStorePath.Length == 0)
			{
				MessageStorePath = "./MessageStore" ;
			}
			TempFilePath = System.Configuration.ConfigurationSettings.AppSettings ["ixneVio.TempFilePath"];
			if (TempFilePath == null || TempFilePath.Length == 0)
			{
				TempFilePath = "./temp" ;
			}
			// Unlike the string settings, only null is checked here. An empty or non-numeric value
			// makes Int32.Parse throw, and the catch keeps the default port.
			string setting = System.Configuration.ConfigurationSettings.AppSettings ["ixneVio.RemotingPort"];
			if (setting != null) 
			{
				try 
				{
					RemotingPort = Int32.Parse(setting);
				} catch {
					// do nothing, port is retained
				}
			}
			// An empty URI setting is ignored and the default is kept.
			setting = System.Configuration.ConfigurationSettings.AppSettings ["ixneVio.RemotingUri"];
			if (setting != null && setting.Length > 0)
			{
				RemotingUri = setting ;
			}
		}
    }
}
