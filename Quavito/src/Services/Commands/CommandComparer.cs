#region Using Directives

using System;
using System.Collections;

#endregion

namespace Quavito.Services.Commands {

	/// <summary>
	/// Provides the default comparer for sorting the presentation
	/// of commands to the user.
	/// </summary>
	public sealed class CommandComparer : IComparer {

		/// <summary>
		/// Instantiates a new command comparer for sorting by default
		/// category, frequency and name.
		/// </summary>
		public CommandComparer() {
		}


		#region IComparer Members

		/// <summary>
		/// Compares two instances of command and provides an ordering between
		/// them.
		/// </summary>
		/// <param name="x">The first command instance to be compared</param>
		/// <param name="y">The second command instance to be compared</param>
		/// <returns>Returns a positive value if x is greather than y, a negative value if x is less than y, and zero if x equals y</returns>
		public int Compare(object x, object y) {
			// First check that y is a command.
			if((y != null) && !(y is ICommand)) {
				throw new ArgumentException("Parameter y does not implement ICommand.");
			}
			// Set default return value to zero.
			int comparison = 0;

			// If x and y are the same object, return 0.
			if(!Object.ReferenceEquals(x, y)) {
				// Order is category ascending, then frequency descending, then name ascending.
				ICommand cx = x as ICommand, cy = y as ICommand;
				if((cx != null) && (cy != null)) {
					// First compare the categories.
					comparison = (cx.Category).CompareTo(cy.Category);
					if(comparison == 0) {
						// Categories are the same, now to compare on
						// frequency... this puts most used commands first.
						comparison = cy.Frequency.CompareTo(cx.Frequency);
						if(comparison == 0) {
							// Categories and frequences are the same, so compare on
							// command names.
							comparison = cx.Name.CompareTo(cy.Name);
						}
					}
				} else {
					// If one is null and the other isn't, null is considered to be less.
					if(cx == null) {
						comparison = -1;
					}
					if(cy == null) {
						comparison = 1;
					}
				}
			}

			// Return the results of the comparison.
			return comparison;
		}

		#endregion
	}
}
