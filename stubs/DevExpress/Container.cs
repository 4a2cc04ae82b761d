// Stand-in for DevExpress DevExpress.XtraEditors.Container (not available from any registry): the common
// base of GridControl, TreeList and VGridControl. It shows cells in a WinForms DataGridView in virtual mode
// and edits one cell at a time with an in-place editor made from the cell's repository item.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Container {
	public abstract class EditorContainer : Control, ISupportInitialize {
		readonly DataGridView cells;
		readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		readonly ViewStyleCollection styles;
		BaseEdit activeEditor;
		Func<BaseEdit, bool> postEditor;
		int editRow = -1, editColumn = -1, updateCount, initCount;
		bool closing;

		protected EditorContainer(string stylesOwner) {
			styles = new ViewStyleCollection(stylesOwner, "Empty", "Row", "EvenRow", "OddRow", "FocusedRow", "FocusedCell", "SelectedRow", "HeaderPanel", "HideSelectionRow");
			styles.Changed += delegate { if(cells != null) cells.Invalidate(); };
			cells = new CellsView();
			cells.Dock = DockStyle.Fill;
			cells.VirtualMode = true;
			cells.ReadOnly = true;
			cells.AllowUserToAddRows = false;
			cells.AllowUserToDeleteRows = false;
			cells.AllowUserToResizeRows = false;
			cells.EditMode = DataGridViewEditMode.EditProgrammatically;
			cells.BorderStyle = BorderStyle.None;
			cells.BackgroundColor = SystemColors.Window;
			cells.RowHeadersWidth = 22;
			cells.AutoGenerateColumns = false;
			cells.StandardTab = true;
			Controls.Add(cells);
			// Enter and Escape reach the editor here, before the cells take them as dialog keys.
			((CellsView)cells).CommandKey = delegate(object s, KeyEventArgs e) { OnCellsKeyDown(e); if(activeEditor != null && activeEditor.ContainsFocus) OnEditorKeyDown(activeEditor, e); };
			cells.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
			cells.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
			cells.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
			cells.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
			cells.MouseMove += delegate(object s, MouseEventArgs e) { OnMouseMove(e); };
			cells.MouseClick += delegate(object s, MouseEventArgs e) { OnMouseClick(e); };
			cells.Click += delegate { OnClick(EventArgs.Empty); };
			cells.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
			cells.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
			// the focus going to the in-place editor stays in the control
			cells.LostFocus += delegate { if(activeEditor == null || !activeEditor.ContainsFocus) OnLostFocus(EventArgs.Empty); };
			cells.DragEnter += delegate(object s, DragEventArgs e) { OnDragEnter(e); };
			cells.DragOver += delegate(object s, DragEventArgs e) { OnDragOver(e); };
			cells.DragDrop += delegate(object s, DragEventArgs e) { OnDragDrop(e); };
			cells.DragLeave += delegate { OnDragLeave(EventArgs.Empty); };
			cells.Scroll += delegate { HideEditorBounds(); };
		}
		protected override Size DefaultSize { get { return new Size(300, 200); } }
		protected DataGridView Cells { get { return cells; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		public ViewStyleCollection Styles { get { return styles; } }
		public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; cells.AllowDrop = value; } }
		protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); cells.Font = Font; }

		public virtual void BeginInit() { initCount++; }
		public virtual void EndInit() { if(--initCount == 0) RefreshCells(); }
		protected bool IsLoading { get { return initCount > 0; } }
		public virtual void BeginUpdate() { updateCount++; }
		public virtual void EndUpdate() { if(updateCount > 0 && --updateCount == 0) RefreshCells(); }
		protected bool IsUpdating { get { return updateCount > 0 || initCount > 0; } }
		/// <summary>Rebuilds the shown columns and rows from the owner's model.</summary>
		protected internal abstract void RefreshCells();

		/// <summary>The in-place editor of the focused cell, or null.</summary>
		public BaseEdit ActiveEditor { get { return activeEditor; } }

		/// <summary>Opens an editor made from the item over a cell; post writes its value back (false keeps it open).</summary>
		protected BaseEdit OpenEditor(RepositoryItem item, object value, int row, int column, Func<BaseEdit, bool> post) {
			CloseEditor();
			if(activeEditor != null) return null;
			BaseEdit edit = item.CreateEditor();
			edit.EditValue = value;
			edit.IsModified = false;
			activeEditor = edit;
			postEditor = post;
			editRow = row;
			editColumn = column;
			Rectangle r = Rectangle.Empty;
			if(row >= 0 && row < cells.RowCount && column >= 0 && column < cells.ColumnCount) r = cells.GetCellDisplayRectangle(column, row, false);
			edit.Bounds = r.IsEmpty ? new Rectangle(0, 0, 100, 20) : r;
			edit.Visible = !r.IsEmpty;
			edit.KeyDown += OnEditorKeyDown;
			edit.Leave += OnEditorLeave;
			cells.Controls.Add(edit);
			if(edit.Visible && cells.ContainsFocus) edit.Focus();
			return edit;
		}
		void OnEditorKeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Enter && !e.Handled) { CloseEditor(); cells.Focus(); e.Handled = true; }
			else if(e.KeyCode == Keys.Escape && !e.Handled) { HideEditor(); cells.Focus(); e.Handled = true; }
		}
		void OnEditorLeave(object sender, EventArgs e) {
			PopupBaseEdit popup = sender as PopupBaseEdit;
			if(closing || (popup != null && popup.IsPopupOpen)) return;
			CloseEditor();
		}
		void HideEditorBounds() {
			if(activeEditor == null || editRow < 0 || editColumn < 0 || editRow >= cells.RowCount || editColumn >= cells.ColumnCount) return;
			Rectangle r = cells.GetCellDisplayRectangle(editColumn, editRow, false);
			if(!r.IsEmpty) activeEditor.Bounds = r;
			activeEditor.Visible = !r.IsEmpty;
		}
		/// <summary>Writes a changed editor value to the data; false when the value was refused.</summary>
		public virtual bool PostEditor() {
			BaseEdit edit = activeEditor;
			if(edit == null || !edit.IsModified) return true;
			if(!postEditor(edit)) return false;
			edit.IsModified = false;
			if(editRow >= 0 && editRow < cells.RowCount) cells.InvalidateRow(editRow);
			return true;
		}
		/// <summary>Posts and closes the editor; false when the value was refused and the editor stays.</summary>
		internal bool CloseEditor() {
			if(activeEditor == null) return true;
			if(!PostEditor()) return false;
			HideEditor();
			return true;
		}
		/// <summary>Closes the editor without posting its value.</summary>
		internal void HideEditor() {
			BaseEdit edit = activeEditor;
			if(edit == null || closing) return;
			closing = true;
			try {
				activeEditor = null;
				edit.KeyDown -= OnEditorKeyDown;
				edit.Leave -= OnEditorLeave;
				// the cells keep the focus the editor had (a click on the cells leaves it while it has the focus)
				if(edit.ContainsFocus) cells.Focus();
				cells.Controls.Remove(edit);
				edit.Dispose();
				editRow = editColumn = -1;
				cells.Invalidate();
			} finally { closing = false; }
		}
		/// <summary>Gets every key pressed in the cells or their editor first (before the grid's own key handling).</summary>
		protected virtual void OnCellsKeyDown(KeyEventArgs e) { }
		class CellsView : DataGridView {
			const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
			public KeyEventHandler CommandKey;
			protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
				if(CommandKey != null && (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)) {
					KeyEventArgs e = new KeyEventArgs(keyData);
					CommandKey(this, e);
					if(e.Handled) return true;
				}
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}
		/// <summary>
		/// Whether a current-cell change of the grid comes from the user (the grid has the focus). Changes the
		/// grid makes on its own (e.g. when its window is created) are undone later with resync.
		/// </summary>
		protected bool IsUserCellChange(MethodInvoker resync) {
			if(cells.ContainsFocus) return true;
			if(cells.IsHandleCreated) cells.BeginInvoke(resync);
			return false;
		}

		protected override void Dispose(bool disposing) {
			if(disposing) HideEditor();
			base.Dispose(disposing);
		}
	}
}
