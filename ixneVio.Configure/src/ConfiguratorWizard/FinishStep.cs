using System.ComponentModel;
using ixneVio.GuiApi.Wizard;

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// Last page of the configurator; NextStep "FINISHED" and IsFinished end the wizard.
	/// </summary>
	public class FinishStep : WizardBaseExteriorStep
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public FinishStep()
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
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "ixneVio is configured. Click Finish to close the wizard.";
			// 
			// IsFinished
			// 
			this.IsFinished = true;
			// 
			// FinishStep
			// 
			this.Name = "FinishStep";
			this.NextStep = "FINISHED";
			this.StepDescription = "ixneVio is configured.";
			this.StepTitle = "Wizard finished";
		}
		#endregion
	}
}
