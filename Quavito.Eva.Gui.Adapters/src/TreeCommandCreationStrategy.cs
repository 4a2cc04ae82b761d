using System;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Gui.Adapters.Commands;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the TreeCommandCreationStrategy abstract base class.
	/// </summary>
	public abstract class TreeCommandCreationStrategy: IApplicationBoundObject
	{
		private readonly TreeAdapter _adapter;

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeCommandCreationStrategy"/> class.
		/// </summary>
		/// <param name="adapter">The adapter.</param>
		protected TreeCommandCreationStrategy(TreeAdapter adapter)
		{
			if(adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}

			_adapter = adapter;
		}

		#region IApplicationBoundObject Members

		/// <summary>
		/// Gets the Application.
		/// </summary>
		/// <value>The application.</value>
		public Application Application
		{
			get
			{
				return _adapter.Application;
			}
		}

		#endregion //IApplicationBoundObject Members

		/// <summary>
		/// Creates the root command context.
		/// </summary>
		/// <param name="metaClass">The meta class.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="commands">The commands.</param>
		/// <returns>CommandContext</returns>
		public virtual ICommandContext CreateRootCommandContext(IMetaClass metaClass, object instance, ICommandCollection commands)
		{
			if(metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			if(instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			// Commands are added to the caller's collection; the returned context only carries the
			// root instance.
			CommandContext context = new CommandContext(Application, instance);

			IMetaFieldCollection fields = metaClass.MetaFields.GetFieldsByVisibility(_adapter.Visibility);
			foreach(IMetaField field in fields)
			{
				if(field.IsRelationship)
				{
					commands.Add(new TreeAdapterCreateCommand(_adapter, field));
					// The field commands are taken for the adapter's data instance, not for the
					// instance argument.
					commands.AddRange(field.GetCommands(_adapter.DataInstance));
				}
			}

			return context;
		}

		#region Public Abstract Members

		/// <summary>
		/// Creates the node command context.
		/// </summary>
		/// <param name="nodeData">The node data.</param>
		/// <param name="commands">The commands.</param>
		/// <returns>CommandContext</returns>
		public abstract ICommandContext CreateNodeCommandContext(INodeData nodeData, ICommandCollection commands);

		#endregion //Public Abstract Members

		#region Protected Members

		protected TreeAdapter Adapter
		{
			get
			{
				return _adapter;
			}
		}

		#endregion //Protected Members
	}

	#region MetaField Command Creation Strategy

	/// <summary>
	/// Defines the MetaField implementation of the TreeCommandCreationStrategy.
	/// </summary>
	public sealed class TreeCommandCreationStrategyMetaField: TreeCommandCreationStrategy
	{
		public TreeCommandCreationStrategyMetaField(TreeAdapter adapter):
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
			CommandContext context = null;

			// Structure nodes act on their parent instance through ParentField; instance nodes act
			// on the instance itself.
			if(nodeData.NodeType == NodeType.StructureNode)
			{
				// parent is an instance
				context = new CommandContext(Application, nodeData.Parent);

				commands.Add(new MetaFieldCreateCommand(nodeData.ParentField));
				commands.Add(new MetaFieldDeleteAllCommand(nodeData.ParentField));
				commands.Add(new MetaFieldRemoveAllCommand(nodeData.ParentField));
				commands.AddRange(nodeData.ParentField.GetCommands(nodeData.Parent));
			}
			if(nodeData.NodeType == NodeType.InstanceNode)
			{
				// An instance node whose reference is empty gets no context, so null is returned.
				if(nodeData.Instance != null)
				{
					context = new CommandContext(Application, nodeData.Instance);

					IMetaFieldCollection fields = nodeData.InstanceClass.MetaFields.GetFieldsByVisibility(Adapter.Visibility);

					commands.Add(new MetaClassDeleteCommand(nodeData.InstanceClass));
				
					foreach(IMetaField field in fields)
					{
						if(field.IsRelationship)
						{
							commands.Add(new MetaFieldCreateCommand(field));
						}
					}

					if(nodeData.StructureField != null)
					{
						commands.Add(new MetaFieldDeleteAllCommand(nodeData.StructureField));
						commands.Add(new MetaFieldRemoveAllCommand(nodeData.StructureField));
					}

					// A relation entry can be removed from its parent; a reference can be
					// unassigned. A field of neither kind gets neither command.
					if(nodeData.ParentField.IsRelation)
					{
						commands.Add(new MetaFieldRemoveCommand(nodeData.Parent, nodeData.ParentField));
					}
					if(nodeData.ParentField.IsReference)
					{
						commands.Add(new MetaFieldUnassignCommand(nodeData.Parent, nodeData.ParentField));
					}

					commands.AddRange(nodeData.InstanceClass.GetCommands(nodeData.Instance));
				}
			}

			return context;
		}

		#endregion //Public Members
	}

	#endregion //MetaField Command Creation Strategy
}
