/*
 * Supplies the popup lookup adapter with a grid-based value set control, which the base class
 * creates on each activation, wraps in its popup container and disposes on deactivation.
 */
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters.Controls;
using Quavito.Collections;

namespace Quavito.Eva.Gui.XtraAdapters
{
    /// <summary>
    /// Manages the value binding of an XtraGrid.GridLookUpEdit -
    /// based substitution control.
    /// </summary>
    [ToolboxItem(false)]
    public class GridPopupContainerEditAdapter : PopupContainerEditAdapter
    {
        public GridPopupContainerEditAdapter() : base()
        {

        }
        #region Overrides
        /// <summary>
        /// Called from OnActivate, so each activation gets a new instance. It must not return null,
        /// because the base reads its Control property straight away.
        /// </summary>
        protected override IValueSetControl CreateValueSetControl()
        {
          return new Quavito.Eva.Gui.XtraAdapters.Controls.ValueSetGridControl();
        }
        #endregion Overrides
       
    }
}
