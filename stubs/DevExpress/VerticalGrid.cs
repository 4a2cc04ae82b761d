// Stand-in for DevExpress DevExpress.XtraVerticalGrid with Rows and Events (not available from any registry):
// a vertical grid whose rows are the fields and whose columns are the records of its data source (only the
// focused record in SingleRecordView). Category rows group child rows; a value is edited with the row's
// repository item and written through the record's PropertyDescriptor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid {
	/// <summary>
	/// Shows the records of a list as DataGridView columns after a caption column, and the fields
	/// as rows, with category rows that expand and collapse. Assigning DataSource, list changes,
	/// and changes to rows or row collections all rebuild the cells through RefreshCells unless an
	/// update is open. Values are read and written through the records' PropertyDescriptors, and
	/// editing goes through the container's OpenEditor.
	/// </summary>
	public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }
	[Flags]
	public enum ViewOptionsFlags { None = 0 }

	public class VGridHitInfo {
		public int RecordIndex { get; internal set; } = -1;
		/// <summary>
		/// Row is internal in this stub, unlike DevExpress, where VGridHitInfo.Row is public.
		/// </summary>
		internal BaseRow Row { get; set; }
	}

	public class VGridControl : EditorContainer {
		readonly VGridRows rows;
		readonly List<BaseRow> shown = new List<BaseRow>();
		object dataSource;
		IList list;
		PropertyDescriptorCollection descriptors;
		int focusedRecord = -1, syncing;
		BaseRow focusedRow;
		public event CellValueChangedEventHandler CellValueChanging, CellValueChanged;
		public event IndexChangedEventHandler FocusedRecordChanged;
		public event CancelEventHandler ShowingEditor;

		public VGridControl() : base("VGrid") {
			rows = new VGridRows(this, null);
			Cells.RowHeadersVisible = false;
			Cells.ColumnHeadersVisible = false;
			Cells.SelectionMode = DataGridViewSelectionMode.CellSelect;
			Cells.MultiSelect = false;
			Cells.CellValueNeeded += OnCellValueNeeded;
			Cells.CellFormatting += OnCellFormatting;
			Cells.CurrentCellChanged += OnCurrentCellChanged;
			Cells.CellMouseClick += delegate(object s, DataGridViewCellMouseEventArgs e) {
				BaseRow r = RowAt(e.RowIndex);
				if(r != null && e.ColumnIndex == 0 && r.ChildRows.Count > 0) r.Expanded = !r.Expanded;
				else if(r != null && e.ColumnIndex > 0 && e.Button == MouseButtons.Left) ShowEditor();
			};
			LayoutStyle = LayoutViewStyle.MultiRecordView;
			RecordWidth = 100;
			RowHeaderWidth = 100;
		}
		public VGridRows Rows { get { return rows; } }
		/// <summary>
		/// In this stub, setting LayoutStyle, RecordWidth or RowHeaderWidth changes nothing on
		/// screen until the cells are rebuilt, for example by LayoutChanged; DevExpress relayouts
		/// the grid as soon as these are set.
		/// </summary>
		public LayoutViewStyle LayoutStyle { get; set; }
		public int RecordWidth { get; set; }
		public int RowHeaderWidth { get; set; }
		public ViewOptionsFlags ViewOptions { get; set; }
		internal int RecordCount { get { return list == null ? 0 : list.Count; } }

		public object DataSource {
			get { return dataSource; }
			set {
				HideEditor();
				IBindingList old = list as IBindingList;
				if(old != null) old.ListChanged -= OnListChanged;
				dataSource = value;
				IListSource source = value as IListSource;
				list = source != null ? source.GetList() : value as IList;
				descriptors = null;
				IBindingList bl = list as IBindingList;
				if(bl != null) bl.ListChanged += OnListChanged;
				focusedRecord = -1;
				SetFocusedRecord(RecordCount > 0 ? 0 : -1);
				RefreshCells();
			}
		}
		void OnListChanged(object sender, ListChangedEventArgs e) {
			if(e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) descriptors = null;
			if(focusedRecord >= RecordCount) SetFocusedRecord(RecordCount - 1);
			else if(focusedRecord < 0 && RecordCount > 0) SetFocusedRecord(0);
			if(!IsUpdating) RefreshCells();
		}
		internal PropertyDescriptor GetDescriptor(string fieldName) {
			if(descriptors == null && list != null) {
				ITypedList typed = list as ITypedList;
				descriptors = typed != null ? typed.GetItemProperties(null) : list.Count > 0 && list[0] != null ? TypeDescriptor.GetProperties(list[0]) : null;
			}
			return descriptors == null || fieldName == null ? null : descriptors.Find(fieldName, false);
		}
		/// <summary>Creates one editor row for each browsable property of the records.</summary>
		public void RetrieveFields() {
			BeginUpdate();
			try {
				rows.Clear();
				descriptors = null;
				GetDescriptor("");
				if(descriptors == null) return;
				foreach(PropertyDescriptor p in descriptors) {
					if(!p.IsBrowsable) continue;
					EditorRow row = new EditorRow();
					row.Name = "row" + p.Name;
					row.Properties.FieldName = p.Name;
					row.Properties.Caption = p.DisplayName;
					rows.Add(row);
				}
			} finally { EndUpdate(); }
		}

		public int FocusedRecord {
			get { return focusedRecord; }
			set { SetFocusedRecord(value); }
		}
		void SetFocusedRecord(int index) {
			if(index < -1 || index >= RecordCount) return;
			if(focusedRecord == index) return;
			CloseEditor();
			int old = focusedRecord;
			focusedRecord = index;
			if(LayoutStyle == LayoutViewStyle.SingleRecordView) Cells.Invalidate();
			else SyncCurrentCell();
			if(FocusedRecordChanged != null) FocusedRecordChanged(this, new IndexChangedEventArgs(index, old));
		}
		/// <summary>The focused row (the first editor row until one is chosen).</summary>
		public BaseRow FocusedRow {
			get {
				if(focusedRow != null && focusedRow.Grid == this) return focusedRow;
				foreach(BaseRow r in shown) if(!(r is CategoryRow)) return r;
				return null;
			}
			set { if(focusedRow == value) return; CloseEditor(); focusedRow = value; SyncCurrentCell(); }
		}
		public void LayoutChanged() { RefreshCells(); }
		internal void RefreshCellsInternal() { if(!IsUpdating) RefreshCells(); }
		internal object GetCellValue(BaseRow row, int recordIndex) {
			PropertyDescriptor p = row == null ? null : GetDescriptor(row.Properties.FieldName);
			return p == null || recordIndex < 0 || recordIndex >= RecordCount ? null : p.GetValue(list[recordIndex]);
		}
		/// <summary>Writes a value to a record (converting it to the property type), raising CellValueChanging and CellValueChanged.</summary>
		internal void SetCellValue(BaseRow row, int recordIndex, object value) {
			PropertyDescriptor p = row == null ? null : GetDescriptor(row.Properties.FieldName);
			if(p == null || p.IsReadOnly || recordIndex < 0 || recordIndex >= RecordCount) return;
			CellValueChangedEventArgs e = new CellValueChangedEventArgs();
			if(CellValueChanging != null) CellValueChanging(this, e);
			p.SetValue(list[recordIndex], DevExpress.XtraGrid.Views.Base.ColumnView.ConvertValue(value, p.PropertyType));
			if(CellValueChanged != null) CellValueChanged(this, e);
			Cells.Invalidate();
		}
		internal Type GetRowType(BaseRow row) { PropertyDescriptor p = GetDescriptor(row.Properties.FieldName); return p == null ? typeof(object) : p.PropertyType; }

		// ---- display ----
		int RecordAt(int cell) {
			if(cell < 1) return -1;
			if(LayoutStyle == LayoutViewStyle.SingleRecordView) return focusedRecord;
			return cell - 1 < RecordCount ? cell - 1 : -1;
		}
		BaseRow RowAt(int index) { return index >= 0 && index < shown.Count ? shown[index] : null; }
		void AddShown(VGridRows list) {
			foreach(BaseRow r in list) {
				if(!r.Visible) continue;
				shown.Add(r);
				if(r.Expanded) AddShown(r.ChildRows);
			}
		}
		protected internal override void RefreshCells() {
			if(IsUpdating) return;
			syncing++;
			try {
				HideEditor();
				shown.Clear();
				AddShown(rows);
				int columns = (LayoutStyle == LayoutViewStyle.SingleRecordView ? 1 : RecordCount) + 1;
				Cells.RowCount = 0;
				if(Cells.ColumnCount != columns) {
					Cells.Columns.Clear();
					for(int i = 0; i < columns; i++) {
						DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
						c.SortMode = DataGridViewColumnSortMode.NotSortable;
						c.Width = i == 0 ? RowHeaderWidth : RecordWidth;
						Cells.Columns.Add(c);
					}
				}
				if(columns == 2) Cells.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				Cells.RowCount = shown.Count;
				SyncCurrentCell();
			} finally { syncing--; }
			Cells.Invalidate();
		}
		void SyncCurrentCell() {
			int row = FocusedRow == null ? -1 : shown.IndexOf(FocusedRow);
			int cell = LayoutStyle == LayoutViewStyle.SingleRecordView ? 1 : focusedRecord + 1;
			syncing++;
			try {
				if(row >= 0 && row < Cells.RowCount && cell >= 1 && cell < Cells.ColumnCount) Cells.CurrentCell = Cells[cell, row];
			} catch(InvalidOperationException) {
			} finally { syncing--; }
		}
		void OnCurrentCellChanged(object sender, EventArgs e) {
			if(syncing > 0 || Cells.CurrentCell == null || !IsUserCellChange(SyncCurrentCell)) return;
			BaseRow r = RowAt(Cells.CurrentCell.RowIndex);
			if(r != focusedRow) { CloseEditor(); focusedRow = r; }
			int record = RecordAt(Cells.CurrentCell.ColumnIndex);
			if(record >= 0) SetFocusedRecord(record);
		}
		void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
			BaseRow r = RowAt(e.RowIndex);
			if(r == null) return;
			if(e.ColumnIndex == 0) { e.Value = new string(' ', 3 * r.Level) + (r.ChildRows.Count > 0 ? (r.Expanded ? "- " : "+ ") : "") + r.Properties.Caption; return; }
			if(r is CategoryRow) return;
			object v = GetCellValue(r, RecordAt(e.ColumnIndex));
			RowProperties p = r.Properties;
			e.Value = p.Format.FormatType == FormatType.None && p.RowEdit != null ? p.RowEdit.GetDisplayText(v) : p.Format.GetDisplayText(v);
		}
		void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			BaseRow r = RowAt(e.RowIndex);
			if(r == null) return;
			if(e.ColumnIndex == 0 || r is CategoryRow) {
				ViewStyle s = Styles[r is CategoryRow ? "CategoryRow" : "RowHeaderPanel"];
				e.CellStyle.BackColor = SystemColors.Control;
				if(s != null) s.ApplyTo(e.CellStyle);
				if(r is CategoryRow) e.CellStyle.Font = new Font(Font, FontStyle.Bold);
			}
		}

		public VGridHitInfo GetHitInfo(Point point) {
			VGridHitInfo info = new VGridHitInfo();
			DataGridView.HitTestInfo h = Cells.HitTest(point.X, point.Y);
			if(h.Type == DataGridViewHitTestType.Cell) {
				info.Row = RowAt(h.RowIndex);
				info.RecordIndex = RecordAt(h.ColumnIndex);
			}
			return info;
		}

		// ---- editing ----
		/// <summary>Opens the editor of the focused row and record unless ShowingEditor cancels it.</summary>
		public void ShowEditor() {
			BaseRow row = FocusedRow;
			int record = focusedRecord;
			// In this stub neither this method nor SetCellValue checks Properties.ReadOnly, so a
			// row marked read-only still opens an editor and takes the edited value; in DevExpress
			// a read-only row's value cannot be changed in its editor.
			if(row == null || row is CategoryRow || record < 0) return;
			CancelEventArgs e = new CancelEventArgs();
			if(ShowingEditor != null) ShowingEditor(this, e);
			if(e.Cancel) return;
			RepositoryItem item = row.Properties.RowEdit ?? new RepositoryItemTextEdit();
			int cell = LayoutStyle == LayoutViewStyle.SingleRecordView ? 1 : record + 1;
			OpenEditor(item, GetCellValue(row, record), shown.IndexOf(row), cell, delegate(BaseEdit edit) {
				SetCellValue(row, record, edit.EditValue);
				return true;
			});
		}
		protected override void OnCellsKeyDown(KeyEventArgs e) {
			if((e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) && ActiveEditor == null) { ShowEditor(); e.Handled = ActiveEditor != null; }
		}
	}
}

namespace DevExpress.XtraVerticalGrid.Rows {
	/// <summary>The settings of a row: its field, caption, editor and format.</summary>
	public class RowProperties {
		readonly BaseRow row;
		string caption = "", fieldName = "";
		RepositoryItem rowEdit;
		bool readOnly;
		internal RowProperties(BaseRow row) { this.row = row; }
		public string Caption { get { return caption; } set { caption = value; row.Changed(); } }
		public string FieldName { get { return fieldName; } set { fieldName = value; row.Changed(); } }
		public RepositoryItem RowEdit { get { return rowEdit; } set { rowEdit = value; } }
		public bool ReadOnly { get { return readOnly || (rowEdit != null && rowEdit.ReadOnly); } set { readOnly = value; } }
		public FormatInfo Format { get; } = new FormatInfo();
		public int ImageIndex { get; set; } = -1;
		public Type RowType { get { VGridControl g = row.Grid; return g == null ? typeof(object) : g.GetRowType(row); } }
	}

	public abstract class BaseRow : Component {
		readonly RowProperties properties;
		readonly VGridRows childRows;
		bool expanded = true, visible = true;
		internal VGridRows Owner;
		protected BaseRow() { properties = new RowProperties(this); childRows = new VGridRows(null, this); }
		public string Name { get; set; } = "";
		public RowProperties Properties { get { return properties; } }
		public VGridRows ChildRows { get { return childRows; } }
		internal BaseRow ParentRow { get { return Owner == null ? null : Owner.ParentRow; } }
		public VGridControl Grid { get { return Owner == null ? null : Owner.Grid; } }
		/// <summary>The grid the row belongs to.</summary>
		public new VGridControl Container { get { return Grid; } }
		internal int Level { get { int level = 0; for(BaseRow p = ParentRow; p != null; p = p.ParentRow) level++; return level; } }
		public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
		internal bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public int MaxCaptionLineCount { get; set; } = 1;
		internal void Changed() { VGridControl g = Grid; if(g != null) g.RefreshCellsInternal(); }
		public override string ToString() { return properties.Caption; }
	}
	/// <summary>
	/// EditorRow is internal in this stub, unlike DevExpress, where it is public.
	/// </summary>
	internal class EditorRow : BaseRow {
	}
	public class CategoryRow : BaseRow {
	}

	/// <summary>The rows of a vertical grid or the child rows of a row.</summary>
	public class VGridRows : ICollection {
		readonly VGridControl grid;
		readonly BaseRow parentRow;
		readonly List<BaseRow> list = new List<BaseRow>();
		internal VGridRows(VGridControl grid, BaseRow parentRow) { this.grid = grid; this.parentRow = parentRow; }
		internal VGridControl Grid { get { return grid != null ? grid : parentRow == null ? null : parentRow.Grid; } }
		internal BaseRow ParentRow { get { return parentRow; } }
		public int Count { get { return list.Count; } }
		public int Add(BaseRow row) {
			if(row == null) return -1;
			if(row.Owner != null) row.Owner.Remove(row);
			row.Owner = this;
			list.Add(row);
			Changed();
			return list.Count - 1;
		}
		public void AddRange(BaseRow[] rows) { foreach(BaseRow r in rows) Add(r); }
		public void Remove(BaseRow row) {
			if(row == null || !list.Remove(row)) return;
			row.Owner = null;
			Changed();
		}
		internal void Clear() { foreach(BaseRow r in list) r.Owner = null; list.Clear(); Changed(); }
		public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void Changed() { VGridControl g = Grid; if(g != null) g.RefreshCellsInternal(); }
	}
}

namespace DevExpress.XtraVerticalGrid.Events {
	/// <summary>
	/// In this stub the arguments carry no row, record index or value, unlike DevExpress, whose
	/// arguments give the edited row, record and value.
	/// </summary>
	public class CellValueChangedEventArgs : EventArgs {
		internal CellValueChangedEventArgs() { }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class IndexChangedEventArgs : EventArgs {
		readonly int newIndex, oldIndex;
		internal IndexChangedEventArgs(int newIndex, int oldIndex) { this.newIndex = newIndex; this.oldIndex = oldIndex; }
		public int NewIndex { get { return newIndex; } }
		public int OldIndex { get { return oldIndex; } }
	}
	public delegate void IndexChangedEventHandler(object sender, IndexChangedEventArgs e);
}
