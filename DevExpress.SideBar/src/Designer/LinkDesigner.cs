/*
 * Edits which items are linked into which groups of the side bar control being designed. The tree
 * shows each group as a root node with its links as children, and the list shows all items.
 * Dragging from the list copies items into a group, dragging a link node moves it, and Del or the
 * context menu deletes a link. Each change is applied to both the control and the tree using the
 * same indexes, so root position must equal group index and child position must equal link index.
 * InitComponent fills both views before any of this works.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;


namespace DevExpress.SideBar.Designer {
	[ToolboxItem(false)]
	public partial class LinkDesigner : SideBarFrame {
		private System.Windows.Forms.Panel pnlRemark;
		private System.Windows.Forms.Label lblImage;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListView lvItems;
		private System.ComponentModel.IContainer components;
		private System.Timers.Timer timer1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Node currently highlighted as a drop target; its image index is raised by 2 while
		/// highlighted.
		/// </summary>
		private System.Windows.Forms.TreeNode selectedNode = null;
		private System.Windows.Forms.TreeView tvBar;
		/// <summary>
		/// Whether the pointer was within 20 pixels of the tree's left edge at the last DragOver.
		/// </summary>
		private bool selectedTimer = false;
		/// <summary>
		/// Pressed link node; stays null when a group node or empty space was pressed.
		/// </summary>
		private System.Windows.Forms.TreeNode clickedNode = null;
		private Point clickedPoint = Point.Empty;
		// drag items
		private Point downPoint;

		public LinkDesigner() : base(3) {
			InitializeComponent();
			lblRemark.Text = "In order to add item links to appropriate groups drag out the selected item from the ItemList and drop it on to the 'SideBarControl Groups'. In order to delete item links from groups press the Del key when the appropriate node is selected within the 'SideBarControl Groups'.";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LinkDesigner));
			this.pnlRemark = new System.Windows.Forms.Panel();
			this.lblRemark = new System.Windows.Forms.Label();
			this.lblImage = new System.Windows.Forms.Label();
			this.tvBar = new System.Windows.Forms.TreeView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lvItems = new System.Windows.Forms.ListView();
			this.timer1 = new System.Timers.Timer();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pnlMain.SuspendLayout();
			this.pnlRemark.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.lvItems,
																				  this.label2,
																				  this.label1,
																				  this.tvBar,
																				  this.pnlRemark});
			// 
			// pnlRemark
			// 
			this.pnlRemark.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblRemark,
																					this.lblImage});
			this.pnlRemark.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlRemark.Location = new System.Drawing.Point(0, 196);
			this.pnlRemark.Name = "pnlRemark";
			this.pnlRemark.Size = new System.Drawing.Size(400, 56);
			this.pnlRemark.TabIndex = 0;
			// 
			// lblRemark
			// 
			this.lblRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblRemark.Location = new System.Drawing.Point(28, 0);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(364, 52);
			this.lblRemark.TabIndex = 1;
			// 
			// lblImage
			// 
			this.lblImage.Location = new System.Drawing.Point(8, 8);
			this.lblImage.Name = "lblImage";
			this.lblImage.Size = new System.Drawing.Size(16, 24);
			this.lblImage.TabIndex = 0;
			// 
			// tvBar
			// 
			this.tvBar.AllowDrop = true;
			this.tvBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tvBar.ImageList = this.imageList1;
			this.tvBar.Location = new System.Drawing.Point(8, 24);
			this.tvBar.Name = "tvBar";
			this.tvBar.Size = new System.Drawing.Size(216, 164);
			this.tvBar.TabIndex = 3;
			this.tvBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvBar_KeyDown);
			this.tvBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvBar_MouseDown);
			this.tvBar.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvBar_AfterExpand);
			this.tvBar.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvBar_AfterCollapse);
			this.tvBar.DragOver += new System.Windows.Forms.DragEventHandler(this.tvBar_DragOver);
			this.tvBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvBar_MouseMove);
			this.tvBar.DragLeave += new System.EventHandler(this.tvBar_DragLeave);
			this.tvBar.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvBar_DragDrop);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Delete Link";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "SideBarControl Groups:";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(248, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "ItemList:";
			// 
			// lvItems
			// 
			this.lvItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvItems.Location = new System.Drawing.Point(248, 24);
			this.lvItems.Name = "lvItems";
			this.lvItems.Size = new System.Drawing.Size(144, 164);
			this.lvItems.SmallImageList = this.imageList1;
			this.lvItems.TabIndex = 6;
			this.lvItems.View = System.Windows.Forms.View.Details;
			this.lvItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseDown);
			this.lvItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseUp);
			this.lvItems.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvItems_MouseMove);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// LinkDesigner
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlMain,
																		  this.lbCaption});
			this.Name = "LinkDesigner";
			this.pnlMain.ResumeLayout(false);
			this.pnlRemark.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private string CaptionByControl(Component c) {
			if(c is DevExpress.SideBar.Objects.Group) {
				return ((DevExpress.SideBar.Objects.Group)c).Caption;
			}
			else if(c is DevExpress.SideBar.Objects.Item) {
				return ((DevExpress.SideBar.Objects.Item)c).Caption;
			}
			return "~";
		}
		/// <summary>
		/// For a sited component the site name follows the caption, e.g. caption "Inbox" with site
		/// "item1" gives "Inbox [item1]".
		/// </summary>
		private string NameByControl(Component c) {
			string s = CaptionByControl(c);
			if(c.Site != null) {
				return s + " [" + c.Site.Name + "]";
			}
			return s;
		}
		private SideBarCtl SideBarControl { get { return InitInfo.EditingObject as SideBarCtl; }}
		public override void InitComponent() {
			FillTreeView();
			FillItems();
		}
		private void FillItems() {
			lvItems.Items.Clear();
			foreach(DevExpress.SideBar.Objects.Item item in SideBarControl.Items) {
				lvItems.Items.Add(NameByControl(item), 1);
			}
		}
		private void AddLinks(System.Windows.Forms.TreeNode node, DevExpress.SideBar.Objects.Group group) {
			System.Windows.Forms.TreeNode childNode;
			foreach(DevExpress.SideBar.Objects.Link l in group.Links) {
				childNode = new TreeNode(NameByControl(l.Item), 1, 1);
				node.Nodes.Add(childNode);
			}
		}
		/// <summary>
		/// Sets each group active in turn while reading its links, so the last group ends up
		/// active.
		/// </summary>
		private void FillTreeView() {
			System.Windows.Forms.TreeNode node;
			foreach(DevExpress.SideBar.Objects.Group g in SideBarControl.Groups) {
				node = new TreeNode(NameByControl(g), 0, 0);
				SideBarControl.ActiveGroup = g;
				AddLinks(node, g);
				tvBar.Nodes.Add(node);
			}
		}
		/// <summary>
		/// Gives a node's base image: 0 for a group root, 1 for a link child, -1 for null. DragOver
		/// adds 2 to this to mark a target.
		/// </summary>
		private int ImageIndex(System.Windows.Forms.TreeNode node) {
			if(node != null) {
				if(node.Parent != null)
					return 1;
				return 0;
			}
			return -1;
		}
		private DragItem GetDragItem(System.Windows.Forms.IDataObject data) {
			return data.GetData(typeof(DragItem)) as DragItem;
		}
		/// <summary>
		/// Stopping first means a start always begins a fresh 1000 ms interval.
		/// </summary>
		private void TimerRestart(bool start) {
			timer1.Stop();
			if(start)
				timer1.Start();
		}
		private void SetActiveGroup(System.Windows.Forms.TreeNode node) {
			if(node == null)
				return;
			// A link node maps to its parent group, so the lookup depends on root order matching
			// Groups.
			int i = tvBar.Nodes.IndexOf(node.Parent == null ? node : node.Parent);
			SideBarControl.ActiveGroup = SideBarControl.Groups[i];
		}
		private void tvBar_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			DragItem dragItem = GetDragItem(e.Data);
			// Data that is not a DragItem is ignored and the effect is left unchanged.
			if(dragItem == null) return;
			TreeNode node = tvBar.GetNodeAt(tvBar.PointToClient(new Point(e.X, e.Y)));
			int prevImageIndex = ImageIndex(selectedNode);
			// Near the left edge the timer runs and toggles the hovered node each second, opening
			// a group during a drag.
			bool timerStart = tvBar.PointToClient(new Point(e.X, e.Y)).X < 20;
			if(timerStart != selectedTimer) TimerRestart(timerStart);
			// A move may not target the dragged node or the node just below it, since inserting
			// there leaves the link where it was. Copies from the list are allowed on any node.
			bool canDrop = (dragItem.Inner && node != null && node.PrevNode != clickedNode && node != clickedNode) || !dragItem.Inner;
			if(selectedNode != node) {
				if(selectedNode != null) {
					// Uses the base index taken before this call, which restores the old target's
					// normal image.
					selectedNode.ImageIndex = prevImageIndex;
					selectedNode.SelectedImageIndex = prevImageIndex;
				}
				if(node != null) {
					if(canDrop) {
						prevImageIndex = ImageIndex(node);
						// A link node (1) shows image 3 and a group root (0) shows image 2.
						node.ImageIndex = 2 + prevImageIndex;
						node.SelectedImageIndex = 2 + prevImageIndex;
					}
				}
				TimerRestart(timerStart);
			}
			selectedNode = node;
			selectedTimer = timerStart;
			// Copy for list items, Move for an allowed link move, None over empty space or a
			// refused spot.
			if(node != null && !dragItem.Inner) {
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
			else if(node != null && canDrop != false) {
				e.Effect = System.Windows.Forms.DragDropEffects.Move;
			}
			else {
				e.Effect = System.Windows.Forms.DragDropEffects.None;
			}
			SetActiveGroup(node);
		}
		private void tvBar_DragLeave(object sender, System.EventArgs e) {
			SetDefaultCursor();
		}
		/// <summary>
		/// An index of -1 appends to the group. Any other index inserts before that position. The
		/// new node is then selected and focused.
		/// </summary>
		private void AddNodeToTreeView(int parentIndex, int index, string s) {
			TreeNode node = new TreeNode(s, 1, 1);
			if(index == -1)
				tvBar.Nodes[parentIndex].Nodes.Add(node);
			else
				tvBar.Nodes[parentIndex].Nodes.Insert(index, node);
			tvBar.SelectedNode = node;
			tvBar.Select();
		}
		/// <summary>
		/// The copy is inserted before the old node is removed by reference, the same order
		/// MoveNodeInSideBarControl uses.
		/// </summary>
		private void MoveNodeInTreeView(int parentIndex, int index, System.Windows.Forms.TreeNode oldNode) {
			AddNodeToTreeView(parentIndex, index, oldNode.Text);
			tvBar.Nodes[parentIndex].Nodes.Remove(oldNode);
		}
		private void AddNodeToSideBarControl(int parentIndex, int index, DevExpress.SideBar.Objects.Item item) {
			if(index == -1)
				SideBarControl.Groups[parentIndex].Links.Add(item);
			else
				SideBarControl.Groups[parentIndex].Links.Insert(index, item);
		}
		/// <summary>
		/// Finds the link from oldNode's tree position, so this must run while oldNode is still in
		/// the tree, before MoveNodeInTreeView.
		/// </summary>
		private void MoveNodeInSideBarControl(int parentIndex, int index, System.Windows.Forms.TreeNode oldNode) {
			DevExpress.SideBar.Objects.Link l = SideBarControl.Groups[tvBar.Nodes.IndexOf(oldNode.Parent)].Links[oldNode.Parent.Nodes.IndexOf(oldNode)];
			AddNodeToSideBarControl(parentIndex, index, l.Item);
			l.Delete();
		}
		private void tvBar_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			if(selectedNode != null) {
				// A group root leaves index at -1 so links are appended; a link node makes the
				// drop insert before it.
				int index = -1;
				int parentIndex = -1;
				if(selectedNode.Parent != null) {
					parentIndex = tvBar.Nodes.IndexOf(selectedNode.Parent);
					index = selectedNode.Parent.Nodes.IndexOf(selectedNode);
				}
				else
					parentIndex = tvBar.Nodes.IndexOf(selectedNode);
				DragItem dragItem = GetDragItem(e.Data);
				if(dragItem != null) {
					if(!dragItem.Inner) {
						foreach(DevExpress.SideBar.Objects.Item item in dragItem.Item) {
							AddNodeToTreeView(parentIndex, index, NameByControl(item));
							AddNodeToSideBarControl(parentIndex, index, item);
							// Keeps dragged items in order, e.g. items A and B dropped on link 2
							// land at 2 and 3 instead of B ahead of A.
							if(index != -1) 
								index ++;
						}
					}
					else {
						MoveNodeInSideBarControl(parentIndex, index, clickedNode);
						MoveNodeInTreeView(parentIndex, index, clickedNode);
					}
				}
			}
			// Runs whether or not anything was dropped, clearing the highlight and timer and
			// repainting the control.
			SetDefaultCursor();
			SideBarControl.InvalidateItems();
		}
		/// <summary>
		/// Restores the highlighted node's base image, forgets it and stops the expand timer.
		/// </summary>
		private void SetDefaultCursor() {
			int prevImageIndex = ImageIndex(selectedNode);
			if(selectedNode != null) {
				selectedNode.ImageIndex = prevImageIndex;
				selectedNode.SelectedImageIndex = prevImageIndex;
			}
			selectedNode = null;
			timer1.Stop();
			this.Cursor = Cursors.Default;
		}
		private void lvItems_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			downPoint = new Point(e.X, e.Y);
		}
		private void lvItems_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
		}
		private void lvItems_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			// downPoint is where the button went down (lvItems_MouseDown).
			if(Math.Abs(e.X - downPoint.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - downPoint.Y) > SystemInformation.DragSize.Height) {
				int count = lvItems.SelectedItems.Count;
				if(count < 0 || e.Button != MouseButtons.Left)
					return;
				// The drag carries the selected indexes together with the item collection they
				// refer to.
				lvItems.DoDragDrop(new DragItem(lvItems.SelectedIndices, SideBarControl.Items), DragDropEffects.Copy);
			}
		}
		/// <summary>
		/// SynchronizingObject makes this run on the control's thread, so touching tree nodes here
		/// is allowed.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
			if(selectedNode != null) { 
				selectedNode.Toggle();
			}
			else timer1.Stop();
		}
		/// <summary>
		/// Only link nodes are handled. The control's link is deleted first, and any exception is
		/// swallowed, so a failed delete leaves the node in place.
		/// </summary>
		private void DeleteLink(System.Windows.Forms.TreeNode node) {
			if(node != null && node.Parent != null) {
				try {
					SideBarControl.Groups[tvBar.Nodes.IndexOf(node.Parent)].Links[node.Parent.Nodes.IndexOf(node)].Delete();
					node.Parent.Nodes.Remove(node);
				}catch{}
			}
		}
		private void tvBar_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(e.KeyCode == Keys.Delete) DeleteLink(tvBar.SelectedNode);
		}
		/// <summary>
		/// Expanding or collapsing a group node makes that group active either way.
		/// </summary>
		private void SetNodeExpand(int index, bool expand) {
			SideBarControl.ActiveGroup = SideBarControl.Groups[index];
		}
		private void tvBar_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			if(e.Node.Parent == null) SetNodeExpand(tvBar.Nodes.IndexOf(e.Node), true);
		}

		private void tvBar_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			if(e.Node.Parent == null) SetNodeExpand(tvBar.Nodes.IndexOf(e.Node), false);
		}

		/// <summary>
		/// Remembers the pressed link node for a move drag (tvBar_MouseMove) and for the
		/// "Delete Link" menu, which the right button opens over a link.
		/// </summary>
		private void tvBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			TreeNode node = tvBar.GetNodeAt(e.X, e.Y);
			clickedNode = (node != null && node.Parent != null) ? node : null;
			clickedPoint = new Point(e.X, e.Y);
			if(clickedNode != null && e.Button == MouseButtons.Right)
				contextMenu1.Show(tvBar, clickedPoint);
		}

		/// <summary>
		/// A left-button move of more than 5 pixels from the press starts a move drag. Its DragItem
		/// holds no items because the moved link is clickedNode.
		/// </summary>
		private void tvBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(clickedNode == null) return;
			if(e.Button != MouseButtons.Left) return;
			if(Math.Abs(e.X - clickedPoint.X) > 5 || Math.Abs(e.Y - clickedPoint.Y) > 5) {
				tvBar.DoDragDrop(new DragItem(null, null, true), DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Deletes the link node remembered when the right button opened this menu.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e) {
			DeleteLink(clickedNode);
		}
	}
}
