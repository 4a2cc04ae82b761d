/*
 * Wraps a meta field for lookup use, exposing its resource field name as Name and ToString, the
 * wrapped field, and an inclusion flag that starts true. Sorting a list of instances orders them
 * by Name through IComparable.
 */
using System;
using System.Windows.Forms;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters.Search
{
  /// <summary>
  /// Stores lookup relevant field informations.
  /// </summary>
  public class LookupField: IComparable
  {
    #region fields
    private IMetaField _baseField;
    private bool _included = true;
    #endregion

    #region construction
    public LookupField(IMetaField baseField)
    {
      if (baseField == null)
      {
        throw new ArgumentNullException("baseField");
      }
      _baseField = baseField;
    }
    #endregion

    #region object override
    public string Name
    {
      get
      {
        return _baseField.Resources.FieldName;
      }
    }
    public bool IsIncluded
    {
      get
      {
        return _included;
      }
      set
      {
        _included = value;
      }
    }
    public IMetaField MetaField
    {
      get
      {
        return _baseField;
      }
    }
    public override string ToString()
    {
      return Name;
    }
    #endregion

    #region IComparable
    /// <summary>
    /// Passing null or any object that is not a LookupField throws instead of ordering it; names
    /// are compared with the current culture's string rules.
    /// </summary>
    int IComparable.CompareTo(object obj)
    {
      LookupField other = obj as LookupField;
      if (other == null)
      {
        throw new InvalidOperationException("LookupField instances can only be compared with LookupField instances.");
      } 
      return Name.CompareTo(other.Name);
    }
    #endregion
  }
}
