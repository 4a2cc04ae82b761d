/*
 * Binds a DevExpress DateEdit, or a derived control, to a value field through the XtraValueAdapter
 * base, which reaches the control through the Editor property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Quavito.Eva;

namespace Quavito.Eva.Gui.XtraAdapters
{
  public class DateEditAdapter : XtraValueAdapter
  {
    #region Private Members

    DateEdit _editor = null;

    #endregion
    #region Public Members

    public DateEditAdapter()
    {
    }

    #endregion

    #region Protected Members

    protected override BaseEdit Editor
    {
      get { return _editor; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        if (!(value is DateEdit))
        {
          throw new ArgumentException("Adapter can only be bound to "
            + typeof(DateEdit).Name + " and derived controls.");
        }

        _editor = (DateEdit)value;

        // F4 becomes the key that closes the date drop-down.
        if (_editor != null)
          _editor.Properties.CloseUpKey = new KeyShortcut(Keys.F4);
      }
    }

    #endregion
  }
}
