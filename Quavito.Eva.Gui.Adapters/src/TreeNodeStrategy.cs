using System;
using System.Collections;
using System.Windows.Forms;

using Quavito.Collections;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the TreeNodeStrategy class.
	/// </summary>
	public class TreeNodeStrategy: ITreeNodeStrategy
	{
		#region Fields

		/// <summary>
		/// A single shared tag marks every placeholder child, and identity comparison with it finds
		/// them.
		/// </summary>
		private static readonly object _dummyTag = new object();
		private readonly TreeAdapter _adapter;
		/// <summary>
		/// Set only while NodeExpanding fills children, so field-change handlers skip syncs that
		/// would duplicate nodes.
		/// </summary>
		private bool _isExpanding = false;

		#endregion //Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeNodeStrategy"/> class.
		/// </summary>
		/// <param name="adapter">The adapter.</param>
		public TreeNodeStrategy(TreeAdapter adapter)
		{
			if(adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}

			_adapter = adapter;
		}

		#region Public Members

		#region ITreeNodeStrategy Members

		/// <summary>
		/// Gets the Application.
		/// </summary>
		/// <value>The application.</value>
		public Quavito.Eva.Core.Application Application
		{
			get
			{
				return _adapter.Application;
			}
		}

		#endregion //ITreeNodeStrategy Members

		/// <summary>
		/// Gets whether the <see cref="TreeAdapter"/> should Automatically Select new nodes.
		/// </summary>
		public bool AutoSelection
		{
			get
			{
				return _adapter.AutoSelection;
			}
		}

		/// <summary>
		/// Gets the visibility to use when populating the tree.
		/// </summary>
		public string Visibility
		{
			get
			{
				return _adapter.Visibility;
			}
		}

		/// <summary>
		/// Gets the node's fields to recurse.
		/// </summary>
		/// <param name="metaClass">The metaClass to inspect for node fields.</param>
		/// <returns>The MetaFields to recurse for node entries.</returns>
		public IMetaFieldCollection GetNodeFields(IMetaClass metaClass)
		{
			if(metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			// The result collection is changed in place, so fields that are not relationships are
			// first collected and then removed after the loop.
			IMetaFieldCollection fields = metaClass.MetaFields.GetFieldsByVisibility(Visibility);
 
			// create list of non relationships for removal
			ArrayList removeFields = new ArrayList(fields.Count);

			foreach(IMetaField field in fields)
			{
				if(!field.IsRelationship)
				{
					removeFields.Add(field);
				}
			}

			foreach(IMetaField fieldToRemove in removeFields)
			{
				fields.Remove(fieldToRemove);
			}

			return fields;
		}

		/// <summary>
		/// Creates a Root node.
		/// </summary>
		/// <param name="parentField">The node's parent field.</param>
		/// <param name="instance">The node's instance.</param>
		/// <param name="parent">The parent object.</param>
		/// <param name="showRootReference">Show the reference to the node's value.</param>
		public void CreateRoot(IMetaField parentField, object instance, object parent, bool showRootReference)
		{
			if(parentField == null)
			{
				throw new ArgumentNullException("parentField");
			}

			if(showRootReference)
			{
				CreateRoot(parentField, instance, parent);
			}
			else
			{
				IMetaClass metaClass = parentField.Relationship.TargetClass;
				// With the root reference hidden, the root object's own children are placed at the
				// tree's top level.
				CreateChildNodes(TreeView.Nodes, metaClass, instance);
			}
		}

		/// <summary>
		/// Creates the root.
		/// </summary>
		/// <param name="parentField">The parent field.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="parent">The parent.</param>
		public void CreateRoot(IMetaField parentField, object instance, object parent)
		{
			TreeView.Nodes.Add(this.CreateInstanceNode(parentField, instance, parent));
		}

		/// <summary>
		/// Creates the instance node.
		/// </summary>
		/// <param name="parentField">The parent field.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="parent">The parent.</param>
		/// <returns>TreeNode</returns>
		public TreeNode CreateInstanceNode(IMetaField parentField, object instance, object parent)
		{
			InstanceNodeData instanceData = new InstanceNodeData(this, parentField, instance, parent);
			TreeNode node = instanceData.CreateTreeNode();

			IMetaClass instanceClass = instanceData.InstanceClass;

			IMetaFieldCollection fields = instanceClass.MetaFields.GetFieldsByVisibility(_adapter.Visibility);
			// The placeholder gives the node an expand glyph; null instances and classes with no
			// visible fields get none.
			if(fields.Count > 0 && instance != null)
			{
				node.Nodes.Add(CreateDummyNode());
			}

			_adapter.ImageManager.UpdateImage(node);

			return node;
		}

		/// <summary>
		/// Creates the structure node.
		/// </summary>
		/// <param name="parentField">The parent field.</param>
		/// <param name="parent">The parent.</param>
		/// <returns>TreeNode</returns>
		public TreeNode CreateStructureNode(IMetaField parentField, object parent)
		{
			StructureNodeData nodeData = new StructureNodeData(this, parentField, parent);
			TreeNode node = nodeData.CreateTreeNode();

			// Structure nodes always get a placeholder, even if the relation turns out empty when
			// expanded.
			node.Nodes.Add(CreateDummyNode());

			_adapter.ImageManager.UpdateImage(node);

			return node;
		}

		/// <summary>
		/// Nodes the collapsing.
		/// </summary>
		/// <param name="node">The node.</param>
		public void NodeCollapsing(TreeNode node)
		{
		}

		/// <summary>
		/// Nodes the expanding.
		/// </summary>
		/// <param name="node">The node.</param>
		public void NodeExpanding(TreeNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			INodeData nodeData = node.Tag as INodeData;
			try
			{
				_isExpanding = true;
				// Children are built only on the first expand, while the placeholder is still
				// present; later expands keep the existing nodes.
				if(nodeData != null && HasDummyNode(node))
				{
					node.Nodes.Clear();

					switch(nodeData.NodeType)
					{
						case NodeType.InstanceNode:
							if(nodeData.Instance != null)
							{
								IMetaClass metaClass = nodeData.InstanceClass;
								object instance = nodeData.Instance;

								CreateChildNodes(node.Nodes, metaClass, instance);
							}

							break;

						case NodeType.StructureNode:
							CreateChildNodes(node.Nodes, nodeData.ParentField, nodeData.Parent);

							break;
					}
				}
			}
			finally
			{
				// Reset in finally so that a failed expand does not leave child syncing blocked.
				_isExpanding = false;
			}
		}

		/// <summary>
		/// Nodes the collapsed.
		/// </summary>
		/// <param name="node">The node.</param>
		public void NodeCollapsed(TreeNode node)
		{
		}

		/// <summary>
		/// Nodes the expanded.
		/// </summary>
		/// <param name="node">The node.</param>
		public void NodeExpanded(TreeNode node)
		{
		}

		/// <summary>
		/// Creates the dummy node.
		/// </summary>
		public TreeNode CreateDummyNode()
		{
			TreeNode node = new TreeNode();

			node.Tag = _dummyTag;

			return node;
		}

		/// <summary>
		/// Removes the dummy node.
		/// </summary>
		public void RemoveDummyNode(TreeNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			// find dummy node
			foreach(TreeNode childNode in node.Nodes)
			{
				if(childNode.Tag == _dummyTag)
				{
					childNode.Remove();
					break;
				}
			}
		}

		/// <summary>
		/// Checks for a dummy node.
		/// </summary>
		public bool HasDummyNode(TreeNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			bool has = false;

			foreach(TreeNode childNode in node.Nodes)
			{
				if(childNode.Tag == _dummyTag)
				{
					has = true;
					break;
				}
			}

			return has;
		}

		/// <summary>
		/// Gets whether the Node Strategy is Expanding.
		/// </summary>
		public bool IsExpanding
		{
			get
			{
				return _isExpanding;
			}
		}

		#endregion //Public Members

		#region Protected Members

		/// <summary>
		/// Gets the tree view.
		/// </summary>
		/// <value>The tree view.</value>
		protected TreeView TreeView
		{
			get
			{
				// The adapter's component is assumed to be a TreeView; any other type throws
				// InvalidCastException here.
				return (TreeView) _adapter.Component;
			}
		}
		
		/// <summary>
		/// Creates the child nodes.
		/// </summary>
		/// <param name="nodeCollection">The node collection.</param>
		/// <param name="instanceClass">The instance class.</param>
		/// <param name="instance">The instance.</param>
		protected void CreateChildNodes(TreeNodeCollection nodeCollection, IMetaClass instanceClass, object instance)
		{
			if(nodeCollection == null)
			{
				throw new ArgumentNullException("nodeCollection");
			}

			Quavito.Eva.Core.Application application = instanceClass.Application;

			// The whole scan runs in one read transaction, so all field values come from a single
			// consistent read.
			using(application.ReadTransaction())
			{
			
				IMetaFieldCollection fields = GetNodeFields(instanceClass);
				// The same single-relation case as in InstanceNodeData.BindInstance, so instances
				// created here and the syncing there agree.
				if(fields.Count == 1 && fields[0].IsRelation)
				{
					CreateChildNodes(nodeCollection, fields[0], instance);
				}
				else
				{
					foreach(IMetaField field in fields)
					{
						TreeNode node = null;

						if(field.IsReference)
						{
							object value = field.GetValue(instance);
							node = CreateInstanceNode(field, value, instance);
						}
						// A field can pass both checks; in that case the structure node replaces
						// the reference node.
						if(field.IsRelation)
						{
							node = CreateStructureNode(field, instance);
						}

						if(node != null)
						{
							nodeCollection.Add(node);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the child nodes.
		/// </summary>
		/// <param name="nodeCollection">The node collection.</param>
		/// <param name="parentField">The parent field.</param>
		/// <param name="parent">The parent.</param>
		protected void CreateChildNodes(TreeNodeCollection nodeCollection, IMetaField parentField, object parent)
		{
			if(parentField == null)
			{
				throw new ArgumentNullException("parentField");
			}

			if(nodeCollection == null)
			{
				throw new ArgumentNullException("nodeCollection");
			}

			Quavito.Eva.Core.Application application = parentField.Application;

			using(application.ReadTransaction())
			{
				IEnumerable enumerable = (IEnumerable) parentField.GetValue(parent);
			
				// need to sort enumeration
				IReadSet _set = enumerable as IReadSet;
				// Only IReadSet values with a comparable target type are sorted; other enumerables
				// keep their own order.
				if(_set != null && IsSortable(parentField))
				{
					enumerable = _set.Sort();
				}

				// create nodes
				foreach(object instance in enumerable)
				{
					TreeNode node = CreateInstanceNode(parentField, instance, parent);
					nodeCollection.Add(node);
				}
			}
		}

		/// <summary>
		/// Determines whether the specified value is sortable.
		/// </summary>
		/// <param name="metaField">The meta field.</param>
		/// <returns>
		/// <c>true</c> if the specified value is sortable; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsSortable(IMetaField metaField)
		{
			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			return(typeof(IComparable).IsAssignableFrom(metaField.Relationship.TargetType));
		}
		
		#endregion //Protected Members
	}
}
