/*
 * Wizard step that collects SQL Server connection settings (host, database name, authentication
 * mode, admin user and password), checks them by opening a connection and, if the user agrees,
 * creates the database. When the step is shown, the host list is refilled. If the welcome step
 * reports an existing config file, the controls are loaded from the properties marked with
 * WizardProfileAttribute. On validation, a connection test runs and those properties are written
 * back from the controls. LoadEngine builds the connection string from the controls and stores it
 * in DBSAConString, so every test or creation overwrites it. Failures keep the wizard here by
 * setting NextStep to this step's own name.
 */
#pragma warning disable 1591

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// Summary description for SetConnectionMSSQL.
	/// </summary>
	public class SetConnectionMSSQL : ixneVio.GuiApi.Wizard.WizardInteriorStepBase
	{
		/// <summary>
		/// Host combo whose first three items are added by fillCBHost in a fixed order; ShowStep
		/// selects them by index.
		/// </summary>
		DevExpress.XtraEditors.ComboBoxEdit _txtHost;
		private string _dbSAConnectionString;
		private string _dbHost;
		private string _dbName;
		private string _dbSAPass;
		private string _dbSAUser;
		/// <summary>
		/// Set false when TestConnection opens an existing database, and true when CreateDB reopens
		/// after creating one.
		/// </summary>
		private bool _dbCreateNew;
		private bool _sqlAuthentication;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _txtDatabase;
		private System.Windows.Forms.Button _btnTestConnection;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox gbSQLAuth;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _txtPassword;
		private System.Windows.Forms.TextBox _txtUser;
		private System.Windows.Forms.GroupBox gpAuth;
		private System.Windows.Forms.RadioButton rbSQL;
		private System.Windows.Forms.RadioButton rbWin;
		private RijndaelEncryptor _encryptor = new RijndaelEncryptor();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetConnectionMSSQL()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetConnectionMSSQL));
			this._txtHost = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label6 = new System.Windows.Forms.Label();
			this._txtDatabase = new System.Windows.Forms.TextBox();
			this._btnTestConnection = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.gbSQLAuth = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._txtPassword = new System.Windows.Forms.TextBox();
			this._txtUser = new System.Windows.Forms.TextBox();
			this.gpAuth = new System.Windows.Forms.GroupBox();
			this.rbWin = new System.Windows.Forms.RadioButton();
			this.rbSQL = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this._txtHost.Properties)).BeginInit();
			this.gbSQLAuth.SuspendLayout();
			this.gpAuth.SuspendLayout();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "Specify Database Connection.";
			// 
			// _txtHost
			// 
			this._txtHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtHost.EditValue = ".";
			this._txtHost.Location = new System.Drawing.Point(152, 11);
			this._txtHost.Name = "_txtHost";
			this._txtHost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this._txtHost.Size = new System.Drawing.Size(288, 22);
			this._txtHost.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(30, 38);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 23);
			this.label6.TabIndex = 34;
			this.label6.Text = "Database Name";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _txtDatabase
			// 
			this._txtDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtDatabase.Location = new System.Drawing.Point(152, 39);
			this._txtDatabase.Name = "_txtDatabase";
			this._txtDatabase.Size = new System.Drawing.Size(288, 20);
			this._txtDatabase.TabIndex = 4;
			this._txtDatabase.Text = "ixneVio";
			// 
			// _btnTestConnection
			// 
			this._btnTestConnection.Location = new System.Drawing.Point(194, 203);
			this._btnTestConnection.Name = "_btnTestConnection";
			this._btnTestConnection.Size = new System.Drawing.Size(232, 23);
			this._btnTestConnection.TabIndex = 31;
			this._btnTestConnection.Text = "Test Connection (MSSQL)";
			this._btnTestConnection.Visible = false;
			this._btnTestConnection.Click += new System.EventHandler(this._btnTestConnection_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(30, 11);
			this.label3.Name = "label3";
			this.label3.TabIndex = 28;
			this.label3.Text = "Host";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSQLAuth
			// 
			this.gbSQLAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSQLAuth.Controls.Add(this.label5);
			this.gbSQLAuth.Controls.Add(this.label4);
			this.gbSQLAuth.Controls.Add(this._txtPassword);
			this.gbSQLAuth.Controls.Add(this._txtUser);
			this.gbSQLAuth.Location = new System.Drawing.Point(24, 145);
			this.gbSQLAuth.Name = "gbSQLAuth";
			this.gbSQLAuth.Size = new System.Drawing.Size(424, 80);
			this.gbSQLAuth.TabIndex = 35;
			this.gbSQLAuth.TabStop = false;
			this.gbSQLAuth.Text = "SQL-Authentication";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(5, 51);
			this.label5.Name = "label5";
			this.label5.TabIndex = 36;
			this.label5.Text = "Admin Password";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 19);
			this.label4.Name = "label4";
			this.label4.TabIndex = 35;
			this.label4.Text = "Admin User";
			// 
			// _txtPassword
			// 
			this._txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtPassword.Location = new System.Drawing.Point(128, 51);
			this._txtPassword.Name = "_txtPassword";
			this._txtPassword.PasswordChar = '*';
			this._txtPassword.Size = new System.Drawing.Size(288, 20);
			this._txtPassword.TabIndex = 34;
			this._txtPassword.Text = "<password>";
			// 
			// _txtUser
			// 
			this._txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtUser.Location = new System.Drawing.Point(128, 19);
			this._txtUser.Name = "_txtUser";
			this._txtUser.Size = new System.Drawing.Size(288, 20);
			this._txtUser.TabIndex = 33;
			this._txtUser.Text = "sa";
			// 
			// gpAuth
			// 
			this.gpAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gpAuth.Controls.Add(this.rbWin);
			this.gpAuth.Controls.Add(this.rbSQL);
			this.gpAuth.Location = new System.Drawing.Point(24, 73);
			this.gpAuth.Name = "gpAuth";
			this.gpAuth.Size = new System.Drawing.Size(424, 56);
			this.gpAuth.TabIndex = 36;
			this.gpAuth.TabStop = false;
			this.gpAuth.Text = "Authentication";
			// 
			// rbWin
			// 
			this.rbWin.Location = new System.Drawing.Point(48, 21);
			this.rbWin.Name = "rbWin";
			this.rbWin.Size = new System.Drawing.Size(128, 24);
			this.rbWin.TabIndex = 1;
			this.rbWin.Text = "Windows integrated";
			this.rbWin.CheckedChanged += new System.EventHandler(this.rbWin_CheckedChanged);
			// 
			// rbSQL
			// 
			this.rbSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rbSQL.Location = new System.Drawing.Point(306, 21);
			this.rbSQL.Name = "rbSQL";
			this.rbSQL.Size = new System.Drawing.Size(88, 24);
			this.rbSQL.TabIndex = 0;
			this.rbSQL.Text = "SQL-Server";
			this.rbSQL.CheckedChanged += new System.EventHandler(this.rbSQL_CheckedChanged);
			// 
			// SetConnectionMSSQL
			// 
			this.Controls.Add(this.gpAuth);
			this.Controls.Add(this.gbSQLAuth);
			this.Controls.Add(this._txtHost);
			this.Controls.Add(this.label6);
			this.Controls.Add(this._txtDatabase);
			this.Controls.Add(this._btnTestConnection);
			this.Controls.Add(this.label3);
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "SetConnectionMSSQL";
			this.NextStep = "SetMetadataStep";
			this.PreviousStep = "SelectDBTypeStep";
			this.StepDescription = "Specify Database Connection.";
			this.StepTitle = "MSSQL Parameters";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.SetConnectionMSSQL_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.SetConnectionMSSQL_ShowStep);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this._btnTestConnection, 0);
			this.Controls.SetChildIndex(this._txtDatabase, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this._txtHost, 0);
			this.Controls.SetChildIndex(this.gbSQLAuth, 0);
			this.Controls.SetChildIndex(this.gpAuth, 0);
			((System.ComponentModel.ISupportInitialize)(this._txtHost.Properties)).EndInit();
			this.gbSQLAuth.ResumeLayout(false);
			this.gpAuth.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Written by LoadEngine with the last built connection string; for SQL authentication it
		/// includes the text of the password box.
		/// </summary>
		[ixneVio.GuiApi.Wizard.WizardProfileAttribute()] 
			public string DBSAConString 
		{
			get
			{
				return _dbSAConnectionString;
			}
			set
			{
				_dbSAConnectionString = value;
			}
		}
		[ixneVio.GuiApi.Wizard.WizardProfileAttribute()] 
			public string DBSAUser 
		{
			get
			{
				return _dbSAUser;
			}
			set
			{
				_dbSAUser = value;
			}
		}

		[ixneVio.GuiApi.Wizard.WizardProfileAttribute()] 
			public string DBHost 
		{
			get
			{
				return _dbHost;
			}
			set
			{
				_dbHost = value;
			}
		}
		[ixneVio.GuiApi.Wizard.WizardProfileAttribute()] 
			public string DBName 
		{
			get
			{
				return _dbName;
			}
			set
			{
				_dbName = value;
			}
		}

		/// <summary>
		/// Not marked with WizardProfileAttribute, unlike the other connection properties here;
		/// only TestConnection and CreateDB set it.
		/// </summary>
		public bool DBCreateNew 
		{
			get
			{
				return _dbCreateNew;
			}
			set
			{
				_dbCreateNew = value;
			}
		}

		[ixneVio.GuiApi.Wizard.WizardProfileAttribute()] 
			public bool SQLAuthentication 
		{
			get
			{
				return _sqlAuthentication;
			}
			set
			{
				_sqlAuthentication = value;
			}
		}


		private void SetConnectionMSSQL_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			fillCBHost ();
			// The password is cleared on every show and is not kept in any property, so it must be
			// typed again each time.
			_txtPassword.Text = string.Empty;
			if ((this.Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
			{
				// Indexes 0, 1 and 2 match the order in fillCBHost: ".", the machine name, then
				// the machine name plus "\ixneVio"; any other stored host is shown as free text.
				if (DBHost == ".")
					_txtHost.SelectedIndex = 0;
				else if (DBHost == System.Net.Dns.GetHostName())
					_txtHost.SelectedIndex = 1;
				else if (DBHost == System.Net.Dns.GetHostName() + "\\ixneVio")
					_txtHost.SelectedIndex = 2;
				else
					_txtHost.Text = DBHost;
				_txtDatabase.Text = DBName;
				_txtUser.Text = DBSAUser;
				GetAuth();
			}
			else
			{
				// Without a config file, SQL authentication is preselected; setting Checked fires
				// rbSQL_CheckedChanged, which enables the credentials group.
				rbSQL.Checked = true;
			}
			// Falls back to the default name when the stored DBName is empty.
			if (_txtDatabase.Text == string.Empty)
				_txtDatabase.Text = "ixneVio";
		}

		private void SetConnectionMSSQL_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				NextStep = "SetMetadataStep";
				// Runs the same test-and-prompt flow as the button. That flow may create the
				// database or set NextStep back to this step, and exceptions from CreateDB reach
				// the catch below.
				this._btnTestConnection_Click(null, null);
				DBHost = _txtHost.Text;
				DBName = _txtDatabase.Text;
				DBSAUser = this._txtUser.Text;
				// With an existing config file, the SQLite step's connection string and path are
				// emptied.
				if ((this.Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
				{
					(this.Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite).DBSQLiteConString = string.Empty;
					(this.Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite).DBPath = string.Empty;
				}
				SQLAuthentication = rbSQL.Checked ? true : false;
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "ixneVio " + ex.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				// Any exception keeps the wizard on this step instead of moving to
				// SetMetadataStep.
				NextStep = "SetConnectionMSSQL";
			}
		}

		private void rbWin_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers compute the same value, so the group is enabled only while SQL
			// authentication is chosen, whichever button raised the event.
			gbSQLAuth.Enabled = rbSQL.Checked;
		}



		private void rbSQL_CheckedChanged(object sender, System.EventArgs e)
		{
			gbSQLAuth.Enabled = rbSQL.Checked;
		}

		private void fillCBHost ()
		{
			// Clearing first stops the three entries from repeating when the step is shown more
			// than once.
			_txtHost.Properties.Items.Clear();
			_txtHost.Properties.Items.Add(".");
			_txtHost.Properties.Items.Add(System.Net.Dns.GetHostName ());
			_txtHost.Properties.Items.Add(System.Net.Dns.GetHostName () + "\\ixneVio");
		}

		private void GetAuth()
		{
			// Both buttons are set explicitly from the one stored flag.
			rbSQL.Checked = SQLAuthentication;
			rbWin.Checked = (!SQLAuthentication);
		}

		private void _btnTestConnection_Click(object sender, System.EventArgs e)
		{		
			System.Windows.Forms.DialogResult result;
			string connectionState = TestConnection();
			// Null means the connection opened. Any text is shown as a prompt: Yes creates the
			// database, while No (which tests again) and Cancel both keep the wizard on this step.
			if (connectionState != null)
			{
				result = System.Windows.Forms.MessageBox.Show(connectionState,"ixneVio DB-Info",System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					CreateDB ();
				}
				else if(result == System.Windows.Forms.DialogResult.No)
				{
					NextStep = "SetConnectionMSSQL";
					connectionState = TestConnection();
				}
				else if(result == System.Windows.Forms.DialogResult.Cancel)
				{
					NextStep = "SetConnectionMSSQL";
				}
			}
		}

		public string TestConnection()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// DBType is only checked for being empty; the connection built below is always a
			// SqlConnection.
			string dbString = (this.Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType;
			if ((dbString == null) || (dbString.Length == 0))
			{
				return "Please select a valid Database Type";
			}

			System.Data.IDbConnection db = LoadEngine(dbString);
			if (db == null)
			{
				return "Cannot instantiate a connection object for Database type " + dbString;
			}
			try
			{
				db.Open();
				DBCreateNew = false;
			}
			catch
			{
				// Every exception from Open gets this one message, whose wording matches the
				// Yes/No/Cancel handling in the click handler.
				return "Maybe you entered the wrong password or the Database doesn't exist. To create an new Database click YES, this will take a few seconds. " + 
					"To retry authentification click NO, to cancel authentification click CANCEL.";
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				// The finally block also runs after the return in the catch, so the cursor is
				// restored in every case.
				db.Close();
			}
			return null;
		}

		/// <summary>
		/// Database is appended only when db is non-null; CreateDB passes null to connect at server
		/// level before the database exists. Example: ".", "sa", "x", "ixneVio" gives
		/// server=.;uid=sa;pwd=x;database=ixneVio.
		/// </summary>
		private string GetConnectionString (string engine, string host, string user, string password, string db)
		{
			string conString=string.Empty;
			conString = string.Format("server={0};uid={1};pwd={2}",host,user,password);
			if (db != null)
			{
				conString += string.Format(";database={0}",db);
			}
			return conString;
		}

		/// <summary>
		/// Example: ("false", "SSPI", "ixneVio", ".") gives Persist Security Info=false;Integrated
		/// Security=SSPI;database=ixneVio;server=.
		/// </summary>
		private string GetConnectionString (string securityInfo, string security , string db, string host)
		{
			string conString=string.Empty;
			conString = string.Format("Persist Security Info={0};Integrated Security={1};database={2}",securityInfo,security,db);
			if (db != null)
			{
				conString += string.Format(";server={0}",host);
			}
			return conString;
		}

		public System.Data.IDbConnection LoadEngine (string dbType)
		{
			System.Data.IDbConnection db = null;
			db = new System.Data.SqlClient.SqlConnection();
			string conString = null;
			// The radio buttons share a group, so at most one branch applies; if neither is
			// checked, the connection string stays null.
			if (rbSQL.Checked)
			{
				conString = GetConnectionString (dbType,_txtHost.Text,_txtUser.Text,_txtPassword.Text,_txtDatabase.Text);
			}
			if (rbWin.Checked)
			{
				conString = GetConnectionString ("false","SSPI",_txtDatabase.Text,_txtHost.Text);
			}
			db.ConnectionString = conString;
			DBSAConString = conString;
			return db;
		}

		private void CreateDB ()
		{
			string dbType = (this.Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType;
			System.Data.IDbConnection db = null;
			db = new System.Data.SqlClient.SqlConnection();

			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// Connects without a database so that CREATE DATABASE can run on the server.
				db.ConnectionString = GetConnectionString (dbType,_txtHost.Text,_txtUser.Text,_txtPassword.Text, null);
				db.Open();
				System.Data.IDbCommand command = db.CreateCommand();
				// The name is quoted in brackets, and each "]" is doubled, so a name like a]b
				// becomes [a]]b].
				command.CommandText = string.Format("CREATE DATABASE [{0}];",_txtDatabase.Text.Replace("]", "]]"));
				command.ExecuteNonQuery();
				db.Close();
				
				// Reconnects through LoadEngine, this time including the new database; this also
				// updates DBSAConString.
				db = LoadEngine(dbType);
				int trials = 0;
				// Up to three tries, each after a 5-second wait (at most 15 seconds in all); the
				// loop stops as soon as Open succeeds, and each failure shows the current trial
				// number.
				do
				{
					trials++;
					System.Threading.Thread.Sleep(5000);
					try
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						db.Open();
						DBCreateNew = true;
					}
					catch
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						string message = "Can't connect Database;   trial " + trials + "  from 3. If DB doesn't exist after 3 trials, you can't create this Database.";
						System.Windows.Forms.MessageBox.Show(message,"ixneVio DB-Info",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					}

				} while  (db.State != System.Data.ConnectionState.Open && trials < 3);
			}
			finally
			{
				// Closes only a connection that actually opened, whether from the first open or a
				// successful retry.
				if (db.State == System.Data.ConnectionState.Open)
					db.Close();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
#pragma warning restore 1591
