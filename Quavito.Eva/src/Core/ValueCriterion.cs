namespace Quavito.Eva.Core {
	/// <summary>
	/// Base value criterion class.
	/// </summary>
	public abstract class ValueCriterion : IValueCriterion {

		private readonly Application _application;

		#region IValueCriterion
		public abstract bool Accept(object value);
		#endregion

		#region IApplicationBoundObject Members

		/// <summary>Gets the application the object is bound to.</summary>
		public Application Application {
			get {
				return _application;
			}
		}

		#endregion

		/// <summary>Constructs a criterion bound to an application.</summary>
		protected ValueCriterion(Application application) {
			// A null application is accepted and stored as is.
			_application = application;
		}		
	}
}
