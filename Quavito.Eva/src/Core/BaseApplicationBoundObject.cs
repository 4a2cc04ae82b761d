using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Abstract application-bound object provides effective implementation of application-bound object capabilities.
	/// <see cref="Quavito.Eva.Core.Application">Application</see>
	/// </summary>
	public abstract class BaseApplicationBoundObject : IApplicationBoundObject
	{
		private readonly Application _application;

		/// <summary>
		/// Creates new application-bound object
		/// </summary>
		/// <param name="application">Associated application</param>
		protected BaseApplicationBoundObject(Application application)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			// The application is fixed at construction, so a bound object never changes its
			// application.
			_application = application;
		}

		/// <summary>Associated application</summary>
		public Application Application
		{
			get { return _application; }
		}
	}
}
