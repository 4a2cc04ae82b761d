/*
 * A user control that shows a running job's log messages and can copy them to the clipboard. The
 * constructor wraps its handler in a RemoteEventBase and subscribes the wrapper's forward target
 * to the session's LogContext. For this, context.Session must already be set. Dispose unsubscribes
 * that same target and disposes the wrapper.
 */
namespace ixneVio.GuiApi
{
	using System.Windows.Forms;
	using ixneVio.Api;

	public class JobTraceControl : System.Windows.Forms.UserControl
	{
		#region Designer
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnCancel;
		private ixneVio.GuiApi.GuiLogControl _guiLogControl;
		private System.Windows.Forms.Button _btnCopyLog;

		/// <summary>Erforderliche Designervariable.</summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The unsubscribe runs at most once, because the field is set to null afterwards.
				// Its null event args are not read.
				if(_remoteEventHandler != null)
				{
					JobTraceDialog_Closing(this, null);
					_remoteEventHandler = null;
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
			this.ClientSize = new System.Drawing.Size(672, 406);
			this.Controls.Add(this._guiLogControl);
			this.Controls.Add(this.panel1);
			this.Name = "JobTraceDialog";
			this.Text = "JobTraceDialog";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	
		GuiContext _context;
		RemoteEventBase _remoteEventHandler;

		public JobTraceControl(GuiContext context)
		{
			InitializeComponent();

			_context = context;
			_remoteEventHandler = RemoteEventBase.Create(new LogMessageHandler(LogContext_OnLogMessage));
			// The forward target, not the direct delegate, is subscribed. The same target must be
			// removed on teardown.
			_context.Session.LogContext.OnLogMessage += _remoteEventHandler.ForwardTarget as LogMessageHandler;
		}


		public void LogContext_OnLogMessage(object Sender, LogMessageEventArgs e)
		{
			_guiLogControl.AddLogEntry(e.Entry);
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void JobTraceDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Errors during unsubscribing are swallowed, so disposing the control does not throw
			// because of the remote session.
			try
			{
				_context.Session.LogContext.OnLogMessage -= _remoteEventHandler.ForwardTarget as LogMessageHandler;
				_remoteEventHandler.Dispose();
			}
			catch {}
		}

		private void _btnCopyLog_Click(object sender, System.EventArgs e)
		{
			string logContent = _guiLogControl.GetLog();
			// The whole log text from the log control is placed on the clipboard.
			Clipboard.SetDataObject(logContent);
		}
	}
}
