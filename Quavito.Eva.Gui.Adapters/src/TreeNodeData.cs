using System;
using System.Windows.Forms;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the TreeNodeData abstract base class.
	/// </summary>
	public abstract class TreeNodeData: NodeData, ITreeNodeData
	{
		private TreeNode _treeNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeNodeData"/> class.
		/// </summary>
		/// <param name="nodeStrategy">The node strategy.</param>
		/// <param name="parentField">The parent field.</param>
		/// <param name="parent">The parent.</param>
		protected TreeNodeData(ITreeNodeStrategy nodeStrategy, IMetaField parentField, object parent):
			base(nodeStrategy, parentField, parent)
		{		
		}

		#region INodeData Members

		/// <summary>
		/// Deletes the node.
		/// </summary>
		public override void DeleteNode()
		{
			// Removing is skipped when the node was never created or is already detached from a
			// tree view.
			if(_treeNode != null && _treeNode.TreeView != null)
			{
				_treeNode.Remove();
			}
		}

		#endregion //INodeData Members

		#region ITreeNodeData Members

		/// <summary>
		/// Gets the TreeNode.
		/// </summary>
		/// <value>The tree node.</value>
		public TreeNode TreeNode
		{
			get
			{
				return _treeNode;
			}
		}

		/// <summary>
		/// Gets the TreeView.
		/// </summary>
		/// <value>The tree view.</value>
		public TreeView TreeView
		{
			get
			{
				if(_treeNode != null)
				{
					return _treeNode.TreeView;
				}

				return null;
			}
		}

		/// <summary>
		/// Creates the tree node.
		/// </summary>
		/// <returns>TreeNode.</returns>
		public TreeNode CreateTreeNode()
		{
			_treeNode = new TreeNode();
			// The tag points back to this data object, so tree events and child scans can recover
			// the node data from a TreeNode.
			_treeNode.Tag = this;

			// The tag is set before UpdateNode so that anything reading the node during the update
			// already finds this data object.
			UpdateNode();

			return _treeNode;
		}

		#endregion //ITreeNodeData Members

		#region IDisposable Members

		/// <summary>
		/// Releases unmanaged and, optionally, managed resources.
		/// </summary>
		public override void Dispose()
		{
			// Only the reference is dropped; the TreeNode stays in whatever tree holds it.
			if(_treeNode != null)
			{
				_treeNode = null;
			}

			base.Dispose();
		}

		#endregion //IDisposable Members
	}
}
