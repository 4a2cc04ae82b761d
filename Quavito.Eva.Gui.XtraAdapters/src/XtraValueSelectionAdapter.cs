/*
 * Serves as the base for value adapters that remember a current selection and announce changes
 * through SelectionChanging and SelectionChanged. A new selection is also pushed into dependent
 * views that show the same meta class. Subclasses call RaiseSelectionChanging before a change and
 * RaiseSelectionChanged after it, and only the latter stores the selection. While activated on a
 * reference field, the adapter listens for instance changes on the target class and refreshes
 * itself when the selected instance changes outside a commit.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.Adapters;
using Quavito.Collections;
using System.Runtime.CompilerServices;

namespace Quavito.Eva.Gui.XtraAdapters {
  /// <summary>
  /// Base class for adapters providing selection for reference values
  /// </summary>
  public abstract class XtraValueSelectionAdapter : XtraValueAdapter, ISelectionAdapter {
    #region Events
    private SelectionChangingEventHandler _selectionChanging;
    [CategoryAttribute("Behavior"),
    DescriptionAttribute("Occurs before a new element is selected.")]
    public event SelectionChangingEventHandler SelectionChanging {
      // Synchronized accessors lock on the adapter instance while combining or removing delegates.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _selectionChanging += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _selectionChanging -= value; }
    }

    private SelectionEventHandler _selectionChanged;
    [CategoryAttribute("Behavior"),
    DescriptionAttribute("Occurs after a new element was selected.")]
    public event SelectionEventHandler SelectionChanged {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _selectionChanged += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _selectionChanged -= value; }
    }
    #endregion

    #region Fields
    /// <summary>
    /// Readonly keeps the same collection instance; views are added or removed through it rather
    /// than by replacing it.
    /// </summary>
    readonly ViewCollection _dependentViews = new ViewCollection();
    object _currentSelection = null;
    bool _caseSensitive = false;
    #endregion

    #region Constructor
    protected XtraValueSelectionAdapter() : base() {
    }
    #endregion

    protected override void OnActivate() {
      base.OnActivate();

      // attach to selected instances changed to get change updates
      if(this.MetaField.IsReference) {
        IMetaClass targetClass = this.MetaField.Reference.TargetClass;
        targetClass.InstanceChanged += new InstanceChangedEventHandler(OnInstanceChanged);
      }
    }

    protected override void OnDeactivate() {
      // detach from instances changed
      if(this.MetaField.IsReference) {
        IMetaClass targetClass = this.MetaField.Reference.TargetClass;
        targetClass.InstanceChanged -= new InstanceChangedEventHandler(OnInstanceChanged);
      }

      base.OnDeactivate();
    }

    #region Properties
    [BrowsableAttribute(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual object CurrentSelection {
      get { return _currentSelection; }
    }

    [BrowsableAttribute(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IReadSet CurrentSelectionSiblings {
      get {
        // A new Set is built on each read; it stays empty when nothing is selected, and otherwise
        // it holds every value the field has on DataInstance, read inside a read transaction.
        Set siblings = new Set();
        
        // we can only get siblings for actual instance selections
        if(this.CurrentSelection != null) {
          using(Application.ReadTransaction()) {
            siblings.InsertRange(this.MetaField.GetValueSet(this.DataInstance));
          }
        }

        return siblings;
      }
    }

    [BrowsableAttribute(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    CategoryAttribute("Eva Settings"),
    DescriptionAttribute("Assigned views will change their viewed instance depending on the current selection of this adapter.")]
    public ViewCollection DependentViews {
      get { return _dependentViews; }
    }

    /// <summary>
    /// Determines whether manually entered values are compared case sensitive. Default: false.
    /// </summary>
    [BrowsableAttribute(true),
    DefaultValueAttribute(false),
    CategoryAttribute("Behavior"),
    DescriptionAttribute("Determines if manually entered values will be compared case sensitive.")]
    public bool CaseSensitive {
      get { return _caseSensitive; }
      set { _caseSensitive = value; }
    }
    #endregion

    #region Utility
    /// <summary>
    /// Raises the SelectionChanging event
    /// </summary>
    protected void RaiseSelectionChanging(IMetaClass curClass, object curElement, IMetaClass newClass, object newElement) {
      // Only notifies handlers and leaves the stored selection unchanged.
      if(_selectionChanging != null) {
        var args = new SelectionChangingEventArgs(this, curClass, curElement, newClass, newElement);
        _selectionChanging(this, args);
      }
    }

    /// <summary>
    /// Raises the SelectionChanged event
    /// </summary>
    protected void RaiseSelectionChanged(IMetaClass metaClass, object element) {
      // Stored before the handlers run, so a handler that reads CurrentSelection already sees the
      // new element.
      _currentSelection = element;

      if(_selectionChanged != null) {
        var args = new SelectionEventArgs(this, metaClass, element);
        _selectionChanged(this, args);
      }

      // notify all views that want to know when the selection changes
      if(this.DependentViews.Count > 0) {
        using(Application.ReadTransaction()) {
          foreach(View view in this.DependentViews) {
            // Views with a different MetaClass are left alone. Example: selecting an element of
            // class A updates a dependent view on A but not one on B, and all updates share one
            // read transaction.
            if(view.MetaClass == metaClass) {
              view.DataInstance = element;
            }
          }
        }
      }
    }
    #endregion

    #region Event handlers
    private void OnInstanceChanged(object sender, InstanceChangedEventArgs e) {
      // Compared by reference, so only the very object stored as the selection triggers a refresh,
      // and no refresh happens while this adapter is committing.
      if(e.Instance == _currentSelection && this.IsCommitting == false) {
        this.Refresh();
      }
    }
    #endregion
  }
}
