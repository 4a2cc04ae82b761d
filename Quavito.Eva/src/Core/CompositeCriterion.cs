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
			_valueCriterions = new ValueCriterionCollection(application);
		}		
	}
}
