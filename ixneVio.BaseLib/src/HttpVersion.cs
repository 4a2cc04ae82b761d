namespace ixneVio.BaseLib
{
	/// <summary>
	/// Enumeration of supported versions of HTTP
	/// </summary>
	public enum HttpVersion
	{
		/// <summary>
		/// Version 1.0 of the HTTP protocol.
		/// </summary>
		V10=0,
	
		/// <summary>
		/// Version 1.1 of the HTTP protocol.
		/// </summary>
		V11=1
	}
}
