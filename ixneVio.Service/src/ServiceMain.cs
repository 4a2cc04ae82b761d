using System;
using Mono.Unix;
using Mono.Unix.Native;
using ixneVio.Server;

namespace ixneVio.Service
{
	/// <summary>
	/// Console host of the ixneVio server: starts ServerApp, runs until Ctrl-C (SIGINT) or SIGTERM, then stops it.
	/// </summary>
	public class ServiceMain
	{
		public static int Main(string[] args)
		{
			// relative paths of the config (database file, message store, temp, plugins) are taken from the program's folder
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			ServerApp server = new ServerApp();
			if (!server.Start()) return 1;
			Console.WriteLine("ixneVio server started on port {0}, uri {1}", ServerConfig.RemotingPort, ServerConfig.RemotingUri);
			UnixSignal.WaitAny(new UnixSignal[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
			server.Stop();
			Console.WriteLine("ixneVio server stopped");
			return 0;
		}
	}
}
