using System;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

using Quavito.Eva.Gui;

namespace Quavito.Eva.Gui.XtraAdapters
{
    /// <summary>
    /// Class ColumnItemButtonEditAdapter the adapter for <see cref="ButtonEdit"/>.
    /// </summary>
    public sealed class ColumnItemButtonEditAdapter : ItemButtonEditAdapter
    {
        private readonly GridColumn _column;

        /// <summary>
        /// Initializes an instance of the <see cref="ColumnItemButtonEditAdapter"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="column">The column.</param>
        public ColumnItemButtonEditAdapter(RepositoryItem item, GridColumn column) : base(item)
        {
            if(column == null)
            {
                throw new ArgumentNullException("column");
            }

            _column = column;
        }

        /// <summary>
        /// Gets the editor.
        /// </summary>
        /// <value>The editor.</value>
        protected override BaseEdit Editor
        {
            // Returns the in-place editor only while this column is focused; otherwise null, since
            // the view's active editor then belongs to another column or none.
            get
            {
                 // Look to see if in editing mode, if so return that editor
                 BaseEdit editor = null;

                 ColumnView view = _column.View;                 
                 if(view != null && view.FocusedColumn == _column)
                 {
                     editor = view.ActiveEditor;
                 }

                 return editor;
            }
        }

        /// <summary>
        /// Focuses the column within its grid view.
        /// </summary>
        public override void Focus()
        {
            // Container is cast to GridView because only a grid view exposes FocusedColumn here;
            // in any other view kind Focus does nothing.
            GridView view = _column.Container as GridView;
            if(view != null)
            {
                view.FocusedColumn = _column;
            }
        }

        /// <summary>
        /// Gets the Column that the Item Editor belongs to
        /// </summary>
        /// <value>The column.</value>
        public GridColumn Column
        {
            get { return _column; }
        }
    }
}
