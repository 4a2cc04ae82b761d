/*
 * Shared helper for DevExpress GridControl and VGridControl controls bound to a BindingList. It
 * maps focused or selected rows to list objects and back, copies a meta field's format and mask
 * strings onto columns and rows, and picks repository editors and item adapters. Editor creation
 * first asks subscribers of the static RequestRepositoryItem event and falls back to built-in
 * choices by field or CLR type only when none supplies one. The struct holds no instance fields,
 * so a default value is enough to call any method, and the two event lists are shared by every
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
  using FormatType = DevExpress.Utils.FormatType;

  public struct GridHelper
  {
    #region Static Members

    /// <summary>
    /// Backing delegates for the two static events; the custom add and remove accessors combine
    /// handlers into these fields.
    /// </summary>
    static RequestRepositoryItemEventHandler RequestRepositoryItemDelegate;
    static RequestItemAdapterEventHandler RequestItemAdapterDelegate;

    public static event RequestRepositoryItemEventHandler RequestRepositoryItem
    {
      add { RequestRepositoryItemDelegate += value; }
      remove { RequestRepositoryItemDelegate -= value; }
    }

    public static event RequestItemAdapterEventHandler RequestItemAdapter
    {
      add { RequestItemAdapterDelegate += value; }
      remove { RequestItemAdapterDelegate -= value; }
    }

    #endregion

    #region Public Members

    /// <summary>
    /// Every subscriber receives the same args object in turn, so the returned item is whatever the
    /// args hold after the last handler ran; with no subscribers the result is null and the caller
    /// uses its built-in rules.
    /// </summary>
    RepositoryItem GetRepositoryItem(object requester, IMetaField metaField)
    {
      RepositoryItem item = null;

      if (RequestRepositoryItemDelegate != null)
      {
        RequestRepositoryItemEventArgs args = new RequestRepositoryItemEventArgs(requester, metaField);

        RequestRepositoryItemDelegate(requester, args);

        item = args.RepositoryItem;
      }

      return item;
    }


    /// <summary>
    /// Same pattern keyed by CLR type, for callers that know only the value type.
    /// </summary>
    RepositoryItem GetRepositoryItem(object requester, Type type)
    {
      RepositoryItem item = null;

      if (RequestRepositoryItemDelegate != null)
      {
        RequestRepositoryItemEventArgs args = new RequestRepositoryItemEventArgs(requester, type);

        RequestRepositoryItemDelegate(requester, args);

        item = args.RepositoryItem;
      }

      return item;
    }

    /// <summary>
    /// Same shared-args pattern for item adapters; the result is null when nobody subscribes.
    /// </summary>
    XtraItemAdapter GetItemAdapter(object requester, IMetaField metaField)
    {
      XtraItemAdapter adapter = null;

      if (RequestItemAdapterDelegate != null)
      {
        RequestItemAdapterEventArgs args = new RequestItemAdapterEventArgs(requester, metaField);

        RequestItemAdapterDelegate(requester, args);

        adapter = args.ItemAdapter;
      }

      return adapter;
    }

    XtraItemAdapter GetItemAdapter(object requester, Type type)
    {
      XtraItemAdapter adapter = null;

      if (RequestItemAdapterDelegate != null)
      {
        RequestItemAdapterEventArgs args = new RequestItemAdapterEventArgs(requester, type);

        RequestItemAdapterDelegate(requester, args);

        adapter = args.ItemAdapter;
      }

      return adapter;
    }

    /// <summary>
    /// Row handles are used directly as list indices through GetObjectByHandle, so any handle
    /// outside the list range, negative ones included, gives null.
    /// </summary>
    public object GetCurrentSelection(GridControl editor)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;
      object selection = null;

      if (list != null)
      {
        BaseView view = editor.KeyboardFocusView;
        GridView grid = view as GridView;

        if (grid != null)
        {
          int[] selectedRows = grid.GetSelectedRows();

          if (selectedRows != null && selectedRows.Length > 0)
          {
            // Example: selected rows {2, 5} with focus on 5 return item 5, and with focus on 3
            // they return null; a single selected row wins over the focus; with no selection the
            // focused row is used.
            if (selectedRows.Length == 1)
            {
              selection = GetObjectByHandle(editor, selectedRows[0]);
            }
            else if (Array.IndexOf(selectedRows, grid.FocusedRowHandle) >= 0)
            {
              selection = GetObjectByHandle(editor,
                grid.FocusedRowHandle);
            }
          }
          else if (grid.FocusedRowHandle >= 0)
          {
            selection = GetObjectByHandle(editor, grid.FocusedRowHandle);
          }
        }

        // A card view uses only its focused card; a focus view that is neither a grid nor a card
        // view leaves the selection null.
        CardView cardView = view as CardView;

        if (cardView != null)
        {
          selection = GetObjectByHandle(editor, cardView.FocusedRowHandle);
        }
      }
      
      return selection;
    }

    public object GetCurrentSelection(VGridControl editor)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;
      object selection = null;

      if (list != null)
      {
        selection = GetObjectByHandle(editor,
          editor.FocusedRecord);
      }

      return selection;
    }

    /// <summary>
    /// Only grid views move: the object's list index becomes both the focused row and the top
    /// visible row. Card views, other data sources and objects not found by IndexOf leave the grid
    /// unchanged.
    /// </summary>
    public void SetCurrentSelection(GridControl editor, object value)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;
      BaseView view = editor.KeyboardFocusView;

      if (list != null && view != null)
      {
        int index = list.IndexOf(value);
        GridView grid = view as GridView;

        if (grid != null && index >= 0)
        {
          grid.FocusedRowHandle = index;
          grid.TopRowIndex = index;
        }
      }
    }

    /// <summary>
    /// The vertical grid's focused record is set to the object's list index; an object not in the
    /// list changes nothing.
    /// </summary>
    public void SetCurrentSelection(VGridControl editor, object value)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;

      if (list != null)
      {
        int index = list.IndexOf(value);
        
        if (index >= 0)
        {
          editor.FocusedRecord = index;
        }
      }
    }

    /// <summary>
    /// Bounds-checked lookup in the bound list: an index below 0 or at or past Count, or a data
    /// source that is not a BindingList, returns null.
    /// </summary>
    public object GetObjectByHandle(GridControl editor, int index)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;
      object result = null;

      if (list != null && index >= 0 && index < list.Count)
      {
        result = list[index];
      }

      return result;
    }

    public object GetObjectByHandle(VGridControl editor, int index)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      BindingList list = editor.DataSource as BindingList;
      object result = null;

      if (list != null && index >= 0 && index < list.Count)
      {
        result = list[index];
      }

      return result;
    }

    /// <summary>
    /// Copies the field formatter's strings onto the column and its in-place editor; the formatter
    /// may supply format strings, a mask, both or neither, and each kind is applied on its own.
    /// </summary>
    public void UpdateColumnFormat(IMetaField field, GridColumn column)
    {
      if (field == null)
        throw new ArgumentNullException("field");

      if (column == null)
        throw new ArgumentNullException("column");

      IFormatStringProvider strProvider = field.Formatter as IFormatStringProvider;
      IMaskStringProvider maskProvider = field.Formatter as IMaskStringProvider;

      if (strProvider != null)
      {
        // Real is tested before DateTime, so a field flagged as both gets Numeric; any other field
        // gets Custom.
        FormatType formatType = field.IsReal ? FormatType.Numeric :
          field.IsDateTime ? FormatType.DateTime : FormatType.Custom;
        string displayFormat = strProvider.GetFormatString(Quavito.Eva.FormatType.Display, null);
        string editFormat = strProvider.GetFormatString(Quavito.Eva.FormatType.Edit, null);

        column.DisplayFormat.FormatType = formatType;
        column.DisplayFormat.FormatString = displayFormat;

        // Without a ColumnEdit, only the column's display format is set and the edit-format string
        // goes unused.
        if (column.ColumnEdit != null)
        {
          column.ColumnEdit.DisplayFormat.FormatType = formatType;
          column.ColumnEdit.DisplayFormat.FormatString = displayFormat;
          column.ColumnEdit.EditFormat.FormatType = formatType;
          column.ColumnEdit.EditFormat.FormatString = editFormat;
        }
      }

      if (maskProvider != null)
      {
        // Masks go only to a RepositoryItemTextEdit or a subclass, through the as cast; other
        // editors keep their own mask settings.
        RepositoryItemTextEdit editor = column.ColumnEdit as RepositoryItemTextEdit;

        if (editor != null)
        {
          editor.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.Regular;
          editor.MaskData.EditMask =
            maskProvider.GetMaskString(Quavito.Eva.FormatType.Edit, null);
        }
      }
    }

    /// <summary>
    /// Vertical-grid counterpart of the field-based UpdateColumnFormat: row.Properties.Format takes
    /// the role of the column display format, and RowEdit the role of ColumnEdit.
    /// </summary>
    public void UpdateRowFormat(IMetaField field, BaseRow row)
    {
      if (field == null)
        throw new ArgumentNullException("field");

      if (row == null)
        throw new ArgumentNullException("row");

      IFormatStringProvider strProvider = field.Formatter as IFormatStringProvider;
      IMaskStringProvider maskProvider = field.Formatter as IMaskStringProvider;

      if (strProvider != null)
      {
        FormatType formatType = field.IsReal ? FormatType.Numeric :
          field.IsDateTime ? FormatType.DateTime : FormatType.Custom;
        string displayFormat = strProvider.GetFormatString(Quavito.Eva.FormatType.Display, null);
        string editFormat = strProvider.GetFormatString(Quavito.Eva.FormatType.Edit, null);

        row.Properties.Format.FormatType = formatType;
        row.Properties.Format.FormatString = displayFormat;

        if (row.Properties.RowEdit != null)
        {
          row.Properties.RowEdit.DisplayFormat.FormatType = formatType;
          row.Properties.RowEdit.DisplayFormat.FormatString = displayFormat;
          row.Properties.RowEdit.EditFormat.FormatType = formatType;
          row.Properties.RowEdit.EditFormat.FormatString = editFormat;
        }
      }

      if (maskProvider != null)
      {
        RepositoryItemTextEdit editor = row.Properties.RowEdit as RepositoryItemTextEdit;

        if (editor != null)
        {
          editor.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.Regular;
          editor.MaskData.EditMask =
            maskProvider.GetMaskString(Quavito.Eva.FormatType.Edit, null);
        }
      }
    }

    /// <summary>
    /// Fallback formatting from the column's CLR type alone. Decimal and floating types get
    /// "#,##0.00", so 1234.5 shows as 1,234.50 with a comma group separator, and DateTime gets the
    /// standard short-date "d". Every other type is left untouched, including nullable types, whose
    /// type code is Object.
    /// </summary>
    public void UpdateColumnFormat(GridColumn column)
    {
      if (column == null)
        throw new ArgumentNullException("column");

      switch (Type.GetTypeCode(column.ColumnType))
      {
        case TypeCode.Decimal:
        case TypeCode.Double:
        case TypeCode.Single:
        {
          column.DisplayFormat.FormatType = FormatType.Numeric;
          column.DisplayFormat.FormatString = "#,##0.00";

          if (column.ColumnEdit != null)
          {
            column.ColumnEdit.DisplayFormat.FormatType = FormatType.Numeric;
            column.ColumnEdit.DisplayFormat.FormatString = "#,##0.00";
            column.ColumnEdit.EditFormat.FormatType = FormatType.Numeric;
            column.ColumnEdit.EditFormat.FormatString = "#,##0.00";
          }

          break;
        }
        case TypeCode.DateTime:
        {
          column.DisplayFormat.FormatType = FormatType.DateTime;
          column.DisplayFormat.FormatString = "d";

          if (column.ColumnEdit != null)
          {
            column.ColumnEdit.DisplayFormat.FormatType = FormatType.DateTime;
            column.ColumnEdit.DisplayFormat.FormatString = "d";
            column.ColumnEdit.EditFormat.FormatType = FormatType.DateTime;
            column.ColumnEdit.EditFormat.FormatString = "d";
          }

          break;
        }
      }
    }

    /// <summary>
    /// Same type-based fallback for a vertical-grid row, keyed on RowType.
    /// </summary>
    public void UpdateRowFormat(BaseRow row)
    {
      if (row == null)
        throw new ArgumentNullException("row");

      switch (Type.GetTypeCode(row.Properties.RowType))
      {
        case TypeCode.Decimal:
        case TypeCode.Double:
        case TypeCode.Single:
        {
          row.Properties.Format.FormatType = FormatType.Numeric;
          row.Properties.Format.FormatString = "#,##0.00";

          if (row.Properties.RowEdit != null)
          {
            row.Properties.RowEdit.DisplayFormat.FormatType = FormatType.Numeric;
            row.Properties.RowEdit.DisplayFormat.FormatString = "#,##0.00";
            row.Properties.RowEdit.EditFormat.FormatType = FormatType.Numeric;
            row.Properties.RowEdit.EditFormat.FormatString = "#,##0.00";
          }

          break;
        }
        case TypeCode.DateTime:
        {
          row.Properties.Format.FormatType = FormatType.DateTime;
          row.Properties.Format.FormatString = "d";

          if (row.Properties.RowEdit != null)
          {
            row.Properties.RowEdit.DisplayFormat.FormatType = FormatType.DateTime;
            row.Properties.RowEdit.DisplayFormat.FormatString = "d";
            row.Properties.RowEdit.EditFormat.FormatType = FormatType.DateTime;
            row.Properties.RowEdit.EditFormat.FormatString = "d";
          }

          break;
        }
      }
    }

    /// <summary>
    /// Editor types are matched exactly by GetType, so a subclass of RepositoryItemComboBox, for
    /// example, gets the plain XtraItemAdapter; at most one of the three checks can match.
    /// </summary>
    public XtraItemAdapter CreateItemAdapter(GridColumn column)
    {
      XtraItemAdapter adapter = null;

      if (column == null)
        throw new ArgumentNullException("column");

      RepositoryItem item = column.ColumnEdit;

      if (item != null)
      {
        if (item.GetType() == typeof(RepositoryItemButtonEdit))
        {
          adapter = new ColumnItemButtonEditAdapter(item, column);
        }

        if (item.GetType() == typeof(RepositoryItemComboBox))
        {
          adapter = new ColumnItemComboBoxEditAdapter(item, column);
        }

        if (item.GetType() == typeof(RepositoryItemCheckEdit))
        {
          adapter = new ItemCheckEditAdapter(item);
        }
      }

      if (adapter == null)
      {
        // Covers unmatched editors and a null ColumnEdit, which is passed on as null.
        adapter = new XtraItemAdapter(item);
      }

      return adapter;
    }

    public XtraItemAdapter CreateItemAdapter(BaseRow row)
    {
      XtraItemAdapter adapter = null;

      if (row == null)
        throw new ArgumentNullException("row");

      RepositoryItem item = row.Properties.RowEdit;

      if (item != null)
      {
        if (item.GetType() == typeof(RepositoryItemButtonEdit))
        {
          adapter = new RowItemButtonEditAdapter(item, row);
        }

        if (item.GetType() == typeof(RepositoryItemComboBox))
        {
          adapter = new RowItemComboBoxEditAdapter(item, row);
        }

        if (item.GetType() == typeof(RepositoryItemCheckEdit))
        {
          adapter = new ItemCheckEditAdapter(item);
        }
      }

      if (adapter == null)
      {
        adapter = new XtraItemAdapter(item);
      }

      return adapter;
    }

    public RepositoryItem CreateRepositoryItem(GridColumn column)
    {
      if (column == null)
        throw new ArgumentNullException("column");

      // The column's Container serves as the requester for subscribers, and the choice rests on
      // ColumnType alone.
      return CreateRepositoryItem(column.Container, column.ColumnType);
    }

    public RepositoryItem CreateRepositoryItem(BaseRow row)
    {
      if (row == null)
        throw new ArgumentNullException("row");

      return CreateRepositoryItem(row.Container, row.Properties.RowType);
    }

    public RepositoryItem CreateRepositoryItem(object requester, IMetaField field)
    {
      if (field == null)
        throw new ArgumentNullException("field");

      // Subscribers are asked by field first. Example: a string field with Dimensions [40] and no
      // ValueSetMethod gets a text edit with MaxLength 40; with a ValueSetMethod it gets a combo
      // box with the same limit. A field that is neither elementary nor a reference yields null.
      RepositoryItem result = GetRepositoryItem(requester, field);

      if (result == null)
      {
        if (field.IsElementary)
        {
          // Enums are checked before the type code because an enum's type code is that of its
          // underlying integer type.
          if (field.Type.IsEnum) result = new RepositoryItemComboBox();
          else
          {
            switch (Type.GetTypeCode(field.Type))
            {
              case TypeCode.String:
              {
                if (field.ValueSetMethod != null)
                {
                  result = new RepositoryItemComboBox();

                  if (field.Dimensions.Count > 0)
                  {
                    RepositoryItemComboBox comboBox = (RepositoryItemComboBox)result;

                    comboBox.MaxLength = field.Dimensions[0];
                  }
                }
                else
                {
                  result = new RepositoryItemTextEdit();

                  if (field.Dimensions.Count > 0)
                  {
                    RepositoryItemTextEdit textEdit = (RepositoryItemTextEdit)result;

                    textEdit.MaxLength = field.Dimensions[0];
                  }
                }
                break;
              }
              default:
              {
                // Other elementary types go to the type overload, which asks subscribers again,
                // this time by type.
                result = CreateRepositoryItem(requester, field.Type);
                break;
              }
            }
          }
        }
        else if (field.IsReference)
        {
          result = new RepositoryItemButtonEdit();
        }
      }

      return result;
    }

    public RepositoryItem CreateRepositoryItem(object requester, Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      RepositoryItem result = GetRepositoryItem(requester, type);

      // A subscriber's item is returned as is, bypassing every rule below.
      if (result != null)
        return result;
      
      // Value types: enum first, then bool to a check edit, DateTime to a date edit, decimal,
      // double and single to a calc edit, and 16- to 64-bit integers to a spin edit. Byte, sbyte,
      // char and other structs such as Guid or nullable types fall to a text edit.
      if (!type.IsClass && !type.IsInterface)
      {
        if (type.IsEnum)
        {
          result = new RepositoryItemComboBox();
        }
        else
        {
          switch (Type.GetTypeCode(type))
          {
            case TypeCode.Boolean:
            {
              result = new RepositoryItemCheckEdit();

              break;
            }
            case TypeCode.DateTime:
            {
              result = new RepositoryItemDateEdit();

              break;
            }
            case TypeCode.Decimal:
            case TypeCode.Double:
            case TypeCode.Single:
            {
              result = new RepositoryItemCalcEdit();

              break;
            }
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            {
              result = new RepositoryItemSpinEdit();

              break;
            }
            default:
            {
              result = new RepositoryItemTextEdit();

              break;
            }
          }
        }
      }
      else
      {
        // Images and icons, subclasses such as Bitmap included, show clipped in a picture editor,
        // and NullText of one space leaves empty cells blank; other classes and interfaces, string
        // included, get a plain text edit.
        if (typeof(Image).IsAssignableFrom(type)
          || typeof(Icon).IsAssignableFrom(type))
        {
          result = new RepositoryItemPictureEdit
          {
            SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip,
            AutoHeight = true,
            NullText = " "
          };
        }
        else
        {
          result = new RepositoryItemTextEdit();
        }
      }

      return result;
    }

    #endregion
  }
}
