using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents a value range and provides support for testing boundary limits.
	/// </summary>
	public sealed class ValueRange
	{
		/// <summary>
		/// Gets and sets the upper bound limit.
		/// </summary>
		public IComparable UpperBound
		{
			get {return this._upperBound;}
			set {this._upperBound = value;}
		}

		/// <summary>
		/// Gets and sets the lower bound limit.
		/// </summary>
		public IComparable LowerBound
		{
			get {return this._lowerBound;}
			set {this._lowerBound = value;}
		}

		/// <summary>
		/// Returns true if the value is within the lower bound specified,
		/// false otherwise.
		/// </summary>
		/// <param name="value">The value to test.</param>
		/// <returns>A bool indicating if the value is within the lower bound.</returns>
		public bool TestLowerBound(object value)
		{
			bool result = true;

			// A null bound means no limit. The comparison is bound.CompareTo(value), so the
			// bound's type decides the result; with a lower bound of 10, a value of 10 passes and
			// 9 fails.
			if (this._lowerBound != null)
				if (this._lowerBound.CompareTo(value) > 0)
					result = false;

			return result;
		}

		/// <summary>
		/// Returns true if the value is within the upper bound specified,
		/// false otherwise.
		/// </summary>
		/// <param name="value">The value to test.</param>
		/// <returns>A bool indicating if the value is within the upper bound.</returns>
		public bool TestUpperBound(object value)
		{
			bool result = true;

			// Inclusive upper limit: with a bound of 100, a value of 100 passes and 101 fails. A
			// null bound always passes.
			if (this._upperBound != null)
				if (this._upperBound.CompareTo(value) < 0)
					result = false;

			return result;
		}

		private IComparable _upperBound = null;
		private IComparable _lowerBound = null;
	}
}
