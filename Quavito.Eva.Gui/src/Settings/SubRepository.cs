namespace Quavito.Eva.Gui.Settings
{
	using System;

	/// <summary>
	/// Implementation of a repository that is not attached to the root repository provided by a repository provider.
	/// All settings will be saved by saving the root repository.
	/// </summary>
	public class SubRepository : BaseRepository
	{
		#region Construction

	    /// <summary>
		/// Constructor directly calling base class constructor.
		/// </summary>
		/// <param name="identity"></param>
		/// <param name="parent"></param>
		public SubRepository(string identity, IRepository parent)
			: base(identity)
		{
			// A sub repository always needs a parent, because its root and save target come from
			// it.
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			// Assigning through the property registers this repository in the parent's children
			// and takes the parent's root.
			Parent = parent;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the absolute path.
		/// </summary>
		public override string AbsolutePath
		{
			get 
			{
				// The path is computed once and cached; changing the parent resets the cache.
				if (_absolutePath == null)
				{
					_absolutePath = GetAbsolutePath();
				}

				return _absolutePath; 
			}
		}

		/// <summary>
		/// Returns the root repository.
		/// </summary>
		public override IRepository Root
		{
			get { return _root; }
		}

		/// <summary>
		/// Sets and returns the parent of this repository. 
		/// </summary>
		public override IRepository Parent 
		{
			get { return _parent; }
			set 
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "It is not allowed to set this property to null because root repositories are given by a repository provider");
				}

				IRepository oldParent = _parent;
				// Setting the same parent again does nothing, so the child is not added twice.
				if (oldParent != value)
				{
					if (oldParent != null)
					{
						oldParent.Children.Remove(this);
					}

					_parent = value;
					_parent.Children.Add(this);
					_absolutePath = null;
					// The root is copied when the parent is set, so it does not follow a later
					// change of the parent's own root.
					_root = _parent.Root;
				}
			}
		}

		#endregion

		#region Operations

		/// <summary>
		/// Save the root repository.
		/// </summary>
		public override void Save()
		{
			// Saving a sub repository always saves the whole tree through its root.
			Root.Save();
		}

		#endregion

		#region Private Members

		private IRepository _parent = null;
		private IRepository _root = null;
		private string _absolutePath = null;

		#endregion
	}
}
