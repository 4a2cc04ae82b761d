using System;
using System.Collections;

namespace Quavito.Collections {
	/// <summary>
	/// ContainsType defines how the Set will checked if the given 
	/// instance is member of the set by using Contains.
	/// </summary>
	public enum ContainsType {
	/// <summary>
	/// Identity means the item is checked using Object.ReferenceEquals, 
	/// that means identical references are checked.
	/// </summary>		 
	 Identity = 0,
		/// <summary>
		/// Equality means the item is checked applying ==,
		/// so items with the same value will be recognized as members.
		/// </summary>		 
		Equality = 1
	}
	/// <summary>
	/// IReadSet implements basic operations on a read only collection of 
	/// objects. The collection will not contain doubled items.
	/// </summary>
	public interface IReadSet : ICloneable, ICollection {
		/// <summary>
		/// Gets the element with the given index
		/// </summary>
		object this[int index] {
			// Index order is the set's current order, which Sort can change.
			get;
		}

		/// <summary>
		/// Gets the first element
		/// </summary>
		object Head { 
			// The first element in index order.
			get;
		}
		/// <summary>
		/// Gets the last element
		/// </summary>
		object Tail { 
			// The last element in index order, not the remainder of the set.
			get;
		}

		/// <summary>
		/// Returns true if the object instance is contained in this read only set,
		/// depending on the second argument telling Contains how to compare the instances.
		/// </summary>
		/// <param name="instance">Instance of an object which should be a part of the set.</param>
		/// <param name="operation">Determines the algorithm how object instance will be compared within the set.</param>
		/// <returns>Returns true if object instance was found in the set at least once respective to the second parameter.</returns>
		bool Contains( object instance, ContainsType operation );
		/// <summary>
		/// Returns true if the object instance is contained in the read only set,
		/// uses Equality method of ContainsType to compare the object.
		/// </summary>
		/// <param name="instance">Instance of an object which should be a part of the set.</param>
		/// <returns>Returns true if object instance was found</returns>
		bool Contains( object instance );
		/// <summary>
		/// Gets the index of the value. Returns -1 if the value doesn't exist.
		/// </summary>
		int IndexOf(object instance);

		/// <summary>
		/// Combines the set with another read only set.
		/// </summary>
		IReadSet Union(IEnumerable collection);
		/// <summary>
		/// Combines the set with another read only set.
		/// </summary>
		IReadSet Union(IReadSet collection);
		/// <summary>
		/// Creates a new set which contains only elements contained in this set and the other one.
		/// </summary>
		IReadSet Intersection( IEnumerable collection ); 
		/// <summary>
		/// Creates a new set which contains only elements contained in this set and the other one.
		/// </summary>
		IReadSet Intersection( IReadSet collection ); 
		/// <summary>
		/// Returns a read only set which doesn't contain any element 
		/// that is also in parameter collection. 
		/// </summary>
		IReadSet Minus( IEnumerable collection ); 
		/// <summary>
		/// Returns a read only set which doesn't contain any element 
		/// that is also in parameter collection. 
		/// </summary>
		IReadSet Minus( IReadSet collection ); 

		/// <summary>
		/// Sorts the read only set applying the given comparer. 
		/// It returns a new sorted set, it doesn't change the state of the existing set.
		/// </summary>
		IReadSet Sort( IComparer comparer );
		/// <summary>
		/// Sorts the read only set. It returns a new sorted set, it doesn't change the state of the existing set.
		/// The items are sorted using Comparer.Defaultcomparer.Compare(item1, item2).
		/// The items have to implement IComparer themselfes.
		/// </summary>
		IReadSet Sort();
		/// <summary>
		/// Creates a copy of the set.
		/// </summary>
		new IReadSet Clone();

		/// <summary>
		/// Copies the elements into an array typed as elementType. An element that cannot be stored
		/// in that type is an error.
		/// </summary>
		Array ToArray( Type elementType );
	}

	/// <summary>
	/// Keeps track on a number of objects without doubled references.
	/// </summary>
	public interface ISet : IReadSet {

		/// <summary>
		/// Performs a union with the current set and a other one. 
		/// Adds references of the instances contained in the given collection to this set. 
		/// Doubled references will be ignored.
		/// </summary>
		/// <param name="collection">A collection of which all references will be added to the set.</param>
		void InsertRange( IEnumerable collection );
		/// <summary>
		/// Performs a union with the current set and a other one. 
		/// Adds references of the instances contained in the given read only set to this set. 
		/// Doubled references will be ignored.
		/// </summary>
		/// <param name="collection">A read only set of which all references will be added to the set.</param>
		void InsertRange( IReadSet collection );
		/// <summary>
		/// Adds the given reference to the set. If the reference is f were contained in the set already,
		/// the reference will be ignored and not added again.
		/// </summary>
		void Insert( object value );
		/// <summary>
		/// Removes all the references which are contained in the given set from the set.
		/// </summary>
		/// <param name="collection">A collection of which all references will now be removed from the set.</param>
		void RemoveRange( IEnumerable collection );
		/// <summary>
		/// Removes all the references which are contained in the given set from the set.
		/// </summary>
		/// <param name="collection">A read only set of which all references will now be removed from the set.</param>
		void RemoveRange( IReadSet collection );
		/// <summary>
		/// Removes the reference to the given instance. If the instance is contained in the set multiple times,
		/// all references will be removed.
		/// </summary>
		void Remove( object value );

		/// <summary>
		/// Sorts the set applying the given comparer. It changes the state of the existing set.
		/// </summary>
		new ISet Sort( IComparer comparer );
		/// <summary>
		/// Sorts the set. It changes the state of the existing set.
		/// </summary>
		new ISet Sort();
		/// <summary>
		/// Creates a copy of the set.
		/// </summary>
		new ISet Clone();
		/// <summary>
		/// Clears the complete set.
		/// </summary>
		void Clear ();

		/// <summary>
		/// Change notification
		/// </summary>
		event SetEventHandler Inserted;
		/// <summary>
		/// Change notification
		/// </summary>
		event SetEventHandler Removed;
	}

	/// <summary>
	/// Raised by ISet.Inserted and ISet.Removed.
	/// </summary>
	public delegate void SetEventHandler(object sender, SetEventArgs e) ;
}
