/*
 * Fetches a field's value set only on first use. Each member of the set interface checks whether
 * the backing set is loaded, calls Load when it is not, and then forwards the call to that set.
 * Load invokes the field's value-set method on the stored instance by reflection. It puts an empty
 * ReadSet in place of a null result, and rethrows the invoked method's own exception instead of
 * the reflection wrapper. After a successful load the backing set is kept and never fetched again.
 */
namespace Quavito.Eva.Core
{
	using System;
	using System.Collections;
	using System.Reflection;
	using Quavito.Collections;

	public class DynamicValueSet: IValueSet
	{
		public DynamicValueSet(BaseMetaField metaField, object instance)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			_metaField = metaField;
			_instance = instance;
		}

		#region IValueSet member

		public Application Application
		{
			get { return _metaField.Application; }
		}

		public Type Type
		{
			get
			{
				// Type chooses the element type in this order: the meta-class type when the loaded
				// set is an object set, then the relationship target type for relationship fields,
				// then the field's own type. Loading first lets the object-set check see the real
				// set.
				if (_valueSet == null)
				{
					Load();
				}
				IObjectSet objectSet = _valueSet as IObjectSet;
				if (objectSet != null)
				{
					return objectSet.MetaClass.Type;
				}
				if (_metaField.IsRelationship)
				{
					return _metaField.Relationship.TargetType;
				}
				return _metaField.Type;
			}
		}

		#region Collection

		public object this[int index]
		{
			get
			{
				if (_valueSet == null)
				{
					Load();
				}
				return _valueSet[index];
			}
		}

		public object Head
		{
			get
			{
				object head = null;
				// Head and Tail return null for an empty set rather than throwing, and reading
				// Count here triggers the load.
				if (Count > 0)
				{
					head = this[0];
				}
				return head;
			}
		}

		public object Tail
		{
			get
			{
				object tail = null;
				if (Count > 0)
				{
					// For three elements Count is 3, so Tail reads index 2.
					tail = this[Count - 1];
				}
				return tail;
			}
		}

		public IReadSet Minus(IReadSet collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Minus(collection);
		}

		public IReadSet Minus(IEnumerable collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Minus(collection);
		}

		public IReadSet Clone()
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Clone();
		}

		public IReadSet Sort(IComparer comparer)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Sort(comparer);
		}

		public IReadSet Sort()
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Sort();
		}

		public IReadSet Union(IReadSet collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Union(collection);
		}

		public IReadSet Union(IEnumerable collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Union(collection);
		}

		public IReadSet Intersection(IReadSet collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Intersection(collection);
		}

		public IReadSet Intersection(IEnumerable collection)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Intersection(collection);
		}

		public bool Contains(object instance, ContainsType operation)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Contains(instance, operation);
		}

		public bool Contains(object instance)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.Contains(instance);
		}

		public int IndexOf(object value)
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.IndexOf(value);
		}

		public Array ToArray(Type elementType)
		{
			if (elementType == null)
			{
				throw new ArgumentNullException("elementType");
			}

			// The ArrayList is filled from this wrapper, which loads the backing set. If an
			// element cannot be stored as elementType, the ArrayList conversion throws.
			ArrayList list = new ArrayList(this);
			return list.ToArray(elementType);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public bool IsSynchronized
		{
			get
			{
				if (_valueSet == null)
				{
					Load();
				}
				return _valueSet.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				if (_valueSet == null)
				{
					Load();
				}
				return _valueSet.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			if (_valueSet == null)
			{
				Load();
			}
			_valueSet.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				if (_valueSet == null)
				{
					Load();
				}
				return _valueSet.SyncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			if (_valueSet == null)
			{
				Load();
			}
			return _valueSet.GetEnumerator();
		}

		public IReadSet GetValues()
		{
			if (_valueSet == null)
			{
				Load();
			}
			// GetValues returns the backing set itself rather than a copy, so callers share it
			// with this wrapper.
			return _valueSet;
		}

		#endregion

		#endregion

		private void Load()
		{
			try
			{
				// The value-set method takes no arguments. When the call throws, the field is
				// never assigned, so the next member access tries the load again.
				_valueSet = (IReadSet) _metaField.ValueSetMethod.Invoke(_instance, null);
				if (_valueSet == null)
				{
					// A null result becomes an empty ReadSet, so the forwarding members never see
					// a null backing set.
					_valueSet = new ReadSet();
				}
			}
			catch (TargetInvocationException exception)
			{
				// Reflection wraps whatever the invoked method throws. The inner exception is
				// rethrown after SetInnerStackTrace is applied to the wrapper. The wrapper itself
				// is rethrown only when it carries no inner exception.
				if (exception.InnerException != null)
				{
					ExceptionServices.SetInnerStackTrace(exception);
					throw exception.InnerException;
				}
				throw;
			}
		}

		readonly BaseMetaField _metaField;
		readonly object _instance;

		/// <summary>
		/// Null until the first successful Load, and never null after it.
		/// </summary>
		IReadSet _valueSet = null;
	}
}
