using ixneVio.GuiApi;

namespace ixneVio.GuiControls.Wizards
{
	/// <summary>
	/// The error-resolver wizard started from a task (TaskViewControl).
	/// </summary>
	public class TaskResolverMain : ErrorResolveWizardMain
	{
		public TaskResolverMain(GuiContext context) : base(context)
		{
		}
	}
}
