namespace ixneVio.GuiControls
{
	/// <summary>
	/// The frame value that holds the number of a map object document; MapDebugger shows it
	/// beside each document to choose from.
	/// </summary>
	public class MapFrameDocumentNumberAttribute : ixneVio.Api.MapFrameValueAttribute
	{
		public const string Key = "DocumentNumber";

		public MapFrameDocumentNumberAttribute() : base(Key)
		{
		}
	}
}
