/*
 * Binds the adapter to a CalcEdit control. The Editor setter accepts a CalcEdit or derived editor,
 * throws ArgumentNullException for null and ArgumentException for any other editor, and sets F4 as
 * the popup close-up key on each binding; activation and deactivation add nothing to the base
 * behaviour.
 */
using System;

using DevExpress.XtraEditors;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Quavito data adapter for XtraEditors.CalcEdit
	/// </summary>
	public class CalcEditAdapter : XtraValueAdapter
	{
		#region Fields
		CalcEdit _editor = null;
    #endregion Fields

    #region Construction
    public CalcEditAdapter()
    {
	  }
    #endregion Construction

    #region XtraItemAdapter Members
    protected override void OnActivate()
    {
      base.OnActivate();           
    }
    protected override void OnDeactivate()
    {
      base.OnDeactivate();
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
        else if ((value is CalcEdit))
        {
          _editor = (CalcEdit)value;
          if (_editor != null)
          {
            // This overwrites any close-up key configured on the editor before binding, and F4 is
            // also the key the value-set grid popup treats as cancel.
            _editor.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.F4));
          }
        }
        else
        {
          throw new ArgumentException("Adapter can only be bound to " + typeof(CalcEdit).Name + " and derived controls.");
        }      
      }
    }
    #endregion XtraItemAdapter Members
  }
}
