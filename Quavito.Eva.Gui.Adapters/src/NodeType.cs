namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// Kind of a tree node.
	/// </summary>
	public enum NodeType
		{
		InstanceNode,
		StructureNode
		}
	}
