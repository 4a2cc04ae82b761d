namespace ixneVio.GuiApi
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The window GuiContext.ShowControl uses when the host sets no container of its own.
	/// </summary>
	public class DefaultHostingForm : System.Windows.Forms.Form
	{
		public DefaultHostingForm()
		{
			this.ClientSize = new Size(640, 480);
			this.Name = "DefaultHostingForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ixneVio";
		}
	}
}
