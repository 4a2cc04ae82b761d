using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Collection of applications.
	/// </summary>
	public class ApplicationCollection : CollectionBase
	{
		/// <summary>
		/// Creates new application collection with content of provided application collection.
		/// </summary>
		/// <param name="collection"></param>
		public ApplicationCollection(ICollection collection)
		{
			if(collection == null)
				throw new ArgumentNullException("collection");

			// The list holds only references to the same application instances, so later changes
			// to the source collection do not affect this one.
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// Creates new application collection.
		/// </summary>
		public ApplicationCollection()
		{
		}

		/// <summary>
		/// Gets application instance at specified position.
		/// </summary>
		public Application this[int index]
		{
			// The cast throws InvalidCastException if the inner list holds something other than an
			// Application.
			get { return (Application)InnerList[index]; }
		}

		/// <summary>
		/// Gets value indicating whether container contains item with specified key.
		/// </summary>
		/// <param name="application">Application reference</param>
		public bool Contains(Application application)
		{
			if(application == null)
				throw new ArgumentNullException("application");

			// Membership is tested with Equals, which is reference identity unless Application
			// overrides it.
			return InnerList.Contains(application);
		}
	}
}
