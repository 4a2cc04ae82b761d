/*
 * Ordered list of repositories that enforces unique identities and raises RepositoryAdded and
 * RepositoryRemoved when Add and Remove change its contents. Both methods work on the inner list
 * directly. Each raises its event only after the list has been updated.
 */
namespace Quavito.Eva.Gui.Settings {

	using System;
	using System.Collections;

	public class RepositoryCollection : CollectionBase {

		public event RepositoryCollectionEventHandler RepositoryAdded;
		public event RepositoryCollectionEventHandler RepositoryRemoved;

		public RepositoryCollection() : base() {
		}

		public IRepository this[int index] {
			get {
				return (IRepository)base.InnerList[index];
			}
		}

		public bool Contains( IRepository repository ) {
			return base.InnerList.Contains( repository );
		}

		public void Add( IRepository repository ) {

			if( repository == null ) {
				throw new ArgumentNullException( "repository" );
			}

			// Adding an instance already present is a silent no-op and raises no event.
			if( Contains( repository ) ) {
				return;
			}

			// A different instance whose identity matches an existing one is rejected.
			if( GetChild( repository.Identity ) != null ) {
				throw new ArgumentException( "A repository with identity '" + repository.Identity + "' already exists.", "repository" );
			}

			InternalAdd( repository );
		}

		public void Remove( IRepository repository ) {

			if( repository == null ) {
				throw new ArgumentNullException( "repository" );
			}

			// Removing an absent repository does nothing and raises no event.
			if( !Contains( repository ) ) {
				return;
			}

			InternalRemove( repository );
		}

		public IRepository GetChild( string identity ) {

			IRepository child = null;

			// Linear search comparing with Equals; returns the first match or null when none
			// exists.
			foreach( IRepository r in base.InnerList ) {

				if( r.Identity.Equals( identity ) ) {
					child = r;
					break;
				}
			}

			return child;
		}

		private void InternalAdd( IRepository repository ) {

			base.InnerList.Add( repository );

			RaiseRepositoryAdded( repository );
		}

		private void InternalRemove( IRepository repository ) {

			base.InnerList.Remove( repository );

			RaiseRepositoryRemoved( repository );
		}

		private void RaiseRepositoryAdded( IRepository repository ) {

			if( RepositoryAdded != null ) {
				RepositoryCollectionEventArgs e = new RepositoryCollectionEventArgs( repository );
				RepositoryAdded( this, e );
			}
		}

		private void RaiseRepositoryRemoved( IRepository repository ) {

			if( RepositoryRemoved != null ) {
				RepositoryCollectionEventArgs e = new RepositoryCollectionEventArgs( repository );
				RepositoryRemoved( this, e );
			}
		}
	}
}
