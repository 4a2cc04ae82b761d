/*
 * A ButtonEditAdapter whose value picker is the ValueSetGrid form.
 */
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters.Forms;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public class GridButtonEditAdapter : ButtonEditAdapter
	{
		public GridButtonEditAdapter() : base(typeof(ValueSetGrid))
		{
		}
	}
}
