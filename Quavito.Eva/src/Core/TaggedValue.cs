namespace Quavito.Eva.Core
{
	/// <summary>
	/// A free-form name/value pair attached to a meta element (see <see cref="TaggedValueCollection"/>).
	/// </summary>
	public sealed class TaggedValue
	{
		private string _name;
		private object _value;

		public TaggedValue(string name, object value)
		{
			_name = name;
			_value = value;
		}

		public string Name
		{
			get {return _name;}
		}

		public object Value
		{
			get {return _value;}
		}
	}
}
