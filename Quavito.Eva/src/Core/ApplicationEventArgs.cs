using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Application event-data.
	/// </summary>
	public class ApplicationEventArgs : EventArgs
	{
		private readonly Application _application;

		/// <summary>
		/// Creates application event-arg that refers to application instance.
		/// </summary>
		/// <param name="application">Application framework.</param>
		public ApplicationEventArgs(Application application)
		{
			// Rejecting null here means the Application property never returns null.
			if(application == null)
				throw new ArgumentNullException("application");

			_application = application;
		}

		/// <summary>
		/// Gets application.
		/// </summary>
		public Application Application
		{
			get { return _application; }
		}
	}
}
