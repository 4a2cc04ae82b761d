namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle a converter event.
	/// </summary>
	public delegate void ConverterEventHandler(object sender, ConverterEventArgs e);
}
