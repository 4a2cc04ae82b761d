namespace ixneVio.GuiApi
{
	/// <summary>
	/// Zusammenfassung für GuiCommands.
	/// </summary>
	public class GuiCommand
	{
		/// <summary>
		/// Has no members beyond this default constructor.
		/// </summary>
		public GuiCommand()
		{
		}
	}
}
