/*
 * Drives the configuration program end to end. Most tests copy the test host's executables,
 * libraries and SQL scripts into a fresh temporary folder and run the configurator there under
 * mono with command-line switches. They then open the SQLite database it made through the
 * persistence layer and read the config files' appSettings with XPath. The wizard test instead
 * builds the WinForms wizard in this process, clicks through its steps and answers modal dialogs
 * from a timer. Folders made through NewFolder are recorded in _dirs and deleted recursively when
 * xUnit disposes the class instance after each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using ixneVio.Configure.ConfiguratorWizard;
using ixneVio.Data;
using ixneVio.GuiControls.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Xunit;
using Application = ixneVio.Data.Application;
using Query = Quavito.Eva.Core.Persistence.Query;

namespace ixneVio.Tests.Configure
{
	public class ConfigureTests : IDisposable
	{
		/// <summary>
		/// Persistence adapter passed to ApplicationSpace to open the databases, and also the value
		/// each config file must carry as ixneVio.ConnectionAdapter.
		/// </summary>
		private const string Adapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
		/// <summary>
		/// Makes the configurator create ixneVio.db3 in its working folder, since New=True lets the
		/// SQLite driver create the file; the config files are later expected to hold the same
		/// source with New=False instead.
		/// </summary>
		private const string NewDb = "/DbConnectionStr:Source=ixneVio.db3;New=True;Version=3;";
		/// <summary>
		/// The config files the configurator writes into the program folder; each is checked for
		/// the same connection settings.
		/// </summary>
		private static readonly string[] ConfigFiles = { "ixneVio.Service.exe.config", "ixneVio.WinClient.exe.config", "ixneVio.SampleData.exe.config" };

		/// <summary>
		/// Folders made during one test, removed together in Dispose.
		/// </summary>
		private readonly List<string> _dirs = new List<string>();

		public void Dispose()
		{
			foreach (string dir in _dirs)
				Directory.Delete(dir, true);
		}

		private string NewFolder(string prefix)
		{
			// The GUID in "N" format (32 hex digits, no dashes) after the prefix gives every call
			// its own folder.
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"))).FullName;
			_dirs.Add(dir);
			return dir;
		}

		/// <summary>
		/// A copy of the program's folder: the program works in its own folder and writes the config files there.
		/// </summary>
		private string NewProgramFolder()
		{
			string dir = NewFolder("ixcfg");
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
			{
				string ext = Path.GetExtension(file);
				// The extension check is case-sensitive, so only files ending exactly in .dll,
				// .exe or .SQL are copied.
				if (ext == ".dll" || ext == ".exe" || ext == ".SQL")
					File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			}
			return dir;
		}

		private static int Run(string dir, params string[] args)
		{
			// Each argument is wrapped in double quotes and joined with "\" \"", so the line reads
			// ixneVio.Configure.exe "/CmdMode:New" "/DbTyp:SQLite" and so on, relative to the
			// working folder set next.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "ixneVio.Configure.exe \"" + string.Join("\" \"", args) + "\"");
			psi.WorkingDirectory = dir;
			// UseShellExecute must be false for output redirection and for the environment
			// variable below to apply.
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			// MONO_IOMAP=all makes mono tolerate differences in path case and separators.
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(psi))
			{
				// Output is read to the end before waiting, so a child that fills the pipe cannot
				// stall, and the text serves as the failure message if the wait runs out.
				string output = p.StandardOutput.ReadToEnd();
				// Waits at most 180000 ms (three minutes); the exit code goes back to the caller,
				// which expects 0 for success and 15 for the silent error case.
				Assert.True(p.WaitForExit(180000), output);
				return p.ExitCode;
			}
		}

		private static Application Open(string dbFile)
		{
			// Opens an existing file with New=False through the same adapter the config files
			// name.
			return (Application)new ApplicationSpace("Data Source=" + dbFile + ";New=False;Version=3;", "Test", Adapter).GetApplication(typeof(Application));
		}

		private static IQuerySet Find(Application app, Type type, string name)
		{
			Query q = app.CreateQuery(type);
			// The == on a query field builds a criterion, so the query matches rows whose Name
			// equals name.
			q.Criterion = q.Field("Name") == name;
			return q.Execute();
		}

		private static string Setting(string file, string key)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// Picks the value attribute of the add element with that key; with no such key
			// SelectSingleNode gives null and reading Value throws, failing the test.
			return doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']/@value").Value;
		}

		private static void AssertAdmin(Application app)
		{
			// The query and the property reads on the found user happen inside one read
			// transaction.
			using (app.ReadTransaction())
			{
				User admin = (User)Find(app, typeof(User), "Admin")[0];
				Assert.Equal("Password", admin.Password);
				Assert.Equal("System", admin.Node.Name);
			}
		}

		[Fact]
		public void NewMakesSQLiteDatabaseWithSystemNodeAdminAndConfigFiles()
		{
			string dir = NewProgramFolder();
			Assert.Equal(0, Run(dir, "/CmdMode:New", "/DbTyp:SQLite", NewDb, "/SilentMode:True"));
			AssertAdmin(Open(Path.Combine(dir, "ixneVio.db3")));
			foreach (string file in ConfigFiles)
			{
				// Same source as the switch, but stored with New=False.
				Assert.Equal("Data Source=ixneVio.db3;New=False;Version=3;", Setting(Path.Combine(dir, file), "ixneVio.ConnectionString"));
				Assert.Equal(Adapter, Setting(Path.Combine(dir, file), "ixneVio.ConnectionAdapter"));
			}
		}

		[Fact]
		public void UpdateKeepsTheData()
		{
			string dir = NewProgramFolder();
			Assert.Equal(0, Run(dir, "/CmdMode:New", "/DbTyp:SQLite", NewDb, "/SilentMode:True"));
			Application app = Open(Path.Combine(dir, "ixneVio.db3"));
			using (ITransaction t = app.WriteTransaction())
			{
				((Node)app.CreateInstance(typeof(Node))).Name = "Kept";
				t.Commit();
			}
			// Ends this session before the configurator works on the same file in another process.
			app.Logout();
			// Update mode gets New=False, and the checks below expect both the seeded admin and
			// the added node to survive it.
			Assert.Equal(0, Run(dir, "/CmdMode:Update", "/DbTyp:SQLite", "/DbConnectionStr:Source=ixneVio.db3;New=False;Version=3;", "/SilentMode:True"));
			app = Open(Path.Combine(dir, "ixneVio.db3"));
			AssertAdmin(app);
			using (app.ReadTransaction())
				Assert.Single(Find(app, typeof(Node), "Kept"));
		}

		[Fact]
		public void TemplateDirImportsExportedDefinitions()
		{
			string dir = NewProgramFolder();
			Assert.Equal(0, Run(dir, "/CmdMode:New", "/DbTyp:SQLite", NewDb, "/SilentMode:True"));
			Application app = Open(Path.Combine(dir, "ixneVio.db3"));
			// Made inside the program folder so that the relative /TemplateDir:Templates below
			// resolves against the child's working folder.
			string templates = Directory.CreateDirectory(Path.Combine(dir, "Templates")).FullName;
			using (ITransaction t = app.WriteTransaction())
			{
				Node node = (Node)Find(app, typeof(Node), "System")[0];
				ixneVio.Data.MessageBox box = node.CreateMessageBox();
				box.Name = "Inbox";
				JobDef jd = node.CreateJobDef();
				User admin = (User)Find(app, typeof(User), "Admin")[0];
				jd.Owner = admin;
				jd.Job = new ixneVio.ClassLib.Job("Cleanup");
				jd.SaveJob();
				MapDef md = node.CreateMapping();
				md.Owner = admin;
				md.Mapping = new ixneVio.ClassLib.Maps.Mapping("Orders");
				md.SaveMapping();
				// named as the client's export names them
				ixneVio.BaseLib.XmlSerializer.Serialize(templates + "/" + jd.Name + ".ejobXml", jd.Job);
				ixneVio.BaseLib.XmlSerializer.Serialize(templates + "/" + md.Name + ".emapXml", md.Mapping);
				t.Commit();
				// The message box export runs after Commit, still inside the transaction block,
				// and must report true.
				Assert.True(CommandTools.ExportMessageBox(new ArrayList(new object[] { box }), Path.Combine(templates, "MessageBoxes.xml"), app));
			}
			app.Logout();

			// A second database, fresh.db3, is created next to the first, so the objects found
			// below can only have come in through the template files.
			Assert.Equal(0, Run(dir, "/CmdMode:New", "/DbTyp:SQLite", "/DbConnectionStr:Source=fresh.db3;New=True;Version=3;", "/TemplateDir:Templates", "/SilentMode:True"));
			app = Open(Path.Combine(dir, "fresh.db3"));
			using (app.ReadTransaction())
			{
				Assert.Equal("System", ((ixneVio.Data.MessageBox)Find(app, typeof(ixneVio.Data.MessageBox), "Inbox")[0]).Node.Name);
				Assert.Single(Find(app, typeof(JobDef), "Cleanup"));
				Assert.Single(Find(app, typeof(MapDef), "Orders"));
			}
		}

		[Fact]
		public void BadArgumentsGiveTheUsageAndSilentErrorsExitWith15()
		{
			// CommandMode is looked up by name in the configurator assembly and built by
			// reflection, with non-public constructors allowed.
			Type commandMode = typeof(WizardMain).Assembly.GetType("ixneVio.Configure.CommandMode");
			// The unknown /Bogus switch makes the constructor throw; reflection wraps that in
			// TargetInvocationException, whose inner message must contain the usage text.
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(commandMode,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new string[] { "/CmdMode:New", "/Bogus" } }, null));
			Assert.Contains("/DbConnectionStr:<string>", e.InnerException.Message);

			string dir = NewProgramFolder();
			// An Oracle run in silent mode is expected to fail with exit code 15 before any config
			// file is written.
			Assert.Equal(15, Run(dir, "/CmdMode:New", "/DbTyp:Oracle", NewDb, "/SilentMode:True"));
			Assert.False(File.Exists(Path.Combine(dir, ConfigFiles[0])));
		}

		private static void Next(WizardMain wizard)
		{
			((Button)wizard.Controls.Find("next", true)[0]).PerformClick();
			System.Windows.Forms.Application.DoEvents();
		}

		[Fact]
		public void WizardOnSQLiteMakesDatabaseNodeUserAndConfigFiles()
		{
			string dir = NewFolder("ixwiz");
			string db = Path.Combine(dir, "wizard.db3");
			string cwd = Environment.CurrentDirectory;
			// Saved because the working folder and environment belong to the whole process; the
			// finally block restores them.
			string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			List<string> dialogs = new List<string>();
			// Answers every dialog with Yes (the one expected asks whether to create the database).
			Timer answer = new Timer();
			answer.Interval = 200;
			answer.Tick += delegate
			{
				// A copy of OpenForms is walked because setting DialogResult closes a modal form
				// and so changes the collection; each dialog title is kept for the final check.
				foreach (Form f in new ArrayList(System.Windows.Forms.Application.OpenForms))
					if (f.Modal)
					{
						dialogs.Add(f.Text);
						f.DialogResult = DialogResult.Yes;
					}
			};
			// With XDG_CONFIG_HOME and the working folder set to dir, the wizard's own settings
			// file lands in dir/ixneVio/ixneVio.Configure.xml and the config files land in dir.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
			Environment.CurrentDirectory = dir;
			try
			{
				using (WizardMain wizard = new WizardMain())
				{
					wizard.Show();
					answer.Start();
					Next(wizard);
					((ComboBoxEdit)wizard.GetStep("SelectDBTypeStep").Controls.Find("_cbxType", true)[0]).SelectedIndex = 1;
					Next(wizard);
					wizard.GetStep("SetConnectionSQLite").Controls.Find("_txtDatabase", true)[0].Text = db;
					Next(wizard);
					// The step reads the schema beside the running executable, here the test host.
					typeof(SetMetadataStep).GetField("_dbDDL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard.GetStep("SetMetadataStep"),
						Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbSchema.sqlite.SQL"));
					// Metadata, sample data, templates (none), config files, finish.
					for (int i = 0; i < 5; i++)
						Next(wizard);
				}
			}
			finally
			{
				// Runs even when a step throws, so the timer stops and other tests see the
				// original folder and environment.
				answer.Dispose();
				Environment.CurrentDirectory = cwd;
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
			}
			// Exactly one modal dialog, titled ixneVio DB-Info, may have appeared.
			Assert.Equal(new string[] { "ixneVio DB-Info" }, dialogs.ToArray());
			AssertAdmin(Open(db));
			foreach (string file in ConfigFiles)
				Assert.Equal("Data Source=" + db + ";New=False;Compress=False;Version=3;", Setting(Path.Combine(dir, file), "ixneVio.ConnectionString"));
			Assert.True(File.Exists(Path.Combine(dir, "ixneVio/ixneVio.Configure.xml")));
		}
	}
}
