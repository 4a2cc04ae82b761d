/*
 * Persistent channel record, mapped to the ediBOXReceiveChannel table, with a one-way link to a
 * CoreChannel. The stored properties (Oid, the CoreChannel link, SlotType and SlotName) read and
 * write named slots of the _data store that the framework supplies. Direction and AddressType are
 * proxy fields computed in code with no slot or column: Direction is fixed to Receive, and
 * AddressType follows SlotType. Name is read-only here and is declared as a view of the
 * CoreChannel's Name.
 */
using System;
using Quavito.Goma;
using Quavito.Eva;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.Data
{
	[Quavito.Goma.Attributes.PersistentClassAttribute("ediBOXReceiveChannel", typeof(Quavito.Goma.InstanceTable))]
	[Table("ediBOXReceiveChannel", typeof(ediBOXReceiveChannel))]
	[Quavito.Eva.Attributes.ManagedClassAttribute(Application=typeof(Application))]
	public class ediBOXReceiveChannel:
		ixneVio.Data.IChannel
	{
		
		/// <summary>
		/// Slot names for the _data indexer. Direction and AddressType are listed even though their
		/// getters never touch _data.
		/// </summary>
		public class Fields
		{
			
			internal const string Oid = "Oid";
			
			public const string CoreChannel = "CoreChannel";			
			
			public const string Direction = "Direction";			
			
			public const string Name = "Name";			
			
			public const string SlotType = "SlotType";			
			
			public const string SlotName = "SlotName";			
			
			public const string AddressType = "AddressType";			
		}
		
		[Quavito.Goma.Attributes.DataFieldAttribute()]
		private Quavito.Eva.Core.IData _data;

		/// <summary>
		/// Private Guid identity in the Oid column. The cast needs a Guid in the slot.
		/// </summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(Mandatory=true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		private System.Guid Oid
		{
			get {				
				System.Guid retVal= (System.Guid) _data["Oid"];				
				return retVal;
			}
			set {
				_data["Oid"] = value;
			}
		}

		public Application Application
		{
			get {
				return (Application)_data.Application;
			}
		}
		
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("CoreChannel")]
		[Column("CoreChannel_oid")]
		[Reference("ediBOXReceiveChannelediBOXReceiveChannelCoreChannelCoreChannel", typeof(ixneVio.Data.CoreChannel), Association=true, First=true, Bidirectional=false)]
		[Relationship(typeof(ixneVio.Data.CoreChannel), Reference=true)]
		public ixneVio.Data.CoreChannel CoreChannel
		{
			// Held in the CoreChannel_oid column. This class is declared the first end of a
			// one-way association.
			get {								
				ixneVio.Data.CoreChannel retVal= (ixneVio.Data.CoreChannel) _data["CoreChannel"];				
				return retVal;
			}
			set {
				_data["CoreChannel"] = value;
			}
		}
		
		///<summary>Valid Receive-Channel Directiones: Receiving</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(ProxyField=true)]
		public ixneVio.Api.ChannelDirection Direction
		{
			// A constant with no setter and no stored value, so every instance reports Receive.
			get{
				return ixneVio.Api.ChannelDirection.Receive;
			}
		}

		///<summary>The name of the Receive-Channel</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(ReferenceField="CoreChannel", ViewedField="Name")]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		public string Name
		{
			// Reads the Name slot, which the attributes declare as viewed from CoreChannel. It has
			// no setter, Column or PersistentField here.
			get {				
				string retVal= (string) _data["Name"];				
				return retVal;
			}
		}

		///<summary>Type of the Organisation's id used for identification of ediBOX-Addresses</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("SlotType")]
		[Column("SlotType")]
		[VisibilityContext("Default", 2)]
		[VisibilityContext("Detailed", 2)]
		public ixneVio.Api.ediBOXSlotType SlotType
		{
			// Unboxes the enum from the store, so the slot must hold an ediBOXSlotType value.
			// AddressType is derived from it.
			get {
				ixneVio.Api.ediBOXSlotType retVal= (ixneVio.Api.ediBOXSlotType) _data["SlotType"];				
				return retVal;
			}
			set {
				_data["SlotType"] = value;
			}
		}
		
		///<summary>The Slot name of the Organisation</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("SlotName")]
		[Column("SlotName")]
		[VisibilityContext("Default", 3)]
		[VisibilityContext("Detailed", 3)]
		public string SlotName
		{
			// Returns null when the slot holds null.
			get {				
				string retVal= (string) _data["SlotName"];				
				return retVal;
			}
			set {
				_data["SlotName"] = value;
			}
		}
		
		///<summary>Type of the Organisation's id used for identification of ediBOX-Addresses</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(ProxyField=true, Default=default(ixneVio.Api.AddressType))]
		public ixneVio.Api.AddressType AddressType
		{
			// Only ID2 maps to ediBOX2, and every other slot type maps to ediBOX. The value is
			// recomputed on each read, so a change to SlotType changes AddressType at once.
			get{
				if(this.SlotType == ixneVio.Api.ediBOXSlotType.ID2)
				{
					return ixneVio.Api.AddressType.ediBOX2;
				}
				return ixneVio.Api.AddressType.ediBOX;
			}
		}
	}
}
