using System;

namespace Quavito.Eva.Core.Persistence
{
  /// <summary>
  /// Object received with the Changed event for an eva object.
  /// </summary>
  public class DataChangedEventArgs : EventArgs
  {
    #region private fields
    /// <summary>
    /// Immutable snapshot of a single field change. Old and new values are kept as given, and
    /// either one may be null depending on the change type.
    /// </summary>
    private readonly object _instance;
    private readonly object _newValue;
    private readonly object _oldValue;
    private readonly ChangeType _changeType;
    private readonly MetaField _metaField;
    #endregion

    #region public properties
    /// <summary>
    /// Type of this change. Is it an update, insert or delete.
    /// </summary>
    public ChangeType ChangeType
    {
      get { return _changeType; }
    }

    /// <summary>
    /// The original persistent value. May be null if the change kind is Insert.
    /// </summary>
    public object OldValue
    {
      get { return _oldValue; }
    }
    /// <summary>
    /// The NewValue that has been stored. May be null if the change kind is Delete.
    /// </summary>
    public object NewValue
    {
      get { return _newValue; }
    }

    /// <summary>
    /// The instance of the business object that has changed.
    /// </summary>
    public Object Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The meta field that has changed.
    /// </summary>
    public MetaField MetaField
    {
      get { return _metaField; }
    }
    #endregion

    #region public constructor
    public DataChangedEventArgs(MetaField metaField,
      ChangeType changeType, object instance, object oldValue, object newValue)
      : base()
    {
      _metaField = metaField;
      _changeType = changeType;
      _instance = instance;
      _newValue = newValue;
      _oldValue = oldValue;
    }
    #endregion
  }

  /// <summary>
  /// Passed to handlers before the change is applied, with the same fields as DataChangedEventArgs.
  /// It is a separate type so Changing and Changed handlers cannot be swapped.
  /// </summary>
  public class DataChangingEventArgs : EventArgs
  {
    #region private fields
    private readonly object _instance;
    private readonly object _newValue;
    private readonly object _oldValue;
    private readonly ChangeType _changeType;
    private readonly MetaField _metaField;
    #endregion

    #region public properties
    /// <summary>
    /// Type of this change. Is it an update, insert or delete.
    /// </summary>
    public ChangeType ChangeType
    {
      get { return _changeType; }
    }

    /// <summary>
    /// The original persistent value. May be null if the change kind is Insert.
    /// </summary>
    public object OldValue
    {
      get { return _oldValue; }
    }
    /// <summary>
    /// The NewValue that has been stored. May be null if the change kind is Delete.
    /// </summary>
    public object NewValue
    {
      get { return _newValue; }
    }

    /// <summary>
    /// The instance of the business object that has changed.
    /// </summary>
    public Object Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The meta field that is changing.
    /// </summary>
    public MetaField MetaField
    {
      get { return _metaField; }
    }
    #endregion

    #region public constructor
    public DataChangingEventArgs(MetaField metaField,
      ChangeType changeType, object instance, object oldValue, object newValue)
      : base()
    {
      _metaField = metaField;
      _changeType = changeType;
      _instance = instance;
      _newValue = newValue;
      _oldValue = oldValue;
    }
    #endregion
  }

  /// <summary>
  /// This arguments are given with the data events of an instance.
  /// </summary>
  public class DataEventArgs : EventArgs
  {
    private IData _data;
    /// <summary>
    /// The data is stored as given, with no null check.
    /// </summary>
    public DataEventArgs(IData data)
      : base()
    {
      _data = data;
    }

    public IData Data
    {
      get
      {
        return _data;
      }
    }
  }
}
