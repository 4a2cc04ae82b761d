using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Step that reruns the job with the corrected values, then hands over to the step named
	/// "ShowNewTasks".
	/// </summary>
	public class ReRunJob : ixneVio.GuiApi.Wizard.ViewWizardInteriourStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ReRunJob()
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
			this.Description.Text = "ReRun Job with corrected values.";
			// 
			// ReRunJob
			// 
			this.Name = "ReRunJob";
			this.NextStep = "ShowNewTasks";
			this.StepDescription = "ReRun Job with corrected values.";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.ReRunJob_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.ReRunJob_ShowStep);

		}

		/// <summary>
		/// Empty: showing this step leaves NextStep as configured.
		/// </summary>
		private void ReRunJob_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{


		}

		private void ReRunJob_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Re-sets the target on every validation so it stays "ShowNewTasks" even if another
			// handler changed NextStep.
			this.NextStep = "ShowNewTasks";
		}
	}
}
