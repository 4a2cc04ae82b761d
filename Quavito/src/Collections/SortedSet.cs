namespace Quavito.Collections
{
    using System;
    using System.Collections;

    /// <summary>
    /// A collection of objects with an underlying sorted list. Duplicate elements are not allowed.
    /// </summary>
    public class SortedSet : SortedReadSet, ISet, ICloneable
    {
        #region Constructors
        #region SortedSet()
        /// <summary>
        /// A constructor that creates a SortedSet
        /// containing the elements of the given collection.
        /// Object element types must support IComparable.
        /// </summary>
        /// <param name="source">Source collection for the new set's elements.</param>
        /// <param name="comparer">The IComparer element of the new set.</param>
        public SortedSet(IEnumerable source, IComparer comparer)
                : base(source, comparer)
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// A constructor that creates a SortedSet
        /// containing the elements of the given collection.
        /// Object element types must support IComparable.
        /// </summary>
        /// <param name="source">Source collection for the new set's elements.</param>
        public SortedSet(IEnumerable source)
                : base(source)
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// A constructor that initializes the SortedSet
        /// with the given array list of elements and IComparer map.
        /// Object element types must support IComparable.
        /// </summary>
        /// <param name="source">Initial values of the set's elements.</param>
        /// <param name="comparer">The IComparer element of the new set.</param>
        public SortedSet(ArrayList source, IComparer comparer)
                : base(source, comparer)
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// A constructor that initializes the SortedSet
        /// with the given array list of elements.
        /// Object element types must support IComparable.
        /// </summary>
        /// <param name="source">Initial values of the set's elements.</param>
        public SortedSet(ArrayList source)
                : base(source)
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// A default constructor that initializes the SortedSet 
        /// to an empty collection and default IComparable comparer.
        /// </summary>
        public SortedSet() : base(new ComparableComparer())
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// A constructor that initializes the SortedSet 
        /// to an empty collection and the given IComparer comparer.
        /// </summary>
        /// <param name="comparer">The comparer used to sort the collection values.</param>
        public SortedSet(IComparer comparer) : base(comparer)
        {
        }
        #endregion

        #region SortedSet()
        /// <summary>
        /// An internal constructor that copes the source SortedSet to the current instance.
        /// </summary>
        /// <param name="source">SortedSet to be copied into the current instance.</param>
        protected SortedSet(SortedSet source) : base(source)
        {
        }
        #endregion
        #endregion

        #region Methods
        #region InsertRange()

        /// <summary>
        /// Insert an enumerable range of objects in the collection.
        /// </summary>
        /// <param name="collection"></param>
        public void InsertRange(IEnumerable collection)
        {
            // A null collection is rejected before any element is inserted.
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (object o in collection)
            {
                // Each element goes through the overriding Insert, so Inserted fires once per
                // element, even for elements that were already present and skipped.
                this.Insert(o);
            }
        }

        #region InsertRange()
        /// <summary>
        /// Overloaded method. Insert a readset of objects in this collection.
        /// </summary>
        /// <param name="collection"></param>
        public void InsertRange(IReadSet collection)
        {
            this.InsertRange((IEnumerable)collection);
        }

        #endregion
        #endregion

        /// <summary>
        /// Add an object to the collection and fire event Inserted.
        /// </summary>
        public virtual new void Insert(object value)
        {
            base.Insert(value);

            // Inserted fires even when the value was already present and nothing was added.
            RaiseInserted(value);
        }

        #region RemoveRange()
        /// <summary>
        /// Remove a list of objects in cascade.
        /// </summary>
        /// <param name="collection"></param>
        public void RemoveRange(IEnumerable collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (object o in collection)
            {
                // A null element reaches Remove and throws ArgumentNullException, leaving earlier
                // removals in place.
                this.Remove(o);
            }
        }

        #region RemoveRange()
        /// <summary>
        /// Overloaded RemoveRange for readsetes.
        /// </summary>
        /// <param name="collection"></param>
        public void RemoveRange(IReadSet collection)
        {
            this.RemoveRange((IEnumerable)collection);
        }

        #endregion
        #endregion

        /// <summary>
        /// Remove an object from this collection and fire event Removed.
        /// </summary>
        public virtual new void Remove(object value)
        {
            base.Remove(value);

            // Removed fires even when the value was not in the set.
            RaiseRemoved(value);
        }

        #region Sort()
        /// <summary>
        /// Returns a new sorted read set consisting of an identical set of 
        /// elements as this set sorted according to the supplied element comparer.
        /// </summary>
        /// <param name="comparer">The object used to sort the newly defined collection.</param>
        /// <returns>The new sorted read set.</returns>
        public ISet Sort(IComparer comparer)
        {
			if (comparer == null)
				throw new ArgumentNullException("comparer");

			// The list is copied from this set's enumeration, so the new set does not share
			// storage with this one.
			ArrayList newset = new ArrayList(this);
            newset.Sort(comparer);
            return new SortedSet(newset, comparer);
        }

        /// <summary>
        /// Returns a new sorted read set consisting of an identical set of 
        /// elements as this set sorted according to the element's standard IComparable behavior.
        /// </summary>
        /// <returns>The new sorted read set.</returns>
        public ISet Sort()
        {
            ArrayList newset = new ArrayList(this);
            newset.Sort();
            // The result has no comparer, so later inserts into it keep the elements' own
            // IComparable order.
            return new SortedSet(newset);
        }
        #endregion

        /// <summary>
        /// Clear the collection from any objects.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Clone this set and return a new set with the same properties.
        /// </summary>
        /// <returns></returns>
        public ISet Clone()
        {
            // This copies the elements and shares the comparer, but not the event subscribers.
            return new SortedSet(this);
        }
        #endregion

        #region Events

        #region Inserted
        /// <summary>
        /// Fires when an objects gets inserted into the collection.
        /// </summary>
        public event SetEventHandler Inserted;

        /// <summary>
        /// Helper method to raise inserted event.
        /// </summary>
        protected void RaiseInserted(object element)
        {
            // A handler can be removed between the null test and the call, because the delegate is
            // not copied first.
            if (Inserted != null)
            {
                //used for each invocation, temporary object, fast disposal
                SetEventArgs e = new SetEventArgs(element);
                Inserted(this, e);
            }
		}
        #endregion

        #region Removed
        /// <summary>
        /// Fires when an objects gets removed from this collection.
        /// </summary>
        public event SetEventHandler Removed;

        /// <summary>
        /// Helper method to raise removed event.
        /// </summary>
        protected void RaiseRemoved(object element)
        {
            if (Removed != null)
            {
                //used for each invocation, temporary object, fast disposal
                SetEventArgs e = new SetEventArgs(element);
                Removed(this, e);
            }
        }
        #endregion

        #endregion
    }
}
