/*
 * Extends the collections ReadSet so it also remembers the meta class of its elements. It can
 * start empty, be filled from a collection whose every element must match that class's type, or be
 * filled from an InstanceRelation whose query supplies the meta class.
 */
using System.Collections;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Services.Exceptions;
using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence {
  public sealed class ReadSet : Quavito.Collections.ReadSet {
    readonly MetaClass _metaClass;


    public ReadSet(IEnumerable collection, MetaClass metaClass) : this(metaClass) {
      if (collection == null) {
        throw new System.ArgumentNullException("collection");
      }
    
      //verify if all object types belongs to specific meta class
      foreach (object o in collection) {
        // Each element is checked before it is inserted; the first whose type is not assignable to
        // the meta class's type aborts construction with an exception.
        if (_metaClass.Type.IsAssignableFrom(o.GetType()) == false) {
          throw new Exception(ExceptionType.INVALID_PARAM, 1, "Invalid value in collection during create Goma.ReadSet.");   
        }
        Insert(o);
      }
    }

    public ReadSet(MetaClass metaClass) {
      if (metaClass == null) {
        throw new System.ArgumentNullException("metaClass");
      }
      _metaClass = metaClass;
    }

    public ReadSet(InstanceRelation relation) {
      if (relation == null) {
        throw new System.ArgumentNullException("relation");
      }      
      _metaClass = relation.Query.MetaClass;
      Refresh(relation);
    }

    public MetaClass MetaClass {
      get { return _metaClass; }
    }
  }
}
