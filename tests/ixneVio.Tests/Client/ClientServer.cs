using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ixneVio.Client;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Jobs;
using ixneVio.Data;
using ixneVio.GuiControls;
using ixneVio.Server;
using ixneVio.WinClient;
using Quavito.Eva.Core;
using Application = ixneVio.Data.Application;
using MessageBox = ixneVio.Data.MessageBox;

namespace ixneVio.Tests.Client
{
	/// <summary>
	/// One server on 127.0.0.1 for all client tests, over a new SQLite database with the node
	/// "System", the user Admin and the objects the views open on; the client logs on to it as
	/// ixneVio.WinClient does.
	/// </summary>
	internal static class ClientServer
	{
		internal const string Adapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
		private static ServerApp _server;
		private static MainForm _form;
		internal static string ConnectionString;

		internal static MainForm Form
		{
			get
			{
				if (_form == null)
				{
					Start();
					GuiControlContext context = MainForm.Logon();
					Assert(context != null, "logon failed");
					_form = new MainForm(context);
					_form.Show();
					System.Windows.Forms.Application.DoEvents();
				}
				return _form;
			}
		}

		private static void Assert(bool ok, string what)
		{
			if (!ok) throw new InvalidOperationException(what);
		}

		private static void Start()
		{
			ConnectionString = Tests.Data.DataSchemaTests.NewDatabase();
			Application app = Tests.Data.DataSchemaTests.Open(ConnectionString);
			using (ITransaction tx = app.WriteTransaction())
			{
				Node node = (Node)app.CreateInstance(typeof(Node));
				node.Name = "System";
				User user = node.CreateUser();
				user.Name = "Admin";
				user.Password = "Password";
				AccessRight right = (AccessRight)app.CreateInstance(typeof(AccessRight));
				right.User = user;
				right.Node = node;
				node.CreateTradingPartner().Name = "ACME";
				node.CreateTradingPartner().Name = "Initech";
				MessageBox box = node.CreateMessageBox();
				box.Name = "In";
				box.CreateMessage().Subject = "Order 1";
				CoreChannel channel = node.CreateChannel(typeof(HarddiskReceiveChannel));
				channel.Name = "in";
				channel.MessageBox = box;
				((HarddiskReceiveChannel)channel.Channel).InputPath = Path.GetTempPath();
				Job job = new Job("Cleanup");
				RemoveTasks step = new RemoveTasks();
				job.AddItem(step);
				job.AddOutPointer(new WorkflowPointer("RunHandler", job.FindOutDescriptor(typeof(RunHandler)), step.FindInDescriptor(typeof(RunHandler))));
				JobDef jd = node.CreateJobDef();
				jd.Job = job;
				jd.Owner = user;
				jd.SaveJob();
				tx.Commit();
			}
			ServerConfig.ConnectionString = ServerConfig.ClientConnectionString = ConnectionString;
			ServerConfig.ConnectionAdapter = ServerConfig.ClientConnectionAdapter = Adapter;
			ServerConfig.MessageStorePath = Path.Combine(Path.GetTempPath(), "ixstore" + Guid.NewGuid().ToString("N"));
			ServerConfig.RemotingPort = new Random().Next(20000, 40000);
			_server = new ServerApp();
			_server.Start();
			ClientConfig.ServerURL = "tcp://127.0.0.1:" + ServerConfig.RemotingPort + "/" + ServerConfig.RemotingUri;
			ClientConfig.AutoUser = "Admin";
			ClientConfig.AutoPass = "Password";
		}

		internal static void Stop()
		{
			if (_form != null)
				_form.Dispose();
			if (_server != null)
				_server.Stop();
			_form = null;
			_server = null;
		}

		/// <summary>
		/// The object of type t named name, read in the client's application.
		/// </summary>
		internal static object Find(Type t, string name)
		{
			Application app = Form.Context.App;
			using (app.ReadTransaction())
			{
				Quavito.Goma.Query q = app.CreateQuery(t);
				q.Criterion = q.Field("Name") == name;
				return q.Execute()[0];
			}
		}

		/// <summary>
		/// Clicks the bar item held in the field of owner, as the user clicks it: on the toolbar
		/// button or menu entry that shows its caption.
		/// </summary>
		internal static void Click(Control owner, string field)
		{
			StripItems(owner, field)[0].PerformClick();
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// The toolbar buttons or menu entries of owner's bars that show the bar items held in the
		/// fields, found in one pass (opening a menu makes its entries anew).
		/// </summary>
		internal static ToolStripItem[] StripItems(Control owner, params string[] fields)
		{
			string[] captions = Array.ConvertAll(fields, f => Field<DevExpress.XtraBars.BarItem>(owner, f).Caption);
			ToolStripItem[] found = new ToolStripItem[fields.Length];
			foreach (ToolStrip strip in Strips(owner))
				Find(strip.Items, captions, found);
			if (Array.IndexOf(found, null) >= 0)
				throw new InvalidOperationException("No toolbar button or menu entry shows " + fields[Array.IndexOf(found, null)]);
			return found;
		}

		private static System.Collections.Generic.IEnumerable<ToolStrip> Strips(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is ToolStrip) yield return (ToolStrip)c;
				foreach (ToolStrip s in Strips(c)) yield return s;
			}
		}

		private static void Find(ToolStripItemCollection items, string[] captions, ToolStripItem[] found)
		{
			foreach (ToolStripItem item in items)
			{
				int i = Array.IndexOf(captions, item.Text);
				if (i >= 0 && found[i] == null) found[i] = item;
			}
			foreach (ToolStripItem item in items)
			{
				ToolStripDropDownItem menu = item as ToolStripDropDownItem;
				// a menu the bar has no room to place can't be opened
				if (menu == null || menu.Placement == ToolStripItemPlacement.None || Array.IndexOf(found, null) < 0) continue;
				menu.ShowDropDown();
				Find(menu.DropDownItems, captions, found);
				menu.HideDropDown();
			}
		}

		/// <summary>
		/// A designer field of a view, e.g. its grid or toolbar button.
		/// </summary>
		internal static T Field<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Clicks the middle of a cell as the user does: the mouse messages go to the cells.
		/// </summary>
		internal static void ClickCell(DataGridView cells, int column, int row)
		{
			Rectangle r = cells.GetCellDisplayRectangle(column, row, false);
			foreach (int msg in new int[] { 0x201, 0x202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP
				WndProc.Invoke(cells, new object[] { System.Windows.Forms.Message.Create(cells.Handle, msg, (IntPtr)(0x202 - msg), (IntPtr)((r.Y + r.Height / 2) << 16 | (r.X + r.Width / 2))) });
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Types text ("\r" for Enter) as the user does: the key messages go to the focused control
		/// of the client as the message loop hands them on.
		/// </summary>
		internal static void TypeKeys(string text)
		{
			foreach (char ch in text)
				foreach (int msg in new int[] { 0x100, 0x102, 0x101 }) // WM_KEYDOWN, WM_CHAR, WM_KEYUP
				{
					Control focused = Form;
					for (Control inner = focused; inner != null; )
					{
						focused = inner;
						inner = null;
						foreach (Control c in focused.Controls)
							if (c.ContainsFocus) inner = c;
					}
					System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(focused.Handle, msg, (IntPtr)(msg == 0x102 ? ch : char.ToUpper(ch)), IntPtr.Zero);
					if (!focused.PreProcessMessage(ref m))
						WndProc.Invoke(focused, new object[] { m });
				}
			System.Windows.Forms.Application.DoEvents();
		}

		private static readonly System.Reflection.MethodInfo WndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

		/// <summary>
		/// Types text into an editor and leaves it for the object tree, as the user does.
		/// </summary>
		internal static void Type(Control editor, string text)
		{
			editor.Focus();
			editor.Text = text;
			Field<TreeView>(Form, "_tvObjects").Focus();
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// The object of type t named name, or what is read of it, in a new application on the
		/// database, so only what was saved is seen.
		/// </summary>
		internal static object Saved(Type t, string name, Func<object, object> what = null)
		{
			Application app = Tests.Data.DataSchemaTests.Open(ConnectionString);
			using (app.ReadTransaction())
			{
				Quavito.Goma.Query q = app.CreateQuery(t);
				q.Criterion = q.Field("Name") == name;
				Quavito.Eva.Core.Persistence.IQuerySet r = q.Execute();
				return r.Count == 0 ? null : what == null ? r[0] : what(r[0]);
			}
		}

		/// <summary>
		/// Answers the dialogs a command opens while it runs, as the user does: a file dialog
		/// gets the file name, every dialog is closed by its default button.
		/// </summary>
		internal static IDisposable AnswerDialogs(string file)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form f in System.Windows.Forms.Application.OpenForms)
				{
					if (!f.Modal || f.AcceptButton == null) continue;
					foreach (Control c in f.Controls)
						if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
					f.AcceptButton.PerformClick();
					return;
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Runs the context menu command of the given type registered on the class of target, or
		/// on its field when one is named.
		/// </summary>
		internal static void Execute(Type command, object target, string field = null)
		{
			Application app = Form.Context.App;
			IMetaClass mc = app[target.GetType()];
			foreach (Quavito.Services.Commands.ICommand c in field == null ? mc.DefinedCommands : mc.MetaFields[field].DefinedCommands)
			{
				if (c.GetType() == command)
				{
					c.Execute(new Quavito.Services.Commands.CommandContext(app, target));
					return;
				}
			}
			throw new InvalidOperationException(command.Name + " is not registered");
		}

		internal static T Control<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}
	}
}
