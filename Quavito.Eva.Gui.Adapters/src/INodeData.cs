/*
 * Declares the data kept with each node of the tree. It gives the node's instance, its parent,
 * their classes and fields, and whether it is an instance or a structure node. It also has
 * operations that update or delete the node. TreeViewAdapter reads this data from each node's Tag
 * and disposes it before the tree is cleared.
 */
using System;
using System.Windows.Forms;

using Quavito.Eva.Core;


namespace Quavito.Eva.Gui.Adapters
	{
	/// <summary>
	/// The INodeData interface.
	/// </summary>
	public interface INodeData : IDisposable
		{
		#region Standard members of all node data
		Quavito.Eva.Core.Application Application { get; }
		NodeType NodeType { get; }
		object Instance { get; }
		object Parent { get; }
		IMetaClass InstanceClass { get; }
		IMetaClass ParentClass { get; }
		IMetaField ParentField { get; }
        IMetaField StructureField { get; }
		#endregion

		#region Methods to update and delete (either contained or associated) objects.
		void UpdateNode();
		void UpdateNode(bool forceRecreation);
		void DeleteNode();
		#endregion
		}
	}
