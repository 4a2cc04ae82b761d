namespace Quavito.Eva
{
	/// <summary>
	/// Defines the names of the common resources.
	/// </summary>
	public sealed class Resources
	{
		/// <summary>
		/// Resource key names, matched by their exact string value.
		/// </summary>
		public const string SingleName = "SingleName";
		public const string SingleIcon = "SingleIcon";
		public const string Tooltip = "Tooltip";
		public const string EmptyRef = "EmptyRef";
		public const string PluralName = "PluralName";
		public const string PluralIcon = "PluralIcon";
		public const string EnumName = "EnumName";
	}
}
