/*
 * Specialises the base search adapter for a full search. The popup shows a FullSearchPopupControl
 * for the search adapter's target class, and the editor is enabled only when that class exists and
 * is persistent. Searches keep the search adapter's own value handler, so the handler swap in the
 * base class changes nothing.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Gui.XtraAdapters.Controls;
using System.ComponentModel;

namespace Quavito.Eva.Gui.XtraAdapters {
  public class XtraFullSearchAdapter : XtraBaseSearchAdapter {
    #region Construction
    public XtraFullSearchAdapter() {
      // Automatic search is off by default here, matching the redeclared property's default of
      // false, so typing starts no timer and closing the popup runs no search.
      this.AutoSearchEnabled = false;
    }

    protected override void OnActivate() {
      base.OnActivate();
    }
    #endregion

    #region Properties
    [BrowsableAttribute(true),
    CategoryAttribute("Behavior"),
    DefaultValueAttribute(false),
    DescriptionAttribute("Determines whether automatic search is enabled.")]
    public new bool AutoSearchEnabled {
      get { return base.AutoSearchEnabled; }
      set {
        base.AutoSearchEnabled = value;
      }
    }
    #endregion

    protected override ValueHandler GetValueHandler() {
      return SearchAdapter.ValueHandler;
    }

    protected override Control GetPopupControl() {
      return new FullSearchPopupControl(this.TargetClass);
    }

    protected override bool GetEnabledStatus() {
      return (this.TargetClass != null && this.TargetClass.IsPersistent);
    }
  }
}
