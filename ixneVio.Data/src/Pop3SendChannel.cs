/*
 * Maps one send channel record onto the Quavito persistence layer: mail sender settings,
 * notification and notification-hash options, attachment handling, and TLS server certificate
 * settings. It follows the same pattern as Pop3ReceiveChannel, with typed accessors over the
 * injected _data store keyed by PersistentField name and a one-way CoreChannel reference. Name is
 * read through that reference, while Direction and AddressType are constant values. None of its
 * own stored settings is marked Mandatory; only Oid carries that flag.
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
	[PersistentClass("Pop3SendChannel", typeof(InstanceTable)),
		Table("Pop3SendChannel", typeof(Pop3SendChannel)),
		ManagedClass(Application=typeof(Application))]							
	public class Pop3SendChannel: ixneVio.Data.IChannel
	{
		#region Fields
			/// <summary>
			/// Supplied by the framework through DataField and used by every accessor; the
			/// constructor leaves it unset.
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
					get { return (ixneVio.Data.Application)_data.Application; }
				}

				/// <summary>
				/// Foreign key column CoreChannel_oid, declared one-way. The association name
				/// differs from the receive channel's only in its class prefix.
				/// </summary>
				[Column("CoreChannel_oid"),
					Reference("Pop3SendChannelPop3SendChannelCoreChannelCoreChannel", typeof(CoreChannel), Association=true, First = true, Bidirectional = false),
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
				/// No setter and no column. Unlike the receive channel's Name, it carries no
				/// VisibilityContext.
				/// </summary>
				[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
				public string Name
				{
					get { return (string)_data["Name"]; }
				}

				[ManagedField(ProxyField = true)]
				public ChannelDirection Direction
				{
					// Send combined with NotInitialized, fixed for every instance; the receive
					// channel uses Receive in the same place.
					get { return ChannelDirection.Send|ChannelDirection.NotInitialized; }
				}

			#endregion	
		
			#region Common fields
			
				/// <summary>
				/// Declared default is NotificationHashType.None. It is stored in its own column,
				/// separate from RequestNotification, whose default is SmtpNotificationType.None.
				/// </summary>
				[ManagedField (Default = NotificationHashType.None),
					VisibilityContext("Default", 50),
				 Column("NotificationHash"),
					PersistentField("NotificationHash")]
					
				public NotificationHashType NotificationHash
				{
					get { return (NotificationHashType)_data["NotificationHash"]; }
					set { _data["NotificationHash"] = value; }
				}
				
				[ManagedField,
					PersistentField("UseSenderAddressAsFrom"),
					VisibilityContext("Default", 10),
					Column("UseSenderAddressAsFrom")]
				public Boolean UseSenderAddressAsFrom
				{
					// Unboxing cast, so a null stored value for this key throws instead of reading
					// as false.
					get { return(Boolean)_data["UseSenderAddressAsFrom"]; }
					set { _data["UseSenderAddressAsFrom"] = value; }
				}
				
				/// <summary>
				/// UseSenderAddressAsFrom and MailFrom are stored independently, and this class
				/// does not combine them or check the address format.
				/// </summary>
				[ManagedField,
					PersistentField("MailFrom"),
				 Column("MailFrom"),
				 VisibilityContext("Default", 20)]
				public string MailFrom
				{
					get { return (string) _data["MailFrom"]; }
					set { _data["MailFrom"] = value; }
				}
				
				[VisibilityContext("Default", 30),
				 ManagedField,
					Column("SendSingleAttachmentsAsBody"),
					PersistentField("SendSingleAttachmentsAsBody")]
				public Boolean SendSingleAttachmentsAsBody
				{
					get { return (Boolean)_data["SendSingleAttachmentsAsBody"]; }
					set { _data["SendSingleAttachmentsAsBody"] = value; }
				}

				[ManagedField (Default=AddressType.None, ProxyField=true)]
				public AddressType AddressType
				{
					// Fixed EMail with no backing column.
					get { return AddressType.EMail; }
				}

				[Column("RequestNotification"),
				 ManagedField (Default = SmtpNotificationType.None),
					PersistentField("RequestNotification"),
				 VisibilityContext("Default", 40)]
				public SmtpNotificationType RequestNotification
				{
					get { return (SmtpNotificationType)_data["RequestNotification"]; }
					set { _data["RequestNotification"] = value; }
				}

			#endregion	

			#region Tls related

				/// <summary>
				/// Stored under SslHandling with type TlsHandling, as in the receive channel. The
				/// second VisibilityContext argument runs from 10 to 80 across this class's visible
				/// fields.
				/// </summary>
				[VisibilityContext("Default", 60), ManagedField (Default=TlsHandling.None),
					Column("SslHandling"),
					PersistentField("SslHandling")]
				public TlsHandling SslHandling
				{
					get{ return (TlsHandling) _data["SslHandling"];}
					set{ _data["SslHandling"]=value;}
				}

				/// <summary>
				/// A server certificate PFX path, with its password in the next property, where the
				/// receive channel stores a client certificate pair. Both are plain strings taken
				/// straight from the store.
				/// </summary>
				[VisibilityContext("Default", 70),
				 ManagedField,
					Column("SslServerCertPfxFile"),
					PersistentField("SslServerCertPfxFile")]
				public string SslServerCertPfxFile
				{
					get{ return (string) _data["SslServerCertPfxFile"];}
					set{ _data["SslServerCertPfxFile"]=value;}
				}

				[VisibilityContext("Default", 80),
				 ManagedField,
					Column("SslServerCertPfxPassword"),
					PersistentField("SslServerCertPfxPassword")]
				public string SslServerCertPfxPassword
				{
					get{ return (string) _data["SslServerCertPfxPassword"];}
					set{ _data["SslServerCertPfxPassword"]=value;}
				}
			#endregion

		#endregion
		
		#region Contructor
		
			public Pop3SendChannel()
			{
			}

		#endregion


		#region Nested classes

			#region FieldNames
				/// <summary>
				/// Keys must equal the PersistentField names above; Direction and AddressType have
				/// constants but no stored value.
				/// </summary>
				public class Fields
				{
					internal const string Oid = "Oid";
					public const string CoreChannel = "CoreChannel";
					public const string Name = "Name";
					public const string Direction = "Direction";
					public const string NotificationHash = "NotificationHash";
					public const string UseSenderAddressAsFrom = "UseSenderAddressAsFrom";
					public const string MailFrom = "MailFrom";
					public const string SendSingleAttachmentsAsBody = "SendSingleAttachmentsAsBody";
					public const string AddressType = "AddressType";
					public const string RequestNotification = "RequestNotification";
					public const string SslHandling = "SslHandling";
					public const string SslServerCertPfxFile = "SslServerCertPfxFile";
					public const string SslServerCertPfxPassword = "SslServerCertPfxPassword";
				}
			#endregion

		#endregion
	
	}
}
