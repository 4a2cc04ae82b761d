/*
 * Registers binding adapter types with the base factory: TreeView, GroupBox and RichTextBox each
 * get a dedicated adapter, and the general Control type maps to FieldNameAdapter.
 */
using System.Windows.Forms;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the AdapterFactory class.
	/// </summary>
	public class AdapterFactory : Eva.Gui.AdapterFactory
	{
		public AdapterFactory()
		{
			lock (this)
			{
				AddBindingAdapter(typeof(TreeView), typeof(TreeViewAdapter));
				AddBindingAdapter(typeof(GroupBox), typeof(GroupBoxAdapter));
				AddBindingAdapter(typeof(RichTextBox), typeof(RichTextBoxAdapter));
				AddBindingAdapter(typeof(Control), typeof(FieldNameAdapter));
			}
		}
	}
}
