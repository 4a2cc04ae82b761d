/*
 * Persists a listener on one TCP port, with an optional bind interface address, and owns a set of
 * PortAccessRule parts. It links one-way to a CoreEventListener, from which Name is read. On
 * commit it stamps that CoreEventListener's LastChanged time. CreatePortAccessRule creates a rule
 * part with this listener as owner and then adds it to the PortAccessRules relation.
 */
using System;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Collections;

using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.Data
{
	[PersistentClass ("PortEventListener", typeof (InstanceTable)),
		Table("PortEventListener", typeof(PortEventListener)),
		ManagedClass(Application=typeof(Data.Application))]
	public class PortEventListener : IEventListener
	{
		#region Fields
			[DataField] 
			private IData _data;
		#endregion

		#region Properties
			/// <summary>
			/// The column is Mandatory, but unlike in the channel classes the ManagedField here is
			/// not.
			/// </summary>
			[Column("Oid", Oid = true, Mandatory = true), 
				PersistentField("Oid"),
			 ManagedField]
			private Guid Oid
			{
				get { return (Guid)_data["Oid"]; }
				set { _data["Oid"] = value; }
			}

			public ixneVio.Data.Application Application
			{
				get { return (ixneVio.Data.Application) _data.Application; }
			}
			
			/// <summary>
			/// Mandatory, but unlike the POP3 channel Port it carries no ValueRange or default in
			/// its attributes.
			/// </summary>
			[Column("Port", Mandatory = true),
				PersistentField("Port"),
			 ManagedField (Mandatory = true)]
			public Int32 Port
			{
				get { return (Int32)_data["Port"]; }
				set { _data["Port"] = value; }
			}		
				
			[ManagedField (ViewedField = "Name", ReferenceField = "CoreEventListener")]
			public string Name
			{
				get { return (string)_data["Name"]; }
			}

			/// <summary>
			/// Marked Second, where the channels' CoreChannel references are marked First. The
			/// foreign key column is CoreEventListener_oid, and the reference is one-way.
			/// </summary>
			[Reference("CoreEventListenerCoreEventListenerPortEventListenerPortEventListener", typeof(CoreEventListener), Association=true, Second = true, Bidirectional = false),
				Relationship(typeof (CoreEventListener), Reference = true),
				Column("CoreEventListener_oid"),
				PersistentField("CoreEventListener"),
			 ManagedField]
			public CoreEventListener CoreEventListener
			{
				get { return (CoreEventListener)_data["CoreEventListener"]; }
				set { _data["CoreEventListener"] = value; }
			}
							
			[Relation("PortAccessRulePortAccessRulesPortEventListenerPortEventListener", typeof(PortAccessRule), Aggregation = true),
				PersistentField("PortAccessRules"),
				Relationship(typeof(PortAccessRule), Container = true, Relation = true, PairField = "PortEventListener"),
				ManagedField]
			public IReadSet PortAccessRules
			{
				// Read-only set served by the store. Assigning to this property has no effect;
				// CreatePortAccessRule adds members through _data.Relations instead.
				get { return (IReadSet)_data["PortAccessRules"]; }
				set{}
			}
		#endregion

		#region Operations

			[ManagedMethod(Quavito.Eva.MethodType.Create, Property="PortAccessRules")]
			public PortAccessRule CreatePortAccessRule()
			{
				// CreatePart receives this listener as owner, and the new rule is then added under
				// the relation key PortAccessRules, which must match the PersistentField name. The
				// rule's own PortEventListener property is not assigned here.
				PortAccessRule newPart = (PortAccessRule) _data.Application.CreatePart(typeof(PortAccessRule), this);
				_data.Relations["PortAccessRules"].Add(newPart);
				return newPart;
			}

			[ManagedMethod(MethodType.OnCommit)]
			public void OnCommit() 
			{
				// Stamps local time from DateTime.Now. CoreEventListener must be set before
				// commit, or this member access throws NullReferenceException.
				CoreEventListener.LastChanged = DateTime.Now;
			}
		#endregion

		#region Tcpip related
			[Column("BindInterfaceIP"), PersistentField("BindInterfaceIP"),
				ManagedField]
			public string BindInterfaceIP
			{
				// Plain string with no address parsing in this class.
				get { return (string)_data["BindInterfaceIP"]; }
				set { _data["BindInterfaceIP"] = value; }
			}
		#endregion
	

		#region Constructor
			public PortEventListener()
			{
			
			}
		#endregion
	
		#region Nested classes

			#region Fields
				public class Fields
				{
					internal const string Oid = "Oid";
					public const string Port = "Port";
					public const string Name = "Name";
					public const string CoreEventListener = "CoreEventListener";
					public const string PortAccessRules = "PortAccessRules";
					public const string BindInterfaceIP = "BindInterfaceIP";
				}
			#endregion
		#endregion

	}
}
