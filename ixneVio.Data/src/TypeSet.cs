/*
 * Persistent link between a Partner and an entity type. It records the message direction and which
 * of the partner's addresses, which channel, containerizer and mapping apply to that type. All
 * state lives in the IData store behind _data, accessed by field-name keys that match Fields. The
 * ValueSet attributes point at GetAvailableTypes, GetAvailableMappings and GetAddressTypeSet,
 * which build choice lists from the owning partner and its node, so Partner has to be set before
 * those lists are requested. Addresses change through AddAddress and RemoveAddress on the
 * relation, and GetAddress picks one of them by main address type.
 */
using System;

using ixneVio.Api;
using ixneVio.BaseLib;

using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	[TableAttribute("TypeSet", typeof(TypeSet))]
   [ManagedClass(Application=typeof(ixneVio.Data.Application))]
   [PersistentClassAttribute("TypeSet", typeof(Quavito.Goma.InstanceTable))]
   public class TypeSet
   {
      /// <summary>
      /// Backing store for every property of the type set.
      /// </summary>
      [DataField]
      IData _data;
		
      #region Fields 
      
      /// <summary>
      /// Keys shared by the _data indexer and the persistent field names. Oid and TargetType are
      /// internal, the rest public.
      /// </summary>
      public class Fields
      {
         internal const string Oid = "Oid";
         public const string Partner   = "Partner";
         public const string Direction = "Direction";
         public const string Type = "Type";
         internal const string TargetType = "TargetType";
         public const string Addresses = "Addresses";
         public const string CoreChannel = "CoreChannel";
         public const string EntityContainerizer = "EntityContainerizer";
         public const string Mapping = "Mapping";
      }

		[ColumnAttribute("Oid", Oid = true, Mandatory = true)] 
      [PersistentFieldAttribute("Oid")]
      [ManagedFieldAttribute(Mandatory = true)] 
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
      
      /// <summary>
      /// Mandatory owning partner, paired with its TypeSets collection. Every value-set method
      /// below reads through it.
      /// </summary>
      [ColumnAttribute("Partner_oid", Mandatory = true)] 
      [ReferenceAttribute("TypeSetTypeSetsPartnerPartner", typeof(Partner), 
         Part = true)] 
   [PersistentFieldAttribute("Partner")] 
   [ManagedFieldAttribute(Mandatory = true)] 
   [RelationshipAttribute(typeof(Partner), Part = true, Reference = true, PairField = "TypeSets")]
      public Partner Partner 
      {
         get	{	return (Partner)_data["Partner"];	}
         set 	{	_data["Partner"] = value;	}
      }

      /// <summary>
      /// New instances start at MessageDirection.Both through the ManagedField default, and the
      /// field comes first in both the Default and Lookup contexts.
      /// </summary>
      [VisibilityContextAttribute("Default", 1)]
      [VisibilityContextAttribute("Lookup", 1)]
      [ManagedFieldAttribute(Default = MessageDirection.Both)]
	 [ColumnAttribute("Direction")] 
   [PersistentFieldAttribute("Direction")] 
      public ixneVio.Api.MessageDirection Direction
      {
         get	{	return (ixneVio.Api.MessageDirection)_data["Direction"];	}
         set 	{	_data["Direction"] = value;	}
      }
      
      /// <summary>
      /// Choices come from GetAvailableTypes, meaning the entity types the partner's node makes
      /// accessible. The reference is declared non-bidirectional and has no pair field.
      /// </summary>
      [ManagedFieldAttribute]
      [ValueSet("GetAvailableTypes", ImplicitValidation = false)] 
      [ColumnAttribute("Type_oid")] 
      [VisibilityContextAttribute("Default", 2)]
      [VisibilityContextAttribute("Lookup", 2)]
      [PersistentFieldAttribute("Type")] 
      [ReferenceAttribute("TypeSetTypeSetEntityTypeType", typeof(EntityType), 
         First = true, Association = true, Bidirectional = false)] 
   [RelationshipAttribute(typeof(EntityType), Reference = true)] 
      public ixneVio.Data.EntityType Type
      {
         get	{	return (ixneVio.Data.EntityType)_data["Type"];	}
         set 	{	_data["Type"] = value;	}
      }

      /// <summary>
      /// Second entity-type reference, stored in TargetType_oid. Unlike Type it is private and
      /// carries no visibility context or value set.
      /// </summary>
      [ReferenceAttribute("TypeSetTypeSetEntityTypeTargetType", typeof(EntityType), 
         First = true, Association = true, Bidirectional = false)] 
   [PersistentFieldAttribute("TargetType")] 
   [ManagedFieldAttribute] 
   [ColumnAttribute("TargetType_oid")] 
   [RelationshipAttribute(typeof(EntityType), Reference = true)]
      ixneVio.Data.EntityType TargetType 
      {
         get	{	return (ixneVio.Data.EntityType)_data["TargetType"];	}
         set 	{	_data["TargetType"] = value;	}
      }
      
      /// <summary>
      /// Candidate addresses come from GetAddressTypeSet, which is the partner's own addresses, and
      /// ValidateChange is enabled on that value set.
      /// </summary>
      [ValueSet("GetAddressTypeSet", ValidateChange = true)]
      [RelationAttribute("TypeSetTypeSetAddressBaseAddresses", typeof(AddressBase), "TypeSet_AddressBase", 
         Association = true, First = true, Bidirectional = false)] 
   [PersistentFieldAttribute("Addresses")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(AddressBase), Relation = true)] 
	   public Quavito.Collections.IReadSet Addresses
      {
         get { return (Quavito.Collections.IReadSet)_data["Addresses"]; }
         set { }
      }
      
      /// <summary>
      /// Optional channel reference, with no Mandatory flag, unlike Partner.
      /// </summary>
      [ReferenceAttribute("TypeSetTypeSetCoreChannelCoreChannel", typeof(CoreChannel), 
         Association = true, First = true, Bidirectional = false)] 
   [ColumnAttribute("CoreChannel_oid")] 
   [ManagedFieldAttribute] 
   [VisibilityContextAttribute("Default", 4)]
   [PersistentFieldAttribute("CoreChannel")] 
   [RelationshipAttribute(typeof(CoreChannel), Reference = true)] 
      public ixneVio.Data.CoreChannel CoreChannel 
      {
         get	{ return (ixneVio.Data.CoreChannel)_data["CoreChannel"];	}
         set 	{ _data["CoreChannel"] = value;	}
      }
    
      /// <summary>
      /// Optional containerizer reference, shown in the Default context after CoreChannel.
      /// </summary>
      [ReferenceAttribute("TypeSetTypeSetEntityContainerizerEntityContainerizer", typeof(EntityContainerizer), 
         First = true, Association = true, Bidirectional = false)] 
   [ColumnAttribute("EntityContainerizer_oid")] 
   [ManagedFieldAttribute] 
   [VisibilityContextAttribute("Default", 5)]
   [PersistentFieldAttribute("EntityContainerizer")] 
   [RelationshipAttribute(typeof(EntityContainerizer), Reference = true)] 
      public ixneVio.Data.EntityContainerizer EntityContainerizer 
      {
         get	{ return (ixneVio.Data.EntityContainerizer)_data["EntityContainerizer"];	}
         set 	{ _data["EntityContainerizer"] = value;	}
      }

      #endregion 

      #region Methods 
      /// <summary>
      /// Copies Partner.Addresses into a new Set, so the choice list is a separate collection. A
      /// partner without addresses yields an empty set, and a null Partner makes the loop throw.
      /// </summary>
      public IReadSet GetAddressTypeSet() 
      {
         Set set = new Set();
         foreach (AddressBase address in Partner.Addresses) 
            set.Insert(address);
         return set;
      } 
      [ManagedMethodAttribute(MethodType.Delete)]
      public void Delete()
      {
         _data.Delete();
      }
      [ManagedMethodAttribute(MethodType.Add, Property="Addresses")]
      public void AddAddress(AddressBase param)
      {
         // Adds straight to the relation; the address is not checked against GetAddressTypeSet
         // here.
         _data.Relations["Addresses"].Add(param);
      }
      [ManagedMethodAttribute(MethodType.Remove, Property="Addresses")]
      public void RemoveAddress(AddressBase param)
      {
         _data.Relations["Addresses"].Remove(param);
      }
      /// <summary>
      /// Linear scan over the linked addresses that returns the first one whose MainType matches.
      /// If two addresses share a main type, the one enumerated first wins; null comes back when
      /// none matches.
      /// </summary>
      public ixneVio.Data.AddressBase GetAddress(ixneVio.Api.AddressType mainAddressType) 
      {
         foreach (AddressBase address in Addresses) {
            if (address.MainType == mainAddressType) return address;
         }
         return null;
      }
      /// <summary>
      /// Mapping reference chosen from GetAvailableMappings, listed third in the Default context.
      /// </summary>
      [ManagedFieldAttribute]
      [ValueSet("GetAvailableMappings", ImplicitValidation = false)]
      [ColumnAttribute("Mapping_oid")] 
      [VisibilityContextAttribute("Default", 3)]
      [PersistentFieldAttribute("Mapping")] 
      [ReferenceAttribute("TypeSetTypeSetMapDefMapping", typeof(MapDef), 
         First = true, Association = true, Bidirectional = false)] 
   [RelationshipAttribute(typeof(MapDef), Reference = true)] 
      public ixneVio.Data.MapDef Mapping 
      {
         get	{	return (ixneVio.Data.MapDef)_data["Mapping"];	}
         set 	{	_data["Mapping"] = value;	}
      }
      
      /// <summary>
      /// Both lookups go from Partner to its Node, so each needs a partner that has a node, and the
      /// node determines what is offered.
      /// </summary>
      public IReadSet GetAvailableMappings()
      {
         return Partner.Node.GetAccessibleMappings();
      }
      public IReadSet GetAvailableTypes()
      {
         return Partner.Node.GetAccessableTypes();
      }
      
      #endregion 
   
   }
}
