/*
 * Binds the adapter to a TextEdit control, accepting TextEdit or derived editors only. On
 * activation, the editor's MaxLength is taken from the meta field's first dimension, if there is
 * one, and deactivation resets it to 0. Refresh puts the caret at the start of the text with
 * nothing selected and scrolls it into view.
 */
using System;

using DevExpress.XtraEditors;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Quavito data adapter for XtraEditors.TextEdit
	/// </summary>
	public class TextEditAdapter : XtraValueAdapter
	{
		#region Fields
		TextEdit _editor = null;
		#endregion Fields

    #region Construction
    public TextEditAdapter()
    {
	  }
		#endregion Construction

    #region XtraItemAdapter Members
    protected override void OnActivate()
    {
      base.OnActivate();      
      // Only the first dimension counts; for example, a field with dimensions [40] limits input to
      // 40 characters, and a field with no dimensions leaves MaxLength unchanged.
      if ( this.MetaField.Dimensions.Count > 0 )
      {
        _editor.Properties.MaxLength = this.MetaField.Dimensions[0];
      }
    }
    protected override void OnDeactivate()
    {
      base.OnDeactivate();
      _editor.Properties.MaxLength = 0;
    }
    protected override void  OnRefresh()
    {
      base.OnRefresh();
      // Select(0, 0) puts the caret at position 0 with an empty selection, and ScrollToCaret then
      // shows the beginning of long text.
      _editor.Select(0, 0);
      _editor.ScrollToCaret();
    }

    protected override BaseEdit Editor
    {
      get
      {
        return _editor;
      }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        else if ((value is TextEdit))
        {
          _editor = (TextEdit)value;
        }
        else
        {
          throw new ArgumentException("Adapter can only be bound to " + typeof(TextEdit).Name + " and derived controls.");
        }      
      }
    }
    #endregion XtraItemAdapter Members
  }
}
