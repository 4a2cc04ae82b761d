using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Quavito.Eva.Core;
using Quavito.Eva.Gui.Adapters;
using ixneVio.BaseLib;
using ixneVio.GuiApi;
using ixneVio.GuiControls;

namespace ixneVio.WinClient
{
	/// <summary>
	/// The ixneVio client: logs on to the server of ixneVio.WinClient.exe.config, shows the objects
	/// of the session's node as a tree on the left and the view of the selected object (or of the
	/// selected collection) in a HostingControl on the right. Views that other views ask for
	/// (GuiContext.OnRequestObjectView) and navigation targets (OnNavigateTo) open there too.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Data types whose view does not follow the "&lt;Type&gt;ViewControl" naming.
		/// </summary>
		private static readonly string[,] ViewNames = {
			{ "CoreChannel", "ChannelViewControl" },
			{ "CoreEventListener", "EventListenerViewControl" },
			{ "EntityAnalyzer", "AnalyzerViewControl" },
			{ "EntityContainerizer", "ContainerizerViewControl" },
			{ "Message", "MessageEditorViewControl" },
			{ "MessageBox", "MessageGridControl" },
			{ "MapDef", "MapEditorControl" },
			{ "JobDef", "JobViewDefinerControl" },
			{ "LookupTableType", "LookupTableTypeControl" },
			{ "VariableDefinition", "Controls.VariableDefinitionViewControl" },
			{ "VariableInstance", "Controls.VariableInstanceViewControl" },
			{ "Reports", "Controls.NewReportViewer" } };

		/// <summary>
		/// Collection fields of the node that have a grid of their own (on the node).
		/// </summary>
		private static readonly string[,] GridNames = {
			{ "Channels", "ChannelGridControl" },
			{ "Jobs", "JobDefGridControl" },
			{ "LookupTableTypes", "LookupTableTypeGridControl" },
			{ "Mappings", "MapDefGridControl" },
			{ "MessageBoxes", "MessageBoxGridControl" },
			{ "ProcessInstances", "ProcessInstanceGridControl" },
			{ "ScheduleEvents", "ScheduleEventGridControl" },
			{ "Users", "UserGridControl" } };

		private GuiControlContext _context;
		private TreeView _tvObjects;
		private Splitter _splitter;
		private Panel _pnlView;
		private Quavito.Eva.Gui.View _vwApplication;
		private TreeViewAdapter _tvaObjects;
		private System.ComponentModel.IContainer components;

		public MainForm(GuiControlContext context)
		{
			_context = context;
			ApplicationSpace.DefaultApplicationSpace = _context.AppSpace;
			InitializeComponent();
			_context.MyContainer = _pnlView;
			_context.OnRequestObjectView += new RequestObjectViewHandler(Context_OnRequestObjectView);
			_context.OnNavigateTo += new NavigationHandler(Context_OnNavigateTo);
			this.Text = "ixneVio - " + _context.Session.UserName + "@" + _context.Session.NodeName;
			using (_context.App.ReadTransaction())
			{
				_vwApplication.DataInstance = _context.App;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tvObjects = new TreeView();
			this._splitter = new Splitter();
			this._pnlView = new Panel();
			this._vwApplication = new Quavito.Eva.Gui.View(this.components);
			this._tvaObjects = new TreeViewAdapter();
			((System.ComponentModel.ISupportInitialize)(this._vwApplication)).BeginInit();
			this.SuspendLayout();
			this._tvObjects.Dock = DockStyle.Left;
			this._tvObjects.HideSelection = false;
			this._tvObjects.Name = "_tvObjects";
			this._tvObjects.Width = 240;
			this._tvObjects.AfterSelect += new TreeViewEventHandler(_tvObjects_AfterSelect);
			this._splitter.Dock = DockStyle.Left;
			this._pnlView.Dock = DockStyle.Fill;
			this._pnlView.Name = "_pnlView";
			this._vwApplication.Adapters.Add(this._tvaObjects);
			this._vwApplication.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwApplication.DataType = typeof(ixneVio.Data.Application);
			this._vwApplication.Description = "Application view";
			this._vwApplication.HostingControl = this;
			this._tvaObjects.Component = this._tvObjects;
			this._tvaObjects.CommandCreationStrategy = new TreeCommandCreationStrategyMetaField(this._tvaObjects);
			this._tvaObjects.Field = "Node";
			this._tvaObjects.ShowRootReference = true;
			this.ClientSize = new System.Drawing.Size(960, 640);
			this.Controls.Add(this._pnlView);
			this.Controls.Add(this._splitter);
			this.Controls.Add(this._tvObjects);
			this.Name = "MainForm";
			((System.ComponentModel.ISupportInitialize)(this._vwApplication)).EndInit();
			this.ResumeLayout(false);
		}

		public GuiControlContext Context
		{
			get { return _context; }
		}

		/// <summary>
		/// Finds the view of a data type: the name of the table above or "&lt;Type&gt;ViewControl",
		/// tried for the type and then its base types; DefaultClassViewControl where none exists.
		/// </summary>
		public static Type GetViewType(Type dataType)
		{
			for (Type t = dataType; t != null && t != typeof(object); t = t.BaseType)
			{
				string name = t.Name + "ViewControl";
				for (int i = 0; i < ViewNames.GetLength(0); i++)
					if (ViewNames[i, 0] == t.Name) name = ViewNames[i, 1];
				Type vt = PluginManager.GetTypeByName("ixneVio.GuiControls." + name);
				if (vt != null && typeof(ixneVio.GuiApi.ViewControl).IsAssignableFrom(vt))
					return vt;
			}
			return typeof(DefaultClassViewControl);
		}

		/// <summary>
		/// Opens the view of an object in the hosting control.
		/// </summary>
		public ixneVio.GuiApi.ViewControl ShowObject(object instance)
		{
			ixneVio.GuiApi.ViewControl vc = (ixneVio.GuiApi.ViewControl)Activator.CreateInstance(GetViewType(instance.GetType()));
			_context.ShowControl(vc, instance);
			return vc;
		}

		/// <summary>
		/// Opens the grid of a collection field of owner (e.g. the Partners of the node): the
		/// field's own grid where the table above names one, else DefaultGridControl.
		/// </summary>
		public ixneVio.GuiApi.ViewControl ShowCollection(object owner, string field)
		{
			for (int i = 0; i < GridNames.GetLength(0); i++)
			{
				if (GridNames[i, 0] == field && owner is ixneVio.Data.Node)
				{
					ixneVio.GuiApi.ViewControl grid = (ixneVio.GuiApi.ViewControl)PluginManager.CreateInstance("ixneVio.GuiControls." + GridNames[i, 1]);
					_context.ShowControl(grid, owner);
					return grid;
				}
			}
			DefaultGridControl vc = new DefaultGridControl();
			vc.MainView.DataType = owner.GetType();
			vc.SelectedField = field;
			_context.ShowControl(vc, owner);
			return vc;
		}

		private void _tvObjects_AfterSelect(object sender, TreeViewEventArgs e)
		{
			INodeData data = e.Node == null ? null : e.Node.Tag as INodeData;
			if (data == null) return;
			if (data.Instance != null)
				ShowObject(data.Instance);
			else if (data.NodeType == NodeType.StructureNode)
				ShowCollection(data.Parent, data.ParentField.Name);
		}

		private void Context_OnRequestObjectView(object sender, RequestObjectViewArgs args)
		{
			ixneVio.GuiApi.ViewControl vc = (ixneVio.GuiApi.ViewControl)Activator.CreateInstance(GetViewType(args.ObjectType));
			if (!args.ShowModal)
			{
				_context.ShowControl(vc, args.Instance);
				return;
			}
			// A modal request opens its own window over the main one.
			GuiControlContext modal = new GuiControlContext();
			modal.Session = _context.Session;
			modal.AppSpace = _context.AppSpace;
			modal.App = _context.App;
			Form f = new DefaultHostingForm();
			modal.MyContainer = f;
			modal.ShowControl(vc, args.Instance);
			f.Visible = false;
			f.ShowDialog(this);
		}

		private void Context_OnNavigateTo(object sender, NavigationHandlerArgs args)
		{
			object target;
			using (_context.App.ReadTransaction())
			{
				target = Resolve(_context.App, args.Navigator);
			}
			if (target != null)
				ShowObject(target);
		}

		/// <summary>
		/// Walks the navigator's path from its root: a field name follows the reference, a
		/// selection "Field[Name=Value]" (or "Field[Value]") picks the element of the collection
		/// whose field (Name by default) has that value. Null where the path ends nowhere.
		/// </summary>
		public static object Resolve(Quavito.Eva.Core.Application app, ixneVio.ClassLib.ixneVioNavigator navigator)
		{
			object current = navigator.Root;
			foreach (ixneVio.ClassLib.ixneVioNavigator.NavItem item in navigator.Path)
			{
				if (current == null) return null;
				object value = app[current.GetType()].MetaFields[item.Name].GetValue(current);
				if (item.Type == ixneVio.ClassLib.ixneVioNavigator.NavItemType.Selection)
				{
					string field = "Name", wanted = item.Selection;
					int eq = wanted.IndexOf('=');
					if (eq >= 0)
					{
						field = wanted.Substring(0, eq).Trim();
						wanted = wanted.Substring(eq + 1).Trim().Trim('\'', '"');
					}
					object found = null;
					foreach (object element in (System.Collections.IEnumerable)value)
					{
						object v = app[element.GetType()].MetaFields[field].GetValue(element);
						if (v != null && v.ToString() == wanted) { found = element; break; }
					}
					value = found;
				}
				current = value;
			}
			return current;
		}

		/// <summary>
		/// Logs on as ixneVio.WinClient.exe.config says and registers the context menu commands.
		/// </summary>
		public static GuiControlContext Logon()
		{
			GuiControlContext context = new GuiControlContext();
			if (!context.Login())
				return null;
			EvaCommands.ConfigureMetaCommands(context);
			return context;
		}

		[STAThread]
		public static int Main(string[] args)
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			PluginManager.Initialize();
			System.Windows.Forms.Application.EnableVisualStyles();
			GuiControlContext context = Logon();
			if (context == null)
			{
				MessageBox.Show("Logon failed.", "ixneVio");
				return 1;
			}
			System.Windows.Forms.Application.Run(new MainForm(context));
			context.Session.Logoff();
			return 0;
		}
	}
}
