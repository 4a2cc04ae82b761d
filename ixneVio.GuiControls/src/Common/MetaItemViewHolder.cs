/*
 * Pairs a MetaItem with an object instance, both stored as public fields.
 */
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Common
{
	public class MetaItemViewHolder 
	{
		public MetaItem Item;
		public object Instance;

		public MetaItemViewHolder(MetaItem mi, object instance)
		{
			Item = mi;
			Instance = instance;
		}

	}

}
