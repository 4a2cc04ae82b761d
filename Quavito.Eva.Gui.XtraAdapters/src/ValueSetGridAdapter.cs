/*
 * A grid adapter that lists the values a meta field can take, and with InverseSet on (the default)
 * leaves out those already assigned to the data instance. The constructor turns on swapping with
 * Ctrl+Enter and installs GetValueSetUnassigned as the value source and UnassignedRefreshHandler
 * as the refresh filter. SwapInstance adds a swapped instance to the field's relation. While the
 * adapter is activated, the drag-drop helper's entries for the field's relationship are registered
 * crosswise, with the add slots holding the remove methods and the remove slots holding the add
 * methods, to match a grid of unassigned values. Deactivation clears those four entries.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid;
using Quavito.Eva.Core;
using Quavito.Collections;
using Quavito.Eva.Gui.DragDrop;

namespace Quavito.Eva.Gui.XtraAdapters
{
  /// <summary>
  /// Summary description for ValueSetGridAdapter.
  /// </summary>
  public class ValueSetGridAdapter : GridControlAdapter
  {
    #region Fields
    /// <summary>
    /// True here, so assigned values are subtracted; ValueSetGridControl sets it to false.
    /// </summary>
    private bool _inverseSet = true;
    #endregion

    #region Construction
    public ValueSetGridAdapter()
    {
      this.EnableInternalView = false;
      this.EnableSwapping = true;
      this.SwapKey = SwapKey.CtrlEnter;
      // Both handlers are plain defaults that a user of the adapter can replace, as
      // ValueSetGridControl does with ValueHandler.
      this.ValueHandler = new ValueHandler(this.GetValueSetUnassigned);
      this.RefreshHandler = new RefreshHandler(this.UnassignedRefreshHandler);
    }
    #endregion

    #region Overrides
    protected override void OnActivate()
    {
      base.OnActivate();
      this.RefreshOnCommit = true;
      this.DragDropHelper.CanAddMethod[this.MetaField.Relationship] = new DragDropHelper.CanMethod(this.DragDropHelper.CanRemove);
      this.DragDropHelper.CanRemoveMethod[this.MetaField.Relationship] = new DragDropHelper.CanMethod(this.DragDropHelper.CanAdd);
      this.DragDropHelper.DoAddMethod[this.MetaField.Relationship] = new DragDropHelper.ActionMethod(this.DragDropHelper.DoRemove);
      this.DragDropHelper.DoRemoveMethod[this.MetaField.Relationship] = new DragDropHelper.ActionMethod(this.DragDropHelper.DoAdd);
    }
    protected override void OnDeactivate()
    {
      // These are the same four entries, keyed by the same relationship, that OnActivate set.
      this.DragDropHelper.CanAddMethod[this.MetaField.Relationship] = null;
      this.DragDropHelper.CanRemoveMethod[this.MetaField.Relationship] = null;
      this.DragDropHelper.DoAddMethod[this.MetaField.Relationship] = null;
      this.DragDropHelper.DoRemoveMethod[this.MetaField.Relationship] = null;
      base.OnDeactivate();
    }
    #endregion

    #region Extensions
    [DefaultValueAttribute(true)]
    [BrowsableAttribute(true)]
    [CategoryAttribute("Behavior")]
    [DescriptionAttribute("Defines whether swapping of values via swap key is enabled.")]
    public new bool EnableSwapping
    {
      get
      {
        return base.EnableSwapping;
      }
      set
      {
        base.EnableSwapping = value;
      }
    }
    [CategoryAttribute("Eva Settings")]
    [DefaultValueAttribute(SwapKey.CtrlEnter)]
    [BrowsableAttribute(true)]
    [DescriptionAttribute("Defines the key to swap selected values' assignement state.")]
    public new SwapKey SwapKey
    {
      get
      {
        return base.SwapKey;
      }
      set
      {
        base.SwapKey = value;
      }
    }
    [CategoryAttribute("Eva Settings")]
    [DefaultValueAttribute(true)]
    [BrowsableAttribute(true)]
    [DescriptionAttribute("If true the value set will be reduced by already assigned instances.")]
    public bool InverseSet
    {
      get
      {
        return _inverseSet;
      }
      set
      {
        _inverseSet = value;
      }
    }
    [DefaultValueAttribute(false)]
    [BrowsableAttribute(true)]
    [CategoryAttribute("Behavior")]
    [DescriptionAttribute("Defines whether an internal detail view will be associated.")]
    public new bool EnableInternalView
    {
      get
      {
        return base.EnableInternalView;
      }
      set
      {
        base.EnableInternalView = false;
      }
    }
    #endregion
        
    #region Internals
    private bool CanCreate(object instance, IMetaRelationship relation, IReadSet values)
    {
      return false;
    }
    public void DoCreate(object instance, IMetaRelationship relationship, IReadSet values)
    {
    }
    /// <summary>
    /// Returns whether the default refresh should run. A removal returns true, and with InverseSet
    /// on it also drops the value from the internal list. A modification returns false when
    /// InverseSet is on and rewrites the change type; otherwise it returns true. Any other change
    /// type, or a null internal list, returns false.
    /// </summary>
    private bool UnassignedRefreshHandler(object sender, RefreshArgs e)
    {
      bool defaultRefresh = true;
      BindingList list = this.InternalData;
      switch (e.ChangeType)
      {
        case ChangeType.Remove:
          if (list != null)
          {
            if (this.InverseSet)
            {
              list.Remove(e.Value);
            }
            return defaultRefresh;
          }
          break;
        case ChangeType.Modified:
          if (list != null)
          {
            if (this.InverseSet)
            {
              // This is an exact type match: a value of the list's element class becomes Remove,
              // and any other type, subclasses included, becomes Add.
              if (list.ElementClass.Type == e.Value.GetType())
              {
                e.ChangeType = ChangeType.Remove;
              }
              else
              {
                e.ChangeType = ChangeType.Add;
              }
              defaultRefresh = false;
            }
            return defaultRefresh;
          }
          break;
      }
      defaultRefresh = false;
      return defaultRefresh;
    }
    /// <summary>
    /// Returns null when there is no data instance. With InverseSet on, a reference field removes
    /// its single current value from the copy and a relation field removes every element of its
    /// current set; for example, {A,B,C} with {B} assigned gives {A,C}.
    /// </summary>
    protected object GetValueSetUnassigned(IFieldAdapter fieldAdapter)
    {
      object dataInstance = this.DataInstance;
      IReadSet valueSet = null;
      if (dataInstance != null)
      {
        Set unassigned = new Set(this.MetaField.GetValueSet(dataInstance)); // copy set to subtract original value set
        if (this.InverseSet)
        {
          object currentValue = this.MetaField.GetValue(dataInstance);
          if (currentValue != null)
          {
            if (this.MetaField.IsReference)
            {
              unassigned.Remove(currentValue);
            }
            if (this.MetaField.IsRelation)
            {            
              unassigned.RemoveRange((IReadSet)currentValue);
            }
          }
        }
        valueSet = unassigned;
      }
      return valueSet;
    }    
    protected override void SwapInstance(object instance)
    {
      if (instance == null)
      {
        return;
      }
      // Swaps requested during a refresh or a commit are ignored.
      if (!this.IsRefreshing && !this.IsCommitting)
      {
        IMetaRelation rel = this.MetaField.Relation;
				if (rel != null)
				{
					if (rel.CanAdd(this.DataInstance, instance))
					{
						IReadSet currentSet = (IReadSet)this.MetaField.GetValue(this.DataInstance);
            // Identity containment means an equal but distinct instance is still added; a null
            // current set skips the add.
            if (currentSet != null && !currentSet.Contains(instance, ContainsType.Identity))
            {
						  rel.AddValue(this.DataInstance, instance);
            }
					}
				}
      }
    }
    #endregion
  }
}
