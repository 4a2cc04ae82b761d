#region Using Directives

using System;
using System.Collections;

#endregion Using Directives

namespace Quavito.Collections {
	/// <summary>
	/// Provides a base implementation representing a set, that is, a mathematical
	/// set of object instances.
	/// </summary>
	/// <remarks>
	/// This implementation examines by reference identity rather than by member-wise equality.
	/// This is based on requirements to traverse the static model representation in the early
	/// versions of the system.  That is, it is not possible to have the same classifier appear more
	/// than once in the list of children for any given node in the static model structure.
	/// </remarks>
	public class Set : ReadSet, ISet {

		/// <summary>
		/// Builds up a set of object instances
		/// </summary>
		/// <param name="source">A collection of object instances</param>
		public Set(IEnumerable source) : base(source) {
		}

		/// <summary>
		/// Creates a set of object instances
		/// </summary>
		public Set() : base() {
		}

		/// <summary>
		/// Creates a set of object instances that initially contains elements copied from a source set.
		/// </summary>
		/// <param name="source">The source read set from which to copy elements</param>
		protected Set(ReadSet source) : base(source) {
		}

		/// <summary>
		/// Inserts a range of elements to the this set. No duplicates are inserted.
		/// </summary>
		/// <param name="collection">The set of elements to add to the set</param>
		public void InsertRange(IEnumerable collection) {
			// Inserts one by one, so an Inserted event is raised for each element.
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}
			foreach(object instance in collection) {
				// Calls the virtual Insert, so overrides and events apply to every element.
				this.Insert(instance);
			}
		}

		/// <summary>
		/// Inserts a range of elements to the this set. No duplicates are inserted.
		/// </summary>
		/// <param name="collection">The set of elements to add to the set</param>
		public void InsertRange(IReadSet collection) {
			this.InsertRange((IEnumerable)collection);
		}

		/// <summary>
		/// Inserts an element to this set. No duplicates will be allowed to be added.
		/// </summary>
		/// <param name="value">The set of elements to add to the set</param>
		public virtual void Insert(object value) {
			// The event fires even when the value was already present and nothing changed.
			base.Insert(value);
			this.RaiseInserted(value);
		}

		/// <summary>
		/// Removes a range of elements from this set. No effect if elements are not already contained.
		/// </summary>
		/// <param name="collection">The set of elements to remove from the set</param>
		public void RemoveRange(IEnumerable collection) {
			if(collection == null) {
				throw new ArgumentNullException("collection");
			}
			foreach(object instance in collection) {
				// Each element goes through the virtual Remove, raising Removed even for absent
				// elements.
				this.Remove(instance);
			}
		}

		/// <summary>
		/// Removes a range of elements from this set. No effect if elements are not already contained.
		/// </summary>
		/// <param name="collection">The set of elements to remove from the set</param>
		public void RemoveRange(IReadSet collection) {
			this.RemoveRange((IEnumerable)collection);
		}

		/// <summary>
		/// Removes an element from this set. No effect if element is not present.
		/// </summary>
		/// <param name="value">The element in the read set to remove</param>
		public virtual void Remove(object value) {
			// Removed is raised whether or not the value was in the set.
			base.Remove(value);
			this.RaiseRemoved(value);
		}

		/// <summary>
		/// Sorts the read set with the specified comparer
		/// </summary>
		/// <param name="comparer">The comparer specifying the sort algorithm</param>
		public ISet Sort(IComparer comparer) {
			if (comparer == null) {
				throw new ArgumentNullException("comparer");
			}
			// The copy is taken through enumeration, so the sorted set is independent of this one.
			ArrayList arrayList = new ArrayList(this);
			arrayList.Sort(comparer);
			return new SortedSet(arrayList, comparer);
		}

		/// <summary>
		/// Sorts the read set with the default comparer
		/// </summary>
		public ISet Sort() {
			ArrayList arrayList = new ArrayList(this);
			arrayList.Sort();
			return new SortedSet(arrayList);
		}

		#region IReadSet Members

		/// <summary>
		/// Explicit implementation so clones typed as IReadSet are still Set instances.
		/// </summary>
		IReadSet IReadSet.Clone() {
			return new Set(this);
		}

		public virtual ISet Clone() {
			return new Set(this);
		}

		#endregion IReadSet Members

		#region Events

		public event SetEventHandler Inserted;

		public event SetEventHandler Removed;

		#endregion Events

		#region Package Members

		/// <summary>
		/// Exposes the protected clear publicly; no Removed events are raised for the dropped
		/// elements.
		/// </summary>
		public new void Clear() {
			base.Clear();
		}

		#endregion Package Members

		#region Protected Members

		protected void RaiseInserted(object element) {
			// Reading the field then invoking is not atomic, so a handler removed on another
			// thread between the two steps can still race.
			if (Inserted != null) {
				SetEventArgs args = new SetEventArgs(element);
				Inserted(this, args);
			}
		}

		protected void RaiseRemoved(object element) {
			if (Removed != null) {
				SetEventArgs args = new SetEventArgs(element);
				Removed(this, args);
			}
		}

		#endregion Protected Members

		#region Private Members

		/// <summary>
		/// Creates a sorted set from the collection using the default comparer
		/// </summary>
		/// <param name="source">The source collection of objects to sort with default sort algorithm</param>
		/// <returns>The sorted set</returns>
		protected override IReadSet CreateSortedSet(IEnumerable source) {
			// Overrides keep sorting results mutable by returning SortedSet instead of
			// SortedReadSet.
			return new SortedSet(source);
		}

		/// <summary>
		/// Creates a sorted set from the collection using the supplied comparer
		/// </summary>
		/// <param name="source">The source collection of objects to sort</param>
		/// <param name="comparer">The comparer defining the sort algorithm</param>
		/// <returns>The sorted set</returns>
		protected override IReadSet CreateSortedSet(IEnumerable source, IComparer comparer) {
			return new SortedSet(source, comparer);
		}

		#endregion
	}
}
