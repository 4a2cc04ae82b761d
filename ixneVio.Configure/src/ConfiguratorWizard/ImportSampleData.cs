/*
 * Wizard step that creates the root node and its administrator from the entered names. When shown,
 * it reads the database type from SelectDBTypeStep to choose the connection string, adapter and
 * previous step. It also fills the text boxes from the profile values and opens an Application in
 * _app. On validation it reads the boxes back and creates node, user and access right in one
 * transaction. A failure in either handler shows a message box and points NextStep back at this
 * step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.GuiApi.Wizard;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.Data;
using Quavito.Goma;
using TSWizards;
using Exception = System.Exception;
using Query = Quavito.Eva.Core.Persistence.Query;
using MessageBox = System.Windows.Forms.MessageBox;


namespace ixneVio.Configure.ConfiguratorWizard
{
    public class ImportSampleData : WizardInteriorStepBase
    {
        private System.Windows.Forms.GroupBox gbRoot;
        private System.Windows.Forms.Label lblPW;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Label lblNodeName;
        private System.Windows.Forms.TextBox tbNodename;
        /// <summary>
        /// Both are filled by InitializePreviousStep each time the step is shown.
        /// </summary>
        private string _dbConnectionString = string.Empty;
        private string _dbAdapter = string.Empty;
        /// <summary>
        /// Defaults for the three profile properties; they match the text boxes' designer text.
        /// </summary>
        private string _nodeName = "System";
        private string _login = "Admin";
        private string _password = "Password";
        /// <summary>
        /// Opened in the ShowStep handler and used by CreateNodeAndUser. If opening failed it stays
        /// null, and validation then ends in the error message as well.
        /// </summary>
        private Data.Application _app;
        private ApplicationSpace _appSpace;
        private System.Windows.Forms.TextBox tbPW;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ImportSampleData()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportSampleData));
            this.gbRoot = new System.Windows.Forms.GroupBox();
            this.tbPW = new System.Windows.Forms.TextBox();
            this.lblPW = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.tbNodename = new System.Windows.Forms.TextBox();
            this.lblNodeName = new System.Windows.Forms.Label();
            this.gbRoot.SuspendLayout();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Name = "Description";
            this.Description.Text = "Do want to insert Basic Data";
            // 
            // gbRoot
            // 
            this.gbRoot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbRoot.Controls.Add(this.tbPW);
            this.gbRoot.Controls.Add(this.lblPW);
            this.gbRoot.Controls.Add(this.tbLogin);
            this.gbRoot.Controls.Add(this.lblLogin);
            this.gbRoot.Controls.Add(this.tbNodename);
            this.gbRoot.Controls.Add(this.lblNodeName);
            this.gbRoot.Location = new System.Drawing.Point(24, 60);
            this.gbRoot.Name = "gbRoot";
            this.gbRoot.Size = new System.Drawing.Size(424, 121);
            this.gbRoot.TabIndex = 10;
            this.gbRoot.TabStop = false;
            this.gbRoot.Text = "Root";
            // 
            // tbPW
            // 
            this.tbPW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPW.Location = new System.Drawing.Point(136, 85);
            this.tbPW.Name = "tbPW";
            this.tbPW.PasswordChar = '*';
            this.tbPW.Size = new System.Drawing.Size(272, 20);
            this.tbPW.TabIndex = 15;
            this.tbPW.Text = "Password";
            // 
            // lblPW
            // 
            this.lblPW.Location = new System.Drawing.Point(16, 84);
            this.lblPW.Name = "lblPW";
            this.lblPW.Size = new System.Drawing.Size(112, 24);
            this.lblPW.TabIndex = 14;
            this.lblPW.Text = "Password";
            // 
            // tbLogin
            // 
            this.tbLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogin.Location = new System.Drawing.Point(136, 55);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(272, 20);
            this.tbLogin.TabIndex = 13;
            this.tbLogin.Text = "Admin";
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(16, 55);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(112, 24);
            this.lblLogin.TabIndex = 12;
            this.lblLogin.Text = "Login";
            // 
            // tbNodename
            // 
            this.tbNodename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNodename.Location = new System.Drawing.Point(136, 24);
            this.tbNodename.Name = "tbNodename";
            this.tbNodename.Size = new System.Drawing.Size(272, 20);
            this.tbNodename.TabIndex = 11;
            this.tbNodename.Text = "System";
            // 
            // lblNodeName
            // 
            this.lblNodeName.Location = new System.Drawing.Point(16, 24);
            this.lblNodeName.Name = "lblNodeName";
            this.lblNodeName.Size = new System.Drawing.Size(112, 24);
            this.lblNodeName.TabIndex = 10;
            this.lblNodeName.Text = "Node Name";
            // 
            // ImportSampleData
            // 
            this.Controls.Add(this.gbRoot);
            this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
            this.Name = "ImportSampleData";
            this.NextStep = "StartTemplateWizard";
            this.StepDescription = "Do want to insert Basic Data";
            this.StepTitle = "Import Sample Data";
            this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.ImportSampleData_ValidateStep);
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.ImportSampleData_ShowStep);
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.gbRoot, 0);
            this.gbRoot.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Name of the ixneVio Root Node
        /// </summary>
        [WizardProfile]
        public string SystemNodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }
        /// <summary>
        /// Login Name of the ebis root user
        /// </summary>
        [WizardProfile]
        public string SystemLogin
        {
            get { return _login; }
            set { _login = value; }
        }
        /// <summary>
        /// Password of the ebis root user
        /// </summary>
        [WizardProfile]
        public string SystemPassword
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// ShowStep-Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportSampleData_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {
            try
            {
                // Must precede the ApplicationSpace construction, which needs the connection
                // string and adapter it sets.
                InitializePreviousStep();
                InitializeRoot();
                _appSpace = new ApplicationSpace(_dbConnectionString, "SampleData", _dbAdapter);
                _app = _appSpace.GetApplication(typeof(Data.Application)) as Data.Application;
            }
            catch (Exception e1)
            {
                // The event arguments are not touched; failure is signalled only through NextStep
                // and the message box.
                NextStep = "ImportSampleData";
                MessageBox.Show(e1.Message, "ixneVio DB-Info " + e1.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// ValidateStep-Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportSampleData_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The entered values replace the profile fields before use, so the next ShowStep
                // displays them again.
                _nodeName = tbNodename.Text;
                _login = tbLogin.Text;
                _password = tbPW.Text;
                CreateNodeAndUser();
                NextStep = "StartTemplateWizard";
            }
            catch (Exception e1)
            {
                NextStep = "ImportSampleData";
                MessageBox.Show(e1.Message, "ixneVio " + e1.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void InitializePreviousStep()
        {

            // Only the exact value 'mssql' selects SQL Server. Any other value, including an empty
            // one, takes the SQLite branch.
            if ((Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql")
            {
                PreviousStep = "SetUserPw";
                _dbConnectionString = (Wizard.GetStep("SetUserPw") as SetUserPw).DBUsrConString;
                _dbAdapter = "Quavito.Eva.Core.Persistence.DbAdapter.MsSql";
            }
            else
            {
                PreviousStep = "SetMetadataStep";
                _dbConnectionString = (Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite).DBSQLiteConString;
                _dbAdapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
            }
        }
        /// <summary>
        /// Runs on every show, so a revisit displays the last validated values.
        /// </summary>
        private void InitializeRoot()
        {
            tbNodename.Text = SystemNodeName;
            tbLogin.Text = SystemLogin;
            tbPW.Text = SystemPassword;
        }
        /// <summary>
        /// Same find-or-create logic as the command-line setup, but with the entered names. An
        /// existing node is reused. The user and its AccessRight are created only when no user of
        /// that name exists, so a re-run leaves an existing user's password unchanged.
        /// </summary>
        private void CreateNodeAndUser()
        {
            using (ITransaction t = _app.WriteTransaction())
            {
                Query q = _app.CreateQuery(typeof(Node));
                q.Criterion = q.Field("Name") == _nodeName;
                IQuerySet qs = q.Execute();
                Node rootNode = null;
                if (qs.Count < 1)
                {
                    rootNode = _app.CreateInstance(typeof(Node)) as Data.Node;
                    rootNode.Name = _nodeName;
                }
                else
                {
                    rootNode = qs[0] as Data.Node;
                }
                q = _app.CreateQuery(typeof(User));
                q.Criterion = q.Field("Name") == _login;
                qs = q.Execute();
                User rootUsr = null;
                if (qs.Count < 1)
                {
                    rootUsr = _app.CreateInstance(typeof(User)) as Data.User;
                    rootUsr.Name = _login;
                    rootUsr.Node = rootNode;
                    rootUsr.Password = _password;
                    rootUsr.ViewMode = Data.ViewMode.Detail;
                    AccessRight ar = _app.CreateInstance(typeof(AccessRight)) as Data.AccessRight;
                    ar.User = rootUsr;
                    ar.Node = rootNode;
                    ar.CanCreateNodes = true;
                    ar.CanCreateUsers = true;
                    ar.CanCreateJobs = true;
                    ar.CanEditJobs = true;
                }
                t.Commit();
            }
        }
    }
}
