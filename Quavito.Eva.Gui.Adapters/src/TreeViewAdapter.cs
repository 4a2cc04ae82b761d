/*
 * Shows the value of the adapter's meta field in a bound TreeView, keeping an INodeData in each
 * node's Tag. The selection, drag-and-drop, context-menu and hit-test queries all read that data.
 * The component must be bound before activation, because activation wires the tree events, the
 * image list, a tooltip and a new TreeNodeStrategy to that control. Deactivation disposes the node
 * data and unwires the same handlers. Expand and collapse events go to the node strategy.
 * Selection events raise the adapter's selection events and swap create strategies on dependent
 * views.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

using Quavito.Collections;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.DragDrop;


namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// Adapter that presents the bound meta field's values in a tree view.
	/// </summary>
	public class TreeViewAdapter : TreeAdapter, IDragDropBitmap
		{
		#region Construction
		public TreeViewAdapter()
			{
			}
		#endregion

		#region Initialization
		/// <summary>
		/// Accepts only a TreeView or a derived control: null throws ArgumentNullException and any
		/// other component throws ArgumentException. Events are not wired here but in OnActivate.
		/// </summary>
		protected override void OnBindComponent(IComponent target)
			{
			if(target == null)
				throw new ArgumentNullException("target");

			if(target is TreeView == false)
				throw new ArgumentException("Adapter can only be bound to " + 
					typeof(TreeView).Name + " and derived controls.");

			_control = (TreeView) target;
			}

		protected override void OnUnbindComponent()
			{
			// Only drops the reference; event handlers are removed in OnDeactivate.
			_control = null;
			}

		/// <summary>
		/// Uses _control without a null check, so the component must already be bound. Tooltip
		/// delays are in milliseconds: a tip shows 800 ms after hovering, stays for 3000 ms, and
		/// takes 500 ms to move to another node.
		/// </summary>
		protected override void OnActivate()
			{
			base.OnActivate();

			_nodeStrategy = new TreeNodeStrategy(this);
			_control.BeforeCollapse += new TreeViewCancelEventHandler(OnBeforeCollapse);
			_control.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			_control.AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);
			_control.AfterExpand += new TreeViewEventHandler(OnAfterExpand);
			_control.BeforeSelect += new TreeViewCancelEventHandler(OnBeforeSelect);
			_control.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			_control.MouseMove += new MouseEventHandler(OnMouseMove);
			_control.ImageList = this.ImageManager.ImageList;
			_toolTip = new ToolTip();
			_toolTip.AutoPopDelay = 3000;
			_toolTip.InitialDelay = 800;
			_toolTip.ReshowDelay = 500;
			_toolTip.ShowAlways = true;
			}

		protected override void OnDeactivate()
			{
			// Node data is disposed while the nodes still exist. Removing handlers with new
			// delegate instances works because delegates compare equal on target and method.
			DisposeNodeData(_control.Nodes);
			_control.BeforeCollapse -= new TreeViewCancelEventHandler(OnBeforeCollapse);
			_control.BeforeExpand -= new TreeViewCancelEventHandler(OnBeforeExpand);
			_control.AfterCollapse -= new TreeViewEventHandler(OnAfterCollapse);
			_control.AfterExpand -= new TreeViewEventHandler(OnAfterExpand);
			_control.BeforeSelect -= new TreeViewCancelEventHandler(OnBeforeSelect);
			_control.AfterSelect -= new TreeViewEventHandler(OnAfterSelect);
			_control.MouseMove -= new MouseEventHandler(OnMouseMove);

			_toolTip.Dispose();
			_nodeStrategy = null;
			_toolTip = null;
			base.OnDeactivate();
			}
		#endregion

		#region Public Methods
		protected override void OnRefresh()
			{
			// Read before the node data is disposed and the tree is cleared, so it can be compared
			// with the selection after the rebuild.
			object oldSelection = CurrentSelection;

			// Disposal must come before Nodes.Clear, because after the clear the nodes holding the
			// data are gone.
			DisposeNodeData(_control.Nodes);

			// Painting stays suspended through the clear and rebuild; EndUpdate runs in the
			// finally block even if node creation throws.
			_control.BeginUpdate();
			_control.Nodes.Clear();

			try
				{
				object newSelection = null;
				object instance = DataInstance;

				if(instance != null)
					{
					object value = MetaField.GetValue(instance);

					if(value != null)
						{
						IMetaField field = MetaField;
						IMetaClass valueClass = field.Relationship.TargetClass;

						// For a relation the value is enumerated and each element becomes its own
						// root. Otherwise the single value becomes one root.
						if(field.Relationship.IsRelation == true)
							{
							IEnumerable values = (IEnumerable) value;

							foreach(object val in values)
								_nodeStrategy.CreateRoot(field, val, instance);
							}
						else
							_nodeStrategy.CreateRoot(field, value, instance, ShowRootReference);
						}
					}

				// After a rebuild nothing may be selected, so the first visible node is chosen
				// whenever the tree is not empty.
				if(_control.Nodes.Count > 0 && _control.SelectedNode == null)
					_control.SelectedNode = _control.TopNode;

				newSelection = CurrentSelection;

				// Reference comparison: if the same object is selected again after the rebuild, no
				// event is raised. An empty tree gives null, which raises an event only if
				// something was selected before.
				if(oldSelection != newSelection)
					RaiseSelectionChanged(GetSelectedClass(), newSelection);
				}
			finally
				{
				_control.EndUpdate();
				}
			}

		protected override void OnRefreshProperties()
			{
			base.OnRefreshProperties();

			// The tree is enabled exactly when IsAssigned is true.
			if(IsAssigned == true)
				_control.Enabled = true;
			else
				_control.Enabled = false;
			}
		#endregion

		#region Properties
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object CurrentSelection
			{
			get { return GetSelectedInstance(); }
			}

		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override IReadSet CurrentSelectionSiblings
			{
			get
				{
				// Returns an empty set rather than null when nothing is selected or the selection
				// is a structure node.
				Set instances = new Set();

				if(this.CurrentSelection != null)
					{
					TreeNode selection = _control.SelectedNode;
					INodeData selectionData = selection != null ?
						selection.Tag as INodeData : null;

					if(selectionData != null && selectionData.Instance != null)
						{
						IMetaClass selectionClass = selectionData.InstanceClass;
						object selectionInstance = selectionData.Instance;
						// Siblings are the children of the selected node's parent, or the root
						// nodes for a top-level selection. Only those with an instance and the
						// same class object as the selection are collected, and the selection
						// itself is among them.
						TreeNodeCollection siblings = selection.Parent != null ?
							selection.Parent.Nodes : _control.Nodes;

						foreach(TreeNode node in siblings)
							{
							INodeData nodeData = node.Tag as INodeData;

							if(nodeData != null)
								{
								IMetaClass nodeClass = nodeData.InstanceClass;
								object nodeInstance = nodeData.Instance;

								if(nodeInstance != null && 
									nodeClass == selectionClass)
									instances.Insert(nodeInstance);
								}
							}
						}
					}

				return instances;
				}
			}

		public override IReadSet DragDropValues
			{
			// Uses the node under the mouse, not the selected node, and returns null rather than
			// an empty set when there is no such node or it has no instance.
			get
				{
				Set selection = null;
				TreeNode node = GetNodeAtMousePosition();

				if(node != null)
					{
					INodeData nodeData = node.Tag as INodeData;

					if(nodeData != null && nodeData.Instance != null)
						{
						selection = new Set();
						selection.Insert(nodeData.Instance);
						}
					}

				return selection;
				}
			}
		#endregion

		#region Private Methods
		private TreeNode GetNodeAtMousePosition()
			{
			// Control.MousePosition is in screen coordinates, while GetNodeAt needs client
			// coordinates.
			Point point = _control.PointToClient(Control.MousePosition);

			return _control.GetNodeAt(point);
			}
		#endregion

		#region Internal Methods
		/// <summary>
		/// A hit on empty space returns the adapter's own MetaField, and a node without INodeData
		/// returns null. As a drop target, an instance node offers its parent field when that is a
		/// reference, otherwise its structure field, and a structure node offers its parent field.
		/// Every source type must be assignable to the field's type (the target type for
		/// relationships), or the result is null. For example, a field of type Base with sources
		/// {Derived, Other} fails on Other.
		/// </summary>
		public override IMetaField GetMetaField(int posX, int posY, bool asTarget, Type[] sourceTypes)
			{
			IMetaField field = null;
			TreeNode node = _control.GetNodeAt(posX, posY);

			if(node != null)
				{
				INodeData nodeData = node.Tag as INodeData;

				if(nodeData != null)
					{
					if(asTarget == true)
						{
						switch(nodeData.NodeType)
							{
							case NodeType.InstanceNode:
								IMetaField parentField = nodeData.ParentField;

								if(parentField.IsReference == true)
									field = parentField;
								else
									field = nodeData.StructureField;
								break;

							case NodeType.StructureNode:
								field = nodeData.ParentField;
								break;
							}

						if(field != null)
							{
							Type fieldType;

							if(field.IsRelationship == true)
								fieldType = field.Relationship.TargetType;
							else
								fieldType = field.Type;

							foreach(Type sourceType in sourceTypes)
								if(fieldType.IsAssignableFrom(sourceType) == false)
									{
									field = null;
									break;
									}
							}
						}
					else
						field = nodeData.ParentField;
					}
				}
			else
				field = MetaField;

			return field;
			}

		/// <summary>
		/// Follows the same case split as GetMetaField. As a target, an instance node yields its
		/// parent only when the parent field is a reference the parent can change. Otherwise it
		/// yields its own instance if it has a structure field. A structure node yields its
		/// instance, falling back to its parent.
		/// </summary>
		public override object GetDataInstance(int posX, int posY, bool asTarget)
			{
			object instance = null;
			TreeNode node = _control.GetNodeAt(posX, posY);

			if(node != null)
				{
				INodeData nodeData = node.Tag as INodeData;

				if(nodeData != null)
					{
					if(asTarget == true)
						{
						if(nodeData.NodeType == NodeType.InstanceNode)
							{
							IMetaField parentField = nodeData.ParentField;

							if(parentField.IsReference == true &&
								parentField.CanChange(nodeData.Parent))
								instance = nodeData.Parent;

							if(instance == null && nodeData.StructureField != null)
								instance = nodeData.Instance;
							}
						else
							{
							instance = nodeData.Instance;

							if(instance == null)
								instance = nodeData.Parent;
							}
						}
					else
						instance = nodeData.Parent;
					}
				}
			else
				instance = DataInstance;

			return instance;
			}

		/// <summary>
		/// The width adds the Indent so the icon fits at the left with the text drawn Indent pixels
		/// to the right and one pixel down. Returns null when no node is under the mouse; the
		/// caller owns the returned bitmap.
		/// </summary>
		public Bitmap CreateDragBitmap()
			{
			Bitmap bitmap = null;
			TreeNode node = GetNodeAtMousePosition();

			if(node != null)
				{
				bitmap = new Bitmap(node.Bounds.Width + _control.Indent, node.Bounds.Height);

				using(Graphics g = Graphics.FromImage(bitmap))
					{
					using(SolidBrush sb = new SolidBrush(_control.ForeColor))
						{
						Image image = null;

						if(_control.ImageList != null && node.SelectedImageIndex >= 0)
							image = _control.ImageList.Images[node.SelectedImageIndex];
						if(image != null)
							g.DrawImage(image, 0, 0);
						g.DrawString(node.Text, _control.Font, sb, _control.Indent, 1);
						}
					}
				}

			return bitmap;
			}

		public Point GetDragBitmapMouseOffset()
			{
			Point point = _control.PointToClient(Control.MousePosition);
			TreeNode node = GetNodeAtMousePosition();
			// The X offset is the mouse distance from the node's left edge plus Indent, matching
			// the text shift in CreateDragBitmap. For example, mouse x 120, node left 100 and
			// Indent 19 give 39.
			Point offset = node == null ? new Point(0, 0) :
				new Point(point.X + _control.Indent - node.Bounds.Left, node.Bounds.Top);

			return offset;
			}
		#endregion

		#region Frame Event Handling
		protected override void ChangeToActiveColors()
			{
			}

		protected override void ChangeToOriginalColors()
			{
			}

		protected override void OnGotFocus(object sender, EventArgs e)
			{
			base.OnGotFocus(sender, e);

			// Only a selected structure node (one with no instance) triggers this update of
			// dependent views with its class and a null instance.
			if(CanHandleMessages == true)
				{
				INodeData nodeData = GetSelectedNodeData();

				if(nodeData != null && nodeData.Instance == null)
					UpdateDependentViews(nodeData.InstanceClass, null, true, false);
				}
			}

		protected override void OnKeyUp(object sender, KeyEventArgs e)
			{
			bool keyUpHandled = false;
			TreeNode node = _control.SelectedNode;

			if(node != null)
				{
				INodeData nodeData = node.Tag as INodeData;

				if(nodeData != null)
					{
					// Key: Enter + ctrl
					if(e.KeyCode == Keys.Enter && e.Control == true)
						{
						Type type = nodeData.InstanceClass.Type;
						View view = RequestEditView(type);

						if(view != null && nodeData.Instance != null)
							{
							if(view.DataType.IsAssignableFrom(type) == true)
								{
								view.DataInstance = nodeData.Instance;
								view.Focus();
								}
							else
								view.DataInstance = null;
							}

						keyUpHandled = true;
						}

					// Key: Applications
					if(e.KeyCode == Keys.Apps)
						{
						// The menu opens at the bottom-right corner of the selected node, as if it
						// had been right-clicked there.
						Point point = new Point(node.Bounds.Right, node.Bounds.Bottom);

						ShowNodeContextMenu(nodeData, point);
						keyUpHandled = true;
						}

					// Key: F5
					if(e.KeyCode == Keys.F5)
						{
						// The node is collapsed before UpdateNode(true) recreates it inside a read
						// transaction, with painting suspended until the finally block.
						try
							{
							_control.BeginUpdate();

							using(Application.ReadTransaction())
								{
								if(node.IsExpanded == true)
									node.Collapse();

								nodeData.UpdateNode(true);

								if(node.IsExpanded == true)
									node.Collapse();
 
								keyUpHandled = true;
								}
							}
						finally
							{
							_control.EndUpdate();
							}
						}
					}
				}

			// Keys not handled above fall through to the base handling.
			if(keyUpHandled == false)
				base.OnKeyUp(sender, e);
			}

		protected override void OnShowContextMenu(Point point)
			{
			// A node without INodeData shows no menu, while empty space shows the root menu.
			TreeNode node = _control.GetNodeAt(point);

			if(node != null)
				{
				INodeData nodeData = node.Tag as INodeData;

				if(nodeData != null)
					ShowNodeContextMenu(nodeData, point);
				}
			else
				ShowRootContextMenu(point);
			}

		private void ShowNodeContextMenu(INodeData nodeData, Point point)
			{
			ICommandCollection commands = new CommandCollection();
			ICommandContext context = CommandCreationStrategy.CreateNodeCommandContext(nodeData, commands);

			// The strategy fills the command collection; no menu appears if it returns no context.
			if(context != null)
				ShowContextMenu(commands, context, point);
			}

		private void ShowRootContextMenu(Point point)
			{
			IMetaClass rootClass = null;
			object rootInstance = null;

			using(Application.ReadTransaction())
				{
				// With the root reference hidden, the menu targets the referenced object and its
				// target class. Otherwise it targets the adapter's own class and instance. Both
				// the value read and the menu display happen inside the read transaction.
				if(ShowRootReference == false && MetaField.IsReference == true)
					{
					rootClass = MetaField.Reference.TargetClass;
					rootInstance = MetaField.GetValue(DataInstance);
					}
				else
					{
					rootClass = MetaClass;
					rootInstance = DataInstance;
					}

				ICommandCollection commands = new CommandCollection();
				ICommandContext context = CommandCreationStrategy.CreateRootCommandContext(rootClass, rootInstance, commands);

				if(context != null)
					ShowContextMenu(commands, context, point);
				}
			}

		/// <summary>
		/// Returns null when nothing is selected, the node has no data, or it is a structure node.
		/// </summary>
		private object GetSelectedInstance()
			{
			object instance = null;
			INodeData nodeData = GetSelectedNodeData();

			if(nodeData != null)
				instance = nodeData.Instance;

			return instance;
			}

		private IMetaClass GetSelectedClass()
			{
			IMetaClass metaClass = null;

			// An empty tree still reports the field's target class, so the selection event raised
			// by OnRefresh carries a class. A non-empty tree without selected node data reports
			// null.
			if(_control.Nodes.Count > 0)
				{
				INodeData nodeData = GetSelectedNodeData();

				if(nodeData != null)
					metaClass = nodeData.InstanceClass;
				}
			else
				metaClass = MetaField.Relationship.TargetClass;

			return metaClass;
			}

		private INodeData GetSelectedNodeData()
			{
			INodeData nodeData = null;
			TreeNode selectedNode = _control.SelectedNode;

			if(selectedNode != null)
				nodeData = selectedNode.Tag as INodeData;

			return nodeData;
			}
		#endregion

		#region TreeView Event Handling
		private void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
			{
			if(CanHandleMessages == true)
				{
				// Any side without node data is reported with a null class and instance; the
				// selection itself is never cancelled here.
				INodeData oldNodeData = _control.SelectedNode != null ?
					_control.SelectedNode.Tag as INodeData : null;
				INodeData newNodeData = e.Node.Tag as INodeData;

				IMetaClass oldInstanceClass = null;
				IMetaClass newInstanceClass = null;
				object oldInstance = null;
				object newInstance = null;

				if(oldNodeData != null)
					{
					oldInstance = oldNodeData.Instance;
					oldInstanceClass = oldNodeData.InstanceClass;
					}

				if(newNodeData != null)
					{
					newInstance = newNodeData.Instance;
					newInstanceClass = newNodeData.InstanceClass;
					}

				RaiseSelectionChanging(oldInstanceClass, oldInstance,
					newInstanceClass, newInstance);
				}
			}

		private void OnAfterSelect(object sender, TreeViewEventArgs args)
			{
			if(CanHandleMessages == true)
				{
				// The order matters: the node selection event comes first, then dependent views
				// get new create strategies, then the general selection event, flagged as a
				// structure node when there is no instance.
				INodeData nodeData = (_control.SelectedNode).Tag as INodeData;

				if(nodeData != null)
					{
					RaiseNodeSelectionChanged(nodeData.ParentClass,
						nodeData.InstanceClass, nodeData.Parent, nodeData.Instance);
					UpdateCreateStrategies(nodeData);
					bool isStructureNode = nodeData.Instance == null;
					RaiseSelectionChanged(nodeData.InstanceClass, nodeData.Instance, 
						isStructureNode, false);
					}
				}
			}

		private void OnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
			{
			// These four handlers only forward to the node strategy, and only while
			// CanHandleMessages is true.
			if(CanHandleMessages == true)
				_nodeStrategy.NodeCollapsing(e.Node);
			}

		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
			{
			if(CanHandleMessages == true)
				_nodeStrategy.NodeExpanding(e.Node);
			}

		private void OnAfterCollapse(object sender, TreeViewEventArgs e)
			{
			if(CanHandleMessages == true)
				_nodeStrategy.NodeCollapsed(e.Node);
			}

		private void OnAfterExpand(object sender, TreeViewEventArgs e)
			{
			if(CanHandleMessages == true)
				_nodeStrategy.NodeExpanded(e.Node);
			}

		private void OnMouseMove(object sender, MouseEventArgs e)
			{
			if(CanHandleMessages == true)
				{
				TreeNode node = _control.GetNodeAt(e.X, e.Y);
				INodeData nodeData = node != null ? node.Tag as INodeData : null;

				if(nodeData != null &&
					nodeData.NodeType == NodeType.InstanceNode)
					{
					int nodeIndex = node.Index;

					// The tooltip is rebuilt only when the hovered node's Index changes, so it is
					// not reset on every mouse move. Its text is the class name, " : ", and the
					// node text.
					if(nodeIndex != _toolTipNodeIndex)
						{
						_toolTipNodeIndex = nodeIndex;
						_toolTip.RemoveAll();

						string message = nodeData.InstanceClass.Name + " : " + node.Text;

						_toolTip.SetToolTip(_control, message);
						}
					}
				else
					{
					// Over empty space or a structure node, the tip is cleared and the index is
					// reset to -1, so the next instance node always gets a fresh tip.
					_toolTip.SetToolTip(_control, "");
					_toolTip.RemoveAll();
					_toolTipNodeIndex = -1;
					}
				}
			}
		#endregion

		#region ChildType/ChildFolderType Assignment
		private void UpdateCreateStrategies(INodeData nodeData)
			{
			/*
			 * A node contains the publicly reference or contained instance and may contain its 
			 * privately owned (i.e. contained) members.
			 * According polymorphism we inspect the instance which the node refers to as well as its
			 * parent and its structure instance (if present).
			 */
			IMetaField parentField = nodeData.ParentField;
			object parentInstance = nodeData.Parent;
			Type instanceType = nodeData.InstanceClass != null ? nodeData.InstanceClass.Type : null;

			if(instanceType != null)
				UpdateCreateStrategies(instanceType, parentField, parentInstance);

			IMetaField structureField = nodeData.StructureField;

			// With a structure field, views for the contained class also get a strategy that
			// creates into this node's instance through that field.
			if(structureField != null)
				{
				instanceType = structureField.Relationship.TargetClass.Type;
				parentInstance = nodeData.Instance;
				parentField = structureField;
				UpdateCreateStrategies(instanceType, parentField, parentInstance);
				}
			}

		private void UpdateCreateStrategies(Type affectedType, 
			IMetaField creatingField, object creatingInstance)
			{
			ICreateStrategy newCreateStrategy;
			ICreateStrategy oldCreateStrategy;

			using(Application.ReadTransaction())
				{
				// A single strategy instance is shared by every matching view. A view matches when
				// it accepts the affected type and its current strategy is system defined.
				newCreateStrategy = new FieldCreateStrategy(
					creatingInstance, creatingField);

				foreach(View view in DependentViews)
					if(view.DataType.IsAssignableFrom(affectedType) == true &&
							view.CreateStrategy.SystemDefined == true)
						{
						oldCreateStrategy = view.CreateStrategy;
						// Stores the replaced strategy by view, overwriting any entry saved by an
						// earlier selection.
						_originalCreateStrategies[view] = oldCreateStrategy;
						view.CreateStrategy = newCreateStrategy;
						}
				}
			}
		#endregion

		#region Member Variables
		private TreeView _control = null;

		/// <summary>
		/// Index of the node the tooltip was last set for; -1 means no tip is showing.
		/// </summary>
		private int _toolTipNodeIndex = -1;
		private ToolTip _toolTip = null;
		/// <summary>
		/// Created in OnActivate and set to null in OnDeactivate.
		/// </summary>
		private ITreeNodeStrategy _nodeStrategy = null;
		/// <summary>
		/// Maps each dependent view to the create strategy it had before a selection replaced it.
		/// </summary>
		private Hashtable _originalCreateStrategies = new Hashtable();
		#endregion

		#region Disposing
		/// <summary>
		/// Walks the whole subtree depth-first. Children are visited even when their parent has no
		/// INodeData.
		/// </summary>
		private void DisposeNodeData(System.Windows.Forms.TreeNodeCollection nodes)
			{
			INodeData nodeData;

			foreach(TreeNode node in nodes)
				{
				nodeData = node.Tag as INodeData;

				if(nodeData != null)
					nodeData.Dispose();
				DisposeNodeData(node.Nodes);
				}
			}
		#endregion
		}
	}
