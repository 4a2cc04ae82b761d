// Stand-in for DevExpress DevExpress.XtraGrid with Columns, Views.Base, Views.Grid, Views.Grid.ViewInfo and
// Views.Card (not available from any registry): a GridControl showing the rows of its data source (IList,
// IListSource, IBindingList, ITypedList) through its main view. Row handles are list indexes; sorting is
// done by the list itself (IXtraSortableEx or IBindingList.ApplySort). Cells are edited with the column's
// repository item; values are written through the row's PropertyDescriptor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid {
	/// <summary>
	/// The enum here has only None and Equal, so conditions can only test for equality; the
	/// library's FormatConditionEnum also has Between, NotEqual, Greater, Less, Expression and
	/// other kinds.
	/// </summary>
	public enum FormatConditionEnum { None, Equal }

	public class GridControl : EditorContainer {
		public const int InvalidRowHandle = int.MinValue;
		object dataSource;
		IList list;
		BaseView mainView;
		readonly List<BaseView> views = new List<BaseView>();
		readonly Control embeddedNavigator = new Control();
		public event EventHandler DataSourceChanged;
		public event ViewOperationEventHandler ViewRegistered, ViewRemoved;
		public event KeyEventHandler ProcessGridKey;

		public GridControl() : base("Grid") {
			Cells.CellValueNeeded += delegate(object s, DataGridViewCellValueEventArgs e) { if(MainColumnView != null) e.Value = MainColumnView.GetCellValue(e.RowIndex, e.ColumnIndex); };
			Cells.CellFormatting += delegate(object s, DataGridViewCellFormattingEventArgs e) { if(MainColumnView != null) MainColumnView.FormatCell(e); };
			Cells.CurrentCellChanged += delegate { if(MainColumnView != null) MainColumnView.OnCurrentCellChanged(); };
			Cells.SelectionChanged += delegate { if(MainColumnView != null) MainColumnView.OnGridSelectionChanged(); };
			Cells.CellMouseDown += delegate(object s, DataGridViewCellMouseEventArgs e) { if(MainColumnView != null) MainColumnView.OnCellMouseDown(e); };
			Cells.CellMouseClick += delegate(object s, DataGridViewCellMouseEventArgs e) { if(MainColumnView != null) MainColumnView.OnCellMouseClick(e); };
			Cells.ColumnHeaderMouseClick += delegate(object s, DataGridViewCellMouseEventArgs e) { if(MainColumnView != null) MainColumnView.OnHeaderClick(e.ColumnIndex); };
			Cells.ColumnWidthChanged += delegate(object s, DataGridViewColumnEventArgs e) { GridColumn c = e.Column.Tag as GridColumn; if(c != null) c.SetWidthCore(e.Column.Width); };
		}
		/// <summary>The embedded record navigator (kept hidden by the stand-in).</summary>
		public Control EmbeddedNavigator { get { return embeddedNavigator; } }
		internal DataGridView CellsInternal { get { return Cells; } }
		internal IList List { get { return list; } }
		ColumnView MainColumnView { get { return mainView as ColumnView; } }

		public object DataSource {
			get { return dataSource; }
			set {
				if(dataSource == value) return;
				HideEditor();
				IBindingList old = list as IBindingList;
				if(old != null) old.ListChanged -= OnListChanged;
				dataSource = value;
				IListSource source = value as IListSource;
				list = source != null ? source.GetList() : value as IList;
				IBindingList bl = list as IBindingList;
				if(bl != null) bl.ListChanged += OnListChanged;
				foreach(BaseView v in views.ToArray()) v.OnDataSourceChanged();
				RefreshCells();
				if(DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
			}
		}
		void OnListChanged(object sender, ListChangedEventArgs e) {
			foreach(BaseView v in views.ToArray()) v.OnListChanged(e);
			// A changed item (e.g. loaded while its row is painted) only redraws that row.
			if(e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < Cells.RowCount) Cells.InvalidateRow(e.NewIndex);
			else if(!IsUpdating) RefreshCells();
		}

		public BaseView MainView {
			get { return mainView; }
			set {
				if(mainView == value) return;
				mainView = value;
				if(value != null && value.GridControl != this) value.GridControl = this;
				RefreshCells();
			}
		}
		public BaseView DefaultView { get { return mainView; } }
		/// <summary>
		/// Always the main view in this stub; the library returns whichever view has keyboard
		/// focus, which can be a detail view in a master-detail grid.
		/// </summary>
		public BaseView KeyboardFocusView { get { return mainView; } }
		public ICollection<BaseView> Views { get { return views.AsReadOnly(); } }
		/// <summary>
		/// The point is ignored and the main view is returned; the library hit-tests the point and
		/// can return a detail view under it.
		/// </summary>
		public BaseView GetViewAt(Point point) { return mainView; }

		internal void RegisterView(BaseView view) {
			if(views.Contains(view)) return;
			views.Add(view);
			if(ViewRegistered != null) ViewRegistered(this, new ViewOperationEventArgs(view));
		}
		internal void UnregisterView(BaseView view) {
			if(!views.Remove(view)) return;
			if(mainView == view) mainView = null;
			if(ViewRemoved != null) ViewRemoved(this, new ViewOperationEventArgs(view));
		}
		protected internal override void RefreshCells() {
			if(IsUpdating) return;
			if(MainColumnView != null) MainColumnView.BuildCells();
			else { Cells.RowCount = 0; Cells.Columns.Clear(); }
		}
		protected override void OnCellsKeyDown(KeyEventArgs e) {
			if(ProcessGridKey != null) ProcessGridKey(this, e);
			if(!e.Handled && MainColumnView != null) MainColumnView.OnGridKeyDown(e);
		}
		internal BaseEdit OpenCellEditor(RepositoryItem item, object value, int row, int column, Func<BaseEdit, bool> post) { return OpenEditor(item, value, row, column, post); }
		internal bool IsUserCellChangeInternal(MethodInvoker resync) { return IsUserCellChange(resync); }
	}

	/// <summary>A rule that gives cells (or whole rows) a named style when a column's value fits.</summary>
	public class StyleFormatCondition {
		/// <summary>
		/// value2 and tag are accepted but dropped, so there is no Value2 or Tag to read back; the
		/// library keeps both, using Value2 as the upper bound of Between conditions.
		/// </summary>
		public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, string styleName, object value1, object value2, object tag, bool applyToRow) {
			Condition = condition;
			Column = column;
			StyleName = styleName;
			Value1 = value1;
			ApplyToRow = applyToRow;
		}
		internal FormatConditionEnum Condition { get; set; }
		internal GridColumn Column { get; set; }
		internal string StyleName { get; set; }
		internal object Value1 { get; set; }
		internal bool ApplyToRow { get; set; }
		/// <summary>Whether a cell value meets the condition (compared as numbers when both sides are numbers, else as text).</summary>
		internal bool Check(object value) { return Condition == FormatConditionEnum.Equal && Compare(value, Value1) == 0; }
		static int Compare(object a, object b) {
			decimal x, y;
			if(decimal.TryParse(Convert.ToString(a), out x) && decimal.TryParse(Convert.ToString(b), out y)) return x.CompareTo(y);
			return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
		}
	}

	public class StyleFormatConditionCollection : CollectionBase {
		public void AddRange(StyleFormatCondition[] conditions) { foreach(StyleFormatCondition c in conditions) List.Add(c); }
	}

	public class ViewOperationEventArgs : EventArgs {
		readonly BaseView view;
		internal ViewOperationEventArgs(BaseView view) { this.view = view; }
		public BaseView View { get { return view; } }
	}
	public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
}

namespace DevExpress.XtraGrid.Columns {
	[Flags]
	public enum ColumnOptions {
		None = 0, CanSorted = 1, CanFiltered = 2, CanGrouped = 4, CanMoved = 8, CanResized = 16, ReadOnly = 32, CanFocused = 64, NonEditable = 128, ShowInCustomizationForm = 256
	}

	/// <summary>The footer summary of a column.</summary>
	public class GridSummaryItem {
		public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
		public string DisplayFormat { get; set; } = "";
	}

	public class GridColumn : Component {
		string caption = "", fieldName = "", name = "";
		int visibleIndex = -1, width = 75, groupIndex = -1, sortIndex = -1, imageIndex = -1;
		ColumnSortOrder sortOrder = ColumnSortOrder.None;
		ColumnOptions options = ColumnOptions.CanSorted | ColumnOptions.CanFiltered | ColumnOptions.CanGrouped | ColumnOptions.CanMoved | ColumnOptions.CanResized | ColumnOptions.CanFocused | ColumnOptions.ShowInCustomizationForm;
		RepositoryItem columnEdit;
		readonly FormatInfo displayFormat = new FormatInfo();
		readonly GridSummaryItem summaryItem = new GridSummaryItem();
		internal ColumnView OwnerView;

		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public string FieldName { get { return fieldName; } set { fieldName = value == null ? "" : value; Changed(); } }
		public string Name { get { return name; } set { name = value; } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
		public int Width { get { return width; } set { width = value; Changed(); } }
		internal void SetWidthCore(int value) { width = value; }
		/// <summary>
		/// A GroupIndex of 0 or more is only stored here, and setting it rebuilds the cells; rows
		/// are never gathered under group rows, unlike the library, which groups the view's rows by
		/// such columns.
		/// </summary>
		public int GroupIndex { get { return groupIndex; } set { groupIndex = value; Changed(); } }
		public int SortIndex {
			get { return sortIndex; }
			set {
				sortIndex = value;
				if(value >= 0 && sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending;
				if(value < 0) sortOrder = ColumnSortOrder.None;
				if(OwnerView != null) OwnerView.OnSortChanged();
			}
		}
		internal ColumnSortOrder SortOrder {
			get { return sortOrder; }
			set { sortOrder = value; if(value != ColumnSortOrder.None && sortIndex < 0) sortIndex = 0; if(OwnerView != null) OwnerView.OnSortChanged(); }
		}
		public StringAlignment ImageAlignment { get; set; }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Changed(); } }
		public ColumnOptions Options { get { return options; } set { options = value; } }
		public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }
		public FormatInfo DisplayFormat { get { return displayFormat; } }
		public GridSummaryItem SummaryItem { get { return summaryItem; } }
		public ColumnView View { get { return OwnerView; } }
		/// <summary>The view the column belongs to.</summary>
		public new ColumnView Container { get { return OwnerView; } }
		public int AbsoluteIndex { get { return OwnerView == null ? -1 : OwnerView.Columns.IndexOf(this); } }
		internal PropertyDescriptor Descriptor { get { return OwnerView == null ? null : OwnerView.GetDescriptor(fieldName); } }
		public Type ColumnType { get { PropertyDescriptor p = Descriptor; return p == null ? typeof(object) : p.PropertyType; } }
		public bool ReadOnly { get { PropertyDescriptor p = Descriptor; return (options & (ColumnOptions.ReadOnly | ColumnOptions.NonEditable)) != 0 || (p != null && p.IsReadOnly); } }
		/// <summary>Sets the width to fit the caption and the texts of the rows.</summary>
		public void BestFit() {
			if(OwnerView == null) return;
			Font font = OwnerView.GridControl != null ? OwnerView.GridControl.Font : Control.DefaultFont;
			int w = TextRenderer.MeasureText(caption, font).Width + 16;
			int count = Math.Min(OwnerView.RowCount, 500);
			for(int i = 0; i < count; i++) w = Math.Max(w, TextRenderer.MeasureText(OwnerView.GetRowCellDisplayText(i, this), font).Width + 8);
			Width = w;
		}
		void Changed() { if(OwnerView != null) OwnerView.OnColumnChanged(); }
		public override string ToString() { return caption.Length > 0 ? caption : fieldName; }
	}

	public class GridColumnCollection : CollectionBase {
		readonly ColumnView view;
		internal bool Owned;
		/// <summary>A copy of the view's current columns (compared by field names through Equals).</summary>
		public GridColumnCollection(ColumnView view) {
			this.view = view;
			if(view != null && view.Columns != null) foreach(GridColumn c in view.Columns) InnerList.Add(c);
		}
		internal GridColumnCollection(ColumnView view, bool owned) { this.view = view; Owned = owned; }
		internal GridColumnCollection(IEnumerable<GridColumn> columns) { foreach(GridColumn c in columns) InnerList.Add(c); }
		public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
		internal int Add(GridColumn column) { return List.Add(column); }
		public void AddRange(GridColumn[] columns) { foreach(GridColumn c in columns) List.Add(c); }
		internal int IndexOf(GridColumn column) { return List.IndexOf(column); }
		internal bool Contains(GridColumn column) { return List.Contains(column); }
		protected override void OnInsertComplete(int index, object value) { if(Owned) { ((GridColumn)value).OwnerView = view; view.OnColumnChanged(); } }
		protected override void OnRemoveComplete(int index, object value) { if(Owned) { ((GridColumn)value).OwnerView = null; view.OnColumnChanged(); } }
		protected override void OnClear() { if(Owned) foreach(GridColumn c in InnerList) c.OwnerView = null; }
		protected override void OnClearComplete() { if(Owned) view.OnColumnChanged(); }
		public override bool Equals(object obj) {
			GridColumnCollection other = obj as GridColumnCollection;
			if(other == null || other.Count != Count) return false;
			for(int i = 0; i < Count; i++) if(this[i].FieldName != other[i].FieldName) return false;
			return true;
		}
		public override int GetHashCode() { return Count; }
	}
}

namespace DevExpress.XtraGrid.Views.Base {
	public enum ScrollVisibility { Never, Auto }
	public enum ShowButtonModeEnum { Default, ShowOnlyInEditor }

	public class CellValueChangedEventArgs : EventArgs {
		readonly GridColumn column;
		internal CellValueChangedEventArgs(GridColumn column) { this.column = column; }
		public GridColumn Column { get { return column; } }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs {
		readonly int prevFocusedRowHandle, focusedRowHandle;
		internal FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { this.prevFocusedRowHandle = prevFocusedRowHandle; this.focusedRowHandle = focusedRowHandle; }
		public int PrevFocusedRowHandle { get { return prevFocusedRowHandle; } }
		public int FocusedRowHandle { get { return focusedRowHandle; } }
	}
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public abstract class BaseView : Component, ISupportInitialize {
		GridControl gridControl;
		int updateCount;
		public string Name { get; set; } = "";
		public string PaintStyleName { get; set; } = "Default";
		public GridControl GridControl {
			get { return gridControl; }
			set {
				if(gridControl == value) return;
				if(gridControl != null) gridControl.UnregisterView(this);
				gridControl = value;
				if(value != null) {
					value.RegisterView(this);
					OnDataSourceChanged();
					value.RefreshCells();
				}
			}
		}
		public void BeginInit() { updateCount++; }
		public void EndInit() { EndUpdate(); }
		public virtual void BeginUpdate() { updateCount++; }
		public virtual void EndUpdate() { if(updateCount > 0 && --updateCount == 0) OnEndUpdate(); }
		protected bool IsUpdating { get { return updateCount > 0; } }
		protected virtual void OnEndUpdate() { if(gridControl != null) gridControl.RefreshCells(); }
		public virtual void PopulateColumns() { }
		public virtual void ShowEditor() { }
		public virtual bool PostEditor() { return gridControl == null || gridControl.PostEditor(); }
		internal protected virtual void OnDataSourceChanged() { }
		internal protected virtual void OnListChanged(ListChangedEventArgs e) { }
	}

	/// <summary>A view of rows and columns over the grid control's data source.</summary>
	public abstract class ColumnView : BaseView {
		readonly GridColumnCollection columns;
		int focusedRowHandle = GridControl.InvalidRowHandle;
		GridColumn focusedColumn;
		PropertyDescriptorCollection descriptors;
		int syncing, clickRow = -1, clickColumn = -1;
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler StartSorting, EndSorting;
		public event CellValueChangedEventHandler CellValueChanging, CellValueChanged;

		protected ColumnView() { columns = new GridColumnCollection(this, true); }
		public GridColumnCollection Columns { get { return columns; } }
		public object Images { get; set; }
		internal IList List { get { return GridControl == null ? null : GridControl.List; } }
		internal int RowCount { get { IList l = List; return l == null ? 0 : l.Count; } }
		internal bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
		public BaseEdit ActiveEditor { get { return GridControl == null ? null : GridControl.ActiveEditor; } }

		internal PropertyDescriptor GetDescriptor(string fieldName) {
			if(descriptors == null) descriptors = ReadDescriptors();
			return descriptors == null || fieldName == null ? null : descriptors.Find(fieldName, false);
		}
		PropertyDescriptorCollection ReadDescriptors() {
			IList l = List;
			if(l == null) return null;
			ITypedList typed = l as ITypedList;
			if(typed != null) return typed.GetItemProperties(null);
			if(l.Count > 0 && l[0] != null) return TypeDescriptor.GetProperties(l[0]);
			System.Reflection.PropertyInfo indexer = l.GetType().GetProperty("Item", new Type[] { typeof(int) });
			return indexer != null && indexer.PropertyType != typeof(object) ? TypeDescriptor.GetProperties(indexer.PropertyType) : null;
		}
		/// <summary>Creates one visible column for each browsable property of the rows.</summary>
		public override void PopulateColumns() {
			descriptors = null;
			BeginUpdate();
			try {
				columns.Clear();
				PropertyDescriptorCollection props = GetDescriptorsInternal();
				if(props == null) return;
				int index = 0;
				foreach(PropertyDescriptor p in props) {
					if(!p.IsBrowsable) continue;
					GridColumn c = new GridColumn();
					c.FieldName = p.Name;
					c.Caption = p.DisplayName;
					c.Name = "col" + p.Name;
					c.VisibleIndex = index++;
					columns.Add(c);
				}
			} finally { EndUpdate(); }
		}
		PropertyDescriptorCollection GetDescriptorsInternal() { if(descriptors == null) descriptors = ReadDescriptors(); return descriptors; }

		public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? List[rowHandle] : null; }
		public object GetRowCellValue(int rowHandle, GridColumn column) {
			object row = GetRow(rowHandle);
			PropertyDescriptor p = column == null ? null : GetDescriptor(column.FieldName);
			return row == null || p == null ? null : p.GetValue(row);
		}
		internal string GetRowCellDisplayText(int rowHandle, GridColumn column) {
			object v = GetRowCellValue(rowHandle, column);
			if(column.DisplayFormat.FormatType != FormatType.None || column.ColumnEdit == null) return column.DisplayFormat.GetDisplayText(v);
			return column.ColumnEdit.GetDisplayText(v);
		}
		/// <summary>Writes a cell value to its row (converting it to the property type), raising CellValueChanging and CellValueChanged.</summary>
		internal void SetRowCellValue(int rowHandle, GridColumn column, object value) {
			object row = GetRow(rowHandle);
			PropertyDescriptor p = column == null ? null : GetDescriptor(column.FieldName);
			if(row == null || p == null || p.IsReadOnly) return;
			CellValueChangedEventArgs e = new CellValueChangedEventArgs(column);
			if(CellValueChanging != null) CellValueChanging(this, e);
			p.SetValue(row, ConvertValue(value, p.PropertyType));
			if(CellValueChanged != null) CellValueChanged(this, e);
			if(GridControl != null && rowHandle < GridControl.CellsInternal.RowCount) GridControl.CellsInternal.InvalidateRow(rowHandle);
		}
		internal static object ConvertValue(object value, Type type) {
			if(value == null || type.IsInstanceOfType(value)) return value;
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if(value is string && ((string)value).Length == 0 && (t.IsValueType || t != typeof(string))) return null;
			try {
				if(t.IsEnum) return value is string ? Enum.Parse(t, (string)value) : Enum.ToObject(t, value);
				if(value is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(value, t);
				TypeConverter tc = TypeDescriptor.GetConverter(t);
				if(tc != null && tc.CanConvertFrom(value.GetType())) return tc.ConvertFrom(value);
			} catch(FormatException) { } catch(InvalidCastException) { } catch(ArgumentException) { }
			return value;
		}

		public int FocusedRowHandle {
			get { return focusedRowHandle; }
			set { SetFocusedRow(value, false); }
		}
		public GridColumn FocusedColumn {
			get {
				if(focusedColumn != null && columns.Contains(focusedColumn)) return focusedColumn;
				GridColumn[] visible = VisibleColumns;
				return visible.Length > 0 ? visible[0] : null;
			}
			set {
				if(focusedColumn == value) return;
				if(GridControl != null) GridControl.CloseEditor();
				focusedColumn = value;
				SyncCurrentCell();
			}
		}
		protected void SetFocusedRow(int rowHandle, bool fromGrid) {
			if(!IsValidRowHandle(rowHandle)) rowHandle = RowCount > 0 && rowHandle != GridControl.InvalidRowHandle ? Math.Max(0, Math.Min(RowCount - 1, rowHandle)) : GridControl.InvalidRowHandle;
			int prev = focusedRowHandle;
			if(prev == rowHandle) return;
			if(GridControl != null && GridControl.ActiveEditor != null) GridControl.CloseEditor();
			focusedRowHandle = rowHandle;
			if(!fromGrid) {
				OnFocusedRowSet(rowHandle);
				SyncCurrentCell();
			}
			if(FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, rowHandle));
		}
		protected virtual void OnFocusedRowSet(int rowHandle) { }

		internal GridColumn[] VisibleColumns {
			get {
				List<GridColumn> list = new List<GridColumn>();
				foreach(GridColumn c in columns) if(c.VisibleIndex >= 0) list.Add(c);
				list.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : columns.IndexOf(a).CompareTo(columns.IndexOf(b)); });
				return list.ToArray();
			}
		}

		/// <summary>Opens the in-place editor of the focused cell unless ShowingEditor cancels it.</summary>
		public override void ShowEditor() {
			GridColumn column = FocusedColumn;
			if(GridControl == null || column == null || !IsValidRowHandle(focusedRowHandle) || !CanEdit) return;
			CancelEventArgs e = new CancelEventArgs();
			if(ShowingEditor != null) ShowingEditor(this, e);
			if(e.Cancel) return;
			RepositoryItem item = column.ColumnEdit ?? DefaultItem(column.ColumnType);
			int row = focusedRowHandle;
			int cell = Array.IndexOf(VisibleColumns, column);
			BaseEdit editor = GridControl.OpenCellEditor(item, GetRowCellValue(row, column), row, cell, delegate(BaseEdit edit) {
				SetRowCellValue(row, column, edit.EditValue);
				return true;
			});
			if(editor == null) return;
			// A value typed or picked in the editor is a cell value changing, before it is posted.
			EventHandler changing = delegate(object s, EventArgs e) { if(s == editor && CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(column)); };
			item.EditValueChanged += changing;
			editor.Disposed += delegate { item.EditValueChanged -= changing; };
		}
		internal void CloseEditor() { if(GridControl != null) GridControl.CloseEditor(); }
		protected virtual bool CanEdit { get { return true; } }
		static RepositoryItem DefaultItem(Type type) {
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if(t == typeof(bool)) return new RepositoryItemCheckEdit();
			if(t == typeof(DateTime)) return new RepositoryItemDateEdit();
			return new RepositoryItemTextEdit();
		}

		internal protected override void OnDataSourceChanged() {
			descriptors = null;
			if(List != null && columns.Count == 0) PopulateColumns();
			focusedRowHandle = GridControl.InvalidRowHandle;
			OnSelectionReset();
			SetFocusedRow(RowCount > 0 ? 0 : GridControl.InvalidRowHandle, false);
		}
		internal protected override void OnListChanged(ListChangedEventArgs e) {
			if(e.ListChangedType == ListChangedType.PropertyDescriptorChanged || e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted) descriptors = null;
			if(e.ListChangedType == ListChangedType.Reset) { descriptors = null; OnSelectionReset(); }
			if(RowCount == 0) SetFocusedRow(GridControl.InvalidRowHandle, false);
			else if(!IsValidRowHandle(focusedRowHandle)) SetFocusedRow(focusedRowHandle < 0 ? 0 : RowCount - 1, false);
		}
		protected virtual void OnSelectionReset() { }
		protected void RaiseSortEvent(bool start) {
			EventHandler h = start ? StartSorting : EndSorting;
			if(h != null) h(this, EventArgs.Empty);
		}
		internal void OnColumnChanged() { if(!IsUpdating && GridControl != null) GridControl.RefreshCells(); }
		internal virtual void OnSortChanged() { }
		protected override void OnEndUpdate() { OnSortChanged(); base.OnEndUpdate(); }

		/// <summary>Rebuilds the grid's columns and row count from this view.</summary>
		internal virtual void BuildCells() {
			DataGridView cells = GridControl.CellsInternal;
			syncing++;
			try {
				GridControl.HideEditor();
				cells.Columns.Clear();
				foreach(GridColumn c in VisibleColumns) {
					Type t = Nullable.GetUnderlyingType(c.ColumnType) ?? c.ColumnType;
					DataGridViewColumn dc;
					if(c.ColumnEdit is RepositoryItemCheckEdit || (c.ColumnEdit == null && t == typeof(bool))) dc = new DataGridViewCheckBoxColumn();
					else if(c.ColumnEdit is RepositoryItemPictureEdit || typeof(Image).IsAssignableFrom(t)) { dc = new DataGridViewImageColumn(); dc.DefaultCellStyle.NullValue = null; }
					else dc = new DataGridViewTextBoxColumn();
					dc.HeaderText = c.Caption;
					dc.Name = c.Name;
					dc.Width = Math.Max(c.Width, 5);
					dc.Tag = c;
					dc.SortMode = DataGridViewColumnSortMode.Programmatic;
					dc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
					cells.Columns.Add(dc);
				}
				cells.RowCount = cells.Columns.Count > 0 ? RowCount : 0;
				ConfigureCells(cells);
				SyncCurrentCell();
				SyncSelectionToGrid();
			} finally { syncing--; }
			cells.Invalidate();
		}
		protected virtual void ConfigureCells(DataGridView cells) { }
		internal object GetCellValue(int row, int cell) {
			GridColumn c = ColumnAt(cell);
			if(c == null) return null;
			DataGridViewColumn dc = GridControl.CellsInternal.Columns[cell];
			object v = GetRowCellValue(row, c);
			if(dc is DataGridViewCheckBoxColumn) return v is bool ? v : (object)false;
			if(dc is DataGridViewImageColumn) return v is Image ? v : v is Icon ? ((Icon)v).ToBitmap() : null;
			return GetRowCellDisplayText(row, c);
		}
		internal GridColumn ColumnAt(int cell) {
			DataGridView cells = GridControl.CellsInternal;
			return cell >= 0 && cell < cells.Columns.Count ? cells.Columns[cell].Tag as GridColumn : null;
		}
		internal virtual void FormatCell(DataGridViewCellFormattingEventArgs e) { }
		internal virtual bool IsRowHighlighted(int rowHandle) { return rowHandle == focusedRowHandle; }

		void SyncCurrentCell() {
			if(GridControl == null || GridControl.IsDisposed) return;
			DataGridView cells = GridControl.CellsInternal;
			int cell = Array.IndexOf(VisibleColumns, FocusedColumn);
			syncing++;
			try {
				if(IsValidRowHandle(focusedRowHandle) && focusedRowHandle < cells.RowCount && cell >= 0 && cell < cells.ColumnCount) {
					if(cells.CurrentCell == null || cells.CurrentCell.RowIndex != focusedRowHandle || cells.CurrentCell.ColumnIndex != cell) cells.CurrentCell = cells[cell, focusedRowHandle];
				}
				else if(cells.RowCount == 0) cells.CurrentCell = null;
			} catch(InvalidOperationException) {
			} finally { syncing--; }
		}
		protected virtual void SyncSelectionToGrid() { }
		void Resync() { SyncCurrentCell(); SyncSelectionToGrid(); }
		protected bool IsSyncing { get { return syncing > 0; } }
		protected void Sync(Action action) { syncing++; try { action(); } finally { syncing--; } }

		internal void OnCurrentCellChanged() {
			if(syncing > 0 || !GridControl.IsUserCellChangeInternal(Resync)) return;
			DataGridViewCell cur = GridControl.CellsInternal.CurrentCell;
			if(cur == null) return;
			GridColumn c = ColumnAt(cur.ColumnIndex);
			if(c != focusedColumn && c != null) { GridControl.CloseEditor(); focusedColumn = c; }
			SetFocusedRow(cur.RowIndex, true);
		}
		internal virtual void OnGridSelectionChanged() { }
		internal void OnCellMouseDown(DataGridViewCellMouseEventArgs e) {
			// A click focuses the grid, so the cell it made current is the user's (Mono moves it before this event).
			if(!GridControl.CellsInternal.ContainsFocus) { GridControl.CellsInternal.Focus(); OnCurrentCellChanged(); }
			DataGridViewCell cur = GridControl.CellsInternal.CurrentCell;
			bool onFocused = cur != null && e.RowIndex == cur.RowIndex && e.ColumnIndex == cur.ColumnIndex;
			clickRow = onFocused ? e.RowIndex : -1;
			clickColumn = onFocused ? e.ColumnIndex : -1;
		}
		internal void OnCellMouseClick(DataGridViewCellMouseEventArgs e) {
			if(e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.RowIndex == clickRow && e.ColumnIndex == clickColumn) ShowEditor();
		}
		internal virtual void OnHeaderClick(int cell) { }
		internal void OnGridKeyDown(KeyEventArgs e) {
			if((e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) && ActiveEditor == null && IsValidRowHandle(focusedRowHandle)) {
				ShowEditor();
				e.Handled = ActiveEditor != null;
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid {
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
	[Flags]
	public enum ScrollStyleFlags { None = 0 }

	public class RowCellStyleEventArgs : EventArgs {
		readonly int rowHandle;
		readonly GridColumn column;
		ViewStyle cellStyle;
		internal RowCellStyleEventArgs(int rowHandle, GridColumn column, ViewStyle cellStyle) { this.rowHandle = rowHandle; this.column = column; this.cellStyle = cellStyle; }
		public int RowHandle { get { return rowHandle; } }
		public GridColumn Column { get { return column; } }
		public ViewStyle CellStyle { get { return cellStyle; } set { cellStyle = value; } }
	}
	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public class GridOptionsBehavior {
		internal GridView View;
		bool editable = true;
		public bool Editable { get { return editable; } set { editable = value; if(!value && View != null) View.CloseEditor(); } }
		public bool AllowIncrementalSearch { get; set; }
		public bool UseNewCustomFilterDialog { get; set; }
	}
	public class GridOptionsMenu {
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
	}
	public class GridOptionsNavigation {
		internal GridView View;
		bool useTabKey = true;
		public bool EnterMoveNextColumn { get; set; }
		public bool UseTabKey { get { return useTabKey; } set { useTabKey = value; if(View != null) View.ApplyOptions(); } }
	}
	public class GridOptionsSelection {
		internal GridView View;
		bool multiSelect;
		public bool MultiSelect {
			get { return multiSelect; }
			set {
				if(multiSelect == value) return;
				multiSelect = value;
				if(View != null) { View.ApplyOptions(); if(value) View.SelectFocusedRow(); }
			}
		}
	}
	public class GridOptionsView {
		internal GridView View;
		bool columnAutoWidth = true;
		public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; if(View != null) View.ApplyOptions(); } }
		/// <summary>
		/// ShowFooter and ShowGroupPanel are stored but nothing reads them, so no footer or group
		/// panel is ever drawn; in the library these options show the footer row and the group
		/// panel above the column headers.
		/// </summary>
		public bool ShowFooter { get; set; }
		public bool ShowGroupPanel { get; set; } = true;
	}

	public class GridView : ColumnView {
		readonly SortedDictionary<int, bool> selection = new SortedDictionary<int, bool>();
		readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
		readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
		readonly GridOptionsNavigation optionsNavigation = new GridOptionsNavigation();
		readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
		readonly GridOptionsView optionsView = new GridOptionsView();
		readonly StyleFormatConditionCollection formatConditions = new StyleFormatConditionCollection();
		int selectionLock;
		bool selectionChanged, sorting;
		public event RowCellStyleEventHandler RowCellStyle;
		internal event EventHandler SelectionChanged;

		public GridView() {
			optionsBehavior.View = this;
			optionsNavigation.View = this;
			optionsSelection.View = this;
			optionsView.View = this;
		}
		public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
		public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public GridOptionsNavigation OptionsNavigation { get { return optionsNavigation; } }
		public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
		public GridOptionsView OptionsView { get { return optionsView; } }
		public StyleFormatConditionCollection FormatConditions { get { return formatConditions; } }
		public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
		public string GroupPanelText { get; set; } = "";
		public int HorzScrollStep { get; set; } = 3;
		public string PreviewFieldName { get; set; } = "";
		public ScrollStyleFlags ScrollStyle { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		protected override bool CanEdit { get { return optionsBehavior.Editable; } }
		public int TopRowIndex {
			get { return GridControl == null ? 0 : Math.Max(0, GridControl.CellsInternal.FirstDisplayedScrollingRowIndex); }
			set {
				if(GridControl == null || value < 0 || value >= GridControl.CellsInternal.RowCount) return;
				try { GridControl.CellsInternal.FirstDisplayedScrollingRowIndex = value; } catch(InvalidOperationException) { }
			}
		}

		internal void ApplyOptions() {
			if(GridControl == null) return;
			DataGridView cells = GridControl.CellsInternal;
			cells.MultiSelect = optionsSelection.MultiSelect;
			cells.StandardTab = !optionsNavigation.UseTabKey;
			cells.SelectionMode = optionsSelection.MultiSelect || FocusRectStyle != DrawFocusRectStyle.CellFocus ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
			cells.AutoSizeColumnsMode = optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
		}
		protected override void ConfigureCells(DataGridView cells) { ApplyOptions(); }

		// ---- selection (row handles) ----
		public int[] GetSelectedRows() {
			if(!optionsSelection.MultiSelect) return IsValidRowHandle(FocusedRowHandle) ? new int[] { FocusedRowHandle } : new int[0];
			List<int> rows = new List<int>();
			foreach(int h in selection.Keys) if(IsValidRowHandle(h)) rows.Add(h);
			return rows.ToArray();
		}
		public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
		internal bool IsRowSelected(int rowHandle) { return optionsSelection.MultiSelect ? selection.ContainsKey(rowHandle) : rowHandle == FocusedRowHandle; }
		internal override bool IsRowHighlighted(int rowHandle) { return IsRowSelected(rowHandle); }
		public void SelectRow(int rowHandle) { if(IsValidRowHandle(rowHandle) && !selection.ContainsKey(rowHandle)) { selection[rowHandle] = true; OnSelectionChanged(); } }
		public void ClearSelection() { if(selection.Count == 0) return; selection.Clear(); OnSelectionChanged(); }
		public void BeginSelection() { selectionLock++; }
		public void EndSelection() { if(--selectionLock == 0 && selectionChanged) OnSelectionChanged(); }
		void OnSelectionChanged() {
			if(selectionLock > 0) { selectionChanged = true; return; }
			selectionChanged = false;
			SyncSelectionToGrid();
			if(SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
		}
		protected override void OnSelectionReset() { selection.Clear(); }
		internal void SelectFocusedRow() { if(selection.Count == 0 && IsValidRowHandle(FocusedRowHandle)) SelectRow(FocusedRowHandle); }
		protected override void OnFocusedRowSet(int rowHandle) {
			if(!optionsSelection.MultiSelect) return;
			selection.Clear();
			if(IsValidRowHandle(rowHandle)) selection[rowHandle] = true;
			OnSelectionChanged();
		}
		protected override void SyncSelectionToGrid() {
			if(GridControl == null || !optionsSelection.MultiSelect) return;
			DataGridView cells = GridControl.CellsInternal;
			Sync(delegate {
				cells.ClearSelection();
				foreach(int h in selection.Keys) if(h >= 0 && h < cells.RowCount) cells.Rows[h].Selected = true;
			});
		}
		internal override void OnGridSelectionChanged() {
			if(IsSyncing || GridControl == null || !optionsSelection.MultiSelect || !GridControl.CellsInternal.ContainsFocus) return;
			selection.Clear();
			foreach(DataGridViewRow r in GridControl.CellsInternal.SelectedRows) selection[r.Index] = true;
			foreach(DataGridViewCell c in GridControl.CellsInternal.SelectedCells) selection[c.RowIndex] = true;
			if(SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
		}

		// ---- styles ----
		internal override void FormatCell(DataGridViewCellFormattingEventArgs e) {
			GridColumn column = ColumnAt(e.ColumnIndex);
			if(column == null || GridControl == null) return;
			ViewStyleCollection styles = GridControl.Styles;
			ViewStyle style = IsRowSelected(e.RowIndex) ? styles["SelectedRow"] : styles[e.RowIndex % 2 == 0 ? "EvenRow" : "OddRow"];
			if(style == null) style = styles["Row"];
			foreach(StyleFormatCondition fc in formatConditions) {
				if(fc.Column == null || (!fc.ApplyToRow && fc.Column != column)) continue;
				if(fc.Check(GetRowCellValue(e.RowIndex, fc.Column)) && styles[fc.StyleName] != null) style = styles[fc.StyleName];
			}
			RowCellStyleEventArgs args = new RowCellStyleEventArgs(e.RowIndex, column, style);
			if(RowCellStyle != null) RowCellStyle(this, args);
			if(args.CellStyle != null) args.CellStyle.ApplyTo(e.CellStyle);
		}

		// ---- grouping and sorting ----
		public GridColumnCollection GroupedColumns {
			get {
				List<GridColumn> list = new List<GridColumn>();
				foreach(GridColumn c in Columns) if(c.GroupIndex >= 0) list.Add(c);
				list.Sort(delegate(GridColumn a, GridColumn b) { return a.GroupIndex.CompareTo(b.GroupIndex); });
				return new GridColumnCollection(list);
			}
		}
		public GridColumnCollection SortedColumns {
			get {
				List<GridColumn> list = new List<GridColumn>();
				foreach(GridColumn c in Columns) if(c.SortIndex >= 0 && c.SortOrder != ColumnSortOrder.None) list.Add(c);
				list.Sort(delegate(GridColumn a, GridColumn b) { return a.SortIndex.CompareTo(b.SortIndex); });
				return new GridColumnCollection(list);
			}
		}
		public bool CanGroupColumn(GridColumn column) { return column != null && (column.Options & ColumnOptions.CanGrouped) != 0; }
		public bool CanSortColumn(GridColumn column) {
			if(column == null || (column.Options & ColumnOptions.CanSorted) == 0) return false;
			PropertyDescriptor p = GetDescriptor(column.FieldName);
			if(p == null) return false;
			IXtraSortableEx xs = List as IXtraSortableEx;
			if(xs != null) return xs.CanSortColumn(p);
			IBindingList bl = List as IBindingList;
			return bl != null && bl.SupportsSorting;
		}
		/// <summary>Sorts the list on the sorted columns; the focused row object stays focused.</summary>
		internal override void OnSortChanged() {
			if(IsUpdating || sorting || GridControl == null || List == null) return;
			List<SortColumnInfo> infos = new List<SortColumnInfo>();
			foreach(GridColumn c in SortedColumns) {
				PropertyDescriptor p = GetDescriptor(c.FieldName);
				if(p != null && CanSortColumn(c)) infos.Add(new SortColumnInfo(p, c.SortOrder));
			}
			IXtraSortableEx xs = List as IXtraSortableEx;
			IBindingList bl = List as IBindingList;
			// Sorting here is left entirely to the list, so a plain IList that is neither
			// IXtraSortableEx nor a sorting IBindingList stays in its order when a header is
			// clicked; the library sorts rows itself in its data controller whatever the list
			// type. For an IBindingList, only the first sorted column is passed to ApplySort, so
			// later sort columns have no effect.
			if(xs == null && (bl == null || !bl.SupportsSorting)) return;
			sorting = true;
			try {
				object focused = GetRow(FocusedRowHandle);
				RaiseSortEvent(true);
				if(xs != null) {
					if(infos.Count > 0 || xs.SortCollection.Count > 0) xs.SortCollection = new SortColumnInfoCollection(infos.ToArray());
				}
				else if(infos.Count > 0) bl.ApplySort(infos[0].PropertyDescriptor, infos[0].Order == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
				else if(bl.IsSorted) bl.RemoveSort();
				if(focused != null) {
					int index = List.IndexOf(focused);
					if(index >= 0) FocusedRowHandle = index;
				}
				GridControl.RefreshCells();
				RaiseSortEvent(false);
			} finally { sorting = false; }
		}
		internal override void OnHeaderClick(int cell) {
			GridColumn column = ColumnAt(cell);
			if(!CanSortColumn(column)) return;
			ColumnSortOrder order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			BeginUpdate();
			try {
				foreach(GridColumn c in Columns) if(c != column) c.SortIndex = -1;
				column.SortIndex = 0;
				column.SortOrder = order;
			} finally { EndUpdate(); }
		}

		// ---- hit test ----
		public GridHitInfo CalcHitInfo(Point point) {
			GridHitInfo info = new GridHitInfo();
			if(GridControl == null) return info;
			DataGridView.HitTestInfo h = GridControl.CellsInternal.HitTest(point.X, point.Y);
			if(h.RowIndex >= 0 && (h.Type == DataGridViewHitTestType.Cell || h.Type == DataGridViewHitTestType.RowHeader)) {
				info.InRow = true;
				info.RowHandle = h.RowIndex;
			}
			info.Column = ColumnAt(h.ColumnIndex);
			info.InColumn = h.Type == DataGridViewHitTestType.ColumnHeader;
			return info;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public class GridHitInfo {
		public bool InRow { get; internal set; }
		internal bool InColumn { get; set; }
		public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
		internal GridColumn Column { get; set; }
	}
}

namespace DevExpress.XtraGrid.Views.Card {
	/// <summary>Card view; the stand-in shows each card as one row of its fields.</summary>
	public class CardView : ColumnView {
		public string CardCaptionFormat { get; set; } = "Record N {0}";
		public int CardWidth { get; set; } = 200;
		public int DetailHeight { get; set; } = 350;
		public int FocusedCardTopFieldIndex { get; set; }
		public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
		/// <summary>The caption of a card: CardCaptionFormat with {0} the record number and {n} the n-th column value.</summary>
		internal string GetCardCaption(int rowHandle) {
			object[] args = new object[Columns.Count + 1];
			args[0] = rowHandle + 1;
			for(int i = 0; i < Columns.Count; i++) args[i + 1] = GetRowCellDisplayText(rowHandle, Columns[i]);
			try { return string.Format(CardCaptionFormat, args); } catch(FormatException) { return CardCaptionFormat; }
		}
		protected override void ConfigureCells(DataGridView cells) {
			cells.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			cells.MultiSelect = false;
			cells.RowHeadersWidth = 120;
		}
		internal override void FormatCell(DataGridViewCellFormattingEventArgs e) {
			DataGridViewRow row = GridControl.CellsInternal.Rows[e.RowIndex];
			string caption = GetCardCaption(e.RowIndex);
			if(!object.Equals(row.HeaderCell.Value, caption)) row.HeaderCell.Value = caption;
		}
	}
}

namespace DevExpress.XtraGrid.Repository {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.BandedGrid {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}
