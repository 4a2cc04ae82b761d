/*
 * Persistent user account defined in a Node, holding a name, password, view mode and notification
 * address, plus its access rights and the tasks it is responsible for. Properties read and write
 * the IData store in _data by the keys in Fields. The class maps to the ixneVioUser table while
 * its persistent class name is User. CreateAccessRight ties each new access right to the user's
 * node, and CanDelete checks a right of that node.
 */
using System;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
   [ResourceAttribute("SingleIcon", ResourceType.Icon, "UserSingleIcon")]
   [ResourceAttribute("SingleName", ResourceType.String, "UserSingleCaption")]
   [TableAttribute("ixneVioUser", typeof(User))]
   [FormatterAttribute(typeof(DefaultClassFormatter), "DescribingField=Name")]
   [ManagedClass(Application=typeof(ixneVio.Data.Application))]
   [PersistentClassAttribute("User", typeof(Quavito.Goma.InstanceTable))]
   public class User
   {
      /// <summary>
      /// Backing store for every property of the user.
      /// </summary>
      [DataField]
      IData _data;
      
      #region Fields 
      
      /// <summary>
      /// Keys shared by the _data indexer and the persistent field names; Oid is internal.
      /// </summary>
      public class Fields
      {
         internal const string Oid = "Oid";
         public const string Name = "Name";
         public const string Password = "Password";
         public const string AccessRights = "AccessRights";
         public const string Tasks = "Tasks";
         public const string Node = "Node";
         public const string ViewMode = "ViewMode";
         public const string NotificationAddress = "NotificationAddress";
      }
   
	   [ColumnAttribute("Oid", Oid = true, Mandatory = true)] 
      [PersistentFieldAttribute("Oid")]
      [ManagedFieldAttribute] 
      Guid Oid 
      {
         get	{	return (Guid)_data["Oid"];	}
         set 	{	_data["Oid"] = value;	}
      }
		#endregion 

		#region Properties 
      
      public ixneVio.Data.Application Application
      {
         get { return (ixneVio.Data.Application)_data.Application; } 
      }
      
      [ColumnAttribute("Name", Mandatory = true)] 
      [VisibilityContextAttribute("Default", 1)]
      [PersistentFieldAttribute("Name")] 
      [ManagedFieldAttribute(Mandatory = true)] 
      public string Name 
      {
         get	{	return (string)_data["Name"];	}
         set 	{	_data["Name"] = value;	}
      }
      
      /// <summary>
      /// Plain string column with no length set, unlike NotificationAddress.
      /// </summary>
      [ColumnAttribute("Password")] 
      [PersistentFieldAttribute("Password")] 
   [ManagedFieldAttribute] 
	   public string Password
      {
         get	{	return (string)_data["Password"];	}
         set 	{	_data["Password"] = value;	}
      }

      /// <summary>
      /// Gibt an, welche AccessRight zu diesem User gehören.
      /// </summary>
      [ManagedFieldAttribute]
      [RelationshipAttribute(typeof(AccessRight), Container = true, Relation = true, 
         PairField = "User")]
      [VisibilityContextAttribute("Default.TreeNode", 1)]
	   [PersistentFieldAttribute("AccessRights")] 
      [RelationAttribute("AccessRightAccessRightsUserUser", typeof(AccessRight), 
         Aggregation = true)] 
   public Quavito.Collections.IReadSet AccessRights
      {
         // Get-only view of the aggregated access rights; new entries are added through
         // CreateAccessRight.
         get	{	return (Quavito.Collections.IReadSet)_data["AccessRights"];	}
      }

      ///<summary>
      /// Gibt an, welche Task(s) zu diesem User gehören.
      ///</summary>
      [PersistentFieldAttribute("Tasks")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(Task), Relation = true, PairField = "ResponsibleUser")]
   [VisibilityContextAttribute("Default.TreeNode", 2)]
      [RelationAttribute("TaskTasksUserResponsibleUser", typeof(Task), 
         Second = true, Association = true)]
      public Quavito.Collections.IReadSet Tasks
      {
         // Tasks whose ResponsibleUser is this user. The user takes the second side of an
         // association here, not an aggregation, so it does not own them.
         get	{	return (Quavito.Collections.IReadSet)_data["Tasks"];	}
      }

      /// <summary>
      /// The node, in which this user is defined.
      /// </summary>
      [ReferenceAttribute("UserUsersNodeNode", typeof(Node), 
         Part = true)] 
   [PersistentFieldAttribute("Node")] 
   [ManagedFieldAttribute(Mandatory = true)] 
   [RelationshipAttribute(typeof(Node), Part = true, Reference = true, PairField = "Users")]
   [ColumnAttribute("Node_oid", Mandatory = true)] 
      public Node Node 
      {
         // Mandatory node, paired with the node's Users collection. CreateAccessRight and
         // CanDelete both read it.
         get	{	return (Node)_data["Node"];	}
         set 	{	_data["Node"] = value;	}
      }

      /// <summary>
      /// Sichtschau des Users.
      /// </summary>
      [ManagedFieldAttribute(Default = ixneVio.Data.ViewMode.User)]
      [ColumnAttribute("ViewMode")] 
      [VisibilityContextAttribute("Default", 3)]
      [PersistentFieldAttribute("ViewMode")] 
      public ixneVio.Data.ViewMode ViewMode
      {
         // New users start in ViewMode.User through the ManagedField default.
         get	{ return (ixneVio.Data.ViewMode)_data["ViewMode"];	}
         set 	{ _data["ViewMode"] = value;	}
      }

	   [PersistentFieldAttribute("NotificationAddress")] 
      [ColumnAttribute("NotificationAddress", DimensionOne = 254)] 
      [ManagedFieldAttribute] 
      public string NotificationAddress
      {
         // DimensionOne limits the column to 254 characters.
         get { return (string)_data["NotificationAddress"]; }
         set { _data["NotificationAddress"] = value;	}
	   }
	#endregion 

		#region Methods 
      [ManagedMethodAttribute(MethodType.Create, Property = "AccessRights")]
		public ixneVio.Data.AccessRight CreateAccessRight()
		{
			// Created as a part of this user and given the same Node before it joins the relation,
			// so the right and the user refer to one node.
			AccessRight accessRight = (AccessRight)_data.Application.CreatePart(typeof(ixneVio.Data.AccessRight), this);
			accessRight.Node = Node;
			_data.Relations["AccessRights"].Add(accessRight);
			return accessRight;
		}

      [ManagedMethodAttribute(MethodType.CanDelete)]
      public bool CanDelete()
      {
         // Deleting a user requires the node's "CanCreateUsers" right. A null Node makes this line
         // throw.
         if (Node.HasRight("CanCreateUsers")) 
         {
            return true;
         }
          return false;         

      } 
      
      /// <summary>
      /// Löscht den User.
      /// </summary>
      [ManagedMethodAttribute(MethodType.Delete)]
      public void Delete()
      {
         // Removes the user record through the data store, as the Delete managed method.
         _data.Delete();
      }
		#endregion
   }
}
