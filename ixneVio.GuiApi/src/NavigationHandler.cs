/*
 * Declares a callback signature taking a sender object and NavigationHandlerArgs.
 */
namespace ixneVio.GuiApi
{
	public delegate void NavigationHandler(object sender, NavigationHandlerArgs args);

}
