/*
 * Maps keys to values in a hash table. A key is either supplied by the caller or derived from the
 * value by a compound provider that AddKeyProvider builds up. Adding, checking and removing by
 * value all derive the key through CalculateKey. A value is therefore found by value only while it
 * yields the same key it had when it was added.
 */
namespace Quavito.Eva.Core
{
  using System;
  using System.Collections;
  using Quavito.Collections;

  public sealed class IndexSet: IIndexSet
  {
    public IndexSet(IMetaClass metaClass)
    {
      if (metaClass == null)
      {
        throw new ArgumentNullException("metaClass");
      }

      _metaClass = metaClass;
      _provider = new CompoundKeyValueProvider();
      _entries = new Hashtable();
    }

    #region ICollection member

    public IEnumerator GetEnumerator()
    {
      return _entries.Values.GetEnumerator();
    }

    public ICollection Keys
    {
      get { return _entries.Keys; }
    }

    public ICollection Values
    {
      get { return _entries.Values; }
    }

    /// <summary>
    /// A missing key gives null here rather than an exception, because that is how a Hashtable
    /// lookup behaves.
    /// </summary>
    public object this[object key]
    {
      get
      {
        object entry = null;
        entry = _entries[key];
        return entry;
      }
    }

    public bool ContainsValue(object value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      object key = CalculateKey(value);
      return ContainsKey(key);
    }

    public bool ContainsKey(object key)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }

      return _entries.ContainsKey(key);
    }

    public object AddValue(object key, object value)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }
      // Duplicate keys are rejected with an ArgumentException before they reach the hash table.
      if (this.ContainsKey(key))
      {
        throw new ArgumentException("Key is already assigned.", "key");
      }

      _entries.Add(key, value);
      return key;
    }

    public object AddValue(object value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      object key = CalculateKey(value);
      return AddValue(key, value);
    }

    public void AddValues(IEnumerable values)
    {
      if (values == null)
      {
        throw new ArgumentNullException("values");
      }

      // Values are added one at a time, so a failure partway through, such as a null value or a
      // duplicate key, leaves the earlier values in the index.
      foreach (object value in values)
      {
        AddValue(value);
      }
    }

    public void RemoveValue(object value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      object key = CalculateKey(value);
      RemoveKey(key);
    }

    public void RemoveKey(object key)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }
      // Removing an unknown key throws here, whereas Hashtable.Remove would silently ignore it.
      if (!ContainsKey(key))
      {
        throw new ArgumentException("Key not found.", "key");
      }

      _entries.Remove(key);
    }

    public object CalculateKey(object value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      // The key is whatever the compound provider returns for the value. If the provider returns
      // null, the following add, lookup or remove throws ArgumentNullException for the key.
      value = _provider.GetRawValue(value);
      return value;
    }

    #endregion

    #region IClassBoundObject member

    public IMetaClass MetaClass
    {
      get { return _metaClass; }
    }
    #endregion

    #region IApplicationBoundObject member

    public Application Application
    {
      get { return _metaClass.Application; }
    }
    #endregion

    public void AddKeyProvider(IValueProvider keyProvider)
    {
      if (keyProvider == null)
      {
        throw new ArgumentNullException("keyProvider");
      }

      _provider.Add(keyProvider);
    }
    private readonly IMetaClass _metaClass;
    private Hashtable _entries;
    private CompoundKeyValueProvider _provider;
  }
}
