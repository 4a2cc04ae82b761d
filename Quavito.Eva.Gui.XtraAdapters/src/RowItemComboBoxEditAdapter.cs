using System;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Combo-box adapter for a row of a vertical grid, reaching the editor through the grid's
	/// active editor.
	/// </summary>
	public sealed class RowItemComboBoxEditAdapter : ItemComboBoxEditAdapter
	{
		private readonly BaseRow _row;
		
		public RowItemComboBoxEditAdapter(RepositoryItem item, BaseRow row) : base(item)
		{
			if (row == null)
			{
				throw new ArgumentNullException("row");
			}
			
			_row = row;
		}

		protected override ComboBoxEdit Editor
		{
			get
			{
				ComboBoxEdit editor = null;
				
				// Returns null when the row has no grid, is not the focused row, or the
				// active editor is not a ComboBoxEdit.
				if (_row.Grid != null && _row.Grid.FocusedRow == _row)
				{
					editor = _row.Grid.ActiveEditor as ComboBoxEdit;
				}
				
				return editor;
			}
		}
						
		public override void Focus()
		{
			// Moves grid focus to this row; it needs the row to be attached to a grid.
			_row.Grid.FocusedRow = _row;
		}

		public BaseRow Row
		{
			get
			{
				return _row;
			}
		}
	}
}
