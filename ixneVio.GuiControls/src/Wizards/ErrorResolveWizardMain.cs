using ixneVio.GuiApi;
using ixneVio.GuiApi.Wizard;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// The error-resolver wizard: WelcomeStep, ShowObject, ShowSourceObject, ReRunJob,
	/// ShowNewTasks, FinishStep. The steps read the context of the running wizard from
	/// WizardContext when they are shown.
	/// </summary>
	public class ErrorResolveWizardMain : WizardBase
	{
		private static GuiContext _wizardContext;
		private WelcomeStep _welcome;
		private ShowObject _showObject;

		public ErrorResolveWizardMain(GuiContext context)
		{
			_wizardContext = context;
			_welcome = new WelcomeStep();
			_welcome.NextStep = "ShowObject";
			_showObject = new ShowObject();
			AddStep(_welcome);
			AddStep(_showObject);
			AddStep(new ShowSourceObject());
			AddStep(new ReRunJob());
			AddStep(new ShowNewTasks());
			AddStep(new FinishStep());
			this.Text = "ixneVio Error-Resolver";
		}

		public static GuiContext WizardContext
		{
			get { return _wizardContext; }
		}

		/// <summary>
		/// The task the wizard resolves; the steps with a view show it.
		/// </summary>
		public object DataInstance
		{
			get { return _welcome.View.DataInstance; }
			set
			{
				using (_wizardContext.App.ReadTransaction())
				{
					_welcome.View.DataInstance = value;
					_showObject.View.DataInstance = value;
				}
			}
		}
	}
}
