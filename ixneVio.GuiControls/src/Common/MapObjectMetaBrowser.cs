/*
 * Shows a MetaItem hierarchy as a tree and lets items be dragged out of it or, when drops are
 * allowed, onto it. Setting ObjectMeta rebuilds the nodes recursively from Root, and each node's
 * Tag holds its MetaItem; FocusedMetaItem reads and sets the selection through those tags. A drag
 * carries the node's MetaItem as Link data, and a drop finds the node under the mouse and raises
 * OnMetaItemDropped with both items and the key state.
 */
using System.Windows.Forms;
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Common
{
	public delegate void MetaItemDroppedHandler(object sender, MetaItemDroppedEventArgs args);

	/// <summary>
	/// Shows the MetaItem tree of a map object type. Items are dragged out of it; when
	/// AllowMetaItemDrop is set, a MetaItem dropped on one of its items raises OnMetaItemDropped
	/// with the dragged item as source and the item under the mouse as target.
	/// </summary>
	public class MapObjectMetaBrowser : System.Windows.Forms.UserControl
	{
		private TreeView _tvMeta;
		private MapObjectMeta _objectMeta;

		public event MetaItemDroppedHandler OnMetaItemDropped;

		public MapObjectMetaBrowser()
		{
			_tvMeta = new TreeView();
			_tvMeta.Dock = DockStyle.Fill;
			_tvMeta.HideSelection = false;
			_tvMeta.ItemDrag += new ItemDragEventHandler(_tvMeta_ItemDrag);
			// DragEnter and DragOver share one handler, so the effect is set as soon as the mouse
			// enters; only MetaItem data is accepted.
			_tvMeta.DragEnter += new DragEventHandler(_tvMeta_DragOver);
			_tvMeta.DragOver += new DragEventHandler(_tvMeta_DragOver);
			_tvMeta.DragDrop += new DragEventHandler(_tvMeta_DragDrop);
			this.Controls.Add(_tvMeta);
		}

		public MapObjectMeta ObjectMeta
		{
			get { return _objectMeta; }
			set
			{
				_objectMeta = value;
				_tvMeta.BeginUpdate();
				// BeginUpdate and EndUpdate keep the tree from redrawing for each added node; a
				// null ObjectMeta or Root leaves it empty.
				_tvMeta.Nodes.Clear();
				if (_objectMeta != null && _objectMeta.Root != null)
					AddItem(_tvMeta.Nodes, _objectMeta.Root);
				_tvMeta.EndUpdate();
			}
		}

		public bool AllowMetaItemDrop
		{
			get { return _tvMeta.AllowDrop; }
			set { _tvMeta.AllowDrop = value; }
		}

		public MetaItem FocusedMetaItem
		{
			get { return _tvMeta.SelectedNode == null ? null : _tvMeta.SelectedNode.Tag as MetaItem; }
			// An item that no node holds clears the selection.
			set { _tvMeta.SelectedNode = value == null ? null : FindNode(_tvMeta.Nodes, value); }
		}

		private void AddItem(TreeNodeCollection nodes, MetaItem mi)
		{
			TreeNode node = nodes.Add(mi.Name);
			node.Tag = mi;
			foreach (MetaItem sub in mi.SubItems)
				AddItem(node.Nodes, sub);
		}

		private TreeNode FindNode(TreeNodeCollection nodes, MetaItem mi)
		{
			// Searches depth-first by reference and returns the first node whose Tag is mi.
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == mi) return node;
				TreeNode found = FindNode(node.Nodes, mi);
				if (found != null) return found;
			}
			return null;
		}

		private void _tvMeta_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			if (node != null && node.Tag is MetaItem)
				DoDragDrop(node.Tag, DragDropEffects.Link);
		}

		private void _tvMeta_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(typeof(MetaItem)) ? DragDropEffects.Link : DragDropEffects.None;
		}

		private void _tvMeta_DragDrop(object sender, DragEventArgs e)
		{
			// e.X and e.Y are screen coordinates, hence the conversion; a drop on empty space, or
			// with no handler attached, does nothing.
			TreeNode target = _tvMeta.GetNodeAt(_tvMeta.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			if (target == null || OnMetaItemDropped == null) return;
			MetaItemDroppedEventArgs args = new MetaItemDroppedEventArgs();
			args.SourceMetaItem = e.Data.GetData(typeof(MetaItem)) as MetaItem;
			args.TargetMetaItem = target.Tag as MetaItem;
			args.KeyState = e.KeyState;
			OnMetaItemDropped(this, args);
		}
	}
}
