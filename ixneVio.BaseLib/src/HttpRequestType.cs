namespace ixneVio.BaseLib
{
	/// <summary>
	/// Type for http requests.  Used to specifiy if we're doing Get or Post requests
	/// </summary>
	public enum HttpRequestType
	{
		Get,
		Post,
	}
}
