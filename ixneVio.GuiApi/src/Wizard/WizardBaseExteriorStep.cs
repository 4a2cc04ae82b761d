using TSWizards;

namespace ixneVio.GuiApi.Wizard
{
	/// <summary>
	/// Wraps the TSWizards exterior step with a WizardBase-typed Wizard property, like
	/// WizardInteriorStepBase does for interior steps.
	/// </summary>
	public class WizardBaseExteriorStep : TSWizards.BaseExteriorStep
	{
		public WizardBase Wizard 
		{
			set { base.Wizard = value; }
			get { return base.Wizard as WizardBase; }
		}
	}
}
