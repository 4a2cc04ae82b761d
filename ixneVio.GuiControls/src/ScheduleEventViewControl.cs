/*
 * Edits a ScheduleEvent through two adapters on the inherited view. A read-only date editor shows
 * NextTime in the "F" format, and a grid lists the Times collection. The Times adapter has
 * RefreshOnCommit set and an Absolute refresh type. The New time button adds a time to the event
 * inside a write transaction and commits it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	public class ScheduleEventViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.Label _lblNextTime;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Label _lblTimes;
		private DevExpress.XtraEditors.DateEdit _deNextRun;
		private DevExpress.XtraGrid.GridControl _grdTimes;
		private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter2;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private System.Windows.Forms.Button _btnNewTime;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ScheduleEventViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._deNextRun = new DevExpress.XtraEditors.DateEdit();
			this._lblNextTime = new System.Windows.Forms.Label();
			this._grdTimes = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._lblTimes = new System.Windows.Forms.Label();
			this.dateEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._btnNewTime = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._deNextRun.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdTimes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.dateEditAdapter2);
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.ScheduleEvent);
			this.view.Description = "ScheduleEvent view";
			// 
			// _deNextRun
			// 
			this._deNextRun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._deNextRun.EditValue = new System.DateTime(2005, 1, 25, 0, 0, 0, 0);
			this._deNextRun.Location = new System.Drawing.Point(208, 24);
			this._deNextRun.Name = "_deNextRun";
			this._deNextRun.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._deNextRun.Size = new System.Drawing.Size(376, 20);
			this._deNextRun.TabIndex = 4;
			// 
			// _lblNextTime
			// 
			this._lblNextTime.Location = new System.Drawing.Point(24, 24);
			this._lblNextTime.Name = "_lblNextTime";
			this._lblNextTime.Size = new System.Drawing.Size(160, 23);
			this._lblNextTime.TabIndex = 6;
			this._lblNextTime.Text = "_lblNextTime";
			// 
			// _grdTimes
			// 
			this._grdTimes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// _grdTimes.EmbeddedNavigator
			// 
			this._grdTimes.EmbeddedNavigator.Name = "";
			this._grdTimes.Location = new System.Drawing.Point(24, 88);
			this._grdTimes.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._grdTimes.LookAndFeel.UseDefaultLookAndFeel = false;
			this._grdTimes.LookAndFeel.UseWindowsXPTheme = false;
			this._grdTimes.MainView = this.gridView1;
			this._grdTimes.Name = "_grdTimes";
			this._grdTimes.Size = new System.Drawing.Size(560, 144);
			this._grdTimes.TabIndex = 9;
			this._grdTimes.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdTimes;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// _lblTimes
			// 
			this._lblTimes.Location = new System.Drawing.Point(24, 64);
			this._lblTimes.Name = "_lblTimes";
			this._lblTimes.Size = new System.Drawing.Size(160, 16);
			this._lblTimes.TabIndex = 10;
			this._lblTimes.Text = "_lblTimes";
			// 
			// dateEditAdapter2
			// 
			this.dateEditAdapter2.CommitType = Quavito.Eva.Gui.CommitType.ExactValue;
			this.dateEditAdapter2.Component = this._deNextRun;
			this.dateEditAdapter2.Field = "NextTime";
			this.dateEditAdapter2.FormatString = "F";
			this.dateEditAdapter2.Label = this._lblNextTime;
			this.dateEditAdapter2.ReadOnly = true;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.AutoBestFit = true;
			this.gridControlAdapter1.Component = this._grdTimes;
			this.gridControlAdapter1.Field = "Times";
			this.gridControlAdapter1.Label = this._lblTimes;
			this.gridControlAdapter1.RefreshOnCommit = true;
			this.gridControlAdapter1.RefreshType = Quavito.Eva.Gui.RefreshType.Absolute;
			// 
			// _btnNewTime
			// 
			this._btnNewTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnNewTime.Location = new System.Drawing.Point(513, 62);
			this._btnNewTime.Name = "_btnNewTime";
			this._btnNewTime.Size = new System.Drawing.Size(72, 24);
			this._btnNewTime.TabIndex = 11;
			this._btnNewTime.Text = "&New time ";
			this._btnNewTime.Click += new System.EventHandler(this._btnNewTime_Click);
			// 
			// ScheduleEventViewControl
			// 
			this.Controls.Add(this._btnNewTime);
			this.Controls.Add(this._lblTimes);
			this.Controls.Add(this._grdTimes);
			this.Controls.Add(this._lblNextTime);
			this.Controls.Add(this._deNextRun);
			this.Name = "ScheduleEventViewControl";
			this.Size = new System.Drawing.Size(600, 256);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._deNextRun.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdTimes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Requires the data instance to be a ScheduleEvent; for anything else the as-cast yields
		/// null and the CreateTime call throws inside the transaction, before Commit is reached.
		/// </summary>
		private void _btnNewTime_Click(object sender, System.EventArgs e)
		{
			// The change set is begun before the write transaction opens, the same order the Fetch
			// Values handler uses.
			Context.App.AutoBeginChangeSet();
			using (Quavito.Eva.Core.ITransaction trans = Context.App.WriteTransaction())
			{
				(this.DataInstance as ScheduleEvent).CreateTime();
				trans.Commit();
			}		
		}


	}
}
