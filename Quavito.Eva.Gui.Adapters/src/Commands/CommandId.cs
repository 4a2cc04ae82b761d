/*
 * String identifiers for commands; currently only the tree adapter create command.
 */
namespace Quavito.Eva.Gui.Adapters.Commands {
	public sealed class CommandId {
		#region TreeAdapter

		public const string TreeAdapterCreate = "treeAdapterCreate";

		#endregion
	}
}
