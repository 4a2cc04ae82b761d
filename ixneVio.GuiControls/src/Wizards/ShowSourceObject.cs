using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Shows the source document that was processed, then goes to the step named "ReRunJob".
	/// </summary>
	public class ShowSourceObject : ixneVio.GuiApi.Wizard.ViewWizardInteriourStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public ShowSourceObject()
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
			this.Description.Text = "Source-Document, which was processed.";
			// 
			// ShowSourceObject
			// 
			this.Name = "ShowSourceObject";
			this.NextStep = "ReRunJob";
			this.StepDescription = "Source-Document, which was processed.";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.ShowSourceObject_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.ShowSourceObject_ShowStep);

		}

		/// <summary>
		/// Empty: this page never blocks moving on.
		/// </summary>
		private void ShowSourceObject_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		private void ShowSourceObject_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			// Set when the page is shown rather than on validation, unlike the other interior
			// steps.
			this.NextStep = "ReRunJob";

		}
	}
}
