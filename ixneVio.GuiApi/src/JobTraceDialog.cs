/*
 * A dialog that shows the session's log messages live in a GuiLogControl and can copy them to the
 * clipboard. The constructor wraps LogContext_OnLogMessage in a RemoteEventBase and subscribes its
 * ForwardTarget to the session LogContext. The Closing handler unsubscribes that same
 * ForwardTarget and disposes the wrapper.
 */
namespace ixneVio.GuiApi
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using ixneVio.Api;

	public class JobTraceDialog : System.Windows.Forms.Form
	{
		#region fields

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnCancel;
		private GuiLogControl _guiLogControl;
		private GuiContext _context;
		private RemoteEventBase _remoteEventHandler;
		private System.Windows.Forms.Button _btnCopyLog;
		private System.ComponentModel.Container components;
		#endregion fields

		public JobTraceDialog( GuiContext context )
		{
			InitializeComponent();

			_context = context;

			// We use the context to get the logcontext from the session to show the log. This is cleaner than passing the LogContext to
			// the constructor since we dont know if we have to unsubcribe from the event later which we have to do in any case...
			_remoteEventHandler = RemoteEventBase.Create(new LogMessageHandler(this.LogContext_OnLogMessage));
			// The identical cast is repeated in the Closing handler so that the -= there removes
			// exactly this delegate. If the cast yields null, nothing is subscribed.
			_context.Session.LogContext.OnLogMessage += _remoteEventHandler.ForwardTarget as LogMessageHandler;

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnCopyLog = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._guiLogControl = new ixneVio.GuiApi.GuiLogControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnCopyLog);
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 366);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(672, 40);
			this.panel1.TabIndex = 0;
			// 
			// _btnCopyLog
			// 
			this._btnCopyLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCopyLog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCopyLog.Location = new System.Drawing.Point(432, 8);
			this._btnCopyLog.Name = "_btnCopyLog";
			this._btnCopyLog.Size = new System.Drawing.Size(136, 23);
			this._btnCopyLog.TabIndex = 2;
			this._btnCopyLog.Text = "Copy Log to Clipboard";
			this._btnCopyLog.Click += new System.EventHandler(this._btnCopyLog_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(592, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(64, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Close";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _guiLogControl
			// 
			this._guiLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._guiLogControl.Location = new System.Drawing.Point(0, 0);
			this._guiLogControl.Name = "_guiLogControl";
			this._guiLogControl.Size = new System.Drawing.Size(672, 366);
			this._guiLogControl.TabIndex = 1;
			// 
			// JobTraceDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 406);
			this.Controls.Add(this._guiLogControl);
			this.Controls.Add(this.panel1);
			this.Name = "JobTraceDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "JobTraceDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.JobTraceDialog_Closing);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// May be raised off the UI thread; AddLogEntry marshals to the list view's thread with
		/// BeginInvoke when needed.
		/// </summary>
		public void LogContext_OnLogMessage(object Sender, LogMessageEventArgs e)
		{
			_guiLogControl.AddLogEntry(e.Entry);
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Runs whenever the form closes, whether through the Close button or the window frame. Any
		/// failure while unsubscribing or disposing is swallowed, so closing always proceeds.
		/// </summary>
		private void JobTraceDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{
				_context.Session.LogContext.OnLogMessage -= _remoteEventHandler.ForwardTarget as LogMessageHandler;			
				_remoteEventHandler.Dispose();
			} 
			catch 
			{
			}
		}

		private void _btnCopyLog_Click(object sender, System.EventArgs e)
		{
			string log = _guiLogControl.GetLog();
			// Because this button's DialogResult is Cancel, a modally shown dialog also closes
			// after the copy.
			Clipboard.SetDataObject(log);
		}
	}
}
