/*
 * Extends node data with the tree node it belongs to and a way to create that tree node.
 */
using System.Windows.Forms;

using Quavito.Eva.Core;


namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// The ITreeNodeData interface.
	/// </summary>
	public interface ITreeNodeData : INodeData
		{
		#region Standard members of tree data
		TreeNode TreeNode { get; }
		#endregion

		#region Methods to create tree nodes
		TreeNode CreateTreeNode();
		#endregion
		}
	}
