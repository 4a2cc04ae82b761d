namespace ixneVio.GuiControls
{
	/// <summary>
	/// Shown where no view exists for the selected object, or nothing is selected.
	/// </summary>
	public class EmptyControl : ixneVio.GuiApi.ViewControl
	{
		public EmptyControl()
		{
			this.Name = "EmptyControl";
			this.view.Description = "Empty view";
		}
	}
}
