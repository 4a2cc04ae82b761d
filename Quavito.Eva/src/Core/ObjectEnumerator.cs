/*
 * Walks a base enumerator and skips elements that the element meta-class reports as deleted.
 * MoveNext keeps advancing until it reaches an element that is not deleted or the base runs out.
 * Current and Reset go straight to the base enumerator, so Current reflects the skipping only
 * after a MoveNext.
 */
namespace Quavito.Eva.Core
{
  using System;
  using System.Collections;

  public class ObjectEnumerator: IEnumerator
  {
    public ObjectEnumerator(IMetaClass elementClass, IEnumerator baseEnumerator)
    {
      if (elementClass == null)
      {
        throw new ArgumentNullException("elementClass");
      }
      if (baseEnumerator == null)
      {
        throw new ArgumentNullException("baseEnumerator");
      }

      _elementClass = elementClass;
      _baseEnumerator = baseEnumerator;
    }

    public ObjectEnumerator(IMetaClass elementClass, IEnumerable baseCollection)
    {
      if (elementClass == null)
      {
        throw new ArgumentNullException("elementClass");
      }
      if (baseCollection == null)
      {
        throw new ArgumentNullException("baseCollection");
      }

      _baseEnumerator = baseCollection.GetEnumerator();
      _elementClass = elementClass;
    }

    #region IEnumerator member

    public void Reset()
    {
      _baseEnumerator.Reset();
    }

    public object Current
    {
      get
      {
        return _baseEnumerator.Current;
      }
    }

    public bool MoveNext()
    {
      bool moveNext = _baseEnumerator.MoveNext();
      if (moveNext)
      {
        object value = _baseEnumerator.Current;
        // A null element reached by the first advance is returned without the deleted check.
        // Elements reached inside the loop are checked even when null. Example: for base items A
        // (deleted) then B, MoveNext checks A, advances to B and returns true with Current B.
        if (value != null)
        {
          while (_elementClass.IsDeleted(value))
          {
            if (!_baseEnumerator.MoveNext())
            {
              // When every remaining element is deleted, the enumeration ends here.
              moveNext = false;
              break;
            }
            value = _baseEnumerator.Current;
          }
        }
      }
      return moveNext;
    }

    #endregion

    public IMetaClass MetaClass
    {
      get { return _elementClass; }
    }

    public IEnumerator BaseEnumerator
    {
      get { return _baseEnumerator; }
    }
    private readonly IEnumerator _baseEnumerator;
    private readonly IMetaClass _elementClass;
  }
}
