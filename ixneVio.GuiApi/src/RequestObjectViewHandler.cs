/*
 * Declares a callback signature taking a sender object and RequestObjectViewArgs.
 */
namespace ixneVio.GuiApi
{
	public delegate void RequestObjectViewHandler(object sender, RequestObjectViewArgs args);
}
