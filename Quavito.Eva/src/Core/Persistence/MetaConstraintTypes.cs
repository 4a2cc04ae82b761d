namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Determines the type of meta constraint
	/// </summary>
	public enum MetaConstraintTypes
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
