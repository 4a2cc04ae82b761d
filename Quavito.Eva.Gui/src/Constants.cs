/*
 * Holds the fixed category names that the adapters' property attributes use to group their
 * settings in a property grid.
 */
namespace Quavito.Eva.Gui
{
	public sealed class Constants
	{
        public const string EvaCategory = "Eva Settings";
		public const string CustomCategory = "Custom";
		public const string BehaviorCategory = "Behavior";
		public const string DataCategory = "Data";
		public const string MiscCategory = "Misc";
		public const string FocusCategory = "Focus";
		public const string AppearanceCategory = "Appearance";
	}
}
