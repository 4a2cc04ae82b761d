/*
 * A wizard step that, when the user leaves it with "Yes, Update" selected, writes the chosen
 * database connection string and adapter into three application config files. Each time the step
 * is shown, it copies the connection string from either the SQL Server user/password step or the
 * SQLite step, depending on the selected database type, and copies the adapter from the metadata
 * step. On validation it loads each file, makes sure the two appSettings entries exist, sets their
 * values and saves. The fields are filled only by ShowStep, so it must run before ValidateStep.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using TSWizards;
using ixneVio.GuiApi.Wizard;
using System.IO;

namespace ixneVio.Configure.ConfiguratorWizard
{
	public class WriteConfigurationFile : WizardInteriorStepBase
	{
        private string _ixneVioDBConnect = string.Empty;
        private string _dbAdapter = string.Empty;
        /// <summary>
        /// These are relative names, so they resolve against the process's current directory. A
        /// file that does not exist is created by the save in UpdateConfig.
        /// </summary>
        private static string[] _sConfigFiles = {  "ixneVio.Service.exe.config", 
													"ixneVio.WinClient.exe.config",
													"ixneVio.SampleData.exe.config" };
		private RadioButton _rbDontUpdateConfig;
		private RadioButton _rbUpdateConfig;
		private System.ComponentModel.IContainer components;

		public WriteConfigurationFile()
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WriteConfigurationFile));
			this._rbDontUpdateConfig = new System.Windows.Forms.RadioButton();
			this._rbUpdateConfig = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "Do want to Update the configuration files with the new connection information";
			// 
			// _rbDontUpdateConfig
			// 
			this._rbDontUpdateConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbDontUpdateConfig.ImageIndex = 2;
			this._rbDontUpdateConfig.Location = new System.Drawing.Point(72, 130);
			this._rbDontUpdateConfig.Name = "_rbDontUpdateConfig";
			this._rbDontUpdateConfig.Size = new System.Drawing.Size(328, 40);
			this._rbDontUpdateConfig.TabIndex = 2;
			this._rbDontUpdateConfig.Text = "No, do not update";
			// 
			// _rbUpdateConfig
			// 
			this._rbUpdateConfig.Checked = true;
			this._rbUpdateConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._rbUpdateConfig.ImageIndex = 0;
			this._rbUpdateConfig.Location = new System.Drawing.Point(72, 66);
			this._rbUpdateConfig.Name = "_rbUpdateConfig";
			this._rbUpdateConfig.Size = new System.Drawing.Size(328, 40);
			this._rbUpdateConfig.TabIndex = 1;
			this._rbUpdateConfig.TabStop = true;
			this._rbUpdateConfig.Text = "Yes, Update";
			// 
			// WriteConfigurationFile
			// 
			this.Controls.Add(this._rbDontUpdateConfig);
			this.Controls.Add(this._rbUpdateConfig);
			this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
			this.Name = "WriteConfigurationFile";
			this.NextStep = "FinishStep";
			this.PreviousStep = "StartTemplateWizard";
			this.StepDescription = "Do want to Update the configuration files with the new connection information";
			this.StepTitle = "Write Configuration File";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.WriteConfigurationFile_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WriteConfigurationFile_ShowStep);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this._rbUpdateConfig, 0);
			this.Controls.SetChildIndex(this._rbDontUpdateConfig, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns null on success, or the first exception's message. Files saved before the
		/// failure stay written, and the remaining files are not processed.
		/// </summary>
		private string UpdateConfig()
		{
			try
			{
				foreach(string cfgFile in _sConfigFiles)
				{
					XmlDocument doc = new XmlDocument();
					// When the file is absent the document stays empty, and CreateNode builds the
					// configuration/appSettings structure from scratch.
					if(System.IO.File.Exists(cfgFile))
					{
						doc.Load(cfgFile);
					}

                    //ConnectionString
                    XmlNode connectionStringNode = doc.SelectSingleNode("/configuration/appSettings/add[@key = 'ixneVio.ConnectionString']");
                    connectionStringNode = CreateNode(connectionStringNode, "ixneVio.ConnectionString", doc);
                    connectionStringNode.Attributes["value"].Value = _ixneVioDBConnect;

                    //ConnectionAdapter
                    XmlNode adapterNode = doc.SelectSingleNode("/configuration/appSettings/add[@key = 'ixneVio.ConnectionAdapter']");
                    adapterNode = CreateNode(adapterNode, "ixneVio.ConnectionAdapter", doc);
                    adapterNode.Attributes["value"].Value = _dbAdapter;

					doc.Save(cfgFile);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "ixneVio DB-Info", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return ex.Message;
			}
			return null;
		}

		/// <summary>
		/// Returns xn unchanged when it is non-null. Otherwise it creates whichever of
		/// configuration and appSettings are missing, appends an add element carrying the key and a
		/// placeholder value, and returns that element so the caller can overwrite the value.
		/// </summary>
		private XmlNode CreateNode(XmlNode xn, string key, XmlDocument xd) 
		{
			if(xn == null) 
			{
				XmlNode appSettingsNode = null;

				xn = xd.SelectSingleNode("/configuration/appSettings");
				// An existing appSettings element is reused as the parent; only a missing one is
				// created.
				if(xn == null) {
					xn = xd.SelectSingleNode("/configuration");
					if(xn == null) {
						xn = xd.CreateElement("configuration");
						xd.AppendChild(xn);
					}
					appSettingsNode = xd.CreateElement("appSettings");
					xn.AppendChild(appSettingsNode);
					xn = appSettingsNode;
				}
				
				appSettingsNode = xd.CreateElement("add");
				XmlAttribute attrib = xd.CreateAttribute("key");
				attrib.Value = key;
				appSettingsNode.Attributes.Append(attrib);
				attrib = xd.CreateAttribute("value");
				attrib.Value = "space_to_be_replaced";
				appSettingsNode.Attributes.Append(attrib);
				xn.AppendChild(appSettingsNode);
				xn = appSettingsNode;
			}
			return xn;
		}

        private void initializeDBConStr()
        {
            SelectDBTypeStep _selectDBTypeStep = Wizard.GetStep("SelectDBTypeStep") as SelectDBTypeStep;
            // Any database type other than "mssql" takes the SQLite branch.
            if (_selectDBTypeStep.DBType == "mssql")
            {
                SetUserPw _setUsrPw = Wizard.GetStep("SetUserPw") as SetUserPw; 
                _ixneVioDBConnect = _setUsrPw.DBUsrConString;
            }
            else
            {
                SetConnectionSQLite _setConnectionSQLite = Wizard.GetStep("SetConnectionSQLite") as SetConnectionSQLite;
                _ixneVioDBConnect = _setConnectionSQLite.DBSQLiteConString;
            }
            SetMetadataStep _setMatadataStep = Wizard.GetStep("SetMetadataStep") as SetMetadataStep;
            _dbAdapter = _setMatadataStep.DBAdapter;
        }
 
		/// <summary>
		/// This re-reads the earlier steps on every show, so changes made after going back are
		/// picked up.
		/// </summary>
		private void WriteConfigurationFile_ShowStep(object sender, ShowStepEventArgs e)
		{
			initializeDBConStr();
		}

		private void WriteConfigurationFile_ValidateStep(object sender, CancelEventArgs e)
		{
			// Cancel is never set, so the wizard moves on whether or not the write succeeds; a
			// failure only shows a message box.
			if( _rbUpdateConfig.Checked )
			{
				UpdateConfig();
			}
		}
	}
}
