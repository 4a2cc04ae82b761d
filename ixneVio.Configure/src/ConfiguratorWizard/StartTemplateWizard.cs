/*
 * The page asks for a template folder and keeps it in TemplateDir. On validation it opens an
 * ApplicationSpace on the connection string of the database type chosen earlier, imports the
 * templates and logs out. ShowStep sets the Back target from the database type and from whether
 * the root node existed, matching the forward route that SetUserPw and SetMetadataStep choose. A
 * failed import shows the error and sets NextStep to this page's own name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.GuiApi.Wizard;
using Quavito.Eva.Core;

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// Imports the templates of a folder into the system node, as the command line's /TemplateDir
	/// does. An empty folder name skips the import.
	/// </summary>
	public class StartTemplateWizard : WizardInteriorStepBase
	{
		/// <summary>
		/// Starts empty, so without a saved profile nothing is imported unless a folder is entered.
		/// </summary>
		private string _templateDir = string.Empty;
		private System.Windows.Forms.Label lblFolder;
		private System.Windows.Forms.TextBox _txtFolder;
		private System.Windows.Forms.Button _btnFolder;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public StartTemplateWizard()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartTemplateWizard));
			this.lblFolder = new System.Windows.Forms.Label();
			this._txtFolder = new System.Windows.Forms.TextBox();
			this._btnFolder = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "Choose the folder of the templates to import, or leave it empty to import none.";
			// 
			// lblFolder
			// 
			this.lblFolder.Location = new System.Drawing.Point(40, 49);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(88, 23);
			this.lblFolder.Text = "Template folder";
			// 
			// _txtFolder
			// 
			this._txtFolder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right;
			this._txtFolder.Location = new System.Drawing.Point(136, 49);
			this._txtFolder.Name = "_txtFolder";
			this._txtFolder.Size = new System.Drawing.Size(256, 20);
			this._txtFolder.TabIndex = 1;
			// 
			// _btnFolder
			// 
			this._btnFolder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._btnFolder.Location = new System.Drawing.Point(399, 49);
			this._btnFolder.Name = "_btnFolder";
			this._btnFolder.Size = new System.Drawing.Size(32, 20);
			this._btnFolder.TabIndex = 2;
			this._btnFolder.Text = "...";
			this._btnFolder.Click += new System.EventHandler(this._btnFolder_Click);
			// 
			// StartTemplateWizard
			// 
			this.Controls.Add(this.lblFolder);
			this.Controls.Add(this._txtFolder);
			this.Controls.Add(this._btnFolder);
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "StartTemplateWizard";
			this.NextStep = "WriteConfigurationFile";
			this.PreviousStep = "ImportSampleData";
			this.StepDescription = "Choose the folder of the templates to import, or leave it empty to import none.";
			this.StepTitle = "Import Templates";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.StartTemplateWizard_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.StartTemplateWizard_ShowStep);
			this.ResumeLayout(false);
		}
		#endregion

		[WizardProfile]
		public string TemplateDir
		{
			get { return _templateDir; }
			set { _templateDir = value; }
		}

		private void _btnFolder_Click(object sender, EventArgs e)
		{
			// The dialog opens at the folder already typed; Cancel leaves the text unchanged.
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = _txtFolder.Text;
			if (fbd.ShowDialog(this) == DialogResult.OK)
			{
				_txtFolder.Text = fbd.SelectedPath;
			}
		}

		private void StartTemplateWizard_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			// For example, MSSQL with an existing root node goes Back to SetUserPw, and SQLite
			// with one goes Back to SetMetadataStep. Without a root node both go Back to
			// ImportSampleData.
			bool mssql = (Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql";
			// Back leads to the step that came before: the sample data step ran only when node and
			// user were missing.
			if ((Wizard.GetStep("SetMetadataStep") as SetMetadataStep).RootNodeExists)
			{
				PreviousStep = mssql ? "SetUserPw" : "SetMetadataStep";
			}
			else
			{
				PreviousStep = "ImportSampleData";
			}
			// Runs on every show, so the box reflects the last validated folder or the loaded
			// profile.
			_txtFolder.Text = TemplateDir;
		}

		private void StartTemplateWizard_ValidateStep(object sender, CancelEventArgs e)
		{
			// Reset on each validation, because an earlier failure left NextStep pointing at this
			// page.
			NextStep = "WriteConfigurationFile";
			TemplateDir = _txtFolder.Text;
			// Only null or empty skips the import; a folder name made of spaces goes on and
			// reaches the importer.
			if (TemplateDir == null || TemplateDir == string.Empty)
			{
				return;
			}
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string conString;
				if ((Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql")
				{
					// MSSQL uses the string that SetUserPw built and tested; any other type uses
					// the SQLite connection string.
					conString = (Wizard.GetStep("SetUserPw") as SetUserPw).DBUsrConString;
				}
				else
				{
					conString = (Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite).DBSQLiteConString;
				}
				ApplicationSpace appSpace = new ApplicationSpace(conString, "Templates", (Wizard.GetStep("SetMetadataStep") as SetMetadataStep).DBAdapter);
				ixneVio.Data.Application app = appSpace.GetApplication(typeof(ixneVio.Data.Application)) as ixneVio.Data.Application;
				new TemplateImporter(app).ImportTemplates(TemplateDir);
				app.Logout();
			}
			catch (Exception ex)
			{
				NextStep = "StartTemplateWizard";
				MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success, on failure and on the early-return-free path alike, so the wait
				// cursor never stays.
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
