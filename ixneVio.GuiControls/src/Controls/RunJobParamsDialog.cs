/*
 * A modal form that gathers the settings for running a job. The caller fills the job list with
 * AddJobItem or AddJobItems, sets the properties, shows the dialog, and on an OK result reads the
 * same properties back. Each property reads and writes its control directly, so no value is held
 * apart from the controls, and a read returns whatever the user last left in them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.Api;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls.Controls
{
	public class RunJobParamsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Starts with one item, "&lt;multiple&gt;", which stays ahead of anything added through
		/// AddJobItem or AddJobItems.
		/// </summary>
		private System.Windows.Forms.ComboBox _cbxDelegatedJob;
		/// <summary>
		/// Read-only, so its text changes only through the UserNodeName property.
		/// </summary>
		private System.Windows.Forms.TextBox _tbUserNodeName;
		private System.Windows.Forms.ComboBox _cbxTraceLevel;
		private System.Windows.Forms.CheckBox _chkResetMessageStates;
		private System.Windows.Forms.CheckBox _chkShowTrace;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RunJobParamsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._cbxDelegatedJob = new System.Windows.Forms.ComboBox();
			this._tbUserNodeName = new System.Windows.Forms.TextBox();
			this._cbxTraceLevel = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this._chkResetMessageStates = new System.Windows.Forms.CheckBox();
			this._chkShowTrace = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(88, 200);
			this._btnOk.Name = "_btnOk";
			this._btnOk.TabIndex = 0;
			this._btnOk.Text = "&Ok";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(176, 200);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "&Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._cbxDelegatedJob);
			this.groupBox1.Controls.Add(this._tbUserNodeName);
			this.groupBox1.Controls.Add(this._cbxTraceLevel);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this._chkResetMessageStates);
			this.groupBox1.Controls.Add(this._chkShowTrace);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 176);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Job Parameters";
			// 
			// _cbxDelegatedJob
			// 
			this._cbxDelegatedJob.Items.AddRange(new object[] {
																  "<multiple>"});
			this._cbxDelegatedJob.Location = new System.Drawing.Point(128, 53);
			this._cbxDelegatedJob.Name = "_cbxDelegatedJob";
			this._cbxDelegatedJob.Size = new System.Drawing.Size(216, 21);
			this._cbxDelegatedJob.TabIndex = 7;
			// 
			// _tbUserNodeName
			// 
			this._tbUserNodeName.Location = new System.Drawing.Point(128, 21);
			this._tbUserNodeName.Name = "_tbUserNodeName";
			this._tbUserNodeName.ReadOnly = true;
			this._tbUserNodeName.Size = new System.Drawing.Size(216, 20);
			this._tbUserNodeName.TabIndex = 6;
			this._tbUserNodeName.Text = "textBox1";
			// 
			// _cbxTraceLevel
			// 
			this._cbxTraceLevel.Items.AddRange(new object[] {
																"None",
																"Debug",
																"Trace",
																"Progress",
																"Info",
																"Struct",
																"Warning",
																"Error",
																"Critical",
																"Fatal"});
			this._cbxTraceLevel.Location = new System.Drawing.Point(128, 136);
			this._cbxTraceLevel.Name = "_cbxTraceLevel";
			this._cbxTraceLevel.Size = new System.Drawing.Size(216, 21);
			this._cbxTraceLevel.TabIndex = 5;
			this._cbxTraceLevel.Text = "Trace";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 136);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Trace Level";
			// 
			// _chkResetMessageStates
			// 
			this._chkResetMessageStates.Location = new System.Drawing.Point(128, 80);
			this._chkResetMessageStates.Name = "_chkResetMessageStates";
			this._chkResetMessageStates.Size = new System.Drawing.Size(216, 24);
			this._chkResetMessageStates.TabIndex = 3;
			this._chkResetMessageStates.Text = "Reset Message States";
			// 
			// _chkShowTrace
			// 
			this._chkShowTrace.Checked = true;
			this._chkShowTrace.CheckState = System.Windows.Forms.CheckState.Checked;
			this._chkShowTrace.Location = new System.Drawing.Point(128, 104);
			this._chkShowTrace.Name = "_chkShowTrace";
			this._chkShowTrace.Size = new System.Drawing.Size(216, 24);
			this._chkShowTrace.TabIndex = 2;
			this._chkShowTrace.Text = "Show trace dialog";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Delegated Job";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "User / Node";
			// 
			// RunJobParamsDialog
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 238);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Name = "RunJobParamsDialog";
			this.Text = "Enter Jobs Parameters";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public string UserNodeName
		{
			get { return _tbUserNodeName.Text; }
			set { _tbUserNodeName.Text = value; }
		}

		public string DelegatedJob
		{
			get { return _cbxDelegatedJob.Text; }
			set { _cbxDelegatedJob.Text = value; }
		}

		public bool ResetMessageStates
		{
			get { return _chkResetMessageStates.Checked; }
			set { _chkResetMessageStates.Checked = value; }
		}

		public bool ShowTrace
		{
			get { return _chkShowTrace.Checked; }
			set { _chkShowTrace.Checked = value; }
		}

		public ixneVio.Api.LogMsgType TraceLevel
		{
			// Parses the combo text ignoring case, so "warning" yields LogMsgType.Warning; text
			// that names no member makes Enum.Parse throw ArgumentException.
			get { return (ixneVio.Api.LogMsgType)System.Enum.Parse(typeof(ixneVio.Api.LogMsgType),_cbxTraceLevel.Text, true); }
			set { _cbxTraceLevel.Text = value.ToString(); }
		}
		#endregion

		#region Methods

		public void AddJobItems(ICollection c)
		{
			// Each element is cast to string, and items are appended without checking for
			// duplicates.
			foreach(string s in c)
			{
				_cbxDelegatedJob.Items.Add(s);
			}		
		}

		public void AddJobItem(string s)
		{
			_cbxDelegatedJob.Items.Add(s);
		}

		#endregion
	}
}
