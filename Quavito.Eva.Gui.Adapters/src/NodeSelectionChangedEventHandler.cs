using Quavito.Eva.Core;


namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// Handles a change of the selected tree node.
	/// </summary>
	public delegate void NodeSelectionChangedEventHandler(object sender, NodeSelectionChangedEventArgs e);
	}
