/*
 * The page collects the login, the password, and two choices: create a new login or reuse one, and
 * SQL or Windows authentication. It keeps them in profile properties, builds a connection string
 * from the connection step's host and database name, and opens that string once as a test.
 * ShowStep copies saved values into the controls. ValidateStep reads the SetConnectionMSSQL and
 * SetMetadataStep steps, so both must have been built by the wizard before this page is validated.
 * Any exception is shown in a message box, and NextStep is set to this page's own name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ixneVio.GuiApi.Wizard;

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// MSSQL only: the account ixneVio uses for its database. A new SQL login is created through
	/// the admin connection of SetConnectionMSSQL and made owner of the database; an existing login
	/// or Windows authentication is only tested. DBUsrConString is what ends in the config files.
	/// </summary>
	public class SetUserPw : WizardInteriorStepBase
	{
		/// <summary>
		/// Stays empty until ValidateStep builds it; it is assigned before the test open, so a
		/// failed test still leaves the untested string here.
		/// </summary>
		private string _dbUsrConString = string.Empty;
		/// <summary>
		/// Same default as the text box, so a run with no saved profile starts consistent.
		/// </summary>
		private string _dbUsr = "ixneVio";
		private string _dbUsrPW = string.Empty;
		/// <summary>
		/// These two defaults match the designer state: rbNewAccount and rbSQL start checked.
		/// </summary>
		private bool _useExistingAccount = false;
		private bool _sqlUserAuthentication = true;
		private System.Windows.Forms.GroupBox gpAccount;
		private System.Windows.Forms.RadioButton rbNewAccount;
		private System.Windows.Forms.RadioButton rbExistingAccount;
		private System.Windows.Forms.GroupBox gpAuth;
		private System.Windows.Forms.RadioButton rbSQL;
		private System.Windows.Forms.RadioButton rbWin;
		private System.Windows.Forms.GroupBox gbSQLAuth;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox _txtUser;
		private System.Windows.Forms.TextBox _txtPassword;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public SetUserPw()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetUserPw));
			this.gpAccount = new System.Windows.Forms.GroupBox();
			this.rbNewAccount = new System.Windows.Forms.RadioButton();
			this.rbExistingAccount = new System.Windows.Forms.RadioButton();
			this.gpAuth = new System.Windows.Forms.GroupBox();
			this.rbSQL = new System.Windows.Forms.RadioButton();
			this.rbWin = new System.Windows.Forms.RadioButton();
			this.gbSQLAuth = new System.Windows.Forms.GroupBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this._txtUser = new System.Windows.Forms.TextBox();
			this._txtPassword = new System.Windows.Forms.TextBox();
			this.gpAccount.SuspendLayout();
			this.gpAuth.SuspendLayout();
			this.gbSQLAuth.SuspendLayout();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "Specify the account ixneVio uses to connect to its database.";
			// 
			// gpAccount
			// 
			this.gpAccount.Controls.Add(this.rbNewAccount);
			this.gpAccount.Controls.Add(this.rbExistingAccount);
			this.gpAccount.Location = new System.Drawing.Point(24, 36);
			this.gpAccount.Name = "gpAccount";
			this.gpAccount.Size = new System.Drawing.Size(424, 52);
			this.gpAccount.Text = "Account";
			this.rbNewAccount.Checked = true;
			this.rbNewAccount.Location = new System.Drawing.Point(48, 20);
			this.rbNewAccount.Name = "rbNewAccount";
			this.rbNewAccount.Size = new System.Drawing.Size(160, 24);
			this.rbNewAccount.Text = "Create new login";
			this.rbExistingAccount.Location = new System.Drawing.Point(240, 20);
			this.rbExistingAccount.Name = "rbExistingAccount";
			this.rbExistingAccount.Size = new System.Drawing.Size(160, 24);
			this.rbExistingAccount.Text = "Use existing login";
			// 
			// gpAuth
			// 
			this.gpAuth.Controls.Add(this.rbWin);
			this.gpAuth.Controls.Add(this.rbSQL);
			this.gpAuth.Location = new System.Drawing.Point(24, 92);
			this.gpAuth.Name = "gpAuth";
			this.gpAuth.Size = new System.Drawing.Size(424, 52);
			this.gpAuth.Text = "Authentication";
			this.rbWin.Location = new System.Drawing.Point(48, 20);
			this.rbWin.Name = "rbWin";
			this.rbWin.Size = new System.Drawing.Size(160, 24);
			this.rbWin.Text = "Windows integrated";
			this.rbWin.CheckedChanged += new System.EventHandler(this.rbAuth_CheckedChanged);
			this.rbSQL.Checked = true;
			this.rbSQL.Location = new System.Drawing.Point(240, 20);
			this.rbSQL.Name = "rbSQL";
			this.rbSQL.Size = new System.Drawing.Size(160, 24);
			this.rbSQL.Text = "SQL-Server";
			this.rbSQL.CheckedChanged += new System.EventHandler(this.rbAuth_CheckedChanged);
			// 
			// gbSQLAuth
			// 
			this.gbSQLAuth.Controls.Add(this.lblUser);
			this.gbSQLAuth.Controls.Add(this.lblPassword);
			this.gbSQLAuth.Controls.Add(this._txtUser);
			this.gbSQLAuth.Controls.Add(this._txtPassword);
			this.gbSQLAuth.Location = new System.Drawing.Point(24, 148);
			this.gbSQLAuth.Name = "gbSQLAuth";
			this.gbSQLAuth.Size = new System.Drawing.Size(424, 80);
			this.gbSQLAuth.Text = "SQL-Authentication";
			this.lblUser.Location = new System.Drawing.Point(5, 19);
			this.lblUser.Name = "lblUser";
			this.lblUser.Text = "Login";
			this.lblPassword.Location = new System.Drawing.Point(5, 51);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Text = "Password";
			this._txtUser.Location = new System.Drawing.Point(128, 19);
			this._txtUser.Name = "_txtUser";
			this._txtUser.Size = new System.Drawing.Size(288, 20);
			this._txtUser.Text = "ixneVio";
			this._txtPassword.Location = new System.Drawing.Point(128, 51);
			this._txtPassword.Name = "_txtPassword";
			this._txtPassword.PasswordChar = '*';
			this._txtPassword.Size = new System.Drawing.Size(288, 20);
			// 
			// SetUserPw
			// 
			this.Controls.Add(this.gpAccount);
			this.Controls.Add(this.gpAuth);
			this.Controls.Add(this.gbSQLAuth);
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "SetUserPw";
			this.NextStep = "ImportSampleData";
			this.PreviousStep = "SetMetadataStep";
			this.StepDescription = "Specify the account ixneVio uses to connect to its database.";
			this.StepTitle = "Database Login";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.SetUserPw_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.SetUserPw_ShowStep);
			this.gpAccount.ResumeLayout(false);
			this.gpAuth.ResumeLayout(false);
			this.gbSQLAuth.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Profile-marked properties are what the wizard saves and reloads, so every value the page
		/// needs on a later run sits behind one of these.
		/// </summary>
		[WizardProfile]
		public string DBUsrConString
		{
			get { return _dbUsrConString; }
			set { _dbUsrConString = value; }
		}

		[WizardProfile]
		public string DBUsr
		{
			get { return _dbUsr; }
			set { _dbUsr = value; }
		}

		[WizardProfile]
		public string DBUsrPW
		{
			get { return _dbUsrPW; }
			set { _dbUsrPW = value; }
		}

		[WizardProfile]
		public bool UseExistingAccount
		{
			get { return _useExistingAccount; }
			set { _useExistingAccount = value; }
		}

		[WizardProfile]
		public bool SQLUserAuthentication
		{
			get { return _sqlUserAuthentication; }
			set { _sqlUserAuthentication = value; }
		}

		/// <summary>
		/// Only a loaded profile overrides the controls; without one they keep the designer
		/// defaults. Both radio buttons of each pair are set explicitly, and changing rbSQL or
		/// rbWin also runs rbAuth_CheckedChanged, which updates the login group.
		/// </summary>
		private void SetUserPw_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			if ((Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
			{
				_txtUser.Text = DBUsr;
				_txtPassword.Text = DBUsrPW;
				rbExistingAccount.Checked = UseExistingAccount;
				rbNewAccount.Checked = !UseExistingAccount;
				rbSQL.Checked = SQLUserAuthentication;
				rbWin.Checked = !SQLUserAuthentication;
			}
		}

		/// <summary>
		/// The control values are copied into the properties before any connection is made, so they
		/// are saved by the profile even when the test fails.
		/// </summary>
		private void SetUserPw_ValidateStep(object sender, CancelEventArgs e)
		{
			try
			{
				// With node and user in place the sample data step is skipped, as SetMetadataStep
				// does for SQLite.
				NextStep = (Wizard.GetStep("SetMetadataStep") as SetMetadataStep).RootNodeExists ? "StartTemplateWizard" : "ImportSampleData";
				DBUsr = _txtUser.Text;
				DBUsrPW = _txtPassword.Text;
				UseExistingAccount = rbExistingAccount.Checked;
				SQLUserAuthentication = rbSQL.Checked;
				SetConnectionMSSQL conStep = Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL;
				if (SQLUserAuthentication)
				{
					// A login is created only for SQL authentication with "Create new login";
					// Windows authentication never creates anything and ignores the typed login
					// and password.
					if (!UseExistingAccount)
					{
						CreateLogin(conStep.DBSAConString, conStep.DBName);
					}
					// For example, host db01, login ixneVio, password x and database ixneVio give
					// "server=db01;uid=ixneVio;pwd=x;database=ixneVio".
					DBUsrConString = string.Format("server={0};uid={1};pwd={2};database={3}", conStep.DBHost, DBUsr, DBUsrPW, conStep.DBName);
				}
				else
				{
					DBUsrConString = string.Format("Persist Security Info=false;Integrated Security=SSPI;database={0};server={1}", conStep.DBName, conStep.DBHost);
				}
				// The connection is opened and closed at once; a failed open throws into the catch
				// below.
				using (SqlConnection con = new SqlConnection(DBUsrConString))
				{
					con.Open();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				NextStep = "SetUserPw";
			}
		}

		/// <summary>
		/// The admin connection names the ixneVio database, so the new user is added there.
		/// </summary>
		private void CreateLogin(string saConString, string dbName)
		{
			using (SqlConnection con = new SqlConnection(saConString))
			{
				con.Open();
				// The order is required: the login must exist before sp_grantdbaccess adds it as a
				// user, and the user before sp_addrolemember. A failing call throws and the later
				// calls do not run.
				ExecuteProcedure(con, "sp_addlogin", "@loginame", DBUsr, "@passwd", DBUsrPW, "@defdb", dbName);
				ExecuteProcedure(con, "sp_grantdbaccess", "@loginame", DBUsr);
				ExecuteProcedure(con, "sp_addrolemember", "@rolename", "db_owner", "@membername", DBUsr);
			}
		}

		private static void ExecuteProcedure(SqlConnection con, string procedure, params string[] namesAndValues)
		{
			SqlCommand cmd = con.CreateCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = procedure;
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				cmd.Parameters.AddWithValue(namesAndValues[i], namesAndValues[i + 1]);
			}
			cmd.ExecuteNonQuery();
		}

		private void rbAuth_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons use this handler, so either change enables the login group only
			// while SQL authentication is chosen.
			gbSQLAuth.Enabled = rbSQL.Checked;
		}
	}
}
