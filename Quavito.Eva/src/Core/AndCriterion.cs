namespace Quavito.Eva.Core {
	/// <summary>
	/// Compares values with the help of base criterions.
	/// </summary>
	public class AndCriterion : CompositeCriterion {
		
		/// <summary>Constructs an and-criterion bound to an application.</summary>
		public AndCriterion(Application application) : base(application) {
		}

		/// <summary>Checks, whether a value is accepted.</summary>
		public override bool Accept(object value) {
			// With no criteria the value is accepted.
			bool accepted = true;
			for(int i = 0; i < Criterions.Count; i++) {
				IValueCriterion criterion = Criterions[i];
				// Once one criterion rejects, the rest are not called, but the loop still runs to
				// the end.
				accepted = accepted && criterion.Accept(value);
			}
			return accepted;
		}
	}
}
