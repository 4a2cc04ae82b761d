namespace Quavito.Collections
{
	using System;
	using System.Collections;
	
    /// <summary>
    /// A read-only set of objects with an underlying sorted list. 
    /// Set operations leave the original set untouched and return the resultant values
    /// as a new set. Duplicate values are not allowed.
    /// </summary>
    public class SortedReadSet : IReadSet, ICloneable, ICollection
    {
		#region Fields

        /// <summary>
        /// Holds the sorted set of elements.
        /// </summary>
        private readonly ArrayList _elements;

        /// <summary>
        /// Holds the associated element comparer if present.
        /// </summary>
        private readonly IComparer _comparer;

		#endregion

		#region Constructors

        /// <summary>
        /// Constructor which sets up the collection using a standard <see cref="IComparable"/>
        /// sorting order on the element type with the supplied collection of initial values.
        /// </summary>
        /// <param name="source">The collection of initial values.</param>
        /// <param name="comparer">The <see cref="IComparer"/> used to sort the collection.</param>
        /// <exception cref="ArgumentNullException">If either parameter is <c>null</c>.</exception>
        public SortedReadSet( IEnumerable source, IComparer comparer ) : this( source )
        {
            // The base constructor has already filled the elements while _comparer was still
            // null, so they are sorted below once this comparer is set.
            if ( comparer == null )
                throw new ArgumentNullException( "comparer" );

            _comparer = comparer;
            _elements.Sort( _comparer );
        }
    
        /// <summary>
        /// Constructor which sets up the collection using a standard <see cref="IComparable"/>
        /// sorting order on the element type with the supplied collection of initial values.
        /// </summary>
        /// <param name="source">The collection of initial values.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public SortedReadSet( IEnumerable source )
        {
            if ( source == null )
                throw new ArgumentNullException( "source" );

            _elements = new ArrayList();
            // _comparer is still null at this point, so Refresh copies without sorting.
            Refresh( source );
        }

        /// <summary>
        /// Constructor which sets up the empty collection using the supplied sorting order.
        /// </summary>
        /// <param name="comparer">The <see cref="IComparer"/> used to sort the collection.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public SortedReadSet( IComparer comparer ) : this()
        {
            if ( comparer == null )
                throw new ArgumentNullException( "comparer" );

            _comparer = comparer;
        }

        /// <summary>
        /// Default constructor which sets up a new collection using a standard <see cref="IComparable"/>
        /// order on the element type.
        /// </summary>
        public SortedReadSet()
        {
            _elements = new ArrayList();
        }

        /// <summary>
        /// A constructor that accepts an existing list of objects and an associated
        /// element comparison object.
        /// </summary>
        /// <param name="elements">The list to use internally.</param>
        /// <param name="comparer">The <see cref="IComparer"/> used to sort the collection.</param>
        /// <exception cref="ArgumentNullException">If either parameter is <c>null</c>.</exception>
        protected internal SortedReadSet( ArrayList elements, IComparer comparer ) : this( elements )
        {
            if ( comparer == null )
                throw new ArgumentNullException( "comparer" );

            _comparer = comparer;
        }

        /// <summary>
        /// A constructor that accepts an existing list of objects.
        /// </summary>
        /// <param name="elements">The list to use internally.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        protected internal SortedReadSet( ArrayList elements )
        {
            if ( elements == null )
                throw new ArgumentNullException( "elements" );

            // The list is adopted as it is, not copied, so later changes by the caller show up in
            // this set. Its order and uniqueness are taken on trust.
            _elements = elements;
        }

        /// <summary>
        /// Internal constructor used to copy sorted collections.
        /// </summary>
        /// <param name="source">The collection to copy.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        protected SortedReadSet( SortedReadSet source )
        {
            if ( source == null )
                throw new ArgumentNullException( "source" );

            // This is a shallow copy: the two sets share element instances but not the list.
            _elements = ( ArrayList ) source._elements.Clone();
            _comparer = source._comparer;
        }

		#endregion

		#region Properties

        /// <summary>
        /// The associated <see cref="IComparer"/>.
        /// </summary>
        public IComparer Comparer{ get{ return _comparer; }}

		#endregion

		#region Methods

        /// <summary>
        /// Returns the object at specified index.
        /// </summary>
        /// <param name="index">Index of the object being requested.</param>
        /// <returns>The object at the requested index.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If the index is out of bounds</exception> 
        public object this[ int index ]{ get{ return _elements[ index ]; }}

        /// <summary>
        /// Returns the first element of the collection.
        /// </summary>
        /// <returns>Head element or <c>null</c> if none exist.</returns>
        public object Head
        {
			get
			{
				object head = null;

				// An empty set returns null, which cannot be told apart from a stored null
				// element.
				if (Count > 0)
				{                       
					head = _elements[0];
				}

				return head;
			}
        }

        /// <summary>
        /// Returns the last element of the collection.
        /// </summary>
        /// <returns>Tail element or <c>null</c> if none exist.</returns>
        public object Tail
		{
			get
			{
				object tail = null;

				if (Count > 0)
				{                       
					tail = _elements[Count-1];
				}

				return tail;
			}
        }

        /// <summary>
        /// The number of elements of the collection.
        /// </summary>
        /// <returns>Number of elements.</returns>
        public int Count
        {
			get{ return _elements.Count; }
        }

        /// <summary>
        /// Check for object instance by either Identity(default) or Equality in the collection.
        /// </summary>
        /// <param name="instance">Object instance to find.</param>
        /// <param name="operation">Indicates either Identity or Equality in containment determination.</param>
        /// <returns><c>true</c> if the instance is in the collection, <c>false</c> otherwise.</returns>
        public bool Contains( object instance, ContainsType operation )
        {
            bool result = false;
			
            // A null instance is always reported as absent, whatever the operation.
            if ( instance != null )
            {
                switch ( operation )
                {
                    case ContainsType.Identity :
                        result = ContainsIdentity( instance );
                        break;
                    case ContainsType.Equality :
                        result = ContainsEquality( instance );
                        break;
                }
            }
			
            return result;
        }

        /// <summary>
        /// The internal method in containment determination by object identity.
        /// </summary>
        /// <param name="instance">The object to find.</param>
        /// <returns><c>true</c> if the instance is in the collection, <c>false</c> otherwise.</returns>
        protected virtual bool ContainsIdentity( object instance )
        {
            bool result = false;
			
            // check each object in the collection for identity
            foreach ( object value in _elements )
            {
                result = object.ReferenceEquals( instance , value );
				
                if ( result )
                {
                    break;
                }
            }
			
            return result;
        }

        /// <summary>
        /// The internal method in containment determination by object equality.
        /// </summary>
        /// <param name="instance">The object to find.</param>
        /// <returns><c>true</c> if the instance is in the collection, <c>false</c> otherwise.</returns>
        protected virtual bool ContainsEquality( object instance )
        {
            bool result = false;
			
            // check each object in the collection for equality
            foreach ( object value in _elements )
            {
                // This calls Equals on each stored element, so a stored null would throw
                // NullReferenceException here.
                result = value.Equals( instance );
				
                if ( result )
                {
                    break;
                }
            }
			
            return result;
        }

        /// <summary>
        /// Check for object instance by identity in the collection.
        /// </summary>
        /// <param name="instance">Object instance to find by identity.</param>
        /// <returns><c>true</c> if the instance is in the collection, <c>false</c> otherwise.</returns>
        public bool Contains( object instance )
        {
            return Contains( instance , ContainsType.Identity );
        }

        /// <summary>
        /// For object instance, report index of identical match.
        /// </summary>
        /// <param name="value">Element for which the index is to be resolved.</param>
        /// <returns>Index of a matching element by identity comparison or -1 if element is not found.</returns>
        public int IndexOf( object value )
        {
            // ArrayList.IndexOf uses Equals, not reference identity, despite what the summary
            // says.
            return _elements.IndexOf( value );
        }

        /// <summary>
        /// Returns a new read set that is the union of this read set and another read set.
        /// (i.e. combining them)
        /// </summary>
        /// <param name="collection">Collection to union with this collection.</param>
        /// <returns>New read set that is the union of both read sets.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Union( IEnumerable collection )
        {
			if (collection == null)
				throw new ArgumentNullException("collection");

	        ArrayList newset = (ArrayList)_elements.Clone();
	        // newset is checked by equality, so equal objects and repeats within the argument
	        // are added only once.
	        foreach (object o in collection)
	        {
                // Add only objects that don't appear to be in this collection.
                if (!newset.Contains(o))
                    newset.Add(o);
            }

            // Sort before assigning to new collection.
	        if (_comparer!=null)
                newset.Sort(_comparer);

            return _comparer == null ? new SortedReadSet(newset) : new SortedReadSet(newset, _comparer);
        }

        /// <summary>
        /// Returns a new read set that is the union of this read set and another read set.
        /// (i.e. combining them)
        /// </summary>
        /// <param name="collection">Collection to union with this collection.</param>
        /// <returns>New read set that is the union of both read sets.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Union( IReadSet collection )
        {
            return Union( (IEnumerable) collection );
        }

        /// <summary>
        /// Returns a new read set that is the intersection of this read set and another read set.
        /// (i.e. shared objects only)
        /// </summary>
        /// <param name="collection">Collection to intersect with this collection.</param>
        /// <returns>New read set that is the intersection of both read sets.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Intersection( IEnumerable collection )
        {
			if (collection == null)
				throw new ArgumentNullException("collection");

            ArrayList newset = new ArrayList(Count);
            // The result is re-sorted when a comparer is present. Repeats in the argument are
            // added only once.
            foreach( object o in collection )
            {
                // Add objects that appear to be in this collection.
                if ( Contains( o ) && !newset.Contains( o ) )
                    newset.Add( o );
            }
            if (_comparer!=null)
                newset.Sort(_comparer);
            return _comparer == null ? new SortedReadSet(newset) : new SortedReadSet(newset, _comparer);
        }

        /// <summary>
        /// Returns a new read set that is the intersection of this read set and another read set.
        /// (i.e. shared objects only)
        /// </summary>
        /// <param name="collection">Collection to intersect with this collection.</param>
        /// <returns>New read set that is the intersection of both read sets.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Intersection( IReadSet collection )
        {
            return Intersection( (IEnumerable) collection );
        }

        /// <summary>
        /// Returns a new set that consists of all the objects in this set 
        /// minus any that also occur in the supplied <code>collection</code>.
        /// </summary>
        /// <param name="collection">A collection of objects to remove from this set.</param>
        /// <returns>The new set.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Minus( IEnumerable collection )
        {
			if (collection == null)
				throw new ArgumentNullException("collection");

            ArrayList newset = (ArrayList)_elements.Clone();

            foreach (object excluded in collection)
            {
                // Remove uses Equals and removes only the first match, which is enough while the
                // set holds no duplicates.
                newset.Remove(excluded);
			}
			return _comparer == null ? new SortedReadSet(newset) : new SortedReadSet(newset, _comparer);
        }

        /// <summary>
        /// Returns a new set that consists of all the objects in this set 
        /// minus any that also occur in the supplied <code>collection</code>.
        /// </summary>
        /// <param name="collection">A collection of objects to remove from this set.</param>
        /// <returns>The new set.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Minus( IReadSet collection )
        {
            return Minus( (IEnumerable) collection );
        }

        /// <summary>
        /// Returns a new sorted read set consisting of an identical set of 
        /// elements as this set sorted according to the supplied element comparer.
        /// </summary>
        /// <param name="comparer">The object used to sort the newly defined collection..</param>
        /// <returns>The new sorted read set.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public IReadSet Sort( IComparer comparer)
        {
			if (comparer == null)
				throw new ArgumentNullException("comparer");

            ArrayList newset = (ArrayList)_elements.Clone();
            newset.Sort(comparer);
            return new SortedReadSet(newset, comparer);
        }

        /// <summary>
        /// Returns a new sorted read set consisting of an identical set of 
        /// elements as this set sorted according to the element's standard <see cref="IComparable"/> behavior.
        /// </summary>
        /// <returns>The new sorted read set.</returns>
        public IReadSet Sort()
        {
            ArrayList newset = (ArrayList)_elements.Clone();
            // This uses each element's IComparable and throws InvalidOperationException if an
            // element does not implement it.
            newset.Sort();
            return new SortedReadSet(newset);
        }

        /// <summary>
        /// Returns a clone of this sorted read set.
        /// </summary>
        /// <returns>The cloned read set.</returns>
        public IReadSet Clone()
        {
            return new SortedReadSet(this);
        }

        /// <summary>
        /// Copy the contents of the collection into an array of specfied type.
        /// </summary>
        /// <param name="elementType">Type of the destination array elements.</param>
        /// <returns>Array containing the collection elements.</returns>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        public Array ToArray( Type elementType )
        {
			if (elementType == null)
				throw new ArgumentNullException("elementType");

            return _elements.ToArray( elementType );
        }

        /// <summary>
        /// Returns a strongly-typed, collection specific enumerator for the elements in this collection.
        /// </summary>
        /// <returns>The enumerator for this collection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
			return _elements.GetEnumerator();
        }

				#region ICloneable Implementation

        /// <summary>
        /// Clone the collection.
        /// </summary>
        /// <returns>Object copy.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

				#endregion
			
				#region ICollection Implementation

        /// <summary>
        /// Is the collection thread-safe.
        /// </summary>
        /// <returns><c>true</c> if thread-safe.</returns>
        public bool IsSynchronized
        {
			get{ return _elements.IsSynchronized; }
        }

        /// <summary>
        /// Copy the collection to a typed array starting at the specified index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The index in the destination array to begin copying.</param>
        /// <exception cref="ArgumentNullException">If any of the parameters are <c>null</c>.</exception>
	    public void CopyTo(System.Array array, int index)
	    {
			_elements.CopyTo(array, index);
	    }    

        /// <summary>
        /// Returns a synchronized view of the collection.
        /// </summary>
        /// <returns>Synchronized view if supported, otherwise nothing.</returns>
        public object SyncRoot
        {
			 get{ return _elements.SyncRoot; }
		}

				#endregion

		#endregion
		
		#region Write Set

        /// <summary>
        /// Insert a value into the sorted list ensuring no duplicates.
        /// </summary>
        /// <param name="value">The element being inserted.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        protected void Insert( object value )
        {
			if (value == null)
				throw new ArgumentNullException("value");

            // The duplicate check is by equality, so an equal but distinct object is not
            // inserted.
            if ( !_elements.Contains( value ))
            {
	            if (_comparer != null)
	            {
                    // The complement of a negative BinarySearch result is the insertion point. For
                    // example, -3 becomes 2, which keeps the list sorted.
                    int index = _elements.BinarySearch(value, _comparer);
                    if (index < 0) index = ~index;
                    _elements.Insert(index, value);
	            }
	            else
	            {
		            // Without a comparer, the elements' own IComparable order is kept.
		            int index = _elements.BinarySearch(value);
		            if (index < 0) index = ~index;
		            _elements.Insert(index, value);
	            }
            }
        }

        /// <summary>
        /// Remove a value from the sorted list.
        /// </summary>
        /// <param name="value">The element being removed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        protected void Remove( object value )
        {
			if (value == null)
				throw new ArgumentNullException("value");

			_elements.Remove(value);
        }

        /// <summary>
        /// Clear the collection of all elements.
        /// </summary>
        protected void Clear()
        {
			_elements.Clear(); 
        }

        /// <summary>
        /// Copy the contents of a list of objects into the collection.
        /// </summary>
        /// <param name="collection">Collection to refresh this collection's contents with.</param>
        /// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
        protected void Refresh( IEnumerable collection )
        {
			if (collection == null)
				throw new ArgumentNullException("collection");

            // Existing contents are replaced, not merged. Elements equal to one already copied
            // are skipped.
            _elements.Clear();
			foreach (object o in collection)
			{
				if (!_elements.Contains(o))
					_elements.Add(o);
			}
		
			if (_comparer!=null)
                _elements.Sort(_comparer);
        }

		#endregion
    }
}
