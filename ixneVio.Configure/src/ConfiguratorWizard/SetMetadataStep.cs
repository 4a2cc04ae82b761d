/*
 * Wizard step that upgrades and/or reorganizes the database chosen in the earlier connection
 * steps, then picks the next step. On showing, it takes the connection string, adapter name and
 * DDL path from the SQLite or MSSQL step, depending on SelectDBTypeStep.DBType, and opens an
 * application object on that database. Validating runs the upgrade with reorganization, only the
 * reorganization, or nothing, as the radio buttons choose. It then checks for a System node and an
 * Admin user. Progress from these runs is shown in the status label through the IProgress members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;

namespace ixneVio.Configure.ConfiguratorWizard
{
	public class SetMetadataStep : ixneVio.GuiApi.Wizard.WizardInteriorStepBase, Quavito.Eva.Patch.IProgress, ixneVio.Api.IProgress
	{
		System.Windows.Forms.RadioButton _rbSkipDbCreation;
		System.Windows.Forms.RadioButton _rbUpdateDB;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label _lblStatus;
		private System.Windows.Forms.Label lblWarning;
		private ixneVio.Data.Application _app; 
		private System.Windows.Forms.RadioButton _rbReorg;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// These three values are refilled by initializePreviousStep each time the step is shown.
		/// </summary>
		private string _dbAdapter = string.Empty;
		private string _dbConnectionString = string.Empty;
		private string _dbDDL = string.Empty;
		private ApplicationSpace _appSpace = null;
		private bool _rootNodeExists = false; 

		private System.ComponentModel.IContainer components = null;

		public SetMetadataStep()
		{
			// This call is required by the Windows Form Designer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( SetMetadataStep ) );
			this._rbSkipDbCreation = new System.Windows.Forms.RadioButton();
			this._rbUpdateDB = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._lblStatus = new System.Windows.Forms.Label();
			this.lblWarning = new System.Windows.Forms.Label();
			this._rbReorg = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size( 480, 72 );
			this.Description.Text = @"Upgrading and reorganizing the ixneVio database schema";
			this._rbSkipDbCreation.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this._rbSkipDbCreation.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
			this._rbSkipDbCreation.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbSkipDbCreation.ImageIndex = 0;
			this._rbSkipDbCreation.Location = new System.Drawing.Point( 72, 104 );
			this._rbSkipDbCreation.Name = "_rbSkipDbCreation";
			this._rbSkipDbCreation.Size = new System.Drawing.Size( 352, 40 );
			this._rbSkipDbCreation.TabIndex = 1;
			this._rbSkipDbCreation.Text = @"Skip database upgrade. (Not recommended. This is an option for advanced users who did the database upgrade manually)";
			this._rbUpdateDB.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this._rbUpdateDB.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
			this._rbUpdateDB.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbUpdateDB.ImageIndex = 2;
			this._rbUpdateDB.Location = new System.Drawing.Point( 72, 56 );
			this._rbUpdateDB.Name = "_rbUpdateDB";
			this._rbUpdateDB.Size = new System.Drawing.Size( 352, 40 );
			this._rbUpdateDB.TabIndex = 2;
			this._rbUpdateDB.Text = @"Upgrade and reorganize Database. (Recommended Option for installations and upgrades)";
			this.groupBox1.Controls.Add( this._lblStatus );
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Location = new System.Drawing.Point( 0, 240 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 496, 64 );
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = @"Status";
			this._lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblStatus.Location = new System.Drawing.Point( 3, 16 );
			this._lblStatus.Name = "_lblStatus";
			this._lblStatus.Size = new System.Drawing.Size( 490, 45 );
			this._lblStatus.TabIndex = 0;
			this._lblStatus.Text = @"...";
			this.lblWarning.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblWarning.Location = new System.Drawing.Point( 104, 0 );
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size( 328, 63 );
			this.lblWarning.TabIndex = 4;
			this.lblWarning.Text = @"Please make sure you have a valid ixneVio Database Backup before clicking the ""Next"" button. If not, please press ""Cancel""  in order to create a backup of the current ixneVio database ...";
			this._rbReorg.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this._rbReorg.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
			this._rbReorg.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbReorg.ImageIndex = 2;
			this._rbReorg.Location = new System.Drawing.Point( 72, 152 );
			this._rbReorg.Name = "_rbReorg";
			this._rbReorg.Size = new System.Drawing.Size( 352, 48 );
			this._rbReorg.TabIndex = 5;
			this._rbReorg.Text = @"Only reorganize Database. (Not recommended. Should only be used by advanced users in case of a database that needs reorganization)";
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject( "pictureBox1.Image" )));
			this.pictureBox1.Location = new System.Drawing.Point( 40, 0 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 48, 48 );
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			this.Controls.Add( this.pictureBox1 );
			this.Controls.Add( this._rbReorg );
			this.Controls.Add( this.lblWarning );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this._rbSkipDbCreation );
			this.Controls.Add( this._rbUpdateDB );
			this.Logo = ((System.Drawing.Image)(resources.GetObject( "$this.Logo" )));
			this.Name = "SetMetadataStep";
			this.Size = new System.Drawing.Size( 496, 304 );
			this.StepDescription = @"Upgrading and reorganizing the ixneVio database schema";
			this.StepTitle = @"Metadata";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler( this.SetMetadataStep_ValidateStep );
			this.ShowStep += new TSWizards.ShowStepEventHandler( this.SetMetadataStep_ShowStep );
			this.Controls.SetChildIndex( this.Description, 0 );
			this.Controls.SetChildIndex( this._rbUpdateDB, 0 );
			this.Controls.SetChildIndex( this._rbSkipDbCreation, 0 );
			this.Controls.SetChildIndex( this.groupBox1, 0 );
			this.Controls.SetChildIndex( this.lblWarning, 0 );
			this.Controls.SetChildIndex( this._rbReorg, 0 );
			this.Controls.SetChildIndex( this.pictureBox1, 0 );
			this.groupBox1.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		[ixneVio.GuiApi.Wizard.WizardProfile()]
		public string DBAdapter
		{
			get{return _dbAdapter;}
			set{_dbAdapter=value;}
		}

		public bool RootNodeExists
		{
			get{return _rootNodeExists;}
		}

		#region Event Handlers
		/// <summary>
		/// initializePreviousStep must run before ApplicationSpace is built, since it supplies the
		/// connection string and adapter. NextStep defaults to ImportSampleData, which ValidateStep
		/// may change.
		/// </summary>
		private void SetMetadataStep_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			_rbUpdateDB.Checked=true;
			initializePreviousStep();
			NextStep = "ImportSampleData";
			_appSpace = new ApplicationSpace(_dbConnectionString, "SampleData", _dbAdapter);
			_app = _appSpace.GetApplication(typeof(ixneVio.Data.Application)) as ixneVio.Data.Application;
		}

		private void SetMetadataStep_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// The upgrade runs before the reorganization. The skip option does no database
				// work.
				if(_rbUpdateDB.Checked)
				{
					updateData();
                    reorgData();
				}
				else if(_rbReorg.Checked)
				{
					reorgData();
				}
				
				// For mssql the next step is always SetUserPw. Otherwise, a found System node and
				// Admin user lead to StartTemplateWizard, and a missing one keeps ImportSampleData
				// from ShowStep.
				if(CheckNodeAndUserExists())
				{
					if((Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql")
					{
                        NextStep = "SetUserPw";
					}
					else
					{
                        NextStep = "StartTemplateWizard";
					}
					_rootNodeExists = true;
				}
				else
				{
					if((Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql")
					{
						NextStep = "SetUserPw";
					}
					_rootNodeExists = false;
				}					
			}
			catch(Exception exp)
			{
				// Keeps the wizard on this step; _rootNodeExists is left unchanged.
				NextStep="SetMetadataStep";
				MessageBox.Show(exp.Message, "ixneVio " + exp.Source,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Any DBType other than mssql is treated as SQLite. The DDL path is the executable folder
		/// plus a backslash and the file name.
		/// </summary>
		private void initializePreviousStep()
		{
			string appLocation = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

			if((Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep).DBType == "mssql")
			{
				PreviousStep = "SetConnectionMSSQL";
				_dbConnectionString = (Wizard.GetStep("SetConnectionMSSQL") as SetConnectionMSSQL).DBSAConString;
				DBAdapter = "Quavito.Eva.Core.Persistence.DbAdapter.MsSql";
				_dbDDL = appLocation + @"\DbSchema.mssql.SQL";
			}
			else
			{
				PreviousStep = "SetConnectionSQLite";
				_dbConnectionString = (Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite).DBSQLiteConString;
				DBAdapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
				_dbDDL = appLocation + @"\DbSchema.sqlite.SQL";
			}
		}

		private void initializeNextStep()
		{
		}

		/// <summary>
		/// First the patch updater applies the DDL file, then the application reconnects and
		/// upgrades inside a write transaction that is rolled back on failure. Errors get two
		/// prefixes, e.g. "Could not upgrade and reorganize database. Could not update database. "
		/// followed by the cause.
		/// </summary>
		private void updateData()
		{
			try
			{
				Cursor.Current=Cursors.WaitCursor;
				try
				{
					Quavito.Eva.Patch.Updater updater = new Quavito.Eva.Patch.Updater(_dbAdapter, _dbConnectionString, _dbDDL);
					updater.Update(this);
				} 
				catch (Exception e)
				{
					NextStep="SetMetadataStep";
					throw new Exception("Could not update database. " + e.Message);
				}
				_app.Reconnect();
				using(ITransaction trans = _app.WriteTransaction())
				{
					try
					{
						_app.Upgrade(this);
						trans.Commit();
					}
					catch (Exception e)
					{
						NextStep="SetMetadataStep";
						trans.Rollback();
						throw new Exception("Could not upgrade database. " + e.Message);
					}
				}	
			}
			catch(Exception exp)
			{				
				NextStep="SetMetadataStep";
				throw new Exception("Could not upgrade and reorganize database. "+ exp.Message);
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}		
		}

		private void reorgData()
		{
			_app.Reconnect();
			using(ITransaction trans = _app.WriteTransaction())
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					_app.ReOrganize(this);
					trans.Commit();
				}
				catch (Exception e)
				{
					NextStep="SetMetadataStep";
					trans.Rollback();
					throw new Exception("Could not reorganize database. " + e.Message);
				}
				finally
				{
					Cursor.Current=Cursors.Default;
				}
			}	
		}

		/// <summary>
		/// Uses a fresh ApplicationSpace instead of _app. It returns false at once when there is no
		/// node named System, without querying users.
		/// </summary>
		private bool CheckNodeAndUserExists()
		{
			ApplicationSpace appSpace = new ApplicationSpace(_dbConnectionString, "SampleData", _dbAdapter);
			ixneVio.Data.Application app = appSpace.GetApplication(typeof(ixneVio.Data.Application)) as ixneVio.Data.Application;
			using(ITransaction trans = app.WriteTransaction())
			{
				Quavito.Goma.Query nodeQuery = app.CreateQuery(typeof(ixneVio.Data.Node));
				nodeQuery.Criterion = nodeQuery.Field("Name")=="System";
				Quavito.Eva.Core.Persistence.IQuerySet nodes = nodeQuery.Execute();
				if(nodes.Count<1)
				{
					return false;
				}

				Quavito.Goma.Query userQuery = app.CreateQuery(typeof(ixneVio.Data.User));
				userQuery.Criterion = userQuery.Field("Name")=="Admin";
				Quavito.Eva.Core.Persistence.IQuerySet users = userQuery.Execute();
				if(users.Count<1)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region IProgress Members

		/// <summary>
		/// Always false, and assignments are ignored, so this step never requests cancellation.
		/// </summary>
		public bool Cancel
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// The work runs synchronously inside the wizard's event handlers, so Update repaints the
		/// label right away instead of waiting for the message loop.
		/// </summary>
		public void Info(string info)
		{
			_lblStatus.Text = info;
			_lblStatus.Update();
		}
		#endregion
	}
}
