/*
 * Persists one host and netmask entry, with an exception flag, that belongs to a
 * PortEventListener. The rule is a mandatory part of its listener: its attributes name the
 * listener's PortAccessRules set as the pair field. Its association name is the same string as the
 * Relation declared on that set. PortEventListener.CreatePortAccessRule creates a rule with the
 * listener as owner and adds it to that set.
 */
using System;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

using ixneVio.Api;


namespace ixneVio.Data
{
	[PersistentClass("PortAccessRule", typeof(InstanceTable)),
		Table("PortAccessRule", typeof(PortAccessRule)),
		ManagedClass(Application=typeof(Application))]							
	public class PortAccessRule
	{
		#region Fields
			[DataField] private IData _data;
		#endregion

		#region Properties

			[Column("Oid", Oid=true, Mandatory = true),
				PersistentField("Oid"),
			 ManagedField(Mandatory = true)]
			private Guid Oid
			{
				get { return (Guid)_data["Oid"]; }
				set { _data["Oid"] = value; }
			}

			public ixneVio.Data.Application Application
			{
				get { return (ixneVio.Data.Application)_data.Application; }
			}

			/// <summary>
			/// Column PortEventListener_oid holds the owner key and is Mandatory. The association
			/// string equals the Relation name on PortEventListener.PortAccessRules, so the two
			/// must be changed together.
			/// </summary>
			[Column("PortEventListener_oid", Mandatory=true),
			 	Reference("PortAccessRulePortAccessRulesPortEventListenerPortEventListener", typeof(PortEventListener), Part = true),
				PersistentField("PortEventListener"),
			 ManagedField (Mandatory=true),
				 Relationship(typeof (PortEventListener),Part = true, Reference = true, PairField = "PortAccessRules")]
			public PortEventListener PortEventListener
			{
				get { return (PortEventListener)_data["PortEventListener"]; }
				set { _data["PortEventListener"] = value; }
			}
				

			[Column("IsException"),
				VisibilityContext("Default", 3), 
				PersistentField("IsException"),
			 ManagedField]
			public Boolean IsException
			{
				// Unboxing cast, so a null stored value throws rather than reading as false.
				get { return (Boolean)_data["IsException"]; }
				set { _data["IsException"] = value; }
			}

			[Column("Host"),
				PersistentField("Host"),
			 VisibilityContext("Default", 1), 
			 ManagedField]
			public string Host
			{
				// Host and Netmask are free strings; this class does no parsing or validation of
				// either.
				get { return (string)_data["Host"]; }
				set { _data["Host"] = value; }
			}
				
			[Column("Netmask"),
				PersistentField("Netmask"),
			 VisibilityContext("Default", 2),
			 ManagedField]
			public string Netmask
			{
				get { return (string)_data["Netmask"]; }
				set { _data["Netmask"] = value; }
			}
		#endregion

		#region Nested classes

			#region FieldNames
				public class Fields
				{
					internal const string Oid = "Oid";
					public const string PortEventListener = "PortEventListener";
					public const string IsException = "IsException";
					public const string Host = "Host";
					public const string Netmask = "Netmask";
				}
			#endregion

		#endregion
	
	}
}
