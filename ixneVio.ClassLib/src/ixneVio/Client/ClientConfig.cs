/*
 * Reads client settings once from appSettings in the static constructor, which runs before any
 * field is first used, and exposes them as public static fields, falling back to built-in values
 * for missing settings.
 */
using System.Configuration;

namespace ixneVio.Client
{
	/// <summary>
	/// Summary description for ClientConfig.
	/// </summary>
	public class ClientConfig
	{
		static ClientConfig() 
		{
			ConnectionAdapter = ConfigurationSettings.AppSettings["ixneVio.ConnectionAdapter"];
			// The adapter and server URL fall back to defaults when missing or empty;
			// ConnectionString has no default and may stay null.
			if (ConnectionAdapter == null || ConnectionAdapter == string.Empty)
				ConnectionAdapter = "Quavito.Eva.DbAdapter.Ado";
			ConnectionString = ConfigurationSettings.AppSettings["ixneVio.ConnectionString"];

			ServerURL = ConfigurationSettings.AppSettings["ixneVio.ServerURL"];
			if (ServerURL == null || ServerURL == string.Empty)
				ServerURL = "tcp://localhost:9999/ixneVio.ApiServer";

			// Auto Login Settings
			AutoUser = ConfigurationSettings.AppSettings["ixneVio.Client.AutoUser"];
			// Only a missing key triggers the default user and password; an empty value is kept.
			if (AutoUser == null)
				AutoUser = "Admin";

			AutoPass = ConfigurationSettings.AppSettings["ixneVio.Client.AutoPass"];
			if (AutoPass == null)
				AutoPass = "Password";

			// AutoLogin and AlwaysShowLogin are on unless set exactly to "no"; FakeLocalSession is
			// on only for exactly "yes", and the comparison is case-sensitive.
			AutoLogin = ConfigurationSettings.AppSettings["ixneVio.Client.AutoLogin"] != "no";
			AlwaysShowLogin = ConfigurationSettings.AppSettings["ixneVio.Client.AlwaysShowLogin"] != "no";
			FakeLocalSession =  ConfigurationSettings.AppSettings["ixneVio.Client.FakeLocalSession"] == "yes";
		}

		//Public static Member

		public static string ConnectionAdapter;
		public static string ConnectionString;
		public static string ServerURL;

		public static string AutoUser;
		public static string AutoPass;
		public static bool AutoLogin;
		public static bool AlwaysShowLogin;
		public static bool FakeLocalSession;

	}
}
