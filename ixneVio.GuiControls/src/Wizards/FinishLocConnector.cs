using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Closing page that confirms a location was installed; IsFinished with NextStep "FINISHED"
	/// ends the wizard.
	/// </summary>
	public class FinishLocConnector : ixneVio.GuiApi.Wizard.WizardBaseExteriorStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public FinishLocConnector()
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "The Location has been installed.";
			// 
			// FinishLocConnector
			// 
            this.BackColor = System.Drawing.Color.White;
            this.IsFinished = true;
			this.Name = "FinishLocConnector";
			this.NextStep = "FINISHED";
            this.StepDescription = "The Location has been installed.";
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.FinishLocConnector_ShowStep);

		}

        /// <summary>
        /// Empty: showing this page changes nothing.
        /// </summary>
        private void FinishLocConnector_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {

        }
	}
}
