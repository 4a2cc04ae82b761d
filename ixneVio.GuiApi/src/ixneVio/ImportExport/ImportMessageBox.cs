/*
 * Asks the user whether to overwrite existing objects, offering four choices. ShowImportMB resets
 * the static ImportMBResult to 0 and shows the form modally. Each button's handler stores its
 * choice and then closes the form, so ShowImportMB returns that choice once ShowDialog comes back.
 * Because the result field is static, every instance reads and writes the same value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ixneVio.ImportExport
{
	public class ImportMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _lbMessage;
		private System.Windows.Forms.Button _btnYesToAll;
		private System.Windows.Forms.Button _btnYes;
		private System.Windows.Forms.Button _btnNo;
		private System.Windows.Forms.Button _btnNoToAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Static and shared by every dialog. If the form closes without a button, it is 0.
		/// </summary>
		public static ImportDialogResult ImportMBResult;

		public ImportMessageBox()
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
			this._lbMessage = new System.Windows.Forms.Label();
			this._btnYesToAll = new System.Windows.Forms.Button();
			this._btnYes = new System.Windows.Forms.Button();
			this._btnNo = new System.Windows.Forms.Button();
			this._btnNoToAll = new System.Windows.Forms.Button();
			this.SuspendLayout();

			// 
			// _lbMessage
			// 
			this._lbMessage.Location = new System.Drawing.Point(32, 16);
			this._lbMessage.Name = "_lbMessage";
			this._lbMessage.Size = new System.Drawing.Size(376, 64);
			this._lbMessage.TabIndex = 0;
			this._lbMessage.Text = "Type \"YES ALL\" to overwrite all Objects and never ask again. Type \"YES\" to overw" +
				"rite the current Object. Type \"NO\" if You don't want to overwrite the current O" +
				"bject. Type \"NO ALL\" if any existing Object shouldn 't be overwritten.";

			// 
			// _btnYesToAll
			// 
			this._btnYesToAll.Location = new System.Drawing.Point(46, 94);
			this._btnYesToAll.Name = "_btnYesToAll";
			this._btnYesToAll.Size = new System.Drawing.Size(80, 24);
			this._btnYesToAll.TabIndex = 1;
			this._btnYesToAll.Text = "Yes &All";
			this._btnYesToAll.Click += new System.EventHandler(this._btnYesToAll_Click);
			// 
			// _btnYes
			// 
			this._btnYes.Location = new System.Drawing.Point(134, 94);
			this._btnYes.Name = "_btnYes";
			this._btnYes.Size = new System.Drawing.Size(80, 24);
			this._btnYes.TabIndex = 2;
			this._btnYes.Text = "&Yes";
			this._btnYes.Click += new System.EventHandler(this._btnYes_Click);
			// 
			// _btnNo
			// 
			this._btnNo.Location = new System.Drawing.Point(222, 94);
			this._btnNo.Name = "_btnNo";
			this._btnNo.Size = new System.Drawing.Size(80, 24);
			this._btnNo.TabIndex = 3;
			this._btnNo.Text = "&No";
			this._btnNo.Click += new System.EventHandler(this._btnNo_Click);
			// 
			// _btnNoToAll
			// 
			this._btnNoToAll.Location = new System.Drawing.Point(310, 94);
			this._btnNoToAll.Name = "_btnNoToAll";
			this._btnNoToAll.Size = new System.Drawing.Size(80, 24);
			this._btnNoToAll.TabIndex = 4;
			this._btnNoToAll.Text = "N&o All";
			this._btnNoToAll.Click += new System.EventHandler(this._btnNoToAll_Click);

			// 
			// ImportMessageBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 133);
			this.Controls.Add(this._btnNoToAll);
			this.Controls.Add(this._btnNo);
			this.Controls.Add(this._btnYes);
			this.Controls.Add(this._btnYesToAll);
			this.Controls.Add(this._lbMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Would You like to overwrite the existing Objects in the TypeRepository?";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The values run from YesToAll = 1 to NoToAll = 4. That leaves 0 unused, so it can mean
		/// that the form was closed without a button.
		/// </summary>
		public enum ImportDialogResult
		{
			YesToAll = 1,
			Yes,
			No,
			NoToAll
		};
		#endregion

		public static ImportDialogResult ShowImportMB() 
		{
			ImportMessageBox imb = new ImportMessageBox();
			// The reset is required because the static field still holds the previous dialog's
			// answer. Without it, closing this dialog through the window frame would return the
			// earlier choice.
			ImportMBResult = 0;
			// Blocks until a handler or the window frame closes the form.
			imb.ShowDialog();
			return ImportMBResult;
		}

		/// <summary>
		/// The result is stored before Close so that it is already in place when ShowDialog
		/// returns.
		/// </summary>
		private void _btnYesToAll_Click(object sender, System.EventArgs e)
		{
			ImportMBResult = ImportDialogResult.YesToAll;
			Close();
		}

		private void _btnYes_Click(object sender, System.EventArgs e)
		{
			ImportMBResult = ImportDialogResult.Yes;
			Close();
		}

		private void _btnNo_Click(object sender, System.EventArgs e)
		{
			ImportMBResult = ImportDialogResult.No;
			Close();
		}

		private void _btnNoToAll_Click(object sender, System.EventArgs e)
		{
			ImportMBResult = ImportDialogResult.NoToAll;
			Close();
		}
	}
}
