using System;
using System.Collections;

using Quavito.Collections;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	///  Represents set of objects, identified via a key.
	/// </summary>
	public sealed class Set : Quavito.Collections.Set
	{
		/// <summary>
		/// Every element must be of this type or a derived one; fixed at construction.
		/// </summary>
		private readonly MetaClass _metaClass;

		/// <summary>
		/// Creates a Goma.ReadSet out of the specified collection. Its meta class
		/// is determined by the paramater, all objects of the specified collection
		/// must be compatible to the meta class.
		/// </summary>
		/// <param name="collection">Collection to build Goma.ReadSet from.</param>
		/// <param name="metaClass">
		/// Meta class describing base type of object to be stored in the returned 
		/// Goma.ReadSet.
		/// </param>
		/// <exception cref="Exception">
		/// Thrown if an object of the collection is incompatible to the meta class.
		/// </exception>
		public Set(IEnumerable collection, MetaClass metaClass)
			: this(metaClass)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			// Each element is type-checked in order. The first mismatch throws, and the elements
			// before it stay inserted.
			foreach (object obj in collection)
			{
				if (!_metaClass.Type.IsAssignableFrom(obj.GetType()))
				{
					throw new Exception(
						ExceptionType.Usage, 1,
						"Invalid value in collection during create Goma.ReadSet."
					);
				}
				// Calls the base Insert directly because the type check has just been done.
				base.Insert(obj);
			}
		}

		/// <summary>
		/// Creates an empty Goma.ReadSet based on a bunch of references to
		/// transients or persistent objects. The order of insertion defines its 
		/// position within the returned set.
		/// </summary>
		/// <param name="metaClass">Meta class of the objects to be stored within the Goma.ReadSet.</param>
		public Set(MetaClass metaClass)
		{
			// A set always has a meta class; its type is what Insert checks against.
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}
			_metaClass = metaClass;
		}

		/// <summary>
		/// Creates a Goma.ReadSet with containing only those object associated
		/// with given relation for the given transaction.
		/// </summary>
		/// <param name="relation"></param>
		public Set(InstanceRelation relation)
		{
			if (relation == null)
			{
				throw new ArgumentNullException("relation");
			}
			// The meta class comes from the relation's query, so it must be set before Refresh
			// loads the related objects.
			_metaClass = relation.Query.MetaClass;
			Refresh(relation);
		}

		/// <summary>
		/// Inserts an object at the end of the set.
		/// </summary>
		/// <param name="value">Object to be stored.</param>
		public override void Insert(object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			// IsAssignableFrom accepts the meta class's type and any subclass of it.
			if (!_metaClass.Type.IsAssignableFrom(value.GetType()))
			{
				throw new Exception(
					ExceptionType.Usage, 1, 
					"Can not insert value. It is not of meta-class' or derived type."
				);
			}
			base.Insert(value);
		}

		/// <summary>
		/// Object effectively representing meta class used to create
		/// Goma.ReadSet. Meta class determines type of which all objects in the
		/// set are compatible to. It is intended to present meta data used by
		/// database framework to administrate Goma.ReadSet since as Goma.ReadSet implements IList
		/// as much Goma features all of its content are written to or read from.
		/// </summary>
		public MetaClass MetaClass
		{
			get { return _metaClass; }
		}
	}
}
