using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// This class represents an <see cref="DevExpress.XtraGrid.Columns.GridColumn"/> 
	/// inplace <see cref="DevExpress.XtraEditors.ComboBoxEdit"/> implementation and
	/// it's mapping to an underlying <see cref="DevExpress.XtraEditors.Repository.RepositoryItemComboBox"/>.
	/// </summary>
	public sealed class ColumnItemComboBoxEditAdapter: ItemComboBoxEditAdapter
	{
		private readonly GridColumn _column;

		public ColumnItemComboBoxEditAdapter(RepositoryItem item, GridColumn column)
			: base(item)
		{
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}
			_column = column;
		}
		
		protected override ComboBoxEdit Editor
		{
			get
			{
				ComboBoxEdit result = null;
				if (_column.View != null && _column.View.FocusedColumn == _column)
				{
					// Null if the column is not focused, the active in-place editor is not a
					// ComboBoxEdit, or no editor is open.
					result = _column.View.ActiveEditor as ComboBoxEdit;
				}
				return result;
			}
		}
		
		public override void Focus()
		{
			// Only a GridView can take a focused column; other containers are ignored.
			GridView view = _column.Container as GridView;
			if (view != null)
			{
				view.FocusedColumn = _column;
			}
		}
		
		/// <summary>
		/// Gets the column associated with the derived combo box edit adapter.
		/// </summary>
		public GridColumn Column
		{
			get { return _column; }
		}
	}
}
