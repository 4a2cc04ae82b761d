using System;
using Quavito.Eva.Core.Persistence.Caching;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Interanl use only.
	/// </summary>
	internal class CacheService : ICacheService, IApplicationBoundObject
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public CacheService(Application application, IUserCache gomaService)
		{
			if (application == null)
				throw new ArgumentNullException("application");
			if (gomaService == null)
				throw new ArgumentNullException("gomaService");
			_application = application;
			_gomaService = gomaService;
		}

		#region Class-Scope Variables

		private readonly IUserCache _gomaService;
		private readonly Application _application;

		#endregion

		#region ICacheService Members

		/// <summary>
		/// Application
		/// </summary>
		public Application Application
		{
			get { return _application; }
		}

		/// <summary>
		/// Adds instance
		/// </summary>
		/// <param name="instance">Instance to add</param>
		public void Add(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			// Instances whose meta-class is not persistent are skipped, so only persistent objects
			// reach the user cache.
			IMetaClass metaClass = this.Application[instance.GetType()];
			if (metaClass.IsPersistent)
			{
				_gomaService.Add(instance);
			}
		}

		/// <summary>
		/// Removes instance
		/// </summary>
		/// <param name="instance">Instance to remove</param>
		public void Remove(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			IMetaClass metaClass = this.Application[instance.GetType()];
			if (metaClass.IsPersistent)
			{
				_gomaService.Remove(instance);
			}
		}

		/// <summary>
		/// Clears cache service of all items
		/// </summary>
		public void Clear()
		{
			_gomaService.Clear();
		}

		#endregion
	}
}
