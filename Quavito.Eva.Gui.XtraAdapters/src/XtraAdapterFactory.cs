/*
 * Builds the control-to-adapter lookup for the DevExpress editors, grids and bars by registering
 * pairs with the base AdapterFactory when the constructor runs. Editor, grid, vertical grid and
 * popup controls are registered as binding adapters. Buttons and bar items are registered as
 * action adapters. Several control types are registered more than once with different adapter
 * types, and this class does not decide between them.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraVerticalGrid;

using Quavito.Eva.Gui.Adapters;

namespace Quavito.Eva.Gui.XtraAdapters
{
    /// <summary>
    /// Represents the <see cref="AdapterFactory"/> for the XtraAdapters library.
    /// </summary>
    public class XtraAdapterFactory : AdapterFactory
    {
        /// <summary>
        /// Initializes an instance of the <see cref="XtraAdapterFactory"/> and registers
        /// the adapters for the supported controls.
        /// </summary>
        public XtraAdapterFactory()
        {
            // Every registration runs inside one lock on this instance, so other code locking on
            // the same factory waits until the whole set is added.
            lock (this)
            {
                // Plain, memo and expandable memo text editors all map to the same adapter type.
                AddBindingAdapter(typeof(TextEdit), typeof(TextEditAdapter));
                AddBindingAdapter(typeof(MemoEdit), typeof(TextEditAdapter));
                AddBindingAdapter(typeof(MemoExEdit), typeof(TextEditAdapter));
                AddBindingAdapter(typeof(CalcEdit), typeof(CalcEditAdapter));
                AddBindingAdapter(typeof(SpinEdit), typeof(SpinEditAdapter));

                AddBindingAdapter(typeof(CheckEdit), typeof(CheckEditAdapter));
                AddBindingAdapter(typeof(ImageEdit), typeof(ImageEditAdapter));
                AddBindingAdapter(typeof(PictureEdit), typeof(PictureEditAdapter));

                AddBindingAdapter(typeof(ComboBoxEdit), typeof(ComboBoxEditAdapter));
                // ButtonEdit gets two adapter types here, one grid-based and one tree-based.
                AddBindingAdapter(typeof(ButtonEdit), typeof(GridButtonEditAdapter));
                AddBindingAdapter(typeof(ButtonEdit), typeof(TreeButtonEditAdapter));

                AddBindingAdapter(typeof(DateEdit), typeof(DateEditAdapter));            
                AddBindingAdapter(typeof(CheckedListBoxControl), typeof(CheckedListBoxAdapter));
                
                // GridControl is likewise paired with two adapters, and PopupContainerEdit follows
                // the same pattern below.
                AddBindingAdapter(typeof(GridControl), typeof(GridControlAdapter));
                AddBindingAdapter(typeof(GridControl), typeof(ValueSetGridAdapter));
                AddBindingAdapter(typeof(VGridControl), typeof(VerticalGridAdapter));
                
                AddBindingAdapter(typeof(PopupContainerEdit), typeof(TreeViewPopupContainerEditAdapter));
                AddBindingAdapter(typeof(PopupContainerEdit), typeof(GridPopupContainerEditAdapter));
                
                // These two are keyed by the repository item type rather than by an editor
                // control.
                AddBindingAdapter(typeof(DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit), typeof(XtraQuickSearchAdapter));
                AddBindingAdapter(typeof(DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit), typeof(XtraFullSearchAdapter));
                            
                // Action adapters go through a separate registration from binding adapters.
                AddActionAdapter(typeof(BaseButton), typeof(ControlActionAdapter));           
                AddActionAdapter(typeof(DevExpress.XtraBars.BarItem), typeof(BarItemAdapter));
            }
        }        
    }
}
