/*
 * Maps one POP3 receive channel record onto the Quavito persistence layer. It holds connection
 * settings (host, port, user name, password, authentication mode), a flag for deleting messages
 * after receipt, and TLS client certificate settings. Every stored property is a typed view over
 * the injected _data store: the value is cast on read and written straight through on set. The
 * record links one-way to a CoreChannel, and Name is read through that reference. Direction and
 * AddressType are computed constants with no column, and the nested Fields class mirrors the
 * string keys the accessors use.
 */
using System;
using System.Security.Cryptography;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

using ixneVio.Api;


namespace ixneVio.Data
{
	/// <summary>
	/// Persisted through the Quavito.Goma mapping; every property reads and writes the injected _data
	/// store by key, so each string key must match the PersistentField name and the matching Fields
	/// constant.
	/// </summary>
	[PersistentClass("Pop3ReceiveChannel", typeof(InstanceTable)),
		Table("Pop3ReceiveChannel", typeof(Pop3ReceiveChannel)),
		ManagedClass(Application=typeof(Application))]							
	public class Pop3ReceiveChannel: ixneVio.Data.IChannel
	{
		#region Fields
			/// <summary>
			/// Filled in by the framework through the DataField attribute and never assigned in
			/// this class. Every accessor dereferences it, so it must be set before any property is
			/// read or written.
			/// </summary>
			[DataField] private IData _data;
		#endregion

		#region Properties

			#region Persistent fields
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
					// Comes from the data store object itself rather than from a keyed field, and
					// is cast to this project's Application type.
					get { return (ixneVio.Data.Application)_data.Application; }
				}
				
				/// <summary>
				/// Stored as the foreign key column CoreChannel_oid. The reference is declared with
				/// Bidirectional = false, so it runs one way only.
				/// </summary>
				[Column("CoreChannel_oid"),
					Reference("Pop3ReceiveChannelPop3ReceiveChannelCoreChannelCoreChannel", typeof(CoreChannel), Association=true, First = true, Bidirectional = false),
					PersistentField("CoreChannel"),
				 ManagedField,
				 	Relationship(typeof (CoreChannel),Reference = true)]
				public CoreChannel CoreChannel
				{
					get { return (CoreChannel)_data["CoreChannel"]; }
					set { _data["CoreChannel"] = value; }
				}

			#endregion

			#region Proxy fields

				/// <summary>
				/// Read-only, with no setter and no column. The attribute points the value at
				/// CoreChannel's Name field, and the getter reads it from the store under the key
				/// Name.
				/// </summary>
				[VisibilityContext("Detailed", 1),				
					ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
				public string Name
				{
					get { return (string)_data["Name"]; }
				}

				[ManagedField(ProxyField = true)]
				public ChannelDirection Direction
				{
					// Same value for every instance and never read from the store. The send
					// channel returns Send together with the same NotInitialized flag.
					get { return ChannelDirection.NotInitialized | ChannelDirection.Receive; }
				}


			#endregion	
		
			#region Common fields
			
				[Column("Username", Mandatory = true),
					PersistentField("Username"),
				 VisibilityContext("Default", 2),
				 ManagedField(Mandatory = true)]
				public string Username
				{
					get { return (string)_data["Username"]; }
					set { _data["Username"] = value; }
				}
				
				[Column("Password"),
					PersistentField("Password"),
				 VisibilityContext("Default", 3),
				 ManagedField]
				public string Password
				{
					get { return (string)_data["Password"]; }
					set { _data["Password"] = value; }
				}

				[Column("Host", Mandatory = true),
					PersistentField("Host"),
				 VisibilityContext("Default", 1),
				 ManagedField(Mandatory = true)]
				public string Host
				{
					get { return (string)_data["Host"]; }
					set { _data["Host"] = value; }
				}

				[Column("Port", Mandatory = true),
					PersistentField("Port"),
				 VisibilityContext("Default", 4),
					ManagedField (Mandatory =true, Default =110),
					ValueRange(LowerBound=1, UpperBound=65535)]
				public Int32 Port
				{
					// The attributes declare 110 as the default and 1 to 65535 as the allowed
					// range, but the getter checks neither. Because this is an unboxing cast to
					// Int32, a null stored value for this key throws rather than reading as 0.
					get { return (Int32)_data["Port"]; }
					set { _data["Port"] = value; }
				}					
		

				/// <summary>
				/// Uses the spelling Authentification in the column, the key and the Fields
				/// constant, and all three must stay identical.
				/// </summary>
				[Column("Authentification", Mandatory = true),
					PersistentField("Authentification"),
				 VisibilityContext("Default", 5),
					ManagedField(Mandatory = true, Default=AuthentificationType.None)]
				public AuthentificationType Authentification
				{
					get { return (AuthentificationType)_data["Authentification"]; }
					set { _data["Authentification"] = value; }
				}


				[Column("DeleteReceivedMessages"),
					PersistentField("DeleteReceivedMessages"),
				 VisibilityContext("Default", 6),					
					ManagedField (Default =true)]
				public bool DeleteReceivedMessages
				{
					get { return (bool)_data["DeleteReceivedMessages"]; }
					set { _data["DeleteReceivedMessages"] = value; }
				}					
		
				[ManagedField (Default=AddressType.None, ProxyField=true)]
				public AddressType AddressType
				{
					// Always EMail whatever the store holds, and no column backs it.
					get { return AddressType.EMail; }
				}

			#endregion	
		
			#region Tls related
			
				/// <summary>
				/// The stored column and key are named SslHandling while the property type is
				/// TlsHandling; the Fields constant follows the stored name.
				/// </summary>
				[VisibilityContext("Default", 50)]
				[ManagedField (Default=TlsHandling.None)]
				[Column("SslHandling")]
				[PersistentField("SslHandling")]
				public TlsHandling SslHandling
				{
					get{ return (TlsHandling) _data["SslHandling"];}
					set{ _data["SslHandling"]=value;}
				}

				/// <summary>
				/// Path to a PFX client certificate; the next property holds its password. Both are
				/// plain strings read straight from the store, and nothing in this class loads or
				/// checks the file.
				/// </summary>
				[VisibilityContext("Default", 60)]
				[ManagedField]
				[Column("SslClientCertPfxFile")]
				[PersistentField("SslClientCertPfxFile")]
				public string SslClientCertPfxFile
				{
					get{ return (string) _data["SslClientCertPfxFile"];}
					set{ _data["SslClientCertPfxFile"]=value;}
				}

				[VisibilityContext("Default", 70)]
				[ManagedField]
				[Column("SslClientCertPfxPassword")]
				[PersistentField("SslClientCertPfxPassword")]
				public string SslClientCertPfxPassword
				{
					get{ return (string) _data["SslClientCertPfxPassword"];}
					set{ _data["SslClientCertPfxPassword"]=value;}
				}
			#endregion

		#endregion
		
		#region Contructor
			/// <summary>
			/// Empty because all state lives in _data, which this constructor leaves unset.
			/// </summary>
			public Pop3ReceiveChannel()
			{
			}
		#endregion




		#region Nested classes

			#region FieldNames
				/// <summary>
				/// String keys equal to the PersistentField names above. Oid is internal to match
				/// the private Oid property. Direction and AddressType have constants although no
				/// stored field backs them.
				/// </summary>
				public class Fields
				{
					internal const string Oid = "Oid";
					public const string CoreChannel = "CoreChannel";
					public const string Name = "Name";
					public const string Direction = "Direction";
					public const string Username = "Username";
					public const string Password = "Password";
					public const string Host = "Host";
					public const string Port = "Port";
					public const string Authentification = "Authentification";
					public const string DeleteReceivedMessages = "DeleteReceivedMessages";
					public const string AddressType = "AddressType";
					public const string SslHandling = "SslHandling";
					public const string SslClientCertPfxFile = "SslClientCertPfxFile";
					public const string SslClientCertPfxPassword = "SslClientCertPfxPassword";
				}
			#endregion

		#endregion
	
	}
}
