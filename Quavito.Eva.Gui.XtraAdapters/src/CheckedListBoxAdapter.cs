/*
 * Binds a DevExpress checked list box to a collection-valued relation field. Every candidate
 * object from the field's value set becomes a ListItem, which is checked when the field currently
 * holds that object. Ticking or unticking a row adds or removes the object through the relation
 * inside a write transaction. Each ListItem listens to its object's data, so its caption follows
 * edits and the row drops out of the list when the object is deleted. OnBindComponent must run
 * before activation or any refresh, because all handlers and refresh code go through the bound
 * control. Refresh notifications update a single check state when a value is given and rebuild the
 * whole list otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
  public class CheckedListBoxAdapter : CollectionAdapter
  {
    #region Nested Classes

    /// <summary>
    /// One row of the list, holding the IData of one target-class instance; it stays subscribed to
    /// that data's Changed and Deleted events until Dispose runs, which DisposeValues does before
    /// clearing the list.
    /// </summary>
    class ListItem : CheckedListBoxItem, IDisposable
    {
      CheckedListBoxAdapter _adapter;
      IData _data;

      /// <summary>
      /// A null instance is rejected before any subscription is made; the data wrapper is found
      /// through the relation's target class and the initial caption is formatted at once.
      /// </summary>
      public ListItem(CheckedListBoxAdapter adapter, object instance)
      {
        if (instance == null)
          throw new ArgumentNullException("instance");

        IMetaClass metaClass = adapter.MetaField.Relation.TargetClass;

        _adapter = adapter;
        _data = metaClass.GetData(instance);
        _data.Changed += OnChanged;
        _data.Deleted += OnDeleted;

        Update();
      }

      ~ListItem()
      {
        Dispose(false);
      }

      public object Instance
      {
        get { return _data.Instance; }
      }

      public void Dispose()
      {
        Dispose(true);
      }

      /// <summary>
      /// Unhooks both data events and drops both references; the finalizer path passes false, so it
      /// skips SuppressFinalize.
      /// </summary>
      void Dispose(bool dispose)
      {
        _data.Changed -= OnChanged;
        _data.Deleted -= OnDeleted;
        _adapter = null;
        _data = null;

        if (dispose) GC.SuppressFinalize(this);
      }

      void Update()
      {
        IMetaClass metaClass = _data.MetaClass;

        // The row caption is the instance's display-formatted text, recomputed on every Changed
        // notification.
        Value = metaClass.Formatter.Format(FormatType.Display, _data.Instance);
      }

      void OnChanged(object sender, InstanceChangedEventArgs e)
      {
        Update();
      }

      void OnDeleted(object sender, InstanceEventArgs e)
      {
        // A deleted instance removes its own row straight from the owning adapter's editor.
        _adapter._editor.Items.Remove(this);
      }
    }

    #endregion

    #region Private Members

    CheckedListBoxControl _editor = null;
    /// <summary>
    /// Set only while AddValue or RemoveValue is changing the relation from an ItemCheck; OnRefresh
    /// ignores every notification that arrives while either flag is true, so the list is not
    /// rebuilt or re-checked in the middle of the user's own click.
    /// </summary>
    bool _isAddingValue = false;
    bool _isRemovingValue = false;

    #endregion

    #region Public Members

    public CheckedListBoxAdapter()
    {
      // CommitType is fixed to Changed here; the CommitType property below hides the base one with
      // a getter only, so it cannot be set through this type.
      base.CommitType = CommitType.Changed;
    }

    #endregion

    #region Protected Members

    protected override void OnBindComponent(IComponent target)
    {
      if (target == null)
        throw new ArgumentNullException("target");

      // Only a CheckedListBoxControl or a derived control is accepted; anything else throws before
      // the editor field is set.
      if (!(target is CheckedListBoxControl))
      {
        throw new ArgumentException("Adapter can only be bound to "
          + typeof(CheckedListBoxControl).Name + " and derived controls.");
      }

      _editor = (CheckedListBoxControl)target;
    }

    protected override void OnUnbindComponent()
    {
      _editor = null;
    }

    protected override void OnActivate()
    {
      base.OnActivate();

      _editor.SelectedIndexChanged += OnSelectedIndexChanged;
      _editor.ItemCheck += OnItemCheck;
    }

    protected override void OnDeactivate()
    {
      // Rows are disposed and cleared first, so their data subscriptions end, and only then are
      // the control's handlers detached.
      DisposeValues(true);

      _editor.SelectedIndexChanged -= OnSelectedIndexChanged;
      _editor.ItemCheck -= OnItemCheck;

      base.OnDeactivate();
    }

    protected override void OnRefresh(ChangeType changeType, object value)
    {
      // Example: Add with value X only ticks X's row; Add or Remove with a null value, or any
      // other change type, rebuilds every row from the value set.
      if (!_isAddingValue && !_isRemovingValue)
      {
        // Item updates stay suspended for the whole switch; the finally block ends the suspension
        // even when a rebuild throws.
        BeginUpdate();

        try
        {
          object prevSelection = CurrentSelection;
          object currSelection = null;

          switch (changeType)
          {
            case ChangeType.Add:
            {
              if (value != null)
              {
                SetCheckState(value, CheckState.Checked);
              }
              else
              {
                RefreshValues();
              }
              break;
            }
            case ChangeType.Remove:
            {
              if (value != null)
              {
                SetCheckState(value, CheckState.Unchecked);
              }
              else
              {
                RefreshValues();
              }
              break;
            }
            default:
              RefreshValues();

              break;
          }

          currSelection = CurrentSelection;

          // Selections are compared by reference; a rebuild starts from SelectedIndex -1 in
          // DisposeValues, so a selection lost that way is reported here.
          if (prevSelection != currSelection)
          {
            RaiseSelectionChanged(prevSelection, currSelection);
          }
        }
        finally
        {
          EndUpdate();
        }
      }
    }

    protected override void OnRefreshProperties()
    {
      base.OnRefreshProperties();

      // The control is enabled only when a data instance exists and the field allows changes on
      // it; with no instance it is disabled.
      bool isEnabled = false;

      if (DataInstance != null)
      {
        isEnabled = MetaField.CanChange(DataInstance);
      }

      Control.Enabled = isEnabled;
      Control.Refresh();
    }

    #endregion

    #region Public Members

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object CurrentSelection
    {
      get
      {
        object result = null;

        // The selected row is cast to ListItem, the only row type RefreshValues adds; with no
        // selected row the result is null.
        if (_editor.SelectedIndex >= 0)
        {
          ListItem item = (ListItem)_editor.SelectedItem;

          result = item.Instance;
        }

        return result;
      }
    }

    /// <summary>
    /// Returns currently selected item and its siblings.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override IReadSet CurrentSelectionSiblings
    {
      get
      {
        Set result = new Set();

        // With no selection the set is empty; otherwise it holds the instance of every row, the
        // selected one included.
        if (CurrentSelection != null)
        {
          foreach (ListItem item in _editor.Items)
          {
            result.Insert(item.Instance);
          }
        }

        return result;
      }
    }

    /// <summary>
    /// Gets the commit type.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(CommitType.Changed)]
    [Category("Behavior")]
    [Description("Determines when data is committed to assinged field.")]
    public new CommitType CommitType
    {
      get { return base.CommitType; }
    }

    #endregion

    #region Private Members

    protected void RaiseSelectionChanged(
      object prevSelection, object currSelection)
    {
      IMetaClass prevMetaClass = MetaField.Relation.TargetClass;
      IMetaClass currMetaClass = MetaField.Relation.TargetClass;

      // The notification is dropped when the new selection is an instance that is already deleted;
      // a null selection is always passed on.
      if (currSelection == null || !prevMetaClass.IsDeleted(currSelection))
      {
        RaiseSelectionChanging(currMetaClass, prevSelection,
          prevMetaClass, currSelection);
        RaiseSelectionChanged(prevMetaClass, currSelection,
          Control.Focused, false);
      }
    }

    void BeginUpdate()
    {
      _editor.Items.BeginUpdate();
    }

    void EndUpdate()
    {
      _editor.Items.EndUpdate();
    }

    void SetCheckState(object value, CheckState state)
    {
      // Matches by reference and stops at the first hit; a value without a row leaves every check
      // state as it is.
      foreach (ListItem item in _editor.Items)
      {
        if (item.Instance == value)
        {
          item.CheckState = state;

          break;
        }
      }
    }

    void AddValue(object value)
    {
      try
      {
        // The flag is reset in finally, so a failing relation call cannot leave OnRefresh muted.
        _isAddingValue = true;

        MetaField.Relation.AddValue(DataInstance, value);
      }
      finally
      {
        _isAddingValue = false;
      }
    }

    void RemoveValue(object value)
    {
      try
      {
        _isRemovingValue = true;

        MetaField.Relation.RemoveValue(DataInstance, value);
      }
      finally
      {
        _isRemovingValue = false;
      }
    }

    void RefreshValues()
    {
      object currInstance = DataInstance;

      DisposeValues(true);

      if (currInstance != null)
      {
        IReadSet valueSet = MetaField.GetValueSet(DataInstance);
        IReadSet fieldSet = MetaField.GetValue(DataInstance) as IReadSet;

        // Example: a value set {A, B, C} with the field holding {B} gives three rows in the set's
        // enumeration order, and only B is ticked.
        foreach (object instance in valueSet)
        {
          ListItem item = new ListItem(this, instance);

          if (fieldSet.Contains(instance))
          {
            item.CheckState = CheckState.Checked;
          }
          else
          {
            item.CheckState = CheckState.Unchecked;
          }
          
          _editor.Items.Add(item);
        }
      }
    }

    void DisposeValues(bool clear)
    {
      // Every row is cast to IDisposable; both callers pass true for clear, so disposed rows never
      // stay in the control.
      foreach (IDisposable item in _editor.Items)
      {
        item.Dispose();
      }

      _editor.SelectedIndex = -1;

      if (clear) _editor.Items.Clear();
    }

    void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      object prevSelection = base.CurrentSelection;
      object currSelection = CurrentSelection;

      RaiseSelectionChanged(prevSelection, currSelection);
    }

    void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
      ListItem item = _editor.Items[e.Index] as ListItem;

      if (item != null)
      {
        RaiseDataChanging();

        using (ITransaction transaction = Application.WriteTransaction())
        {
          // e.State is the state the row is moving to: Checked adds the instance to the relation,
          // and any other state, Indeterminate included, removes it.
          CheckState state = e.State;

          if (state == CheckState.Checked)
          {
            AddValue(item.Instance);
          }
          else
          {
            RemoveValue(item.Instance);
          }

          // If AddValue or RemoveValue throws, Commit is skipped, the using block disposes the
          // transaction, and RaiseDataChanged is not reached.
          transaction.Commit();
        }

        RaiseDataChanged();
      }
    }

    #endregion
  }
}
