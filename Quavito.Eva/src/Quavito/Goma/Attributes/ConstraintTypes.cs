namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Determines the type of meta constraint
	/// </summary>
	public enum ConstraintTypes
	{
		/// <summary>
		/// An objectset only contains unique elements
		/// </summary>
		Unique,

		/// <summary>
		/// The field must hold a value.
		/// </summary>
		Mandatory
	}
}
