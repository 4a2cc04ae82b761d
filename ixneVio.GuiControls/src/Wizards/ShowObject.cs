using System.ComponentModel;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// Page where the operator enters corrected values; it leads to the step named
	/// "ShowSourceObject".
	/// </summary>
	public class ShowObject : ixneVio.GuiApi.Wizard.ViewWizardInteriourStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public ShowObject()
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
			this.Description.Text = "Please enter the correct values";
			// 
			// ShowObject
			// 
			this.Name = "ShowObject";
			this.NextStep = "ShowSourceObject";
			this.StepDescription = "Please enter the correct values";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.ShowObject_ValidateStep);
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.ShowObject_ShowStep);
			((System.ComponentModel.ISupportInitialize)(this.View)).EndInit();

		}

		/// <summary>
		/// Empty: the page's values come only from its designer setup.
		/// </summary>
		private void ShowObject_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{


		}

		private void ShowObject_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Step names are plain strings, so renaming ShowSourceObject's Name breaks this link
			// without a compile error.
			this.NextStep = "ShowSourceObject";
		}
	}
}
