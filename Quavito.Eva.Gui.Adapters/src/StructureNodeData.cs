/*
 * Represents a tree node that stands for a relationship field of a parent instance and groups that
 * parent's related instances as child nodes. It listens to the field's change notifications from
 * construction until Dispose or finalization. It keeps the child nodes in step with the field's
 * set of instances, creating nodes through the node strategy. Optionally it selects the affected
 * node.
 */
using System;

using Quavito.Collections;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.Adapters {
	public class StructureNodeData : TreeNodeData {
		internal StructureNodeData(ITreeNodeStrategy nodeStrategy, IMetaField parentField, object parent)
			: base(nodeStrategy, parentField, parent) {
			ParentField.FieldChanged += new FieldChangedEventHandler(OnFieldChanged);
		}

		/// <summary>
		/// The finalizer disposes only while a tree node is still attached; Dispose then
		/// unsubscribes and suppresses finalization.
		/// </summary>
		~StructureNodeData() {
			if (TreeNode != null)
				Dispose();
		}

		public override NodeType NodeType {
			get { return Gui.Adapters.NodeType.StructureNode; }
		}

		public override IMetaField StructureField {
			get { return null; } // because we are a structure node
		}

		public override void UpdateNode() {
			UpdateNode(false);
		}

		/// <summary>
		/// With forceRecreation the children are discarded and the node collapsed, leaving one
		/// placeholder child from the strategy so it still shows an expand button.
		/// </summary>
		public override void UpdateNode(bool forceRecreation) {
			TreeNode.Text = ParentField.Resources.FieldName;
			if (forceRecreation) {
				System.Windows.Forms.TreeNode node = TreeNode;
				node.Nodes.Clear();
				if (node.IsExpanded)
					node.Collapse();
				node.Nodes.Add(NodeStrategy.CreateDummyNode());
			}
		}

		public override void Dispose() {
			if (TreeNode != null) {
				ParentField.FieldChanged -= new FieldChangedEventHandler(OnFieldChanged);
				GC.SuppressFinalize(this);
			}
			base.Dispose();
		}
		
		void OnFieldChanged(object sender, FieldChangedEventArgs e) {
			// Field events carry the changed instance; only changes on this node's parent are
			// handled.
			if (e.Instance == Parent) { // check whether the updating node is attached to us
				try {
					TreeView.BeginUpdate();
					TreeNode.Expand();
					// Collects the instances already shown and remembers the node holding e.Value
					// so it can be reselected.
					Set instanceSet = new Set();
					System.Windows.Forms.TreeNode selectNode = null;
					foreach (System.Windows.Forms.TreeNode treeNode in TreeNode.Nodes) {
						INodeData nodeData = treeNode.Tag as INodeData;
						if (nodeData != null) {
							object instance = nodeData.Instance;
							if (instance == e.Value)
								selectNode = treeNode;
							instanceSet.Insert(instance);
						}
					}
					switch (e.ChangeType) {
						case ChangeType.Inserted: {
							// An insert adds a node only if the value is not already displayed,
							// avoiding duplicate children.
							if (!instanceSet.Contains(e.Value)) {
								System.Windows.Forms.TreeNode node = NodeStrategy.CreateInstanceNode(ParentField, e.Value, Parent);
								TreeNode.Nodes.Add(node);
								selectNode = node;
							}
							break;
						}
						default: {
							// Other changes reconcile by set difference: with {A,B,C} shown and a
							// field value of {B,C,D}, A's node is removed and a node for D is
							// appended.
							IReadSet oldSet = (IReadSet)ParentField.GetValue(Parent);

							IReadSet newValueSet = oldSet.Minus(instanceSet);
							IReadSet oldValueSet = instanceSet.Minus(oldSet);
							if (oldValueSet.Count > 0) {
								// Iterates backwards so that removing a node does not shift the
								// indexes still to be visited.
								for (int i = TreeNode.Nodes.Count - 1; i >= 0; i--) {
									System.Windows.Forms.TreeNode node = TreeNode.Nodes[i];
									INodeData nodeData = node.Tag as INodeData;
									if (nodeData != null && oldValueSet.Contains(nodeData.Instance))
										node.Remove();
								}
							}
							if (newValueSet.Count > 0) {
								foreach (Object o in newValueSet) {
									int index = oldSet.IndexOf(o);
									System.Windows.Forms.TreeNode node = NodeStrategy.CreateInstanceNode(ParentField, o, Parent);
									TreeNode.Nodes.Add(node);
									if (e.ChangeType == ChangeType.Inserted && e.Value == o)
										selectNode = node;
								}
							}
							break;
						}
					}
					if (selectNode != null && NodeStrategy.AutoSelection == true)
						TreeView.SelectedNode = selectNode;
					UpdateNode();
				} finally {
					TreeView.EndUpdate();
				}
			}
		}	
	}
}
