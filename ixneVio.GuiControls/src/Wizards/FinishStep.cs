using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Final page of the error-resolver wizard; NextStep "FINISHED" and IsFinished end the wizard
	/// instead of naming another step.
	/// </summary>
	public class FinishStep : ixneVio.GuiApi.Wizard.ViewWizardExteriourStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FinishStep()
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
			((System.ComponentModel.ISupportInitialize)(this.View)).BeginInit();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "The Wizard has solved the errors.";
			// 
			// IsFinished
			// 
			this.IsFinished = true;
			// 
			// FinishStep
			// 
			this.Name = "FinishStep";
			this.NextStep = "FINISHED";
			this.StepDescription = "The Wizard has solved the errors.";
			this.StepTitle = "Wizard finished";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.FinishStep_ValidateStep);
			((System.ComponentModel.ISupportInitialize)(this.View)).EndInit();

		}

		/// <summary>
		/// Empty on purpose: validation never cancels, so leaving this page always ends the wizard.
		/// </summary>
		private void FinishStep_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
	}
}
