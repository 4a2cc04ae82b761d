using System;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the NodeData abstract base class.
	/// </summary>
	public abstract class NodeData: INodeData
	{
		/// <summary>
		/// All three references are required and fixed for the node's lifetime; the constructor
		/// rejects null for each.
		/// </summary>
		private readonly ITreeNodeStrategy _nodeStrategy;
		private readonly IMetaField _parentField;
		private readonly object _parent;

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeData"/> class.
		/// </summary>
		/// <param name="nodeStrategy">The node strategy.</param>
		/// <param name="parentField">The parent field.</param>
		/// <param name="parent">The parent.</param>
		protected NodeData(ITreeNodeStrategy nodeStrategy, IMetaField parentField, object parent)
		{
			if(nodeStrategy == null)
			{
				throw new ArgumentNullException("nodeStrategy");
			}

			if(parentField == null)
			{
				throw new ArgumentNullException("parentField");
			}

			if(parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			_nodeStrategy = nodeStrategy;
			_parentField = parentField;
			_parent = parent;
		}

		#region INodeData Members

		/// <summary>
		/// Gets the Application.
		/// </summary>
		/// <value>The application.</value>
		public Application Application
		{
			get
			{
				return _nodeStrategy.Application;
			}
		}

		/// <summary>
		/// Gets the node type.
		/// </summary>
		public abstract NodeType NodeType { get; }

		/// <summary>
		/// Получает Instance.
		/// </summary>
		/// <value>The instance.</value>
		public virtual object Instance
		{
			get
			{
				// The base node carries no instance of its own; InstanceNodeData overrides this to
				// return the bound object.
				return null;
			}
		}

		/// <summary>
		/// Gets the parent instance.
		/// </summary>
		public virtual object Parent
		{
			get
			{
				return _parent;
			}
		}

		/// <summary>
		/// Gets the current <see cref="Instance"/>'s MetaClass.
		/// </summary>
		public virtual IMetaClass InstanceClass
		{
			get
			{
				// Falls back to the declared target class of the parent field's relationship, not
				// the runtime type of any object.
				return _parentField.Relationship.TargetClass;
			}
		}

		/// <summary>
		/// Gets the parent field's MetaClass.
		/// </summary>
		public virtual IMetaClass ParentClass
		{
			get
			{
				// This is the class that declares the parent field, so it describes the parent
				// object, not the node's own instance.
				return _parentField.MetaClass;
			}
		}

		/// <summary>
		/// Gets the ParentField.
		/// </summary>
		public virtual IMetaField ParentField
		{
			get
			{
				return _parentField;
			}
		}

		/// <summary>
		/// Gets the StructureField.
		/// </summary>
		/// <value>The structure field.</value>
		public abstract IMetaField StructureField { get; }

		/// <summary>
		/// Updates the node.
		/// </summary>
		public abstract void UpdateNode();

		/// <summary>
		/// Updates the node.
		/// </summary>
		/// <param name="forceRecreation">if set to <c>true</c> [force recreation].</param>
		public abstract void UpdateNode(bool forceRecreation);

		/// <summary>
		/// Deletes the node.
		/// </summary>
		public abstract void DeleteNode();

		#endregion //INodeData Members

		#region IDisposable Members

		/// <summary>
		/// Releases unmanaged and, optionally, managed resources.
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion //IDisposable Members

		#region Protected Properties

		/// <summary>
		/// Gets the node strategy.
		/// </summary>
		/// <value>The node strategy.</value>
		protected ITreeNodeStrategy NodeStrategy
		{
			get
			{ 
				return _nodeStrategy; 
			}
		}

		#endregion //Protected Properties
	}
}
