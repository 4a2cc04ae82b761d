/*
 * Declares the callback signature for GUI log events carrying GuiLogEventArgs.
 */
namespace ixneVio.GuiApi
{
	public delegate void GuiLogEventHandler(object sender, GuiLogEventArgs args);
}
