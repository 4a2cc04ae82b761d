namespace Quavito.Eva.Core {
	/// <summary>
	/// Base composite criterion class.
	/// </summary>
	public abstract class CompositeCriterion : ValueCriterion {
		
		private readonly IValueCriterionCollection _valueCriterions;

		/// <summary>Gets the component criterions.</summary>
		public IValueCriterionCollection Criterions {
			get {
				return _valueCriterions;
			}
		}

		/// <summary>Constructs a criterion bound to an application.</summary>
		protected CompositeCriterion(Application application) : base(application) {
			// The collection is never assigned, so Criterions stays null unless a derived class
			// changes this.
			_valueCriterions = null;
		}		
	}
}
