/*
 * Edits one LookupTableType with a name text box and a value-provider button editor, each linked
 * to its label by an adapter on the base view, above a grid bound to the LookupTables field. All
 * three adapters are added to the view inside its BeginInit/EndInit bracket, and their Component
 * and Field are set before that bracket closes.
 */
namespace ixneVio.GuiControls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ixneVio.Data;
	using ixneVio.ClassLib;
	using ixneVio.GuiApi;
	using Quavito.Eva.Gui;
	using ViewControl = ixneVio.GuiApi.ViewControl;

	/// <summary>
	/// Summary description for LookupTableTypeControl.
	/// </summary>
	public class LookupTableTypeControl : ViewControl
	{
		private System.Windows.Forms.Label _lbName;
		private DevExpress.XtraEditors.TextEdit _txName;
		private System.Windows.Forms.Label _lbProvider;
		private DevExpress.XtraEditors.ButtonEdit _beValueProvider;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpProvider;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl _gcLookupTables;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;

		/// <summary>
		/// InitializeComponent never assigns this field, so Dispose finds it null and only the base
		/// dispose runs.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LookupTableTypeControl()	{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this._lbName = new System.Windows.Forms.Label();
			this._txName = new DevExpress.XtraEditors.TextEdit();
			this._lbProvider = new System.Windows.Forms.Label();
			this._beValueProvider = new DevExpress.XtraEditors.ButtonEdit();
			this._adpProvider = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._gcLookupTables = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beValueProvider.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gcLookupTables)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpProvider);
			this.view.Adapters.Add(this._adpName);
			this.view.Adapters.Add(this.gridControlAdapter1);

			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.LookupTableType);
			this.view.Description = "LookupTableType view";
			// 
			// _lbName
			// 
			this._lbName.Location = new System.Drawing.Point(16, 16);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(72, 16);
			this._lbName.TabIndex = 0;
			this._lbName.Text = "Name:";
			// 
			// _txName
			// 
			this._txName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._txName.EditValue = "textEdit1";
			this._txName.Location = new System.Drawing.Point(104, 16);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(372, 20);
			this._txName.TabIndex = 1;
			// 
			// _lbProvider
			// 
			this._lbProvider.Location = new System.Drawing.Point(16, 48);
			this._lbProvider.Name = "_lbProvider";
			this._lbProvider.Size = new System.Drawing.Size(80, 16);
			this._lbProvider.TabIndex = 2;
			this._lbProvider.Text = "ValueProvider:";
			// 
			// _beValueProvider
			// 
			this._beValueProvider.EditValue = "buttonEdit1";
			this._beValueProvider.Location = new System.Drawing.Point(104, 48);
			this._beValueProvider.Name = "_beValueProvider";
			this._beValueProvider.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													  new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beValueProvider.Size = new System.Drawing.Size(248, 20);
			this._beValueProvider.TabIndex = 3;
			// 
			// _adpProvider
			// 
			this._adpProvider.Component = this._beValueProvider;
			this._adpProvider.Field = "ValueProvider";

			this._adpProvider.Label = this._lbProvider;
			// 
			// _adpName
			// 
			this._adpName.Component = this._txName;
			this._adpName.Field = "Name";

			this._adpName.Label = this._lbName;

			// 
			// _gcLookupTables
			// 
			this._gcLookupTables.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			// 
			// 
			// 
			this._gcLookupTables.EmbeddedNavigator.Name = "";
			this._gcLookupTables.Location = new System.Drawing.Point(8, 88);
			this._gcLookupTables.MainView = this.gridView1;
			this._gcLookupTables.Name = "_gcLookupTables";
			this._gcLookupTables.Size = new System.Drawing.Size(472, 248);
			this._gcLookupTables.TabIndex = 4;
			this._gcLookupTables.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcLookupTables;
			this.gridView1.Name = "gridView1";
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gcLookupTables;
			this.gridControlAdapter1.Field = "LookupTables";
			// 
			// LookupTableTypeControl
			// 
			this.Controls.Add(this._gcLookupTables);
			this.Controls.Add(this._beValueProvider);
			this.Controls.Add(this._lbProvider);
			this.Controls.Add(this._txName);
			this.Controls.Add(this._lbName);
			this.Name = "LookupTableTypeControl";
			this.Size = new System.Drawing.Size(488, 344);
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beValueProvider.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gcLookupTables)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this.EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
