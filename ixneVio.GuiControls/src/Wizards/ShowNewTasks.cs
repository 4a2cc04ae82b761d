using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Lists errors raised by the rerun; the next step is looked up by the name "FinishStep", which
	/// must match that step's Name.
	/// </summary>
	public class ShowNewTasks : ixneVio.GuiApi.Wizard.ViewWizardInteriourStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ShowNewTasks()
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
			this.Description.Text = "New errors occured during the process. ";
			// 
			// ShowNewTasks
			// 
			this.Name = "ShowNewTasks";
			this.NextStep = "FinishStep";
			this.StepDescription = "New errors occured during the process. ";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.ShowNewTasks_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.ShowNewTasks_ShowStep);

		}

		/// <summary>
		/// Empty: nothing is loaded when the page appears.
		/// </summary>
		private void ShowNewTasks_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{


		}

		/// <summary>
		/// Never sets e.Cancel, so the wizard always moves on to "FinishStep".
		/// </summary>
		private void ShowNewTasks_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
	}
}
