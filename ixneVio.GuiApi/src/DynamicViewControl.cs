namespace ixneVio.GuiApi
{
	/// <summary>
	/// A view whose content is chosen at run time: the host names the field of DataInstance that
	/// the view shows (a collection of the node, for example) through SelectedField.
	/// </summary>
	public class DynamicViewControl : ViewControl
	{
		private string _selectedField;

		public DynamicViewControl()
		{
		}

		public virtual string SelectedField
		{
			get { return _selectedField; }
			set { _selectedField = value; }
		}
	}
}
