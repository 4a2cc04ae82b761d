using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A collection of meta constraints, unique by name.
	/// </summary>
	public class MetaConstraintCollection : CollectionBase, IMetaConstraintCollection
	{
		#region Constructors
		/// <summary>
		/// Construct a new MetaConstraintCollection.
		/// </summary>
		public MetaConstraintCollection () {
		}
		#endregion

		#region Read-Only Properties
		/// <summary>
		/// Indexed accessor.
		/// </summary>
		public IMetaConstraint this[int index] {
			get { return (IMetaConstraint) InnerList[index]; }
		}
		/// <summary>
		/// Named accessor.
		/// </summary>
		public IMetaConstraint this[string name] {
			// Linear search that returns the first constraint with this name, or null if there is
			// none.
			get {
				IMetaConstraint constraint = null;
				for(int i=0; i<Count; i++) {
					IMetaConstraint testConstraint=this[i];
					if(testConstraint.Name==name) {
						constraint=testConstraint;
						break;
					}
				}
				return constraint;
			}
		}
		#endregion
			
		/// <summary>
		/// Adds a constraint to this collection. If a constraint of the same name already exists, an exception is thrown.
		/// </summary>
		/// <param name="constraint"></param>
		public void Add(IMetaConstraint constraint) {
			if(constraint==null)
				throw new ArgumentNullException("constraint");

			// Uniqueness is by name, not by reference, so a different instance with a taken name
			// is refused.
			if(Contains(constraint))
				throw new InvalidOperationException("Constraint of given name '"+constraint.Name+"' already exists in this collection.");

			InnerList.Add(constraint);
		}

		/// <summary>
		/// Removes the constraint of the given constraint's name from this collection.
		/// </summary>
		/// <param name="constraint"></param>
		public void Remove(IMetaConstraint constraint) {
			if(constraint==null)
				throw new ArgumentNullException("constraint");

			// find constraint of given name
			for(int i=0; i<Count; i++) {
				IMetaConstraint testConstraint=this[i];
				if(testConstraint.Name==constraint.Name) {
					InnerList.Remove(testConstraint);
					break;
				}
			}
		}

		/// <summary>
		/// Indicates whether or not a constraint of the given name is contained within this collection.
		/// </summary>
		/// <param name="name"></param>
		public bool Contains(string name) {
			bool contains=false;
			for(int i=0; i<Count; i++) {
				if(this[i].Name==name) {
					contains=true;
					break;
				}
			}
			return contains;
		}
		/// <summary>
		/// Indicates whether or not a constraint of the given constraint's name is contained within this collection.
		/// </summary>
		/// <param name="constraint"></param>
		public bool Contains(IMetaConstraint constraint) {
			if(constraint==null)
				throw new ArgumentNullException("constraint");
			return Contains(constraint.Name);
		}
	}
}
