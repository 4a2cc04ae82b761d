/*
 * Wizard step where the user picks the database type from a combo box holding 'mssql' and
 * 'sqlite'. On validation the chosen text goes into DBType, which later steps read, and NextStep
 * is routed to the matching connection step. When WelcomeStep reports an existing config file,
 * showing the step sets the combo from the stored DBType.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.GuiApi.Wizard;
using TSWizards;
using DevExpress.XtraEditors.Controls;


namespace ixneVio.Configure.ConfiguratorWizard
{
    public class SelectDBTypeStep : WizardInteriorStepBase
    {
        /// <summary>
        /// Empty until validation or a stored profile value sets it.
        /// </summary>
        private string _dbType = string.Empty;
        private DevExpress.XtraEditors.ComboBoxEdit _cbxType;
        private System.Windows.Forms.Label _lblType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SelectDBTypeStep()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectDBTypeStep));
            this._cbxType = new DevExpress.XtraEditors.ComboBoxEdit();
            this._lblType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._cbxType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Name = "Description";
            this.Description.Text = "Please select Database Type.";
            // 
            // _cbxType
            // 
            this._cbxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxType.EditValue = "mssql";
            this._cbxType.Location = new System.Drawing.Point(136, 46);
            this._cbxType.Name = "_cbxType";
            this._cbxType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                             new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbxType.Properties.Items.AddRange(new object[] {
                                                       "mssql",
                                                       "sqlite"});
            this._cbxType.Properties.TextEditStyle = ((DevExpress.XtraEditors.Controls.TextEditStyles)(DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor));
            this._cbxType.Size = new System.Drawing.Size(296, 22);
            this._cbxType.TabIndex = 5;
            // 
            // _lblType
            // 
            this._lblType.Location = new System.Drawing.Point(42, 45);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(54, 23);
            this._lblType.TabIndex = 6;
            this._lblType.Text = "Type";
            this._lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SelectDBTypeStep
            // 
            this.Controls.Add(this._cbxType);
            this.Controls.Add(this._lblType);
            this.Logo = ((System.Drawing.Image)(resources.GetObject("$this.Logo")));
            this.Name = "SelectDBTypeStep";
            this.NextStep = "SetConnectionMSSQL";
            this.PreviousStep = "WelcomeStep";
            this.StepDescription = "Please select Database Type.";
            this.StepTitle = "Database";
            this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.SelectDBTypeStep_ValidateStep);
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.SelectDBTypeStep_ShowStep);
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this._lblType, 0);
            this.Controls.SetChildIndex(this._cbxType, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cbxType.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// DBTyp 
        /// </summary>
        [WizardProfile]
        public string DBType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }
        /// <summary>
        /// ValidateStep-Event-Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectDBTypeStep_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Text editing is disabled in the designer, so the text is one of the two listed
            // items.
            DBType = _cbxType.Text;
            initializeNextStep();
        }
        /// <summary>
        /// ShowStep-Event-Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectDBTypeStep_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {
            if ((Wizard.GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists)
            {
                // Any stored value other than 'mssql', including empty, selects the second item,
                // sqlite.
                if (DBType == "mssql") _cbxType.SelectedIndex = 0; else _cbxType.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// Initialize the nextStep Property
        /// </summary>
        private void initializeNextStep()
        {
            // The same exact comparison ImportSampleData uses, so both steps agree on the route.
            if (DBType == "mssql")
            {
                NextStep = "SetConnectionMSSQL";
            }
            else
            {
                NextStep = "SetConnectionSQLite";
            }
        }
    }
}
