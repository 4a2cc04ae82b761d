/*
 * A user control that lets the user pick an element from a value set shown in a grid, driven by an
 * IValueSetContext. Initialize captures the context's original selection, creates a
 * ValueSetGridAdapter bound to the grid, and copies the create, delete and edit permissions from
 * the context. The adapter reports selections through SelectionChanged and gets its rows from
 * GetValueSet, which returns the context's value set. Double-click or Ctrl+Enter commits the
 * adapter's current selection and closes the context, while Escape or F4 restores the original
 * value and closes. Cleanup detaches from the adapter and drops the context.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Quavito.Eva.Gui.XtraAdapters.Controls
{
  /// <summary>
  /// Summary description for ValueSetGridControl.
  /// </summary>
  public class ValueSetGridControl : UserControl, IValueSetControl, IDisposable
  {
    #region Fields
    private DevExpress.XtraGrid.GridControl  _valueSetGrid;
    private DevExpress.XtraGrid.Views.Grid.GridView _valueSetGridView;
    private BarManager _barManager;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private BarButtonItem _createButtonItem;
    private BarButtonItem _deleteButtonItem;
    private Bar _commadBar;
    private BarButtonItem _cancelButtonItem;
    /// <summary>
    /// Created anew by each Initialize and released by Cleanup; the click and key handlers read it,
    /// so they depend on Initialize having run.
    /// </summary>
    ValueSetGridAdapter _valueSetAdapter;
    IValueSetContext _context;
    /// <summary>
    /// Set by adapter selection events and by the commit and cancel keys; Selection returns it and
    /// IsValid compares it.
    /// </summary>
    object _currentSelection;
    /// <summary>
    /// The context's selection captured in Initialize; Escape and F4 copy it back into
    /// _currentSelection.
    /// </summary>
    object _originalValue;
    #endregion Fields

    #region Construction
    public ValueSetGridControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
	  private System.ComponentModel.Container components = null;

	  /// <summary>
	  /// Clean up any resources being used.
	  /// </summary>
	  protected override void Dispose(bool disposing)
	  {
		  if (disposing && (components != null)) 
		  {
			  components.Dispose();
		  }
		  base.Dispose(disposing);
	  }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ValueSetGridControl));
      _valueSetGrid = new DevExpress.XtraGrid.GridControl();
      _valueSetGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      _barManager = new BarManager();
      _commadBar = new Bar();
      _createButtonItem = new BarButtonItem();
      _deleteButtonItem = new BarButtonItem();
      _cancelButtonItem = new BarButtonItem();
      barDockControlTop = new BarDockControl();
      barDockControlBottom = new BarDockControl();
      barDockControlLeft = new BarDockControl();
      barDockControlRight = new BarDockControl();
      ((System.ComponentModel.ISupportInitialize)(this._valueSetGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._valueSetGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._barManager)).BeginInit();
      this.SuspendLayout();
      // 
      // _valueSetGrid
      // 
      this._valueSetGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._valueSetGrid.EmbeddedNavigator.Name = "";
      this._valueSetGrid.Location = new System.Drawing.Point(28, 0);
      this._valueSetGrid.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
      this._valueSetGrid.LookAndFeel.UseDefaultLookAndFeel = false;
      this._valueSetGrid.LookAndFeel.UseWindowsXPTheme = false;
      this._valueSetGrid.MainView = this._valueSetGridView;
      this._valueSetGrid.Name = "_valueSetGrid";
      this._valueSetGrid.Size = new System.Drawing.Size(460, 264);
      this._valueSetGrid.TabIndex = 0;
      this._valueSetGrid.Text = "ValueSetGrid";
      this._valueSetGrid.DoubleClick += new System.EventHandler(this.OnDoubleClick);
      this._valueSetGrid.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.OnProcessGridKey);
      // 
      // _valueSetGridView
      // 
      this._valueSetGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
      this._valueSetGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
      this._valueSetGridView.GridControl = this._valueSetGrid;
      this._valueSetGridView.GroupPanelText = "";
      this._valueSetGridView.HorzScrollStep = 5;
      this._valueSetGridView.Name = "_valueSetGridView";
      this._valueSetGridView.OptionsBehavior.AllowIncrementalSearch = true;
      this._valueSetGridView.OptionsBehavior.UseNewCustomFilterDialog = true;
      this._valueSetGridView.OptionsNavigation.EnterMoveNextColumn = true;
      this._valueSetGridView.OptionsView.ShowGroupPanel = false;
      this._valueSetGridView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.None;
      this._valueSetGridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
      // 
      // _barManager
      // 
      this._barManager.AllowCustomization = false;
      this._barManager.AllowMoveBarOnToolbar = false;
      this._barManager.AllowQuickCustomization = false;
      this._barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                    this._commadBar});
      this._barManager.DockControls.Add(this.barDockControlTop);
      this._barManager.DockControls.Add(this.barDockControlBottom);
      this._barManager.DockControls.Add(this.barDockControlLeft);
      this._barManager.DockControls.Add(this.barDockControlRight);
      this._barManager.Form = this;
      this._barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                    this._createButtonItem,
                    this._deleteButtonItem,
                    this._cancelButtonItem});
      this._barManager.MaxItemId = 3;
      // 
      // _commadBar
      // 
      this._commadBar.BarName = "CommandBar";
      this._commadBar.DockCol = 0;
      this._commadBar.DockRow = 0;
      this._commadBar.DockStyle = BarDockStyle.Left;
      this._commadBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                    new DevExpress.XtraBars.LinkPersistInfo(this._createButtonItem),
                    new DevExpress.XtraBars.LinkPersistInfo(this._deleteButtonItem),
                    new DevExpress.XtraBars.LinkPersistInfo(this._cancelButtonItem)});
      this._commadBar.OptionsBar.UseWholeRow = true;
      this._commadBar.Text = "CommandBar";
      // 
      // _createButtonItem
      // 
      this._createButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("_createButtonItem.Glyph")));
      this._createButtonItem.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_createButtonItem.GlyphDisabled")));
      this._createButtonItem.Hint = "Create";
      this._createButtonItem.Id = 0;
      this._createButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control);
      this._createButtonItem.Name = "_createButtonItem";
      // 
      // _deleteButtonItem
      // 
      this._deleteButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("_deleteButtonItem.Glyph")));
      this._deleteButtonItem.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_deleteButtonItem.GlyphDisabled")));
      this._deleteButtonItem.Hint = "Delete";
      this._deleteButtonItem.Id = 1;
      this._deleteButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control);
      this._deleteButtonItem.Name = "_deleteButtonItem";
      // 
      // _cancelButtonItem
      // 
      this._cancelButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("_cancelButtonItem.Glyph")));
      this._cancelButtonItem.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_cancelButtonItem.GlyphDisabled")));
      this._cancelButtonItem.Hint = "Cancel";
      this._cancelButtonItem.Id = 2;
      this._cancelButtonItem.Name = "_cancelButtonItem";
      //
      //ValueSetGridControl
      //
      this.Controls.Add(this._valueSetGrid);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "ValueSetGridControl";
      this.Size = new System.Drawing.Size(488, 264);
      this.KeyDown += new KeyEventHandler(this.OnKeyDown);
      ((System.ComponentModel.ISupportInitialize)(this._valueSetGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._valueSetGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._barManager)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion Controls
    #endregion Construction

    #region IValueSetControl
    public Control Control
    {
      get
      {
        return this;
      }
    }
    public bool IsValid
    {
      get
      {
        // This is a reference comparison, so cancelling with Escape or F4, or committing the very
        // instance that was already selected, makes the control invalid.
        return !Object.ReferenceEquals(_originalValue, _currentSelection);
      }
    }
    public void Initialize(IValueSetContext context)
    {
      if (context == null)
      {
        throw new System.ArgumentNullException("context");
      }
      // This is captured before the adapter is configured, so the cancel keys can restore it
      // later.
      _originalValue = context.CurrentSelection;
      _context = context;
      _valueSetAdapter = new ValueSetGridAdapter();
      _valueSetAdapter.Component = _valueSetGrid;
      _valueSetAdapter.Field = _context.MetaField.Name;
      _valueSetAdapter.Visibility = _context.Visibility;
      _valueSetAdapter.InverseSet = false;
      _valueSetAdapter.AllowCreate = _context.AllowCreate;
      _valueSetAdapter.AllowDelete = _context.AllowDelete;
      if (_valueSetAdapter.AllowCreate || _valueSetAdapter.AllowDelete)
      {
        _valueSetAdapter.EnableInternalView = true;
      }
      // When the context forbids editing, grid editing, dynamic styles and adapter writes are all
      // turned off together.
      if (!_context.AllowEdit)
      {
        _valueSetGridView.OptionsBehavior.Editable = false;
        _valueSetAdapter.EnableDynamicStyles = false;
        _valueSetAdapter.ReadOnly = true;
      }
      _valueSetAdapter.SelectionChanged += new SelectionEventHandler(this.OnSelectionChanged);
      // This replaces the handler that the adapter's constructor installs for unassigned values,
      // so the grid shows the context's value set as given.
      _valueSetAdapter.ValueHandler = new ValueHandler(this.GetValueSet);
      _valueSetAdapter.View = _context.View;
      _valueSetAdapter.SetCurrentSelection(_context.CurrentSelection);
      _createButtonItem.Enabled = _context.AllowCreate;
      _deleteButtonItem.Enabled = _context.AllowDelete;
      // The bar stays visible as long as either button is enabled; it is hidden only when both
      // create and delete are disallowed.
      if (!_context.AllowCreate && !_context.AllowDelete)
      {
        _commadBar.Visible = false;
      }
    }
    public object Selection
    {
      get
      {
        return _currentSelection;
      }
    }
    public void Cleanup()
    {
      if (_valueSetAdapter != null)
      {
        // A new delegate instance still unsubscribes, because delegate equality compares the
        // target and the method.
        _valueSetAdapter.SelectionChanged -= new SelectionEventHandler(this.OnSelectionChanged);
        _valueSetAdapter.ValueHandler = null;
        _valueSetAdapter.View = null;
      }
      _valueSetAdapter = null;
      _currentSelection = null;
      _context = null;
    }
    # endregion IValueSetControl

    #region IDisposable
    void IDisposable.Dispose()
    {
			// Component.Dispose calls Dispose(true) above and suppresses finalization.
			base.Dispose();
    }
    #endregion IDisposable

    #region Internals
    private object GetValueSet(IFieldAdapter fieldAdapter)
    {
      return _context.ValueSet;
    }
    private void OnSelectionChanged(object sender, SelectionEventArgs e)
    {
      _currentSelection = e.SelectedElement;
    }
    /// <summary>
    /// This commits the adapter's current selection rather than the last value reported by an
    /// event, then asks the context to close.
    /// </summary>
    private void OnDoubleClick(Object sender, EventArgs e)
    {
      _currentSelection = _valueSetAdapter.CurrentSelection;
      _context.Close();
    }
    private void OnProcessGridKey(object sender, KeyEventArgs e)
    {
      // The null check ignores keys before Initialize and after Cleanup.
      if (_context != null)
      {
        switch (e.KeyCode)
        {
          case Keys.Enter:
            // Plain Enter is left to the grid, where EnterMoveNextColumn moves focus to the next
            // column; only Ctrl+Enter commits.
            if (e.Control)
            {
              _currentSelection = _valueSetAdapter.CurrentSelection;
              _context.Close();
              e.Handled = true;
            }
            break;
          case Keys.Escape:
          case Keys.F4:
            _currentSelection = _originalValue;
            _context.Close();
            e.Handled = true;
            break;
        }
      }
    }
    /// <summary>
    /// Keys that reach the user control outside the grid go through the same commit and cancel
    /// handling.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      OnProcessGridKey(sender, e);
    }
    #endregion Internals
  }
}
