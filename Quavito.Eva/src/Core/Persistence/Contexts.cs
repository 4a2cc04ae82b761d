using System;
using System.Collections;

namespace Quavito.Eva.Core.Persistence
{
  /// <summary>
  /// This class is used to manage a collection of contexts.
  /// </summary>
  public class Contexts : IEnumerable
  {
    #region IEnumerable members

    /// <summary>
    /// This function returns an enumerator that could be used to enumerate
    /// the contexts.
    /// </summary>
    /// <returns>The enumerator.</returns>
    public IEnumerator GetEnumerator()
    {
      // Enumerates the contexts in hash table order, not in the order they were attached.
      return _contexts.Values.GetEnumerator();
    }
    #endregion

    #region public properties
    /// <summary>
    /// This function is used to retrieve a Context by name.
    /// </summary>
    /// <value>The specified context or null if no context with that
    /// name exist.</value>
    public Context this[String contextName]
    {
      get
      {
        // A name that is not attached gives null, not an exception.
        return _contexts[contextName] as Context;
      }
    }
    #endregion

    #region Constructor
    public Contexts()
    {
    }
    #endregion

    #region internal methods
    /// <summary>
    /// Remove a Context. This function will throw an exception if no context with
    /// the given name is attached.
    /// 
    /// This is an internal function, no one should need it.
    /// </summary>
    /// <param name="context">The context to remove.</param>
    internal void Detach(Context context)
    {
      // Uses the context's current name as the key, so a context whose name changed after Attach
      // would not be found here.
      if (!_contexts.Contains(context.Name))
      {
        throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.PreConditionFails,
          "Try to remove a not attached context named '" + context.Name + "'.");
      }
      _contexts.Remove(context.Name);
    }

    /// <summary>
    /// Add a Context. This function will throw an exception if a context with
    /// the given context name is already attached.
    /// 
    /// This is an internal function, no one should need it.
    /// </summary>
    /// <param name="context">The context to attach.</param>
    internal void Attach(Context context)
    {
      // Names are unique. A second context with the same name is rejected, not replaced.
      if (_contexts.Contains(context.Name))
      {
        throw new Quavito.Services.Exceptions.Exception(
          Quavito.Services.Exceptions.ExceptionType.PreConditionFails,
          "A context named '" + context.Name + "' is already attached.");
      }
      _contexts[context.Name] = context;
    }

    /// <summary>
    /// return the numbre of contexts.
    /// </summary>
    internal int Count
    {
      get
      {
        return _contexts.Count;
      }
    }

    #endregion

    #region private members
    private Hashtable _contexts = new Hashtable();
    #endregion
  }
}
