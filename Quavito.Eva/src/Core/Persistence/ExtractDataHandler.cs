namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// delegate "ExtractDataHandler" is used to filter cached data
	/// </summary>
	public delegate void ExtractDataHandler(object sender, ExtractDataEventArgs e);
}
