namespace ixneVio.GuiControls
{
	/// <summary>
	/// The GuiContext of the ixneVio client. The commands of EvaCommands are registered against
	/// it, and its clones (for running jobs on a side session) are GuiControlContexts as well.
	/// </summary>
	public class GuiControlContext : ixneVio.GuiApi.GuiContext
	{
		public override ixneVio.GuiApi.GuiContext CloneSession()
		{
			return this.CloneSession(new GuiControlContext());
		}
	}
}
