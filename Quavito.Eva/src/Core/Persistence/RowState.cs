namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Pending operation of a row before it is written.
	/// </summary>
	public enum RowState
	{
		/// <summary>
		/// invalid
		/// </summary>
		Invalid,

		/// <summary>
		/// Actual
		/// </summary>
		Actual,

		/// <summary>
		/// Insert
		/// </summary>
		Insert,

		/// <summary>
		/// Update
		/// </summary>
		Update,

		/// <summary>
		/// Delete
		/// </summary>
		Delete
	}
}
