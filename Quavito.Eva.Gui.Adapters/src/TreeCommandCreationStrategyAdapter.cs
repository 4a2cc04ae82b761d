/*
 * Builds the command context and command list for a tree node. Structure nodes target their parent
 * object and instance nodes target their own object. Create and edit go through TreeAdapter
 * commands rather than MetaField create commands.
 */
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Gui.Adapters.Commands;

namespace Quavito.Eva.Gui.Adapters
{
	#region Adapter Command Creation Strategy

	/// <summary>
	/// Defines the Adapter implementation of the TreeCommandCreationStrategy.
	/// </summary>
	public sealed class TreeCommandCreationStrategyAdapter: TreeCommandCreationStrategy
	{
		public TreeCommandCreationStrategyAdapter(TreeAdapter adapter):
			base(adapter)
		{
		}

		#region Public Members

		/// <summary>
		/// Creates the node command context.
		/// </summary>
		/// <param name="nodeData">The node data.</param>
		/// <param name="commands">The commands.</param>
		/// <returns>CommandContext</returns>
		public override ICommandContext CreateNodeCommandContext(INodeData nodeData, ICommandCollection commands)
		{
			// Stays null for other node types and for an instance node holding no object.
			CommandContext context = null;

			if(nodeData.NodeType == NodeType.StructureNode)
			{
				// parent is an instance
				context = new CommandContext(Application, nodeData.Parent);

				// Create, remove-all and delete-all act on the relation field that the structure
				// node represents.
				commands.Add(new TreeAdapterCreateCommand(Adapter, nodeData.ParentField));

				commands.Add(new MetaFieldRemoveAllCommand(nodeData.ParentField));
				commands.Add(new MetaFieldDeleteAllCommand(nodeData.ParentField));
				commands.AddRange(nodeData.ParentField.GetCommands(nodeData.Parent));
			}
			if(nodeData.NodeType == NodeType.InstanceNode)
			{
				if(nodeData.Instance != null)
				{
					context = new CommandContext(Application, nodeData.Instance);

					// Only relationship fields visible at the adapter's visibility get a create
					// command.
					IMetaFieldCollection fields = nodeData.InstanceClass.MetaFields.GetFieldsByVisibility(Adapter.Visibility);

					// This constructor throws unless the adapter is activated.
					commands.Add(new TreeAdapterEditCommand(Adapter, nodeData.InstanceClass));
					commands.Add(new MetaClassDeleteCommand(nodeData.InstanceClass));
				
					foreach(IMetaField field in fields)
					{
						if(field.IsRelationship)
						{
							commands.Add(new TreeAdapterCreateCommand(Adapter, field));
						}
					}

					// Set only for single-relation classes, whose related objects appear directly
					// under this node.
					if(nodeData.StructureField != null)
					{
						commands.Add(new MetaFieldDeleteAllCommand(nodeData.StructureField));
						commands.Add(new MetaFieldRemoveAllCommand(nodeData.StructureField));
					}

					// Relation members are removed from the parent's collection, while references
					// are unassigned.
					if(nodeData.ParentField.IsRelation)
					{
						commands.Add(new MetaFieldRemoveCommand(nodeData.Parent, nodeData.ParentField));
					}
					if(nodeData.ParentField.IsReference)
					{
						commands.Add(new MetaFieldUnassignCommand(nodeData.Parent, nodeData.ParentField));
					}

					// Class-specific commands come last, after the generic ones.
					commands.AddRange(nodeData.InstanceClass.GetCommands(nodeData.Instance));
				}
			}

			return context;
		}

		#endregion //Public Members
	}

	#endregion //Adapter Command Creation Strategy
}
