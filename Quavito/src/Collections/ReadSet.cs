#region Using Directives

using System;
using System.Collections;

#endregion Using Directives

namespace Quavito.Collections {
	/// <summary>
	/// Provides a base implementation representing a read-only set, that is, a mathematical
	/// set of object instances.
	/// </summary>
	/// <remarks>
	/// This implementation examines by reference identity rather than by member-wise equality.
	/// This is based on requirements to traverse the static model representation in the early
	/// versions of the system.  That is, it is not possible to have the same classifier appear more
	/// than once in the list of children for any given node in the static model structure.
	/// </remarks>
	public class ReadSet : IReadSet, ICloneable {

		/// <summary>
		/// Builds up a read-only set of object instances
		/// </summary>
		/// <param name="source">A collection of object instances</param>
		public ReadSet(IEnumerable source) {
			// A null source is rejected here; an empty source yields an empty set.
			if (source == null) {
				throw new ArgumentNullException("source");
			}

			// Both stores must be created before Refresh, which clears and refills them through
			// Insert so duplicates are dropped.
			_hashTable = new System.Collections.Hashtable();
			_arrayList = new ArrayList();
			this.Refresh(source);
		}

		/// <summary>
		/// Creates a read-only set of object instances
		/// </summary>
		public ReadSet() {
			_hashTable = new System.Collections.Hashtable();
			_arrayList = new ArrayList();
		}

		/// <summary>
		/// Creates a read-only set of object instances that initially contains elements copied from a source set.
		/// </summary>
		/// <param name="source">The source read set from which to copy elements</param>
		protected ReadSet(ReadSet source) {
			if (source == null) {
				throw new ArgumentNullException("source");
			}
			// Shallow copies: the clone gets its own table and list but shares the element
			// instances.
			_hashTable = (Hashtable)source._hashTable.Clone();
			_arrayList = (ArrayList)source._arrayList.Clone();
		}

		/// <summary>
		/// Creates a read-only set of object instances that initially contains elements copied from a source hash table.
		/// </summary>
		/// <remarks>
		/// This constructor has been designed so that a new set can be created directly around the hash table
		/// without cloning the hash table after performing functions such as union, intersection, and minus on
		/// two read sets.  At the moment this cannot be invoked publicly since this entire concept could change.
		/// </remarks>
		/// <param name="hashTable">The source read set from which to copy elements</param>
		private ReadSet(Hashtable hashTable) {
			if (hashTable == null) {
				throw new ArgumentNullException("hashTable");
			}
			// The table is adopted, not copied, so callers must hand over a table nothing else
			// will modify.
			_hashTable = hashTable;
			// List order comes from the table's value order, so sets built here do not keep
			// insertion order.
			_arrayList = new ArrayList(_hashTable.Values);
		}

		/// <summary>
		/// Gets the element of the set at the specified index
		/// </summary>
		public object this[int index] {
			get {
				// Only the upper bound is checked here; a negative index is left to the list,
				// which also throws.
				if (index >= this.Count) {
					throw new ArgumentOutOfRangeException("index");
				}
				return _arrayList[index]; }
		}

		/// <summary>
		/// Gets the first element in this read set
		/// </summary>
		public object Head {
			get {
				object instance = null;
				// An empty set yields null rather than throwing.
				if (this.Count > 0) {
					instance = _arrayList[0];
				}
				return instance;
			}
		}

		/// <summary>
		/// Gets the last element in this read set
		/// </summary>
		public object Tail {
			get {
				object instance = null;
				if (this.Count > 0) {
					instance = _arrayList[this.Count-1];
				}
				return instance;
			}
		}

		/// <summary>
		/// Gets the number of elements contained in the read set collection.
		/// </summary>
		public int Count {
			get { return _arrayList.Count; }
		}

		/// <summary>
		/// Determines whether this read set contains a specific element.
		/// </summary>
		/// <param name="instance">The element to find</param>
		/// <param name="operation">The contains operation type</param>
		public bool Contains(object instance, ContainsType operation) {
			// A null instance is never reported as contained, whatever the operation.
			bool found = false;
			if (instance != null) {
				switch(operation) {
						// Here we are treating the instance as a reference type
					case ContainsType.Identity:
						found = this.ContainsIdentity(instance);
						break;
						// Here we are treating the instance as a value type
					case ContainsType.Equality:
						found = this.ContainsEquality(instance); 
						break;
				}
			}
			return found;
		}

		/// <summary>
		/// Determines whether this read set contains the specific element by object identity.
		/// </summary>
		/// <param name="instance">The element to find</param>
		protected virtual bool ContainsIdentity(object instance) {
			// The table lookup uses the key's Equals and hash code; the reference check then
			// requires the stored element to be this very instance.
			object target = _hashTable[instance];
			return object.ReferenceEquals(instance, target);
		}

		/// <summary>
		/// Determines whether this read set contains the specific element by value identity.
		/// </summary>
		/// <param name="instance">The element to find</param>
		protected virtual bool ContainsEquality(object instance) {
			bool found = false;
			// Linear scan, so equality lookup costs grows with the set size.
			foreach(object element in _arrayList) {
				found = element.Equals(instance);
				if (found) {
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Determines whether this read set contains a specific element.
		/// </summary>
		/// <param name="instance">The element to find</param>
		public bool Contains(object instance) {
			return this.Contains(instance, ContainsType.Identity);
		}

		/// <summary>
		/// Determines the index of a specific item in the read set.
		/// </summary>
		/// <param name="instance">The element to find</param>
		public int IndexOf(object instance) {
			int itemIndex = -1;
			if (instance != null) {
				// This uses Equals, unlike Contains, which uses identity.
				itemIndex = _arrayList.IndexOf(instance);
			}
			return itemIndex;
		}

		/// <summary>
		/// Creates a union of this read set with another read set. 
		/// </summary>
		/// <param name="collection">A collection of elements to include in the union</param>
		/// <returns>The union of this collection and the specified collection</returns>
		public IReadSet Union(IEnumerable collection) {
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			// The union works on a copy of the table so this set is left unchanged; assigning by
			// key collapses duplicates.
			Hashtable hashTable = (Hashtable)_hashTable.Clone();
			foreach(object instance in collection) {
				hashTable[instance] = instance;
			}
			return new ReadSet(hashTable);
		}

		/// <summary>
		/// Creates a union of this read set with another read set. 
		/// </summary>
		/// <param name="collection">The read set collection to find a union between the two collections</param>
		/// <returns>The union of this set and the specified set</returns>
		public IReadSet Union(IReadSet collection) {
			return this.Union((IEnumerable)collection);
		}

		/// <summary>
		/// Creates an intersection of this read set with a collection. 
		/// </summary>
		/// <param name="collection">A collection of elements to include in the intersection</param>
		/// <returns>The intersection set of this set and the specified set</returns>
		public IReadSet Intersection(IEnumerable collection) {
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			// Order follows the argument collection, and Insert in the new set drops any
			// duplicates it holds.
			ArrayList arrayList = new ArrayList(this.Count);
			foreach(object instance in collection) {
				// Membership here is by table key, meaning Equals and hash code, not by identity.
				if (_hashTable.ContainsKey(instance)) {
					arrayList.Add(instance);
				}
			}
			return new ReadSet(arrayList);
		}

		/// <summary>
		/// Creates an intersection of this read set with another read set. 
		/// </summary>
		/// <param name="collection">The read set to determine the intersection between</param>
		/// <returns>The intersection set of this set and the specified set</returns>
		public IReadSet Intersection(IReadSet collection) {
			return this.Intersection((IEnumerable)collection);
		}

		/// <summary>
		/// Returns a read only set containing the elements of this set minus the elements of 
		/// the specified collection
		/// </summary>
		/// <param name="collection">The collection of elements to remove</param>
		/// <returns>A read only set of remaining elements</returns>
		public IReadSet Minus(IEnumerable collection) {
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			// Removing a key that is absent has no effect.
			Hashtable hashTable = (Hashtable)_hashTable.Clone();
			foreach(object instance in collection) {
				hashTable.Remove(instance);
			}
			return new ReadSet(hashTable);			
		}

		/// <summary>
		/// Returns a read only set containing the elements of this set minus the elements of 
		/// the specified read set
		/// </summary>
		/// <param name="collection">The read set of elements to remove</param>
		/// <returns>A read only set of remaining elements</returns>
		public IReadSet Minus(IReadSet collection) {
			return this.Minus((IEnumerable)collection);
		}

		/// <summary>
		/// Sorts the read set with the specified comparer
		/// </summary>
		/// <param name="comparer">The comparer specifying the sort algorithm</param>
		public IReadSet Sort(IComparer comparer) {
			if (comparer == null) {
				throw new ArgumentNullException("comparer");
			}
			// Sorting a copy leaves this set's order unchanged; the result type comes from the
			// overridable factory.
			ArrayList arrayList = (ArrayList)_arrayList.Clone();
			arrayList.Sort(comparer);
			return this.CreateSortedSet(arrayList, comparer);
		}

		/// <summary>
		/// Sorts the read set with the default comparer
		/// </summary>
		public IReadSet Sort() {
			ArrayList arrayList = (ArrayList)_arrayList.Clone();
			// With no comparer every element must implement IComparable or the sort throws.
			arrayList.Sort();
			return this.CreateSortedSet(arrayList);
		}
		
		public virtual IReadSet Clone() {
			return new ReadSet(this);
		}

		/// <summary>
		/// Returns the underlying array, which contains the read set
		/// </summary>
		/// <param name="elementType">The type of each element in the array</param>
		public System.Array ToArray(System.Type elementType) {
			if (elementType == null) {
				throw new ArgumentNullException("elementType");
			}
			return _arrayList.ToArray(elementType);
		}

		public virtual IEnumerator GetEnumerator() {
			return _arrayList.GetEnumerator();
		}

		#region ICloneable Members

		object ICloneable.Clone() {
			return this.Clone();
		}

		#endregion ICloneable Members

		#region ICollection Members

		public bool IsSynchronized {
			get { return _arrayList.IsSynchronized; }
		}

		public void CopyTo(System.Array array, int index) {
			_arrayList.CopyTo(array, index);
		}
		#endregion

		#region ICollection Members

		public object SyncRoot {
			get { return _arrayList.SyncRoot; }
		}

		#endregion ICollection Members

		#region Package Members

		/// <summary>
		/// Clears the read set
		/// </summary>
		protected void Clear() {
			// Fresh instances replace the old ones, so a table adopted from elsewhere is not
			// cleared.
			_arrayList = new ArrayList();
			_hashTable = new Hashtable();
		}

		/// <summary>
		/// Inserts a single element into the read set
		/// </summary>
		/// <param name="value">The element in the read set to add</param>
		protected void Insert(object value) {
			if (value == null) {
				throw new ArgumentNullException("value");
			}
			// Key check, so an equal but distinct instance whose key already exists is dropped
			// and both stores keep the first instance.
			if (! _hashTable.ContainsKey(value)) {
				_hashTable[value] = value;
				_arrayList.Add(value);
			}
		}

		/// <summary>
		/// Removes a single element to the read set
		/// </summary>
		/// <param name="value">The element in the read set to remove</param>
		protected void Remove(object value) {
			if (value == null) {
				throw new ArgumentNullException("value");
			}
			// The list removes by Equals, the table by key, so both stores drop the matching
			// element.
			_arrayList.Remove(value);
			_hashTable.Remove(value);
		}

		/// <summary>
		/// Refreshes this read set using the source collection
		/// </summary>
		protected void Refresh(IEnumerable collection) {
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			// Refresh replaces the contents entirely; duplicates in the source are kept once.
			this.Clear();
			foreach(object element in collection) {
				this.Insert(element);
			}
		}

		/// <summary>
		/// Creates a sorted read set from the collection using the default comparer
		/// </summary>
		/// <param name="source">The source collection of objects to sort with default sort algorithm</param>
		/// <returns>The sorted read set</returns>
		protected virtual IReadSet CreateSortedSet(IEnumerable source) {
			return new SortedReadSet(source);
		}

		/// <summary>
		/// Creates a sorted read set from the collection using the supplied comparer
		/// </summary>
		/// <param name="source">The source collection of objects to sort</param>
		/// <param name="comparer">The comparer defining the sort algorithm</param>
		/// <returns>The sorted read set</returns>
		protected virtual IReadSet CreateSortedSet(IEnumerable source, IComparer comparer) {
			return new SortedReadSet(source, comparer);
		}

		#endregion Package Members

		private Hashtable _hashTable = null;
		private ArrayList _arrayList = null;
	}
}
