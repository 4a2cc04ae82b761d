namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes the possibilities for representing a wide variety of requests.
	/// </summary>
	public enum CommandRequestType
	{
		/// <summary>
		/// Any request type will apply to the given requestee.
		/// </summary>
		Any             = 0,
		/// <summary>
		/// This is a request describing the given Class context.
		/// </summary>
		Class           = 1,
		/// <summary>
		/// This is a request describing the given Field context.
		/// </summary>
		Field           = 2,
	}
}
