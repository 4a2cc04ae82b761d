/*
 * Lets an implementing control expose a gettable and settable GuiContext.
 */
namespace ixneVio.GuiApi
{
	public interface IContextBoundControl
	{
		GuiContext Context  { get; set; }

	}
}
