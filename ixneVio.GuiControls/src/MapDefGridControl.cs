/*
 * Shows a node's mapping definitions in a read-only, multi-select grid and lets the user import
 * and export them as map files. The grid adapter binds the grid to the node's Mappings field and,
 * when asked for commands, supplies an export command. Import stores each chosen file as a new
 * mapping inside a write transaction, and export saves each selected row's mapping to a folder
 * inside a read transaction. The toolbar is exposed so a host can merge it.
 */
namespace ixneVio.GuiControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Quavito.Eva.Gui;
	using Quavito.Eva.Gui.Adapters;
	using Quavito.Eva.Gui.XtraAdapters;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using ixneVio.BaseLib;
	using ixneVio.ClassLib.Maps;
	using ixneVio.Data;
	using MessageBox = System.Windows.Forms.MessageBox;
	using ixneVio.GuiApi;
	using ixneVio.ClassLib;
	using ixneVio.GuiControls.Commands;
	using Quavito.Eva.Core;
	using ixneVio.Api;


	/// <summary>
	/// Control for editing Mappings.
	/// </summary>
	public class MapDefGridControl : ixneVio.GuiApi.ViewControl
	{

		#region declarations

		private DevExpress.XtraGrid.GridControl _grdMapDefs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpMapDefs;
		private BarManager _barMan;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private Bar _toolBar;
		private BarButtonItem biImport;
		private BarButtonItem biExport;
		private ImageList _imlBars;
		private System.Windows.Forms.OpenFileDialog _ofdMaps;
		private System.Windows.Forms.FolderBrowserDialog _fbdMaps;
		private BarButtonItem biRunMap;
		private System.ComponentModel.IContainer components;

		#endregion

		#region constructor

		/// <summary>
		/// Constructs the control.
		/// </summary>
		public MapDefGridControl()
		{
			InitializeComponent();
		}

		#endregion

		#region cleanup

		/// <summary>
		/// Disposes of all resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region designer-generated code

		/// <summary>
		/// Required method for component initialization.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapDefGridControl));
			this._grdMapDefs = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._adpMapDefs = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._barMan = new DevExpress.XtraBars.BarManager();
			this._toolBar = new DevExpress.XtraBars.Bar();
			this.biImport = new DevExpress.XtraBars.BarButtonItem();
			this.biExport = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this._imlBars = new System.Windows.Forms.ImageList(this.components);
			this.biRunMap = new DevExpress.XtraBars.BarButtonItem();
			this._ofdMaps = new System.Windows.Forms.OpenFileDialog();
			this._fbdMaps = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdMapDefs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._barMan)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpMapDefs);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			// 
			// _grdMapDefs
			// 
			this._grdMapDefs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grdMapDefs.EmbeddedNavigator.Name = "";
			this._grdMapDefs.Location = new System.Drawing.Point(0, 26);
			this._grdMapDefs.MainView = this.gridView1;
			this._grdMapDefs.Name = "_grdMapDefs";
			this._grdMapDefs.Size = new System.Drawing.Size(576, 214);
			this._grdMapDefs.TabIndex = 0;
			this._grdMapDefs.Text = "Mappings";
			this._grdMapDefs.DoubleClick += new System.EventHandler(this._grdMapDefs_DoubleClick);
			// 
			// gridView1
			// 
			this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridView1.GridControl = this._grdMapDefs;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// _adpMapDefs
			// 
			this._adpMapDefs.AutoBestFit = true;
			this._adpMapDefs.Component = this._grdMapDefs;
			this._adpMapDefs.EnableDynamicStyles = false;
			this._adpMapDefs.Field = "Mappings";
			this._adpMapDefs.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this._adpMapDefs_CommandCollection);
			// 
			// _barMan
			// 
			this._barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._toolBar});
			this._barMan.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94"))});
			this._barMan.DockControls.Add(this.barDockControlTop);
			this._barMan.DockControls.Add(this.barDockControlBottom);
			this._barMan.DockControls.Add(this.barDockControlLeft);
			this._barMan.DockControls.Add(this.barDockControlRight);
			this._barMan.Form = this;
			this._barMan.Images = this._imlBars;
			this._barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biImport,
            this.biExport,
            this.biRunMap});
			this._barMan.MaxItemId = 3;
			// 
			// _toolBar
			// 
			this._toolBar.BarName = "ToolBar";
			this._toolBar.DockCol = 0;
			this._toolBar.DockRow = 0;
			this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.biImport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.biExport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu)});
			this._toolBar.Text = "ToolBar";
			// 
			// biImport
			// 
			this.biImport.Caption = "Import Maps";
			this.biImport.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
			this.biImport.Id = 0;
			this.biImport.ImageIndex = 1;
			this.biImport.Name = "biImport";
			this.biImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			this.biImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImport_ItemClick);
			// 
			// biExport
			// 
			this.biExport.Caption = "Export Maps";
			this.biExport.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
			this.biExport.Id = 1;
			this.biExport.ImageIndex = 1;
			this.biExport.Name = "biExport";
			this.biExport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			this.biExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExport_ItemClick);
			// 
			// _imlBars
			// 
			this._imlBars.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imlBars.ImageStream")));
			this._imlBars.TransparentColor = System.Drawing.Color.Transparent;
			this._imlBars.Images.SetKeyName(0, "");
			this._imlBars.Images.SetKeyName(1, "");
			// 
			// biRunMap
			// 
			this.biRunMap.Caption = "Run Map";
			this.biRunMap.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
			this.biRunMap.Id = 2;
			this.biRunMap.ImageIndex = 2;
			this.biRunMap.Name = "biRunMap";
			// 
			// _ofdMaps
			// 
			this._ofdMaps.DefaultExt = "eMap";
			this._ofdMaps.Filter = "ixneVio Maps|*.eMap";
			this._ofdMaps.InitialDirectory = ".";
			this._ofdMaps.Multiselect = true;
			this._ofdMaps.RestoreDirectory = true;
			this._ofdMaps.Title = "Select Maps to import";
			// 
			// _fbdMaps
			// 
			this._fbdMaps.Description = "Select folder to save selected Maps to";
			this._fbdMaps.SelectedPath = "./Templates";
			// 
			// MapDefGridControl
			// 
			this.Controls.Add(this._grdMapDefs);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MapDefGridControl";
			this.Size = new System.Drawing.Size(576, 240);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdMapDefs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._barMan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region events

		private void _grdMapDefs_DoubleClick(object sender, EventArgs e)
		{
		}


		private void biImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (this._ofdMaps.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			foreach (string file in this._ofdMaps.FileNames)
			{
				// Each file has its own try and transaction, so a failing file is reported and
				// skipped while earlier imports stay committed and later files are still tried.
				try
				{
					Mapping map = LazySerializer.Deserialize(file) as Mapping;

					Node node = this.DataInstance as Node;

					using (ITransaction trans = node.Application.WriteTransaction())
					{
						MapDef def = node.CreateMapping();
						def.Mapping = map;
						def.SaveMapping();
						trans.Commit();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}


		private void biExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The folder is asked for before the selection is checked, so with no rows selected
			// the user can pick a folder and nothing is written.
			if (this._fbdMaps.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;


			DevExpress.XtraGrid.Views.Grid.GridView gv = this.gridView1;


			int[] selection = gv.GetSelectedRows();
			if (selection == null || selection.Length == 0)
				return;


			// One try covers every row, so the first failure shows its message and stops the rows
			// after it, while files already written remain.
			try
			{
				using (this.view.Application.ReadTransaction())
				{
					foreach (int row in selection)
					{
						MapDef map = gv.GetRow(row) as MapDef;
						// A map named Orders, for example, is written as Orders.emap in the chosen
						// folder.
						string filename = map.Name + ".emap";

						LazySerializer.Serialize(this._fbdMaps.SelectedPath + "/" + filename, map.Mapping);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Raised by the grid adapter when it gathers commands, this adds an export command built
		/// for the MapDef metaclass of the adapter's application.
		/// </summary>
		private void _adpMapDefs_CommandCollection(object sender, CommandCollectionEventArgs e)
		{
			IMetaClass mc = e.Adapter.Application[typeof(MapDef)];

			e.Commands.Add(new ExportMapFromGridCommand(mc));
		}

		#endregion

		#region MergedDevExControl Members
		/// <summary>
		/// Returns the bar docked at the top of this control, so a host can merge its Import and
		/// Export items into its own bars.
		/// </summary>
		public override DevExpress.XtraBars.Bar MergeToolBar
		{
			get
			{
				return this._toolBar;
			}
		}
		#endregion


	}
}
