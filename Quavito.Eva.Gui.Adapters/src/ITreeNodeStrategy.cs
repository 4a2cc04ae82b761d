/*
 * Describes how the adapter builds its tree nodes and responds to tree events. TreeViewAdapter
 * creates one strategy each time it is activated. During a refresh it calls CreateRoot once for
 * each root value. It also forwards the tree's before/after collapse and expand events to the four
 * Node* methods.
 */
using System.Windows.Forms;

using Quavito.Eva.Core;
using Quavito.Services.Commands;


namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// Interface for tree node strategies.
	/// </summary>
	public interface ITreeNodeStrategy
		{
		#region Standard properties
		Quavito.Eva.Core.Application Application { get; }
		bool AutoSelection	{	get; }
		string Visibility	{	get; }
		#endregion

		#region Methods to create tree nodes
		IMetaFieldCollection GetNodeFields(IMetaClass metaClass);
		/// <summary>
		/// TreeViewAdapter uses this overload for a single field value and passes its
		/// ShowRootReference setting. It uses the three-argument overload for each element of a
		/// relation collection.
		/// </summary>
		void CreateRoot(IMetaField parentField, object instance, object parent, bool showRootReference);
		void CreateRoot(IMetaField parentField, object instance, object parent);
		TreeNode CreateInstanceNode(IMetaField parentField, object instance, object parent);
		TreeNode CreateStructureNode(IMetaField parentField, object parent);
		#endregion

		#region Event handling for tree event interception
		void NodeCollapsing(TreeNode node);
		void NodeExpanding(TreeNode node);
		void NodeCollapsed(TreeNode node);
		void NodeExpanded(TreeNode node);
		#endregion

		#region Private dummy nodes
		bool HasDummyNode(TreeNode node);
		void RemoveDummyNode(TreeNode node);
		TreeNode CreateDummyNode();
		#endregion

		#region Polling functions for thread safe operation
		bool IsExpanding { get; }
		#endregion
		}
	}
