/*
 * Wizard step that picks an SQLite database file, opens it or offers to create it, and hands the
 * connection string, path and compression flag to later steps. When shown, it refills the file box
 * from the stored path if WelcomeStep reports an existing configuration. Otherwise an empty box
 * gets a default file beside the executable. Validating the step runs the same probe as the hidden
 * test button, then copies the radio-button choice into Compress. NextStep is first set to
 * SetMetadataStep. It is pointed back at this step only when the user answers No or Cancel, or
 * when an exception reaches ValidateStep.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Finisar.SQLite;
using TSWizards;

namespace ixneVio.Configure.ConfiguratorWizard
{
	public class SetConnectionSQLite : ixneVio.GuiApi.Wizard.WizardInteriorStepBase
	{
		private System.Windows.Forms.Button _btnTestConnection;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _txtDatabase;
		private System.Windows.Forms.Button _btnPath;
		/// <summary>
		/// Set by GetSQLiteFile: true after a missing file was opened with New=True, false after an
		/// existing file opened.
		/// </summary>
		private bool _dbCreateNew = false;
		private System.Windows.Forms.GroupBox _gbCompress;
		private System.Windows.Forms.RadioButton _rbCompress;
		private System.Windows.Forms.RadioButton _rbNotCompress;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Kept in step with the radio buttons and written as the Compress= part of every
		/// connection string built here.
		/// </summary>
		private bool _compress = false;
		/// <summary>
		/// Always built with New=False. It is assigned at the end of GetSQLiteFile.
		/// </summary>
		private string _dbSQLiteConString = string.Empty;
		/// <summary>
		/// Same path as in the connection string, relative to the startup folder when the file lies
		/// under it.
		/// </summary>
		private string _dbPath = string.Empty;

		public SetConnectionSQLite()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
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

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( SetConnectionSQLite ) );
			this._btnTestConnection = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this._txtDatabase = new System.Windows.Forms.TextBox();
			this._btnPath = new System.Windows.Forms.Button();
			this._gbCompress = new System.Windows.Forms.GroupBox();
			this._rbNotCompress = new System.Windows.Forms.RadioButton();
			this._rbCompress = new System.Windows.Forms.RadioButton();
			this._gbCompress.SuspendLayout();
			this.SuspendLayout();
			this.Description.Name = "Description";
			this.Description.Text = @"Specify Database Connection. If Database doesen't exist, it will be createtd, otherwhise the existing Database will be used. Click Next to create new or use existing Database.";
			this._btnTestConnection.Location = new System.Drawing.Point(194, 188);
			this._btnTestConnection.Name = "_btnTestConnection";
			this._btnTestConnection.Size = new System.Drawing.Size(232, 23);
			this._btnTestConnection.TabIndex = 40;
			this._btnTestConnection.Text = @"Test Connection (SQLite)";
			this._btnTestConnection.Visible = false;
			this._btnTestConnection.Click += new System.EventHandler(this._btnTestConnection_Click);
			this.label6.Location = new System.Drawing.Point(40, 49);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 23);
			this.label6.TabIndex = 43;
			this.label6.Text = @"Database Name";
			this._txtDatabase.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._txtDatabase.Location = new System.Drawing.Point(136, 49);
			this._txtDatabase.Name = "_txtDatabase";
			this._txtDatabase.Size = new System.Drawing.Size(256, 20);
			this._txtDatabase.TabIndex = 1;
			this._txtDatabase.Text = @"ixneVio.db3";
			this._btnPath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._btnPath.Location = new System.Drawing.Point(399, 49);
			this._btnPath.Name = "_btnPath";
			this._btnPath.Size = new System.Drawing.Size(32, 20);
			this._btnPath.TabIndex = 2;
			this._btnPath.Text = @"...";
			this._btnPath.Click += new System.EventHandler(this._btnPath_Click);
			this._gbCompress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._gbCompress.Controls.Add(this._rbNotCompress);
			this._gbCompress.Controls.Add(this._rbCompress);
			this._gbCompress.Location = new System.Drawing.Point(40, 117);
			this._gbCompress.Name = "_gbCompress";
			this._gbCompress.Size = new System.Drawing.Size(392, 64);
			this._gbCompress.TabIndex = 44;
			this._gbCompress.TabStop = false;
			this._gbCompress.Text = @"Compress Data Base";
			this._rbNotCompress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._rbNotCompress.Checked = true;
			this._rbNotCompress.Location = new System.Drawing.Point(260, 25);
			this._rbNotCompress.Name = "_rbNotCompress";
			this._rbNotCompress.Size = new System.Drawing.Size(110, 24);
			this._rbNotCompress.TabIndex = 1;
			this._rbNotCompress.TabStop = true;
			this._rbNotCompress.Text = @"do not compress";
			this._rbNotCompress.CheckedChanged += new System.EventHandler(this._rbNotCompress_CheckedChanged);
			this._rbCompress.Location = new System.Drawing.Point(34, 24);
			this._rbCompress.Name = "_rbCompress";
			this._rbCompress.TabIndex = 0;
			this._rbCompress.Text = @"compress";
			this._rbCompress.CheckedChanged += new System.EventHandler(this._rbCompress_CheckedChanged);
			this.Controls.Add(this._gbCompress);
			this.Controls.Add(this._btnPath);
			this.Controls.Add(this.label6);
			this.Controls.Add(this._txtDatabase);
			this.Controls.Add(this._btnTestConnection);
			this.Logo = ((System.Drawing.Image)(resources.GetObject( "$this.Logo" )));
			this.Name = "SetConnectionSQLite";
			this.NextStep = "SetMetadataStep";
			this.PreviousStep = "SelectDBTypeStep";
			this.StepDescription = @"Specify Database Connection. If Database doesen't exist, it will be createtd, otherwhise the existing Database will be used. Click Next to create new or use existing Database.";
			this.StepTitle = @"SQLite Parameters";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler( this.SetConnectionSQLite_ValidateStep );
			this.ShowStep += new TSWizards.ShowStepEventHandler( this.SetConnectionSQLite_ShowStep );
			this.Controls.SetChildIndex( this.Description, 0 );
			this.Controls.SetChildIndex( this._btnTestConnection, 0 );
			this.Controls.SetChildIndex( this._txtDatabase, 0 );
			this.Controls.SetChildIndex( this.label6, 0 );
			this.Controls.SetChildIndex( this._btnPath, 0 );
			this.Controls.SetChildIndex( this._gbCompress, 0 );
			this._gbCompress.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		[ixneVio.GuiApi.Wizard.WizardProfile()]
		public string DBSQLiteConString
		{
			get{return _dbSQLiteConString;}
			set{_dbSQLiteConString = value;}
		}

		[ixneVio.GuiApi.Wizard.WizardProfile()]
		public string DBPath
		{
			get{return _dbPath;}
			set{_dbPath = value;}
		}

		[ixneVio.GuiApi.Wizard.WizardProfile()]
		public bool Compress
		{
			get{return _compress;}
			set{_compress=value;}
		}

		public bool DBCreateNew
		{
			get{return _dbCreateNew;}
			set{_dbCreateNew = value;}
		}

		/// <summary>
		/// An existing file is opened once with New=False. A missing file is offered for creation
		/// and, on Yes, opened with New=True up to three times, with a 3-second wait before each
		/// try. If an existing file fails to open, the error is shown and the method returns before
		/// the connection string and path are stored.
		/// </summary>
		private void GetSQLiteFile()
		{
			string message = string.Empty;
			SQLiteConnection sqlLiteCon = null;
			DialogResult dr;
			// The full path is made relative to the startup folder when the file lies under it, so
			// the stored connection string stays portable with the installation. Example: with
			// startup "C:\ixneVio" and input "C:\ixneVio\data\x.db3", the result is "data\x.db3".
			string filePath = Path.GetFullPath(_txtDatabase.Text);
			string path = Application.StartupPath;
			if (filePath.StartsWith(path + Path.DirectorySeparatorChar))
			{
				// The +1 also drops the separator that follows the startup folder.
				filePath = filePath.Substring(path.Length + 1);
			}

			try
			{
				if (File.Exists(filePath ))
				{
					Cursor.Current=Cursors.WaitCursor;
					sqlLiteCon = new SQLiteConnection("Data Source=" + filePath + ";New=False;Compress=" + Compress + ";Version=3;");

					try
					{
						sqlLiteCon.Open();
						DBCreateNew = false;
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.Message, "ixneVio DB-Info",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						return;		
					}
					finally
					{
						// The connection only checks that the file opens, so it is closed again at
						// once.
						sqlLiteCon.Close();
						Cursor.Current = System.Windows.Forms.Cursors.Default;
					}
				}
				else
				{
					Cursor.Current=Cursors.WaitCursor;
					// The connection is built here but not opened until the user answers Yes.
					sqlLiteCon = new SQLiteConnection("Data Source=" + filePath +";New=True;Compress=" + Compress + ";Version=3;");
					Cursor.Current = System.Windows.Forms.Cursors.Default;

					message = "New DB will be created. This will take a few seconds.";
					dr = MessageBox.Show(message, "ixneVio DB-Info", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (dr==DialogResult.Yes)
					{
						// The loop stops at the first successful Open or after the third try. For
						// example, failing twice and then succeeding costs three 3-second waits.
						int trial = 0;
						do
						{
							Cursor.Current=Cursors.WaitCursor;
							trial++;
							System.Threading.Thread.Sleep(3000);
							try
							{
								sqlLiteCon.Open();
								DBCreateNew = true;
							}
							catch
							{
								Cursor.Current = System.Windows.Forms.Cursors.Default;
								MessageBox.Show("Can't connect Database;   trial " + trial + "  from 3. If DB doesn't exist after 3 trials, you can't create this Database.", "ixneVio DB-Info", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							if (sqlLiteCon.State == System.Data.ConnectionState.Open)
							{
								break;
							}
						} while (trial < 3);
					}
					else if(dr==DialogResult.No)
					{
						// No and Cancel point NextStep back at this step so another file can be
						// chosen.
						NextStep="SetConnectionSQLite";
					}
					else if(dr==DialogResult.Cancel)
					{
						NextStep = "SetConnectionSQLite";
					}
				}			
			}
			finally
			{
				// Closes a connection left open by the creation loop, whose break skips any Close.
				if(sqlLiteCon.State==System.Data.ConnectionState.Open)
				{
					sqlLiteCon.Close();
				}
				Cursor.Current=Cursors.Default;
			}
			// Compress prints as True or False, giving for example "Data
			// Source=data\x.db3;New=False;Compress=False;Version=3;". Later opens then use the
			// file instead of recreating it.
			DBSQLiteConString = "Data Source=" + filePath +";New=False;Compress=" + Compress + ";Version=3;";
			_dbPath = filePath;
		}

		private void GetCompression()
		{
			if(Compress)
			{
				_rbCompress.Checked = true;
			}

			if(!Compress)
			{
				_rbNotCompress.Checked = true;
			}
			return;
		}

		/// <summary>
		/// ValidateStep calls this after the probe, so the probe relies on the value already kept
		/// current by the CheckedChanged handlers.
		/// </summary>
		private void WriteCompression()
		{
			if(_rbCompress.Checked)
			{
				Compress = true;
			}
			if(_rbNotCompress.Checked)
			{
				Compress=false;
			}
			return;
		}

		/// <summary>
		/// Both buttons' CheckedChanged handlers call this. Switching the choice fires both
		/// handlers, and either call leaves Compress matching the checked button.
		/// </summary>
		private void ToggleCompression()
		{
			if(_rbCompress.Checked)
			{
				Compress = true;
			}
			else if(_rbNotCompress.Checked)
			{
				Compress = false;
			}
			return;
		}
		#region "Event Handlers"
		
		/// <summary>
		/// Resets NextStep first, so an earlier No or Cancel does not keep the wizard here;
		/// GetSQLiteFile may point it back again. ValidateStep calls this handler directly with
		/// null arguments.
		/// </summary>
		private void _btnTestConnection_Click(object sender, System.EventArgs e)
		{
			NextStep = "SetMetadataStep";
			GetSQLiteFile();
		}

		/// <summary>
		/// CheckFileExists is false, so a new name can be typed to create a database. GetSQLiteFile
		/// later makes the chosen full path relative.
		/// </summary>
		private void _btnPath_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
			openFileDialog.Filter = "db3 files (*.db3)|*.db3|All files (*.*)|*.*";
			openFileDialog.FilterIndex = 1;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = false;
			openFileDialog.FileName = "ixneVio.db3";
			openFileDialog.Title = @"Open existing db3 file or insert name to create a new one";

			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				_txtDatabase.Text = openFileDialog.FileName.ToString();
			}
		}

		private void SetConnectionSQLite_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			if((Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
			{
				_txtDatabase.Text = _dbPath;
				GetCompression();
			}

			if(_txtDatabase.Text==string.Empty)
			{
				_txtDatabase.Text = Path.GetDirectoryName(Application.ExecutablePath) + @"\ixneVio.db3";
			}
			return;
		}

		/// <summary>
		/// An exception from the probe is shown and keeps the wizard on this step. The clearing in
		/// finally runs even then.
		/// </summary>
		private void SetConnectionSQLite_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				_btnTestConnection_Click(null, null);
				WriteCompression();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message,"ixneVio " + exp.Source,MessageBoxButtons.OK,MessageBoxIcon.Error);
				NextStep="SetConnectionSQLite";
			}
			finally
			{
				// Clear params for other database connections
				if((Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
				{
					(Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).DBHost = string.Empty;
					(Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).DBName = string.Empty;
					(Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).DBSAUser = string.Empty;
					(Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).DBSAConString = string.Empty;
					(Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).SQLAuthentication = false;
					(Wizard.GetStep("SetUserPw") as SetUserPw).DBUsrConString = string.Empty;
					(Wizard.GetStep("SetUserPw") as SetUserPw).DBUsr = string.Empty;
					(Wizard.GetStep("SetUserPw") as SetUserPw).DBUsrPW= string.Empty;
					(Wizard.GetStep("SetUserPw") as SetUserPw).UseExistingAccount = false;
					(Wizard.GetStep("SetUserPw") as SetUserPw).SQLUserAuthentication = false;
				}
			}
		}

		private void _rbCompress_CheckedChanged(object sender, System.EventArgs e)
		{
			ToggleCompression();		
		}

		private void _rbNotCompress_CheckedChanged(object sender, System.EventArgs e)
		{
			ToggleCompression();		
		}
		#endregion
	}
}
