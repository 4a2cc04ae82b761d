/*
 * Carries the source and target MetaItem and the key state for a drop.
 */
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Common
{
	public class MetaItemDroppedEventArgs
	{
		public MetaItem SourceMetaItem;
		public MetaItem TargetMetaItem;
		public int KeyState;
	}
}
