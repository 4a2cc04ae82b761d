/*
 * Edits a CounterDef object using only designer-generated setup. Seven adapters bind fields of the
 * data instance to editors: Name, FirstValue, Max and Increment to text boxes, OverflowHandling to
 * a combo box, Public to a check box and Values to a grid. The field editors sit in a panel docked
 * to the top, and the grid sits in a panel that fills the rest. A horizontal splitter is also
 * docked to the top, and DockPadding of 10 keeps a margin around all of them.
 */
namespace ixneVio.GuiControls
{
	using System;
	using Quavito.Eva.Gui;
	using ixneVio.Data;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
  
	/// <summary>
	/// CounterDefViewControl
	/// </summary>
	public class CounterDefViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.Panel _pnCounterDef;
		private System.Windows.Forms.Panel _pnCounterDetail;
		private System.Windows.Forms.Splitter _spCounterDetail;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Label _lblFirstValue;
		private System.Windows.Forms.Label _lblIncrement;
		private System.Windows.Forms.Label _lblMax;
		private DevExpress.XtraEditors.TextEdit _teName;
		private DevExpress.XtraEditors.TextEdit _teFirstValue;
		private DevExpress.XtraEditors.TextEdit _teMax;
		private DevExpress.XtraEditors.TextEdit _teIncrement;
		private System.Windows.Forms.Label _lblOverflow;
		private DevExpress.XtraEditors.ComboBoxEdit _cbeOverflow;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter4;
		private DevExpress.XtraEditors.CheckEdit _chePublic;
		/// <summary>
		/// Uses the check box itself as its label, so _lblPublic is not tied to the Public field.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
		/// <summary>
		/// Shows the CounterDef's Values field through gridControlAdapter1, with gridView1 as its
		/// main view.
		/// </summary>
		private DevExpress.XtraGrid.GridControl _gcCounterValue;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private System.Windows.Forms.Label _lblPublic;
		private System.ComponentModel.Container components = null;

		public CounterDefViewControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the components container only when disposing is true; base.Dispose runs in both
		/// cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pnCounterDef = new System.Windows.Forms.Panel();
			this._lblPublic = new System.Windows.Forms.Label();
			this._chePublic = new DevExpress.XtraEditors.CheckEdit();
			this._lblOverflow = new System.Windows.Forms.Label();
			this._cbeOverflow = new DevExpress.XtraEditors.ComboBoxEdit();
			this._teIncrement = new DevExpress.XtraEditors.TextEdit();
			this._teMax = new DevExpress.XtraEditors.TextEdit();
			this._teFirstValue = new DevExpress.XtraEditors.TextEdit();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this._lblMax = new System.Windows.Forms.Label();
			this._lblFirstValue = new System.Windows.Forms.Label();
			this._lblIncrement = new System.Windows.Forms.Label();
			this._lblName = new System.Windows.Forms.Label();
			this._pnCounterDetail = new System.Windows.Forms.Panel();
			this._gcCounterValue = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._spCounterDetail = new System.Windows.Forms.Splitter();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._pnCounterDef.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._chePublic.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeOverflow.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teIncrement.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teMax.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teFirstValue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
			this._pnCounterDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcCounterValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.Adapters.Add(this.textEditAdapter4);
			this.view.Adapters.Add(this.checkEditAdapter1);
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.CounterDef);
			this.view.Description = "CounterDef view";
			// 
			// _pnCounterDef
			// 
			this._pnCounterDef.Controls.Add(this._lblPublic);
			this._pnCounterDef.Controls.Add(this._chePublic);
			this._pnCounterDef.Controls.Add(this._lblOverflow);
			this._pnCounterDef.Controls.Add(this._cbeOverflow);
			this._pnCounterDef.Controls.Add(this._teIncrement);
			this._pnCounterDef.Controls.Add(this._teMax);
			this._pnCounterDef.Controls.Add(this._teFirstValue);
			this._pnCounterDef.Controls.Add(this._teName);
			this._pnCounterDef.Controls.Add(this._lblMax);
			this._pnCounterDef.Controls.Add(this._lblFirstValue);
			this._pnCounterDef.Controls.Add(this._lblIncrement);
			this._pnCounterDef.Controls.Add(this._lblName);
			this._pnCounterDef.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnCounterDef.Location = new System.Drawing.Point(10, 10);
			this._pnCounterDef.Name = "_pnCounterDef";
			this._pnCounterDef.Size = new System.Drawing.Size(612, 200);
			this._pnCounterDef.TabIndex = 0;
			// 
			// _lblPublic
			// 
			this._lblPublic.Location = new System.Drawing.Point(24, 166);
			this._lblPublic.Name = "_lblPublic";
			this._lblPublic.Size = new System.Drawing.Size(112, 22);
			this._lblPublic.TabIndex = 11;
			this._lblPublic.Text = "Public";
			this._lblPublic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _chePublic
			// 
			this._chePublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._chePublic.Location = new System.Drawing.Point(140, 167);
			this._chePublic.Name = "_chePublic";
			this._chePublic.Properties.Caption = "Public";
			this._chePublic.Size = new System.Drawing.Size(444, 19);
			this._chePublic.TabIndex = 6;
			// 
			// _lblOverflow
			// 
			this._lblOverflow.Location = new System.Drawing.Point(24, 135);
			this._lblOverflow.Name = "_lblOverflow";
			this._lblOverflow.Size = new System.Drawing.Size(112, 22);
			this._lblOverflow.TabIndex = 10;
			this._lblOverflow.Text = "Overflowhandling";
			this._lblOverflow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbeOverflow
			// 
			this._cbeOverflow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._cbeOverflow.EditValue = "OverflowHandling";
			this._cbeOverflow.Location = new System.Drawing.Point(140, 136);
			this._cbeOverflow.Name = "_cbeOverflow";
			this._cbeOverflow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbeOverflow.Properties.ImmediatePopup = true;
			this._cbeOverflow.Size = new System.Drawing.Size(444, 22);
			this._cbeOverflow.TabIndex = 5;
			// 
			// _teIncrement
			// 
			this._teIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._teIncrement.EditValue = "Increment";
			this._teIncrement.Location = new System.Drawing.Point(140, 105);
			this._teIncrement.Name = "_teIncrement";
			this._teIncrement.Size = new System.Drawing.Size(444, 22);
			this._teIncrement.TabIndex = 4;
			// 
			// _teMax
			// 
			this._teMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._teMax.EditValue = "Max";
			this._teMax.Location = new System.Drawing.Point(140, 74);
			this._teMax.Name = "_teMax";
			this._teMax.Size = new System.Drawing.Size(444, 22);
			this._teMax.TabIndex = 3;
			// 
			// _teFirstValue
			// 
			this._teFirstValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._teFirstValue.EditValue = "FirstValue";
			this._teFirstValue.Location = new System.Drawing.Point(140, 43);
			this._teFirstValue.Name = "_teFirstValue";
			this._teFirstValue.Size = new System.Drawing.Size(444, 22);
			this._teFirstValue.TabIndex = 2;
			// 
			// _teName
			// 
			this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._teName.EditValue = "Name";
			this._teName.Location = new System.Drawing.Point(140, 12);
			this._teName.Name = "_teName";
			this._teName.Size = new System.Drawing.Size(444, 22);
			this._teName.TabIndex = 1;
			// 
			// _lblMax
			// 
			this._lblMax.Location = new System.Drawing.Point(24, 73);
			this._lblMax.Name = "_lblMax";
			this._lblMax.Size = new System.Drawing.Size(112, 22);
			this._lblMax.TabIndex = 3;
			this._lblMax.Text = "Max";
			this._lblMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblMax.Click += new System.EventHandler(this.label3_Click);
			// 
			// _lblFirstValue
			// 
			this._lblFirstValue.Location = new System.Drawing.Point(24, 42);
			this._lblFirstValue.Name = "_lblFirstValue";
			this._lblFirstValue.Size = new System.Drawing.Size(112, 22);
			this._lblFirstValue.TabIndex = 2;
			this._lblFirstValue.Text = "FirstValue";
			this._lblFirstValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblIncrement
			// 
			this._lblIncrement.Location = new System.Drawing.Point(24, 104);
			this._lblIncrement.Name = "_lblIncrement";
			this._lblIncrement.Size = new System.Drawing.Size(112, 22);
			this._lblIncrement.TabIndex = 1;
			this._lblIncrement.Text = "Increment";
			this._lblIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblName
			// 
			this._lblName.Location = new System.Drawing.Point(24, 11);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(112, 22);
			this._lblName.TabIndex = 0;
			this._lblName.Text = "Name";
			this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pnCounterDetail
			// 
			this._pnCounterDetail.Controls.Add(this._gcCounterValue);
			this._pnCounterDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnCounterDetail.Location = new System.Drawing.Point(10, 210);
			this._pnCounterDetail.Name = "_pnCounterDetail";
			this._pnCounterDetail.Size = new System.Drawing.Size(612, 260);
			this._pnCounterDetail.TabIndex = 1;
			// 
			// _gcCounterValue
			// 
			this._gcCounterValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
											| System.Windows.Forms.AnchorStyles.Left) 
											| System.Windows.Forms.AnchorStyles.Right)));
			this._gcCounterValue.EmbeddedNavigator.Name = "";
			this._gcCounterValue.Location = new System.Drawing.Point(8, 16);
			this._gcCounterValue.MainView = this.gridView1;
			this._gcCounterValue.Name = "_gcCounterValue";
			this._gcCounterValue.Size = new System.Drawing.Size(600, 240);
			this._gcCounterValue.TabIndex = 0;
			this._gcCounterValue.Text = "Values";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcCounterValue;
			this.gridView1.Name = "gridView1";
			// 
			// _spCounterDetail
			// 
			this._spCounterDetail.Cursor = System.Windows.Forms.Cursors.HSplit;
			this._spCounterDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this._spCounterDetail.Location = new System.Drawing.Point(10, 210);
			this._spCounterDetail.Name = "_spCounterDetail";
			this._spCounterDetail.Size = new System.Drawing.Size(612, 6);
			this._spCounterDetail.TabIndex = 2;
			this._spCounterDetail.TabStop = false;
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbeOverflow;
			this.comboBoxEditAdapter1.Field = "OverflowHandling";
			this.comboBoxEditAdapter1.Label = this._lblOverflow;
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teName;
			this.textEditAdapter1.Field = "Name";
			this.textEditAdapter1.Label = this._lblName;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teFirstValue;
			this.textEditAdapter2.Field = "FirstValue";
			this.textEditAdapter2.Label = this._lblFirstValue;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._teMax;
			this.textEditAdapter3.Field = "Max";
			this.textEditAdapter3.Label = this._lblMax;
			// 
			// textEditAdapter4
			// 
			this.textEditAdapter4.Component = this._teIncrement;
			this.textEditAdapter4.Field = "Increment";
			this.textEditAdapter4.Label = this._lblIncrement;
			// 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Component = this._chePublic;
			this.checkEditAdapter1.Field = "Public";
			this.checkEditAdapter1.Label = this._chePublic;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gcCounterValue;
			this.gridControlAdapter1.Field = "Values";
			// 
			// CounterDefViewControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this._spCounterDetail);
			this.Controls.Add(this._pnCounterDetail);
			this.Controls.Add(this._pnCounterDef);
			this.DockPadding.All = 10;
			this.Name = "CounterDefViewControl";
			this.Size = new System.Drawing.Size(632, 480);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._pnCounterDef.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._chePublic.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeOverflow.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teIncrement.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teMax.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teFirstValue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
			this._pnCounterDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcCounterValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles clicks on the Max label (wired in InitializeComponent); the body is empty, so a
		/// click has no effect.
		/// </summary>
		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
