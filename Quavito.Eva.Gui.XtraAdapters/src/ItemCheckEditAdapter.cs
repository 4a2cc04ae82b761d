using DevExpress.XtraEditors.Repository;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// An adapter for a <see cref="RepositoryItemCheckEdit"/> cell of a grid.
	/// </summary>
	public class ItemCheckEditAdapter : XtraItemAdapter
	{
		public ItemCheckEditAdapter(RepositoryItem item) : base(item)
		{
			// A check box has no text being typed, so each click is committed at once.
			base.CommitType = CommitType.Immediate;
		}
	}
}
