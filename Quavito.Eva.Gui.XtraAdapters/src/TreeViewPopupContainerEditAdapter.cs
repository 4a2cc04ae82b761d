/*
 * A popup container adapter whose popup is a ValueSetTreeViewControl, built from the hierarchy
 * field name and a single separator character. Both settings can only be changed while the adapter
 * is not activated; each setter throws InvalidOperationException otherwise.
 */
using System;
using System.ComponentModel;

using Quavito.Eva.Gui.XtraAdapters.Controls;

namespace Quavito.Eva.Gui.XtraAdapters
{
  /// <summary>
  /// Summary description for TreeViewPopupContainerEditAdapter.
  /// </summary>
  public class TreeViewPopupContainerEditAdapter : PopupContainerEditAdapter
  {
    #region Fields
    /// <summary>
    /// Null until set, and passed to the tree control unchanged.
    /// </summary>
    private string _hierarchyField;
    /// <summary>
    /// Defaults to a dot, and is exactly one character after any successful set, which
    /// CreateValueSetControl relies on when it reads index 0.
    /// </summary>
    private string _hierarchySeparator = ".";
    #endregion

    #region Construction
    public TreeViewPopupContainerEditAdapter()
    {
    }
    #endregion

    #region Extensions
    [BrowsableAttribute(true)]
    [Description("Gets/sets the hierarchy field to be used for parent/child recognition.")]
    public string HierarchyField
    {
      get
      {
        return _hierarchyField;
      }
      set
      {
        if (this.IsActivated)
        {
          throw new InvalidOperationException("Adapter must be deactivated first.");
        }
        _hierarchyField = value;
      }
    }
    [BrowsableAttribute(true)]
    [DefaultValueAttribute(".")]
    [Description("Gets/sets the separating character for hierarchy elements.")]
    public string HierarchySeparator
    {
      get
      {
        return _hierarchySeparator;
      }
      set
      {
        if (this.IsActivated)
        {
          throw new InvalidOperationException("Adapter must be deactivated first.");
        }
        // An empty string is rejected in the same way as null; for example, "/" is accepted and
        // "::" throws ArgumentException.
        if (value == null || value.Length == 0)
        {
          throw new ArgumentNullException("Hierarchy separator must be none null.", "value");
        }
        if (value.Length > 1)
        {
          throw new ArgumentException("Hierarchy separator length must be one.", "value");
        }
        _hierarchySeparator = value;
      }
    }
    #endregion

    #region Overrides
    protected override IValueSetControl CreateValueSetControl()
    {
      // Only the first character is passed, which the setter guarantees is the whole separator.
      return new ValueSetTreeViewControl(_hierarchyField, _hierarchySeparator[0]);
    }
    #endregion
  }
}
