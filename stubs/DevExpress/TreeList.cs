// Stand-in for DevExpress DevExpress.XtraTreeList with Columns and Nodes (not available from any registry):
// an unbound multi-column tree. Nodes hold one value per column (by column position); the expanded nodes
// are shown as indented rows of a DataGridView with expand buttons and node images, and a cell is edited
// with the column's repository item, checked by ValidatingEditor before the node takes the value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList {
	[Flags]
	public enum BehaviorOptionsFlags {
		None = 0, AllowExpandOnDblClick = 1, AllowExpandOnCtrlRightArrow = 2, AllowExpandOnIncSearch = 4, AllowDrop = 8, AllowNodeDrag = 16,
		AllowNodeMoving = 32, AllowRecursiveNodeChecking = 64, CheckNodesOnClick = 128, CheckWithCurrentNode = 256, CompleteDragging = 512,
		CopyToClipboardWithFieldName = 1024, ExpandNodesOnIncrementalSearch = 2048, SelectNodesOnLeftClick = 4096, AllowResizePreview = 8192
	}
	[Flags]
	public enum ViewOptionsFlags {
		None = 0, AutoWidth = 1, DrawVertLines = 2, ShowAboveIndicator = 4, ShowBelowIndicator = 8, ShowButtonMode = 16, ShowDragNodes = 32,
		ShowExpandButtons = 64, ShowIndentAsRowStyle = 128, ShowRoot = 256, ShowTreeLines = 512, ShowVertLines = 1024, UseFilterSeparatorLine = 2048,
		UseScrollTip = 4096, UseStyleFormatMask = 8192, ShowColumns = 16384
	}
	[Flags]
	public enum PrintOptionsFlags {
		None = 0, PrintBorder = 1, PrintCheckBoxes = 2, PrintColumnHeaders = 4, PrintHeader = 8, PrintImages = 16, PrintPageFooter = 32, PrintPageHeader = 64
	}
	public enum HitInfoType { None, Empty, Cell, Column, Button }
	internal enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, Tag, ImageIndex, SelectImageIndex, Value }

	public class TreeListHitInfo {
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public HitInfoType HitInfoType { get; internal set; }
	}

	public class NodeEventArgs : EventArgs {
		readonly TreeListNode node;
		internal NodeEventArgs(TreeListNode node) { this.node = node; }
		public TreeListNode Node { get { return node; } }
	}
	public class FocusedNodeChangedEventArgs : NodeEventArgs {
		/// <summary>
		/// Carries only the new node, unlike DevExpress, whose FocusedNodeChangedEventArgs also
		/// gives the previously focused node as OldNode.
		/// </summary>
		internal FocusedNodeChangedEventArgs(TreeListNode node) : base(node) { }
	}
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
	public class NodeChangedEventArgs : NodeEventArgs {
		internal NodeChangedEventArgs(TreeListNode node) : base(node) { }
	}
	public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
	public class GetCustomNodeCellStyleEventArgs : NodeEventArgs {
		internal GetCustomNodeCellStyleEventArgs(TreeListNode node, ViewStyle style) : base(node) { Style = style; }
		public ViewStyle Style { get; set; }
	}
	public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
	public class CustomDrawNodeCellEventArgs : GetCustomNodeCellStyleEventArgs {
		internal CustomDrawNodeCellEventArgs(TreeListNode node, ViewStyle style, string cellText) : base(node, style) { CellText = cellText; }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where CellText is public and the event also
		/// passes Graphics, Bounds and Handled for drawing; here the event is raised while a cell
		/// is formatted, so outside handlers can only change Style.
		/// </summary>
		internal string CellText { get; set; }
	}
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

	/// <summary>The selected nodes of a tree.</summary>
	public class TreeListMultiSelection : IEnumerable {
		readonly TreeList owner;
		readonly List<TreeListNode> nodes = new List<TreeListNode>();
		internal TreeListMultiSelection(TreeList owner) { this.owner = owner; }
		public void Add(TreeListNode node) { if(node != null && !nodes.Contains(node)) { nodes.Add(node); owner.InvalidateCells(); } }
		internal void Remove(TreeListNode node) { if(nodes.Remove(node)) owner.InvalidateCells(); }
		public void Clear() { if(nodes.Count == 0) return; nodes.Clear(); owner.InvalidateCells(); }
		internal bool Contains(TreeListNode node) { return nodes.Contains(node); }
		internal void Set(TreeListNode node) { nodes.Clear(); if(node != null) nodes.Add(node); owner.InvalidateCells(); }
		public IEnumerator GetEnumerator() { return nodes.ToArray().GetEnumerator(); }
	}

	public class TreeList : EditorContainer {
		const int Indent = 16;
		readonly TreeListColumnCollection columns;
		readonly TreeListNodes nodes;
		readonly TreeListMultiSelection selection;
		readonly List<TreeListNode> rows = new List<TreeListNode>();
		TreeListNode focusedNode;
		TreeListColumn focusedColumn;
		bool rowsDirty = true;
		int syncing, nextId;
		Point dragStart = Point.Empty;
		TreeListNode dragNode;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event NodeChangedEventHandler NodeChanged;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event GetCustomNodeCellStyleEventHandler GetCustomNodeCellStyle;
		public event CancelEventHandler ShowingEditor;
		public event BaseContainerValidateEditorEventHandler ValidatingEditor;

		public TreeList() : base("TreeList") {
			columns = new TreeListColumnCollection(this);
			nodes = new TreeListNodes(this, null);
			selection = new TreeListMultiSelection(this);
			Cells.RowHeadersVisible = false;
			Cells.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Cells.MultiSelect = false;
			Cells.CellValueNeeded += OnCellValueNeeded;
			Cells.CellFormatting += OnCellFormatting;
			Cells.CellPainting += OnCellPainting;
			Cells.CurrentCellChanged += OnCurrentCellChanged;
			Cells.CellMouseDown += OnCellMouseDown;
			Cells.CellMouseDoubleClick += delegate(object s, DataGridViewCellMouseEventArgs e) {
				TreeListNode n = NodeAt(e.RowIndex);
				if(n != null && n.HasChildren && (BehaviorOptions & BehaviorOptionsFlags.AllowExpandOnDblClick) != 0) n.Expanded = !n.Expanded;
			};
			Cells.MouseMove += OnCellsMouseMove;
			Cells.MouseUp += delegate { dragNode = null; };
			BehaviorOptions = BehaviorOptionsFlags.AllowExpandOnDblClick;
			ViewOptions = ViewOptionsFlags.ShowRoot | ViewOptionsFlags.ShowExpandButtons | ViewOptionsFlags.ShowColumns | ViewOptionsFlags.AutoWidth;
		}

		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListMultiSelection Selection { get { return selection; } }
		/// <summary>
		/// Only AllowExpandOnDblClick and AllowNodeDrag change what this stub does; every other
		/// behavior flag is stored and ignored.
		/// </summary>
		public BehaviorOptionsFlags BehaviorOptions { get; set; }
		/// <summary>
		/// Only ShowRoot and AutoWidth are read here; ShowColumns, ShowExpandButtons and the other
		/// view flags are stored and ignored, so headers and expand buttons are shown whatever they
		/// hold, unlike DevExpress.
		/// </summary>
		public ViewOptionsFlags ViewOptions { get; set; }
		/// <summary>
		/// Stored only: this stub has no printing, so these flags have no effect.
		/// </summary>
		public PrintOptionsFlags PrintOptions { get; set; }
		/// <summary>
		/// Stored only; nothing in this stub reads RootValue, unlike DevExpress, where it marks the
		/// root records when nodes are built from a bound data source.
		/// </summary>
		public object RootValue { get; set; }
		public object MenuManager { get; set; }
		public ImageList SelectImageList { get; set; }
		public ViewStyle GetStyleByName(string name) { return Styles[name]; }

		public TreeListNode FocusedNode {
			get { return focusedNode; }
			set { SetFocusedNode(value, false); }
		}
		public TreeListColumn FocusedColumn {
			get {
				if(focusedColumn != null && columns.Contains(focusedColumn)) return focusedColumn;
				TreeListColumn[] v = columns.Visible;
				return v.Length > 0 ? v[0] : null;
			}
			set { if(focusedColumn == value) return; CloseEditor(); focusedColumn = value; SyncCurrentCell(); }
		}
		void SetFocusedNode(TreeListNode node, bool fromGrid) {
			if(focusedNode == node) return;
			CloseEditor();
			focusedNode = node;
			if(!fromGrid) { if(node != null) MakeNodeVisible(node); SyncCurrentCell(); }
			selection.Set(node);
			if(FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(node));
		}

		// ---- node operations ----
		/// <summary>Adds a node with one value per column (nodeData is an object[] or a single value) under parentNode (null: root).</summary>
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) {
			TreeListNode node = new TreeListNode(nextId++);
			object[] values = nodeData as object[];
			if(values != null) for(int i = 0; i < values.Length; i++) node.SetValueCore(i, values[i]);
			else if(nodeData != null) node.SetValueCore(0, nodeData);
			(parentNode == null ? nodes : parentNode.Nodes).AddNode(node);
			OnNodeChanged(node, NodeChangeTypeEnum.Add);
			return node;
		}
		public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, FindNodeByID(parentNodeId)); }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where FindNodeByID is public; this version
		/// walks every node depth first, so a miss costs a pass over the whole tree.
		/// </summary>
		internal TreeListNode FindNodeByID(int id) {
			foreach(TreeListNode n in AllNodes(nodes)) if(n.Id == id) return n;
			return null;
		}
		public void DeleteNode(TreeListNode node) {
			if(node == null || node.Owner == null) return;
			if(focusedNode != null && (focusedNode == node || focusedNode.HasAsParent(node))) {
				TreeListNodes owner = node.Owner;
				int i = owner.IndexOf(node);
				TreeListNode next = owner.Count > i + 1 ? owner[i + 1] : i > 0 ? owner[i - 1] : node.ParentNode;
				SetFocusedNode(next, false);
			}
			selection.Remove(node);
			node.Owner.RemoveNode(node);
			OnNodeChanged(node, NodeChangeTypeEnum.Remove);
		}
		/// <summary>Removes the nodes of a child list (the focused node moves to their parent).</summary>
		internal void ClearChildren(TreeListNodes list) {
			if(focusedNode != null && (list.ParentNode == null || focusedNode.HasAsParent(list.ParentNode))) SetFocusedNode(list.ParentNode, false);
			foreach(TreeListNode n in AllNodes(list)) selection.Remove(n);
			list.ClearNodes();
			OnStructureChanged();
		}
		public void ClearNodes() {
			CloseEditor();
			nodes.ClearNodes();
			selection.Clear();
			SetFocusedNode(null, false);
			OnStructureChanged();
		}
		public int GetNodeIndex(TreeListNode node) { return node == null || node.Owner == null ? -1 : node.Owner.IndexOf(node); }
		public void SetNodeIndex(TreeListNode node, int index) {
			if(node == null || node.Owner == null) return;
			node.Owner.MoveNode(node, index);
			OnStructureChanged();
		}
		public void FullExpand() { foreach(TreeListNode n in AllNodes(nodes)) n.SetExpandedCore(true); OnStructureChanged(); }
		public void FullExpandNode(TreeListNode node) {
			if(node == null) return;
			node.SetExpandedCore(true);
			foreach(TreeListNode n in AllNodes(node.Nodes)) n.SetExpandedCore(true);
			OnStructureChanged();
		}
		/// <summary>Expands the node's parents and scrolls the node into view.</summary>
		public void MakeNodeVisible(TreeListNode node) {
			if(node == null) return;
			bool changed = false;
			for(TreeListNode p = node.ParentNode; p != null; p = p.ParentNode) if(!p.Expanded) { p.SetExpandedCore(true); changed = true; }
			if(changed) OnStructureChanged();
			int row = VisibleRows.IndexOf(node);
			if(row >= 0 && row < Cells.RowCount && !IsUpdating) {
				try { if(!Cells.Rows[row].Displayed) Cells.FirstDisplayedScrollingRowIndex = row; } catch(InvalidOperationException) { }
			}
		}
		public void BeginUnboundLoad() { BeginUpdate(); }
		public void EndUnboundLoad() { EndUpdate(); }
		public override void Refresh() { RefreshCells(); base.Refresh(); }

		internal static IEnumerable<TreeListNode> AllNodes(TreeListNodes list) {
			foreach(TreeListNode n in list) {
				yield return n;
				foreach(TreeListNode c in AllNodes(n.Nodes)) yield return c;
			}
		}
		internal void OnNodeChanged(TreeListNode node, NodeChangeTypeEnum change) {
			if(change == NodeChangeTypeEnum.Value || change == NodeChangeTypeEnum.Tag || change == NodeChangeTypeEnum.ImageIndex || change == NodeChangeTypeEnum.SelectImageIndex) InvalidateCells();
			else OnStructureChanged();
			if(NodeChanged != null) NodeChanged(this, new NodeChangedEventArgs(node));
		}
		internal void OnStructureChanged() {
			rowsDirty = true;
			if(!IsUpdating) RefreshCells();
		}
		internal void InvalidateCells() { if(!IsUpdating) Cells.Invalidate(); }
		List<TreeListNode> VisibleRows {
			get {
				if(rowsDirty) {
					rows.Clear();
					AddVisible(nodes);
					rowsDirty = false;
				}
				return rows;
			}
		}
		void AddVisible(TreeListNodes list) {
			foreach(TreeListNode n in list) {
				rows.Add(n);
				if(n.Expanded) AddVisible(n.Nodes);
			}
		}
		TreeListNode NodeAt(int row) { List<TreeListNode> r = VisibleRows; return row >= 0 && row < r.Count ? r[row] : null; }
		TreeListColumn ColumnAt(int cell) { return cell >= 0 && cell < Cells.ColumnCount ? Cells.Columns[cell].Tag as TreeListColumn : null; }

		// ---- display ----
		protected internal override void RefreshCells() {
			if(IsUpdating) return;
			syncing++;
			try {
				HideEditor();
				rowsDirty = true;
				TreeListColumn[] visible = columns.Visible;
				bool rebuild = Cells.ColumnCount != visible.Length;
				for(int i = 0; !rebuild && i < visible.Length; i++) rebuild = Cells.Columns[i].Tag != visible[i];
				if(rebuild) {
					Cells.RowCount = 0;
					Cells.Columns.Clear();
					foreach(TreeListColumn c in visible) {
						DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
						dc.Tag = c;
						dc.SortMode = DataGridViewColumnSortMode.NotSortable;
						Cells.Columns.Add(dc);
					}
				}
				for(int i = 0; i < visible.Length; i++) {
					Cells.Columns[i].HeaderText = visible[i].Caption;
					Cells.Columns[i].Width = Math.Max(visible[i].Width, 5);
				}
				Cells.AutoSizeColumnsMode = (ViewOptions & ViewOptionsFlags.AutoWidth) != 0 ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				Cells.RowCount = visible.Length > 0 ? VisibleRows.Count : 0;
				SyncCurrentCell();
			} finally { syncing--; }
			Cells.Invalidate();
		}
		void SyncCurrentCell() {
			int row = focusedNode == null ? -1 : VisibleRows.IndexOf(focusedNode);
			int cell = Array.IndexOf(columns.Visible, FocusedColumn);
			syncing++;
			try {
				if(row >= 0 && row < Cells.RowCount && cell >= 0 && cell < Cells.ColumnCount) {
					if(Cells.CurrentCell == null || Cells.CurrentCell.RowIndex != row || Cells.CurrentCell.ColumnIndex != cell) Cells.CurrentCell = Cells[cell, row];
				}
			} catch(InvalidOperationException) {
			} finally { syncing--; }
		}
		void OnCurrentCellChanged(object sender, EventArgs e) {
			if(syncing > 0 || Cells.CurrentCell == null || !IsUserCellChange(SyncCurrentCell)) return;
			TreeListColumn c = ColumnAt(Cells.CurrentCell.ColumnIndex);
			if(c != null && c != focusedColumn) { CloseEditor(); focusedColumn = c; }
			SetFocusedNode(NodeAt(Cells.CurrentCell.RowIndex), true);
		}
		void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			TreeListNode n = NodeAt(e.RowIndex);
			TreeListColumn c = ColumnAt(e.ColumnIndex);
			if(n != null && c != null) e.Value = c.GetDisplayText(n.GetValue(c));
		}
		void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			TreeListNode n = NodeAt(e.RowIndex);
			TreeListColumn c = ColumnAt(e.ColumnIndex);
			if(n == null || c == null) return;
			if(e.ColumnIndex == 0) e.CellStyle.Padding = new Padding(FirstCellIndent(n), 0, 0, 0);
			ViewStyle style = Styles[selection.Contains(n) ? (n == focusedNode ? "FocusedRow" : "SelectedRow") : "Row"];
			GetCustomNodeCellStyleEventArgs g = new GetCustomNodeCellStyleEventArgs(n, style);
			if(GetCustomNodeCellStyle != null) GetCustomNodeCellStyle(this, g);
			CustomDrawNodeCellEventArgs d = new CustomDrawNodeCellEventArgs(n, g.Style, Convert.ToString(e.Value));
			if(CustomDrawNodeCell != null) CustomDrawNodeCell(this, d);
			if(d.Style != null) d.Style.ApplyTo(e.CellStyle);
			if(d.CellText != Convert.ToString(e.Value)) { e.Value = d.CellText; e.FormattingApplied = true; }
		}
		int FirstCellIndent(TreeListNode n) {
			bool showRoot = (ViewOptions & ViewOptionsFlags.ShowRoot) != 0;
			int indent = (n.Level + (showRoot ? 1 : 0)) * Indent;
			if(SelectImageList != null && n.SelectImageIndex >= 0) indent += SelectImageList.ImageSize.Width + 2;
			return indent;
		}
		void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			if(e.ColumnIndex != 0 || e.RowIndex < 0) return;
			TreeListNode n = NodeAt(e.RowIndex);
			if(n == null) return;
			e.Paint(e.CellBounds, DataGridViewPaintParts.All);
			bool showRoot = (ViewOptions & ViewOptionsFlags.ShowRoot) != 0;
			int x = e.CellBounds.X + (n.Level - (showRoot ? 0 : 1)) * Indent;
			int midY = e.CellBounds.Y + e.CellBounds.Height / 2;
			if(n.HasChildren && (n.Level > 0 || showRoot)) {
				Rectangle box = new Rectangle(x + 3, midY - 4, 8, 8);
				e.Graphics.FillRectangle(SystemBrushes.Window, box);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
				e.Graphics.DrawLine(SystemPens.ControlText, box.X + 2, midY, box.Right - 2, midY);
				if(!n.Expanded) e.Graphics.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
			}
			int index = n == focusedNode ? n.SelectImageIndex : n.ImageIndex;
			if(index < 0) index = n.ImageIndex;
			if(SelectImageList != null && index >= 0 && index < SelectImageList.Images.Count) {
				Size s = SelectImageList.ImageSize;
				e.Graphics.DrawImage(SelectImageList.Images[index], x + Indent, midY - s.Height / 2, s.Width, s.Height);
			}
			e.Handled = true;
		}
		void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
			TreeListNode n = NodeAt(e.RowIndex);
			if(n == null) return;
			bool showRoot = (ViewOptions & ViewOptionsFlags.ShowRoot) != 0;
			int buttonX = (n.Level - (showRoot ? 0 : 1)) * Indent;
			if(e.ColumnIndex == 0 && n.HasChildren && e.X >= buttonX && e.X < buttonX + Indent) { n.Expanded = !n.Expanded; return; }
			if(e.Button == MouseButtons.Left && (BehaviorOptions & BehaviorOptionsFlags.AllowNodeDrag) != 0) { dragNode = n; dragStart = Cells.PointToClient(Control.MousePosition); }
			if(e.Button == MouseButtons.Left && n == focusedNode && ColumnAt(e.ColumnIndex) == FocusedColumn && e.Clicks == 1) BeginInvokeShowEditor();
		}
		void BeginInvokeShowEditor() { if(IsHandleCreated) BeginInvoke(new MethodInvoker(ShowEditor)); else ShowEditor(); }
		void OnCellsMouseMove(object sender, MouseEventArgs e) {
			if(dragNode == null || e.Button != MouseButtons.Left) return;
			Size drag = SystemInformation.DragSize;
			if(Math.Abs(e.X - dragStart.X) < drag.Width && Math.Abs(e.Y - dragStart.Y) < drag.Height) return;
			TreeListNode n = dragNode;
			dragNode = null;
			Cells.DoDragDrop(n, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link);
		}
		protected override void OnCellsKeyDown(KeyEventArgs e) {
			TreeListNode n = focusedNode;
			if(n == null || ActiveEditor != null) return;
			if((e.KeyCode == Keys.Right || e.KeyCode == Keys.Add) && n.HasChildren && !n.Expanded) { n.Expanded = true; e.Handled = true; }
			else if((e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract) && n.Expanded) { n.Expanded = false; e.Handled = true; }
			else if(e.KeyCode == Keys.Left && n.ParentNode != null) { FocusedNode = n.ParentNode; e.Handled = true; }
			else if(e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) { ShowEditor(); e.Handled = ActiveEditor != null; }
		}

		public TreeListHitInfo GetHitInfo(Point point) {
			TreeListHitInfo info = new TreeListHitInfo();
			DataGridView.HitTestInfo h = Cells.HitTest(point.X, point.Y);
			info.Column = ColumnAt(h.ColumnIndex);
			if(h.Type == DataGridViewHitTestType.Cell) {
				info.Node = NodeAt(h.RowIndex);
				info.HitInfoType = HitInfoType.Cell;
				if(h.ColumnIndex == 0 && info.Node != null && info.Node.HasChildren) {
					int x = point.X - h.ColumnX - info.Node.Level * Indent;
					if(x >= 0 && x < Indent) info.HitInfoType = HitInfoType.Button;
				}
			}
			else if(h.Type == DataGridViewHitTestType.ColumnHeader) info.HitInfoType = HitInfoType.Column;
			else if(h.Type == DataGridViewHitTestType.None) info.HitInfoType = HitInfoType.Empty;
			return info;
		}

		// ---- editing ----
		/// <summary>Opens the editor of the focused cell unless ShowingEditor cancels it.</summary>
		public void ShowEditor() {
			TreeListNode node = focusedNode;
			TreeListColumn column = FocusedColumn;
			if(node == null || column == null) return;
			CancelEventArgs e = new CancelEventArgs();
			if(ShowingEditor != null) ShowingEditor(this, e);
			if(e.Cancel) return;
			RepositoryItem item = column.ColumnEdit ?? new RepositoryItemTextEdit();
			OpenEditor(item, node.GetValue(column), VisibleRows.IndexOf(node), Array.IndexOf(columns.Visible, column), delegate(BaseEdit edit) {
				BaseContainerValidateEditorEventArgs v = new BaseContainerValidateEditorEventArgs(edit.EditValue);
				if(ValidatingEditor != null) ValidatingEditor(this, v);
				if(!v.Valid) {
					if(edit.IsHandleCreated && v.ErrorText != null && v.ErrorText.Length > 0) new ToolTip().Show(v.ErrorText, edit, 0, edit.Height, 3000);
					return false;
				}
				node.SetValue(column, v.Value);
				return true;
			});
		}
	}
}

namespace DevExpress.XtraTreeList.Columns {
	public class TreeListColumn : Component {
		string caption = "", fieldName = "", name = "";
		int visibleIndex = -1, width = 75;
		RepositoryItem columnEdit;
		readonly FormatInfo format = new FormatInfo();
		internal TreeList Owner;
		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public string FieldName { get { return fieldName; } set { fieldName = value; } }
		public string Name { get { return name; } set { name = value; } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
		public int Width { get { return width; } set { width = value; Changed(); } }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where ColumnEdit is public; code outside this
		/// stub cannot give a column its own editor, so ShowEditor falls back to a new
		/// RepositoryItemTextEdit.
		/// </summary>
		internal RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; } }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where AbsoluteIndex is public; it is also the
		/// position in each node's value list, so removing a column shifts the values later columns
		/// read.
		/// </summary>
		internal int AbsoluteIndex { get { return Owner == null ? -1 : Owner.Columns.IndexOf(this); } }
		internal string GetDisplayText(object value) {
			if(format.FormatType == FormatType.None && columnEdit != null) return columnEdit.GetDisplayText(value);
			return format.GetDisplayText(value);
		}
		void Changed() { if(Owner != null) Owner.OnStructureChanged(); }
		public override string ToString() { return caption; }
	}

	public class TreeListColumnCollection : CollectionBase {
		readonly TreeList owner;
		internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }
		internal TreeListColumn this[string fieldName] { get { foreach(TreeListColumn c in InnerList) if(c.FieldName == fieldName) return c; return null; } }
		public void AddRange(TreeListColumn[] columns) { foreach(TreeListColumn c in columns) List.Add(c); }
		internal int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
		internal bool Contains(TreeListColumn column) { return List.Contains(column); }
		internal TreeListColumn[] Visible {
			get {
				List<TreeListColumn> list = new List<TreeListColumn>();
				foreach(TreeListColumn c in InnerList) if(c.VisibleIndex >= 0) list.Add(c);
				list.Sort(delegate(TreeListColumn a, TreeListColumn b) { return a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : IndexOf(a).CompareTo(IndexOf(b)); });
				return list.ToArray();
			}
		}
		protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).Owner = owner; owner.OnStructureChanged(); }
		protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).Owner = null; owner.OnStructureChanged(); }
	}
}

namespace DevExpress.XtraTreeList.Nodes {
	public class TreeListNode {
		readonly int id;
		readonly TreeListNodes nodes;
		ArrayList values = new ArrayList();
		bool expanded;
		object tag;
		int imageIndex = -1, selectImageIndex = -1;
		internal TreeListNodes Owner;
		internal TreeListNode(int id) { this.id = id; nodes = new TreeListNodes(null, this); }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where TreeListNode.Id is public.
		/// </summary>
		internal int Id { get { return id; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListNode ParentNode { get { return Owner == null ? null : Owner.ParentNode; } }
		public TreeList TreeList { get { return Owner == null ? null : Owner.TreeList; } }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where HasChildren is public and can be set to
		/// show an expand button before children exist; here it only counts child nodes.
		/// </summary>
		internal bool HasChildren { get { return nodes.Count > 0; } }
		public int Level { get { int level = 0; for(TreeListNode p = ParentNode; p != null; p = p.ParentNode) level++; return level; } }
		public bool Expanded {
			get { return expanded; }
			set { if(expanded == value) return; expanded = value; Notify(value ? NodeChangeTypeEnum.Expanded : NodeChangeTypeEnum.Collapsed); }
		}
		internal void SetExpandedCore(bool value) { expanded = value; }
		public object Tag { get { return tag; } set { tag = value; Notify(NodeChangeTypeEnum.Tag); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Notify(NodeChangeTypeEnum.ImageIndex); } }
		public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; Notify(NodeChangeTypeEnum.SelectImageIndex); } }

		/// <summary>Sets the value of a column, given as a TreeListColumn, its index or its field name.</summary>
		public void SetValue(object columnID, object value) {
			int index = ColumnIndex(columnID);
			if(index < 0) return;
			SetValueCore(index, value);
			Notify(NodeChangeTypeEnum.Value);
		}
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where GetValue is public; a column past the
		/// stored values gives null here.
		/// </summary>
		internal object GetValue(object columnID) {
			int index = ColumnIndex(columnID);
			return index >= 0 && index < values.Count ? values[index] : null;
		}
		internal void SetValueCore(int index, object value) {
			while(values.Count <= index) values.Add(null);
			values[index] = value;
		}
		int ColumnIndex(object columnID) {
			TreeListColumn c = columnID as TreeListColumn;
			if(c != null) return c.AbsoluteIndex;
			if(columnID is int) return (int)columnID;
			TreeList t = TreeList;
			string field = columnID as string;
			if(t != null && field != null && t.Columns[field] != null) return t.Columns[field].AbsoluteIndex;
			return -1;
		}
		internal bool HasAsParent(TreeListNode node) {
			for(TreeListNode p = ParentNode; p != null; p = p.ParentNode) if(p == node) return true;
			return false;
		}
		void Notify(NodeChangeTypeEnum change) { TreeList t = TreeList; if(t != null) t.OnNodeChanged(this, change); }
	}

	/// <summary>The child nodes of a tree or of a node.</summary>
	public class TreeListNodes : IEnumerable {
		readonly TreeList treeList;
		readonly TreeListNode parentNode;
		readonly List<TreeListNode> list = new List<TreeListNode>();
		internal TreeListNodes(TreeList treeList, TreeListNode parentNode) { this.treeList = treeList; this.parentNode = parentNode; }
		internal TreeList TreeList { get { return treeList != null ? treeList : parentNode == null ? null : parentNode.TreeList; } }
		internal TreeListNode ParentNode { get { return parentNode; } }
		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }
		internal int IndexOf(TreeListNode node) { return list.IndexOf(node); }
		public void Clear() {
			TreeList t = TreeList;
			if(t != null) t.ClearChildren(this); else ClearNodes();
		}
		internal void ClearNodes() { foreach(TreeListNode n in list) n.Owner = null; list.Clear(); }
		internal void AddNode(TreeListNode node) { node.Owner = this; list.Add(node); }
		internal void RemoveNode(TreeListNode node) { list.Remove(node); node.Owner = null; }
		internal void MoveNode(TreeListNode node, int index) {
			list.Remove(node);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), node);
		}
		public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }
	}
}
