using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.Api;
using System.Text;

namespace ixneVio.GuiApi
{
	public class GuiLogControl : System.Windows.Forms.UserControl
	{
		#region fields
		private System.Windows.Forms.ListView _lv;
		private System.Windows.Forms.ColumnHeader _chType;
		private System.Windows.Forms.ColumnHeader _chModule;
		private System.Windows.Forms.ColumnHeader _chAction;
		private System.Windows.Forms.ColumnHeader _chMessage;
		private System.Windows.Forms.ImageList _logImages;
		private System.Windows.Forms.Panel _progressPanel;
		private System.Windows.Forms.Label _progessLabel;
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.ComponentModel.IContainer components;
		#endregion

		public GuiLogControl()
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GuiLogControl));
			this._progressPanel = new System.Windows.Forms.Panel();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._progessLabel = new System.Windows.Forms.Label();
			this._lv = new System.Windows.Forms.ListView();
			this._chType = new System.Windows.Forms.ColumnHeader();
			this._chModule = new System.Windows.Forms.ColumnHeader();
			this._chAction = new System.Windows.Forms.ColumnHeader();
			this._chMessage = new System.Windows.Forms.ColumnHeader();
			this._logImages = new System.Windows.Forms.ImageList(this.components);
			this._progressPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _progressPanel
			// 
			this._progressPanel.Controls.Add(this._progressBar);
			this._progressPanel.Controls.Add(this._progessLabel);
			this._progressPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._progressPanel.Location = new System.Drawing.Point(0, 176);
			this._progressPanel.Name = "_progressPanel";
			this._progressPanel.Size = new System.Drawing.Size(432, 16);
			this._progressPanel.TabIndex = 1;
			this._progressPanel.Visible = false;
			// 
			// _progressBar
			// 
			this._progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._progressBar.Location = new System.Drawing.Point(168, 0);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(264, 16);
			this._progressBar.TabIndex = 1;
			// 
			// _progessLabel
			// 
			this._progessLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this._progessLabel.Location = new System.Drawing.Point(0, 0);
			this._progessLabel.Name = "_progessLabel";
			this._progessLabel.Size = new System.Drawing.Size(168, 16);
			this._progessLabel.TabIndex = 0;
			this._progessLabel.Text = "_progessLabel";
			// 
			// _lv
			// 
			this._lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				  this._chType,
																				  this._chModule,
																				  this._chAction,
																				  this._chMessage});
			this._lv.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lv.FullRowSelect = true;
			this._lv.HideSelection = false;
			this._lv.Location = new System.Drawing.Point(0, 0);
			this._lv.Name = "_lv";
			this._lv.Size = new System.Drawing.Size(432, 192);
			this._lv.SmallImageList = this._logImages;
			this._lv.TabIndex = 0;
			this._lv.View = System.Windows.Forms.View.Details;
			// 
			// _chType
			// 
			this._chType.Text = "Type";
			// 
			// _chModule
			// 
			this._chModule.Text = "Module";
			// 
			// _chAction
			// 
			this._chAction.Text = "Action";
			// 
			// _chMessage
			// 
			this._chMessage.Text = "Message";
			this._chMessage.Width = 300;
			// 
			// _logImages
			// 
			this._logImages.ImageSize = new System.Drawing.Size(16, 16);
			this._logImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_logImages.ImageStream")));
			this._logImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// GuiLogControl
			// 
			this.Controls.Add(this._progressPanel);
			this.Controls.Add(this._lv);
			this.Name = "GuiLogControl";
			this.Size = new System.Drawing.Size(432, 192);
			this._progressPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Some helper method. Can be useful when the LogControl does not use the LogContext from App.Session but from JobRun.LogContext
		/// </summary>
		/// <param name="lc"></param>
		public void BindToLogContext(ILogContext lc)
		{
			// Progress handlers touch the controls directly, so OnProgress must be raised on the
			// UI thread. Only AddLogEntry marshals calls itself.
			lc.OnLogMessage += new LogMessageHandler(lc_OnLogMessage);
			lc.OnProgress += new LogProgressHandler(lc_OnLogProgress);
		}

		private void lc_OnLogMessage(object Sender, LogMessageEventArgs e)
		{
			AddLogEntry(e.Entry);
		}

		private void lc_OnLogProgress(object Sender, LogProgressEventArgs e)
		{
			// Update repaints each control at once instead of waiting for the message loop. Start
			// always resets the bar to a 0..100 range.
			switch (e.Info)
			{
				case ProgressInfo.Start:
					_progessLabel.Text = "Start";
					_progressBar.Minimum = 0;
					_progressBar.Maximum = 100;
					_progressBar.Value = 0;
					_progressPanel.Visible = true;
					_progessLabel.Update();
					_progressBar.Update();
					_progressPanel.Update();
					break;
				case ProgressInfo.PercentChanged:
					// PercentDone must stay within 0..100; ProgressBar.Value throws
					// ArgumentOutOfRangeException outside the Minimum/Maximum set at Start.
					_progressBar.Value = e.PercentDone;
					_progressBar.Update();
					break;
				case ProgressInfo.End:
					_progressPanel.Visible = false;
					_progressPanel.Update();
					break;
			}
		}

		private delegate void AddLogEntryDelegate(ILogEntry entry);

		/// <summary>
		/// Appends a new ListViewItem containig entry to the ListView.
		/// This method is thread safe.
		/// </summary>
		public void AddLogEntry(ILogEntry entry)
		{
			// This method could be called from another thread in which case we have to invoke it in the main thread.
			if (_lv.InvokeRequired)
			{
				// BeginInvoke returns at once and the entry is added later on the UI thread, so
				// the item may not exist yet when this call returns.
				_lv.BeginInvoke(new AddLogEntryDelegate(this.AddLogEntry), new object[] {entry});
				return;
			}

			// Since it is still possible that multiple threads try to write concurrently the whole procedure for adding a new item is locked.
			lock(_lv) 
			{
				// add a new ListViewItem to the ListView.
				ListViewItem lvi = new ListViewItem();
				lvi.Text = Enum.GetName(typeof(LogMsgType), entry.LogType);
				// The LogMsgType value doubles as the index into _logImages, so the image order
				// must follow the enum order.
				lvi.ImageIndex = (int)entry.LogType;
				lvi.SubItems.Add(entry.Module);
				lvi.SubItems.Add(entry.Action);
				lvi.SubItems.Add(entry.Message);

				// We highlight the fatal and error messages by colours
				if (entry.LogType > LogMsgType.Warning) 
				{
					lvi.BackColor = Color.IndianRed;
				} 
				else if (entry.LogType > LogMsgType.Info && entry.LogType < LogMsgType.Warning) 
				{
					lvi.BackColor = Color.Moccasin;
				} 
				else if (entry.LogType == LogMsgType.Info) 
				{
					lvi.BackColor = Color.LightCyan;
				}
				else if (entry.LogType <= LogMsgType.Debug)
				{
					lvi.ForeColor = Color.Gray;
				}

				_lv.Items.Add(lvi);
				// Scroll ListView to show the last entry.
				_lv.EnsureVisible(_lv.Items.Count - 1);
				_lv.Update();
			}
		}

		/// <summary>
		/// Returns the log content from all ListItems as a single string.
		/// </summary>
		/// <returns></returns>
		public string GetLog()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ListViewItem lvi in _lv.Items)
			{
				sb.Append(lvi.Text);
				sb.Append('\t');
				// SubItems[0] is the item's own text, so each line holds Type twice. For example
				// "Error\tError\tImport\tRead\tFailed\t\r\n".
				foreach(ListViewItem.ListViewSubItem str in lvi.SubItems)
				{
					sb.Append(str.Text);
					sb.Append('\t');
				}
				sb.Append("\r\n");
			}
			return sb.ToString();
		}
	}
}
