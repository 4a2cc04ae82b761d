/*
 * Keeps one tree node in step with the object held in a parent field. It listens to the parent
 * field's changes and, while an object is held, to that object's metaclass refresh, change and
 * delete events. When a reference field is reassigned, it unbinds the old object, binds the new
 * one and collapses the node back to a dummy child, so the next expansion rebuilds it. When the
 * class's node fields are a single relation, that relation's set, add and remove events edit the
 * child nodes directly. Dispose undoes every subscription.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quavito.Eva.Core;
using Quavito.Collections;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the InstanceNodeData class.
	/// </summary>
	public class InstanceNodeData: TreeNodeData
	{
		/// <summary>
		/// Non-null only when the instance class has exactly one node field and that field is a
		/// relation; its FieldChanged events drive OnSingleRelationChanged.
		/// </summary>
		private IMetaField _structureField;
		private object _instance;

		/// <summary>
		/// Initializes a new instance of the <see cref="InstanceNodeData"/> class.
		/// </summary>
		/// <param name="nodeStrategy">The node strategy.</param>
		/// <param name="parentField">The parent.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="parent">The parent.</param>
		internal InstanceNodeData(ITreeNodeStrategy nodeStrategy, IMetaField parentField, object instance, object parent):
			base(nodeStrategy, parentField, parent)
		{
			// need to keep track of instance changes
			ParentField.FieldChanged += new FieldChangedEventHandler(OnFieldChanged);

			// BindInstance throws on null, so a node for an empty reference skips binding and has
			// no structure field.
			_instance = instance;
			if(_instance != null)
			{
				BindInstance(_instance);
			}
		}

		/// <summary>
		/// release unmanaged resources and performs other cleanup operations before the
		/// <see cref="InstanceNodeData"/> is reclaimed by garbage collection.
		/// </summary>
		~InstanceNodeData()
		{
			// TreeNode is null both before CreateTreeNode and after Dispose, because the base
			// Dispose clears it, so the finalizer does nothing in either case.
			if(TreeNode != null)
			{
				Dispose();
			}
		}

		#region INodeData Members

		/// <summary>
		/// Gets the node type.
		/// </summary>
		public override NodeType NodeType
		{
			get
			{
				return NodeType.InstanceNode;
			}
		}

		/// <summary>
		/// Получает Instance.
		/// </summary>
		/// <value>The instance.</value>
		public override object Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// Gets the current <see cref="Instance"/>'s MetaClass.
		/// </summary>
		public override IMetaClass InstanceClass
		{
			get
			{
				// With no object or no application, the relationship's declared target class is
				// used. Otherwise the class is looked up by runtime type, so an instance of a
				// subclass gets the subclass's metaclass and formatter.
				IMetaClass instanceClass = ParentField.Relationship.TargetClass;

				Quavito.Eva.Core.Application application = Application;
				if(_instance != null && application != null)
				{
					instanceClass = application[_instance.GetType()];
				}

				return instanceClass;
			}
		}

		/// <summary>
		/// Gets the StructureField.
		/// </summary>
		/// <value>The structure field.</value>
		public override IMetaField StructureField
		{
			get
			{
				return _structureField;
			}
		}

		/// <summary>
		/// Updates the node.
		/// </summary>
		public override void UpdateNode()
		{
			UpdateNode(false);
		}

		/// <summary>
		/// Updates the node.
		/// </summary>
		/// <param name="forceRecreation">if set to <c>true</c> [force recreation].</param>
		public override void UpdateNode(bool forceRecreation)
		{
			// EndUpdate sits in finally so the tree resumes painting even if formatting throws.
			try
			{
				if(TreeView != null)
				{
					TreeView.BeginUpdate();
				}

				if(ParentField.Relationship.IsAssociation)
				{
					SetNodeFont(FontStyle.Bold);
				}

				if(_instance != null)
				{
					TreeNode.Text = InstanceClass.Formatter.Format(FormatType.Default, _instance);
				}
				else
				{
					// update node text to empty reference
					TreeNode.Text = ParentField.Resources.EmptyReference;
				}

				// Clearing the children and adding a dummy makes HasDummyNode true, so
				// NodeExpanding rebuilds the children on the next expand.
				if(forceRecreation)
				{
					TreeNode node = TreeNode;

					// collapse node and force child recreation
					node.Collapse();

					node.Nodes.Clear();
					node.Nodes.Add(NodeStrategy.CreateDummyNode());
				}
			}
			finally
			{
				if(TreeView != null)
				{
					TreeView.EndUpdate();
				}
			}
		}		

		#endregion //INodeData Members

		#region IDisposable Members

		/// <summary>
		/// Releases unmanaged and, optionally, managed resources.
		/// </summary>
		public override void Dispose()
		{
			// The guard makes a repeated Dispose skip the unsubscriptions. The base call then
			// clears TreeNode, which also disarms the finalizer.
			if(TreeNode != null)
			{
				if(_instance != null)
				{
					UnbindInstance(_instance);
				}

				_instance = null;
			
				// Removing a freshly built delegate works because delegate equality compares
				// target and method.
				ParentField.FieldChanged -= new FieldChangedEventHandler(OnFieldChanged);

				GC.SuppressFinalize(this);
			}

			base.Dispose();
		}

		#endregion //IDisposable Members

		#region Private Members

		/// <summary>
		/// Metaclass events are class-wide, so every handler filters on e.Instance == _instance.
		/// </summary>
		private void BindInstance(object instance)
		{
			if(instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			InstanceClass.InstanceRefreshed += new InstanceEventHandler(OnInstanceChanged);
			InstanceClass.InstanceChanged += new InstanceChangedEventHandler(OnInstanceChanged);
			InstanceClass.InstanceDeleted += new InstanceEventHandler(OnInstanceDeleted);

			IMetaFieldCollection fields = NodeStrategy.GetNodeFields(InstanceClass);
			// The structure field is taken under the same test that CreateChildNodes uses to
			// flatten a single relation into direct children, so the child nodes edited here are
			// the related objects.
			if(fields.Count == 1 && fields[0].IsRelation)
			{
				_structureField = fields[0];
			}

			if(_structureField != null)
			{
				_structureField.FieldChanged += new FieldChangedEventHandler(OnSingleRelationChanged);
			}
		}

		/// <summary>
		/// Must run while _instance still holds the old object, because InstanceClass is resolved
		/// from its runtime type. Otherwise the handlers would be removed from the wrong class.
		/// </summary>
		private void UnbindInstance(object instance)
		{			
			if(instance == null)
			{
				throw new ArgumentNullException("instance");
			}
			
			InstanceClass.InstanceRefreshed -= new InstanceEventHandler(OnInstanceChanged);
			InstanceClass.InstanceChanged -= new InstanceChangedEventHandler(OnInstanceChanged);
			InstanceClass.InstanceDeleted -= new InstanceEventHandler(OnInstanceDeleted);

			if(_structureField != null)
			{
				_structureField.FieldChanged -= new FieldChangedEventHandler(OnSingleRelationChanged);
			}

			_structureField = null;
		}

		private void UpdateChildNodes(bool forceRecreation)
		{
			// Skipped while children are still a dummy (not built yet) or while the strategy is
			// building them. The node text is refreshed either way.
			if(!NodeStrategy.HasDummyNode(TreeNode) && !NodeStrategy.IsExpanding)
			{
				try
				{
					if(TreeView != null)
					{
						TreeView.BeginUpdate();
					}

					IReadSet instances = (IReadSet)_structureField.GetValue(Instance);
					Set nodes = new Set();
					if(forceRecreation)
					{
						TreeNode.Nodes.Clear();
					}
					if(!forceRecreation)
					{
						foreach(TreeNode node in TreeNode.Nodes)
						{
							INodeData nodeData = node.Tag as INodeData;
							if(nodeData != null)
							{
								nodes.Insert(nodeData.Instance);
							}
						}
					}
					
					// For example, with children showing {a, b} and the relation now holding {b,
					// c}, c is added and a is removed. With forceRecreation the current set stays
					// empty, so every related object is added.
					IReadSet addedNodes = instances.Minus(nodes);
					IReadSet removedNodes = nodes.Minus(instances);

					if(removedNodes.Count > 0)
					{
						// A snapshot is iterated because removing nodes from the live collection
						// during enumeration is not allowed.
						foreach(TreeNode node in new System.Collections.ArrayList(TreeNode.Nodes))
						{
							INodeData nodeData = node.Tag as INodeData;
							if(nodeData != null && removedNodes.Contains(nodeData.Instance))
							{
								node.Remove();
							}
						}
					}

					if(addedNodes.Count > 0)
					{
						foreach(object instance in addedNodes)
						{
							int index = instances.IndexOf(instance);

							// New nodes are appended after existing children.
							TreeNode node = NodeStrategy.CreateInstanceNode(_structureField, instance, Instance);

							TreeNode.Nodes.Add(node);
						}
					}
				}
				finally
				{
					if(TreeView != null)
					{
						TreeView.EndUpdate();
					}
				}
			}

			UpdateNode();
		}

		/// <summary>
		/// Matches by reference and deletes only the first child holding that object.
		/// </summary>
		private void RemoveChildNode(object instance)
		{
			INodeData nodeData = null;

			foreach(TreeNode node in TreeNode.Nodes)
			{
				INodeData data = node.Tag as INodeData;
				if(data != null && data.Instance == instance)
				{
					nodeData = data;
					break;
				}
			}

			if(nodeData != null)
			{
				nodeData.DeleteNode();
			}
		}

		protected virtual void SetNodeFont(FontStyle fontStyle)
		{
			if(TreeNode != null)
			{
				// Font falls back from node, to parent node, to tree view, to the control default,
				// and the style is applied on a copy.
				Font font = TreeNode.NodeFont;
				if(font == null && TreeNode.Parent != null)
				{
					font = TreeNode.Parent.NodeFont;
				}

				if(font == null && TreeNode.TreeView != null)
				{
					font = TreeNode.TreeView.Font;
				}

				if(font == null)
				{
					font = Control.DefaultFont;
				}

				TreeNode.NodeFont = new Font(font, fontStyle);
			}
		}

		#region Event Handlers

		private void OnInstanceChanged(object sender, InstanceChangedEventArgs e)
		{
			if(e.Instance == _instance)
			{
				UpdateNode();
			}
		}		

		/// <summary>
		/// A second overload is needed because InstanceRefreshed uses a different delegate type
		/// than InstanceChanged.
		/// </summary>
		private void OnInstanceChanged(object sender, InstanceEventArgs e)
		{
			if(e.Instance == _instance)
			{
				UpdateNode();
			}
		}

		private void OnInstanceDeleted(object sender, InstanceEventArgs e)
		{
			if(e.Instance == _instance)
			{
				// The node leaves the tree before Dispose drops the subscriptions, so no later
				// event reaches a removed node.
				DeleteNode();

				Dispose();
			}
		}

		private void OnFieldChanged(object sender, FieldChangedEventArgs e)
		{
			// Only reassignment of a reference field on this node's own parent object matters.
			// Relation changes are handled by the parent's node.
			if(e.Instance == Parent && ParentField.IsReference)
			{
				if(_instance != null)
				{
					UnbindInstance(_instance);
				}

				_instance = ParentField.GetValue(Parent);
				if(_instance != null)
				{
					BindInstance(_instance);
				}

				// force recreation
				UpdateNode(true);
			}
		}

		private void OnSingleRelationChanged(object sender, FieldChangedEventArgs e)
		{
			if(e.Instance == _instance)
			{
				ChangeType changeType = e.ChangeType;
				switch(changeType)
				{
					// Set rebuilds all children, Add syncs incrementally and then selects the
					// added object's node, and Remove deletes its node. Other change types are
					// ignored.
					case ChangeType.Set:
						UpdateChildNodes(true);

						break;
					
					case ChangeType.Add:
						UpdateChildNodes(false);

						foreach(TreeNode node in TreeNode.Nodes)
						{
							INodeData nodeData = node.Tag as INodeData;
							// Selection needs the node to be attached to a TreeView.
							if(nodeData != null && TreeView != null && nodeData.Instance == e.Value)
							{
								TreeView.SelectedNode = node;
								break;
							}
						}

						break;
					
					case ChangeType.Remove:
						RemoveChildNode(e.Value);

						break;
					
					default:
						break;
				}
			}
		}
		
		#endregion //Event Handlers

		#endregion //Private Members
	}
}
