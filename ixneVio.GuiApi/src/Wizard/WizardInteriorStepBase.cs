using System.ComponentModel;
using System.Windows.Forms;
using TSWizards;

namespace ixneVio.GuiApi.Wizard
{
	/// <summary>
	/// Wraps the TSWizards interior step.
	/// Also introduces a property of type WizardBase for easier development
	/// </summary>
	public class WizardInteriorStepBase : TSWizards.BaseInteriorStep
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public WizardInteriorStepBase()
		{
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
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Hides the base Wizard with a WizardBase-typed property.
		/// </summary>
		public WizardBase Wizard 
		{
			set 
			{
				// The value must be a BaseWizard for the cast to succeed.
				base.Wizard = value;
			}
			get 
			{
				// Returns null when the base wizard is not a WizardBase.
				return base.Wizard as WizardBase;
			}
		}
	}
}
