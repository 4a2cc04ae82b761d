/*
 * Event data that carries a non-null XtraItemAdapter, together with a button-edit adapter tied to
 * a vertical grid row. RowItemButtonEditAdapter has no editor of its own: its Editor is the grid's
 * active editor, and only while its row is the focused one. Focus makes that row the focused row.
 */
using System;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

namespace Quavito.Eva.Gui.XtraAdapters
{
  /// <summary>
  /// Signature for XtraItemAdapterEventHandler
  /// </summary>
  public delegate void XtraItemAdapterEventHandler(object sender, XtraItemAdapterEventArgs e);
  /// <summary>
  /// Eventdata providing adapter information
  /// </summary>
  public class XtraItemAdapterEventArgs: EventArgs
  {
    #region fields
    private readonly XtraItemAdapter _adapter;
    #endregion

    #region construction
    public XtraItemAdapterEventArgs(XtraItemAdapter adapter)
    {
      if (adapter == null)
      {
        throw new ArgumentNullException("adapter");
      }
      _adapter = adapter;
    }
    #endregion

    #region extensions
    public XtraItemAdapter Adapter
    {
      get
      {
        return _adapter;
      }
    }
    #endregion
  }

  public sealed class RowItemButtonEditAdapter: ItemButtonEditAdapter
  {
    #region fields
    private readonly BaseRow _row;
    #endregion

    #region construction
    public RowItemButtonEditAdapter(RepositoryItem item, BaseRow row): base(item)
    {
      if (row == null)
      {
        throw new ArgumentNullException("row");
      }
      _row = row;
    }
    #endregion

    #region overrides
    protected override BaseEdit Editor
    {
      get
      {
        // This is null when the row has no grid or another row has focus, so callers must allow
        // for a missing editor.
        BaseEdit editor = null;
        if (_row.Grid != null && _row.Grid.FocusedRow == _row)
        {
          editor = _row.Grid.ActiveEditor;
        }
        return editor;
      }
    }
    public override void Focus()
    {
      // Requires the row to belong to a grid, since Grid is dereferenced directly.
      _row.Grid.FocusedRow = _row;
    }
    #endregion

    #region extensions
    public BaseRow Row
    {
      get
      {
        return _row;
      }
    }
    #endregion
  }
}
