/*
 * Shows a data object in a single-record vertical grid by first wrapping it in a PropertyEditor.
 * The inherited view is set up for PropertyEditor data. One adapter binds the grid to that type's
 * Instances field, with dynamic types on and creating or deleting turned off.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Resources;

using Quavito.Eva;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

using ixneVio.Data;
using ixneVio.GuiApi;


namespace ixneVio.GuiControls
{
    public class DefaultClassViewControl : ixneVio.GuiApi.DynamicViewControl
	{
        private DevExpress.XtraVerticalGrid.VGridControl _vgrid;
        private Quavito.Eva.Gui.XtraAdapters.VerticalGridAdapter verticalGridAdapter1;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow1;
        private System.ComponentModel.IContainer components;

        public DefaultClassViewControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this._vgrid = new DevExpress.XtraVerticalGrid.VGridControl();
            this.categoryRow1 = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.verticalGridAdapter1 = new Quavito.Eva.Gui.XtraAdapters.VerticalGridAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vgrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.verticalGridAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.PropertyEditor);
            this.view.Description = "PropertyEditor view";
            // 
            // _vgrid
            // 
            this._vgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._vgrid.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this._vgrid.Location = new System.Drawing.Point(0, 0);
            this._vgrid.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this._vgrid.LookAndFeel.UseDefaultLookAndFeel = false;
            this._vgrid.LookAndFeel.UseWindowsXPTheme = false;
            this._vgrid.Name = "_vgrid";
            this._vgrid.RecordWidth = 200;
            this._vgrid.RowHeaderWidth = 200;
            this._vgrid.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryRow1});
            this._vgrid.Size = new System.Drawing.Size(432, 288);
            this._vgrid.Styles.AddReplace("RowHeaderPanel", new DevExpress.Utils.ViewStyleEx("RowHeaderPanel", "DotNetStyleCreator", "", true, true, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlText, System.Drawing.Color.LightGray, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal));
            this._vgrid.TabIndex = 0;
            this._vgrid.Text = "vGridControl1";
            this._vgrid.ViewOptions = ((DevExpress.XtraVerticalGrid.ViewOptionsFlags)(1902));
            // 
            // categoryRow1
            // 
            this.categoryRow1.Name = "categoryRow1";
            // 
            // verticalGridAdapter1
            // 
            this.verticalGridAdapter1.AllowCreate = false;
            this.verticalGridAdapter1.AllowDelete = false;
            this.verticalGridAdapter1.Component = this._vgrid;
            this.verticalGridAdapter1.DynamicTypes = true;
            this.verticalGridAdapter1.Field = "Instances";
            this.verticalGridAdapter1.Label = this._vgrid;
            // 
            // DefaultClassViewControl
            // 
            this.Controls.Add(this._vgrid);
            this.Name = "DefaultClassViewControl";
            this.Size = new System.Drawing.Size(432, 288);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vgrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}

        public override object DataInstance
        {
            get
            {
                return base.DataInstance;
            }
            set
            {
                // Null, or an instance whose exact type is PropertyEditor, passes straight
                // through. Any other object, including a subclass, is wrapped: the application
                // context creates a PropertyEditor with that object as its sole constructor
                // argument. If the created object is not a PropertyEditor, the as cast yields
                // null.
                if (value != null && value.GetType() != typeof(ixneVio.Data.PropertyEditor))
                {
                    value = this.Context.App.CreateInstance(typeof(ixneVio.Data.PropertyEditor), new object[] { value }) as ixneVio.Data.PropertyEditor;
                }
                base.DataInstance = value;
            }
        }

	}
}
