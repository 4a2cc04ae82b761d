namespace Quavito.Gui.Controls 
{
	/// <summary>
	/// Defines the vertical alignment of a control inside a container.
	/// </summary>
	public enum VertAlignment
	{
		Bottom,
		Center,
		Top
	}
}
