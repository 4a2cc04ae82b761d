/*
 * Binds a DevExpress popup container edit to a collection adapter so that text typed into the
 * editor drives searches on that adapter. Binding stores the editor, and activation then requires
 * a SearchAdapter. Activation hooks the editor's value-change and popup events, configures the
 * editor through the abstract enabled-status and popup-control hooks, and passes the MaxFetch
 * limit on. Typed text is trimmed into the search argument; with automatic search on, each edit
 * restarts a timer that runs the search after the delay, and closing the popup searches too. Each
 * search temporarily swaps in the subclass's value handler and refreshes the search adapter inside
 * a read transaction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters.Controls;

namespace Quavito.Eva.Gui.XtraAdapters {
  public abstract class XtraBaseSearchAdapter : BindingAdapter {
    #region Fields
    /// <summary>
    /// Set only while bound; every event handler and InitializeEditor dereference it, so activation
    /// must come after binding.
    /// </summary>
    private RepositoryItemPopupContainerEdit _editor = null;
    private CollectionAdapter _searchAdapter = null;
    /// <summary>
    /// Created on the first edit after activation and disposed on deactivation, so its interval
    /// always matches the AutoSearchDelay in force at creation, which cannot change while
    /// activated.
    /// </summary>
    private Timer _editTimer = null;
    private Control _maxFetchDisplay = null;

    /// <summary>
    /// Starts empty rather than null so the Length check in OnEditValueChanged works on the very
    /// first edit.
    /// </summary>
    private string _searchArgument = "";
    /// <summary>
    /// True only when an edit turned a non-empty argument into an empty one; it stays true until
    /// the next edit.
    /// </summary>
    private bool _searchCleared = false;
    private bool _autoSearchEnabled = true;
    private int _autoSearchDelay = 750;
    /// <summary>
    /// Zero means this adapter sets no limit of its own; the MaxFetch getter then falls back to the
    /// search adapter's value.
    /// </summary>
    private int _maxFetch = 0;
    #endregion

    protected XtraBaseSearchAdapter() : base() {
    }

    /// <summary>
    /// Rejects any other component type before storing it, so Editor only ever holds a
    /// RepositoryItemPopupContainerEdit.
    /// </summary>
    protected override void OnBindComponent(IComponent component) {
      if(! (component is RepositoryItemPopupContainerEdit)) {
        throw new ArgumentException("Adapter can only be bound to " + typeof(RepositoryItemPopupContainerEdit).Name + " and derived components.");
      }

      _editor = (RepositoryItemPopupContainerEdit)component;

      base.OnBindComponent(component);
    }

    protected override void OnUnbindComponent() {
      base.OnUnbindComponent();

      _editor = null;
    }

    /// <summary>
    /// Throws before the base activation runs or any editor event is hooked.
    /// </summary>
    protected override void OnActivate() {
      if(_searchAdapter == null) {
        throw new InvalidOperationException(GetType().Name + " requires assignment of a CollectionAdapter to activate.");
      }

      base.OnActivate();

      _editor.EditValueChanged += new EventHandler(OnEditValueChanged);
      _editor.QueryCloseUp += new CancelEventHandler(OnQueryCloseUp);
      _editor.QueryPopUp += new CancelEventHandler(OnQueryPopUp);
      _editor.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(OnCloseUp);

      // Runs after the handlers are attached; GetEnabledStatus and GetPopupControl are consulted
      // on every activation, and an enabled editor gets a new popup container each time.
      InitializeEditor();

      // if the search adapter has no limit of its own we pass ours on (if any)
      if(SearchAdapter.MaxFetch == 0 && this.MaxFetch > 0) {
        // Example: MaxFetch 50 with a search adapter limit of 0 sets that limit to 50, while a
        // search adapter limit of 20 is left as it is.
        SearchAdapter.MaxFetch = this.MaxFetch;
      }
    }

    /// <summary>
    /// Unsubscribing with new delegate instances works because delegates bound to the same method
    /// and target compare equal.
    /// </summary>
    protected override void OnDeactivate() {
      _editor.EditValueChanged -= new EventHandler(OnEditValueChanged);
      _editor.QueryCloseUp -= new CancelEventHandler(OnQueryCloseUp);
      _editor.QueryPopUp -= new CancelEventHandler(OnQueryPopUp);
      _editor.CloseUp -= new DevExpress.XtraEditors.Controls.CloseUpEventHandler(OnCloseUp);

      // Disposing the timer drops any pending delayed search, and the first edit after
      // reactivation builds a fresh timer.
      if(_editTimer != null) {
        _editTimer.Dispose();
        _editTimer = null;
      }

      base.OnDeactivate();
    }

    #region Properties
    [BrowsableAttribute(true),
    CategoryAttribute("Data"),
    DescriptionAttribute("Determines collection adapter to base search on.")]
    public CollectionAdapter SearchAdapter {
      get { return _searchAdapter; }
      set { 
        // Throws while activated, because the limit was handed to whichever adapter was assigned
        // at activation.
        if(this.IsActivated) {
          throw new InvalidOperationException("Can not set SearchAdapter. Adapter must be deactivated first.");
        }

        _searchAdapter = value; 
      }
    }

    [BrowsableAttribute(false)]
    public string SearchArgument {
      get { return _searchArgument; }
    }

    [Obsolete("Please use MaxFetch property instead", false)]
    [BrowsableAttribute(true),
    CategoryAttribute("Data"),
    DefaultValueAttribute(0),
    DescriptionAttribute("Determines the maximum number of elements to fetch.")]
    public int MaxElements {
      // Forwards both ways to MaxFetch, so reading it while activated also returns the fallback
      // value.
      get { return this.MaxFetch; }
      set { this.MaxFetch = value; }
    }

    [BrowsableAttribute(true),
    CategoryAttribute("Data"),
    DefaultValueAttribute(0),
    DescriptionAttribute("Determines the maximum number of elements to fetch.")]
    public int MaxFetch {
      get { 
        // Example: with _maxFetch 0 and an activated adapter whose SearchAdapter has MaxFetch 20,
        // this returns 20; while deactivated it returns 0. A non-zero own value always wins.
        var maxFetch = _maxFetch;

        if(this.IsActivated && maxFetch == 0) {
          maxFetch = SearchAdapter.MaxFetch;
        }

        return maxFetch;
      }
      set { 
        if(value<0) {
          throw new ArgumentOutOfRangeException("MaxFetch", value, "Value must be greater 0 to limit fetched elements or 0 to remove a previously defined limit.");
        }

        _maxFetch = value; 
      }
    }

    /// <summary>
    /// If the search adapter has a value for MaxFetch set you can specify a control here that displays
    /// the MaxFetch value and the number of fetched elements in relation to the total number of elements
    /// </summary>
    [BrowsableAttribute(true), 
    CategoryAttribute("Data"),
    DefaultValue(null),
    DescriptionAttribute("If set the number of fetched elements in relation to total elements will be shown in the associtated control.")]
    public Control MaxFetchDisplay {
      get { return _maxFetchDisplay; }
      set { 
        if(this.IsActivated) {
          throw new InvalidOperationException("Can not set MaxFetchDisplay. Adapter must be deactivated first.");
        }

        _maxFetchDisplay = value; 
      }
    }

    [BrowsableAttribute(true),
    CategoryAttribute("Behavior"),
    DefaultValueAttribute(true),
    DescriptionAttribute("Determines whether automatic search is enabled.")]
    public bool AutoSearchEnabled {
      get { return _autoSearchEnabled; }
      set { 
        if(this.IsActivated) {
          throw new InvalidOperationException("Can not set AutoSearchEnabled. Adapter must be deactivated first.");
        }

        _autoSearchEnabled = value; 
      }
    }

    [BrowsableAttribute(true),
    CategoryAttribute("Behavior"),
    DefaultValueAttribute(750),
    DescriptionAttribute("Determines delay in ms from last input before automatic search is executed.")]
    public int AutoSearchDelay {
      get { return _autoSearchDelay; }
      set { 
        if(this.IsActivated) {
          throw new InvalidOperationException("Can not set AutoSearchDelay. Adapter must be deactivated first.");
        }

        // Zero passes this check; the timer later raises it to 1 ms, since a Windows Forms Timer
        // interval must be at least 1.
        if(value < 0) {
          throw new ArgumentOutOfRangeException("value", value, "AutoSearchDelay must be greater than 0.");
        }

        _autoSearchDelay = value; 
      }
    }

    protected IMetaClass TargetClass {
      get {
        IMetaClass targetClass = null;

        // Returns null when there is no SearchAdapter or it has no MetaField; otherwise it returns
        // the target class of that field's relation.
        if(_searchAdapter != null) {
          IMetaField metaField = _searchAdapter.MetaField;

          if(metaField != null) {
            targetClass = metaField.Relation.TargetClass;
          }
        }

        return targetClass;
      }
    }

    protected RepositoryItemPopupContainerEdit Editor {
      get { return _editor; }
    }
    #endregion

    protected abstract ValueHandler GetValueHandler();
    protected abstract Control GetPopupControl();
    protected abstract bool GetEnabledStatus();

    /// <summary>
    /// When disabled, only Enabled is cleared, leaving the other popup settings and any earlier
    /// PopupControl untouched.
    /// </summary>
    protected virtual void InitializeEditor() {
      if(this.GetEnabledStatus()) {
        _editor.Enabled = true;
        _editor.ShowPopupCloseButton = true;
        _editor.CloseOnLostFocus = true;
        _editor.ShowPopupShadow = true;
        _editor.PopupSizeable = true;
        _editor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        // Wraps the subclass control so it fills a PopupContainerControl sized to the control's
        // own size.
        _editor.PopupControl = new ContainerControl(this.GetPopupControl());
      }
      else {
        _editor.Enabled = false;
      }
    }

    protected virtual bool CanCloseUp() {
      return true;
    }

    protected virtual bool CanPopUp() {
      return true;
    }

    protected virtual bool CanExecuteSearch() {
      // Example: an argument of "abc" allows the search, and an empty one does not unless the last
      // edit cleared a non-empty text.
      bool result = (this.SearchArgument != null && this.SearchArgument.Length > 0);

      // if the search argument was cleared we search anyway (returns all)
      if(_searchCleared) {
        result = true;
      }

      return result;
    }

    #region Utility
    protected bool IsHandlingDynamicTypes {
      get {
        // True only when SearchAdapter is a GridAdapter with DynamicTypes set; any other adapter
        // type, or none, yields false.
        GridAdapter adapter = _searchAdapter as GridAdapter;

        if(adapter != null) {
          return (adapter.DynamicTypes);
        }

        return false;
      }
    }
    #endregion

    #region Implementation
    private class ContainerControl : PopupContainerControl {
      #region Construction
      /// <summary>
      /// Layout is suspended while the control is added, and the container takes the embedded
      /// control's size, which becomes the popup's initial size; ResumeLayout(false) skips an
      /// immediate layout pass.
      /// </summary>
      private void InitializeComponent(Control embeddedControl) {
        this.SuspendLayout();

        embeddedControl.Location = new Point(1, 1);
        embeddedControl.Dock = DockStyle.Fill;
        embeddedControl.TabIndex = 0;

        this.Controls.Add(embeddedControl);

        this.Size = embeddedControl.Size;

        this.ResumeLayout(false);
      }

      public ContainerControl(Control embeddedControl) : base() {
        if(embeddedControl == null) {
          throw new ArgumentNullException("embeddedControl");
        }

        InitializeComponent(embeddedControl);
      }
      #endregion
    }

    private void ExecuteSearch() {
      // Does nothing unless the SearchAdapter is activated and CanExecuteSearch agrees.
      if(SearchAdapter.IsActivated == true) {
        if(CanExecuteSearch()) {
          // The original handler is restored in finally, so even if Refresh throws, the search
          // adapter gets its own handler back.
          ValueHandler oldHandler = SearchAdapter.ValueHandler;

          try {
            SearchAdapter.ValueHandler = this.GetValueHandler();

            using(Application.ReadTransaction()) {
              SearchAdapter.Refresh();
            }
          }
          finally {
            SearchAdapter.ValueHandler = oldHandler;
          }
        }
      }
    }
    #endregion

    #region Event handlers

    private void OnEditValueChanged(object sender, EventArgs e) {
      // When CanHandleMessages is false, edits neither start the timer nor update the search
      // argument.
      if(this.CanHandleMessages == true) {
        if(this.AutoSearchEnabled) {
          // lazy timer creation
          if(_editTimer == null) {
            _editTimer = new Timer();
            _editTimer.Tick += new EventHandler(OnEditTick);
            _editTimer.Interval = Math.Max(1, this.AutoSearchDelay);
          }

          // Stop then Start restarts the countdown, so only a pause of AutoSearchDelay after the
          // last edit triggers a search. The argument is updated below, before the tick can run on
          // the message loop.
          _editTimer.Enabled = true;
          _editTimer.Stop();
          _editTimer.Start();
        }

        // Only a PopupContainerEdit sender updates the argument, and its text is trimmed, so "  "
        // counts as empty. Example: going from "abc" to "" sets _searchCleared, while going from
        // "" to "" does not.
        PopupContainerEdit edit = sender as PopupContainerEdit;

        if(edit != null) {
          string oldValue = _searchArgument;
          _searchArgument = edit.Text.Trim();
          _searchCleared = (oldValue.Length > 0) && (_searchArgument.Length == 0);
        }
      }
    }

    private void OnQueryCloseUp(object sender, CancelEventArgs e) {
      if(this.CanHandleMessages == true) {
        // Cancels closing when the overridable CanCloseUp refuses; the next handler does the same
        // for opening with CanPopUp.
        e.Cancel = ! CanCloseUp();
      }
    }

    private void OnQueryPopUp(object sender, CancelEventArgs e) {
      if(this.CanHandleMessages == true) {
        e.Cancel = ! CanPopUp();
      }
    }

    private void OnCloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e) {
      if(this.CanHandleMessages == true) {
        if(this.AutoSearchEnabled) {
          // Closing the popup searches at once, independent of the timer, which may still be
          // running and search again when it ticks.
          ExecuteSearch();
        }
      }
    }

    void OnEditTick(object sender, EventArgs e) {
      if(this.CanHandleMessages == true) {
        // Stopping here makes the timer fire once per pause; the next edit restarts it.
        _editTimer.Enabled = false;
        _editTimer.Stop();
        ExecuteSearch();
      }
    }
    #endregion
  }
}
