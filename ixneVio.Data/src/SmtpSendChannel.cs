using System;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;

namespace ixneVio.Data
{
	/// <summary>
	/// SmtpSendChannel represents the persistent class 'SmtpSendChannel'.  
	/// </summary>
    [ManagedClass(Application = typeof(Application))]
    [PersistentClass("SmtpSendChannel", typeof(InstanceTable))]
	[Table("SmtpSendChannel", typeof(SmtpSendChannel))]
	public class SmtpSendChannel : IChannel
	{
		#region Fields
		/// <summary>
		/// Every property reads and writes this record by string key. The keys must match both
		/// PersistentField and the Fields constants.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;
		#endregion

		#region Fields representing columns in the table SmtpSendChannel.
		
		/// <summary>
		/// Identifies the Oid column in the SmtpSendChannel table.
		/// </summary>
		[PersistentField("Oid")]
        [ManagedField(Mandatory=true)]
		[Column("Oid", Oid=true, Mandatory=true)]
        private System.Guid Oid
		{
			// The cast unboxes and throws if no Guid is stored under "Oid".
			get
			{
				return (global::System.Guid)_data["Oid"];
			}
			set
			{
				_data["Oid"] = value;
			}
		}
		#endregion

        #region Properties
        /// <summary>
        /// Gets the Application property value.
        /// </summary>
        public new Application Application
        {
            // This returns the record's owner as the concrete Application type, and the cast fails
            // for any other type.
            get
            {
                return (Application)_data.Application;
            }
        }
        #endregion
		
		#region Managed properties
        /// <summary>
        /// Gets the value of the Direction property.
        /// </summary>
        [ManagedField(ProxyField=true)]
        [VisibilityContext("Detailed", 1)]
        public Api.ChannelDirection Direction
        {
			// This is a constant with no column. It shows only in the "Detailed" visibility
			// context, not in "Default".
			get
			{
                return ixneVio.Api.ChannelDirection.Send;
			}
		}
        /// <summary>
        /// Gets the value of the CoreChannel property.
        /// </summary>
        [ManagedField]
        [Column("CoreChannel_oid")]
        [PersistentField("CoreChannel")]
        [Reference("CoreChannelCoreChannelSmtpSendChannelSmtpSendChannel", typeof(Data.CoreChannel), Association = true, Second = true, Bidirectional = false)]
        [Relationship(typeof(Data.CoreChannel), Reference = true)]
        public Data.CoreChannel CoreChannel
        {
			// Unlike the other channel types, the association is declared with Second = true and a
			// differently ordered name. Keep that name unchanged so it matches the existing
			// relationship.
			get
			{
				return (Data.CoreChannel) _data["CoreChannel"];
			}
			set
			{
				_data["CoreChannel"] = value;
			}
        }
        /// <summary>
        /// Gets the value of the Name property.
        /// </summary>
        [ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
        public string Name
        {
			// This is read-only and taken from the referenced CoreChannel's Name. It is null or
			// fails when no CoreChannel is set, depending on the data record.
			get
			{
				return (string)_data["Name"];
			}
		}
        /// <summary>
        /// Gets the value of the Username property.
        /// </summary>
        [ManagedField]
        [Column("Username")]
        [VisibilityContext("Default", 6)]
        [PersistentField("Username")]
        public string Username
        {
			// This is optional. The value is likely only needed when Authentification is not None.
			get
			{
				return (string)_data["Username"];
			}
			set
			{
				_data["Username"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the Password property.
        /// </summary>
        [ManagedField]
        [Column("Password")]
        [VisibilityContext("Default", 7)]
        [PersistentField("Password")]
        public string Password
        {
			// The password is stored and returned as plain string data.
			get
			{
				return (string)_data["Password"];
			}
			set
			{
				_data["Password"] = value;
			}
		}
		
		/// <summary>
		/// Gets the value of the Host property.
		/// </summary>
		/// <value>The value of the Host property.</value>
        [ManagedField(Mandatory=true)]
		[Column("Host", Mandatory=true)]
		[VisibilityContext("Default", 1)]
		[PersistentField("Host")]
		public string Host
	    {
			// This is mandatory and shown first in the "Default" context (order 1). The setter
			// does not check for emptiness.
			get
			{
				return (string)_data["Host"];
			}
			set
			{
				_data["Host"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the Port property.
        /// </summary>
        [ManagedField(Mandatory = true, Default = 25)]
        [ValueRange(LowerBound = 1, UpperBound = 65535)]
        [Column("Port", Mandatory = true)]
        [VisibilityContext("Default", 2)]
        [PersistentField("Port")]
        public int Port
        {
			// The value must lie between 1 and 65535 and defaults to 25. The unboxing cast throws
			// if the record has no value, so a missing port is an error here, not 25.
			get
			{
				return (int)_data["Port"];
			}
			set
			{
				_data["Port"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the Authentification property.
        /// </summary>
        [ManagedField(Mandatory = true, Default = ixneVio.Api.AuthentificationType.None)]
        [Column("Authentification", Mandatory = true)]
        [VisibilityContext("Default", 5)]
        [PersistentField("Authentification")]
        public Api.AuthentificationType Authentification
        {
			// The type is mandatory and defaults to None. An absent value makes the unboxing cast
			// throw.
			get
			{
				return (ixneVio.Api.AuthentificationType)_data["Authentification"];
			}
			set
			{
				_data["Authentification"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the MailFrom property.
        /// </summary>
        [ManagedField]
        [Column("MailFrom")]
        [VisibilityContext("Default", 4)]
        [PersistentField("MailFrom")]
        public string MailFrom
        {
			// This is optional. With UseSenderAddressAsFrom set, it is not the only source of the
			// From address.
			get
			{
				return (string)_data["MailFrom"];
			}
			set
			{
				_data["MailFrom"] = value;
			}
		}
		
		/// <summary>
		/// Gets the value of the SendSingleAttachmentsAsBody property.
		/// </summary>
		/// <value>The value of the SendSingleAttachmentsAsBody property.</value>
        [ManagedField]
		[Column("SendSingleAttachmentsAsBody")]
		[VisibilityContext("Default", 8)]
		[PersistentField("SendSingleAttachmentsAsBody")]
		public bool SendSingleAttachmentsAsBody
	    {
			// The cast unboxes to bool, so a missing value throws rather than reading as false.
			get
			{
				return (bool)_data["SendSingleAttachmentsAsBody"];
			}
			set
			{
				_data["SendSingleAttachmentsAsBody"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the RequestNotification property.
        /// </summary>
        [ManagedField(Default = SmtpNotificationType.None)]
        [Column("RequestNotification")]
        [VisibilityContext("Default", 9)]
        [PersistentField("RequestNotification")]
        public SmtpNotificationType RequestNotification
        {
			// Receipt requests default to None. The stored value is the enum's underlying number.
			get
			{
				return (SmtpNotificationType)_data["RequestNotification"];
			}
			set
			{
				_data["RequestNotification"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the NotificationHash property.
        /// </summary>
        [ManagedField(Default = NotificationHashType.None)]
        [Column("NotificationHash")]
        [VisibilityContext("Default", 10)]
        [PersistentField("NotificationHash")]
        public NotificationHashType NotificationHash
        {
			// The default is None, and the enum number is what gets stored.
			get
			{
				return (NotificationHashType)_data["NotificationHash"];
			}
			set
			{
				_data["NotificationHash"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the UseSenderAddressAsFrom property.
        /// </summary>
        [ManagedField]
        [Column("UseSenderAddressAsFrom")]
        [VisibilityContext("Default", 3)]
        [PersistentField("UseSenderAddressAsFrom")]
        public bool UseSenderAddressAsFrom
        {
			// This sits at visibility order 3, between Port and MailFrom. The order values, not
			// the declaration order, decide display placement.
			get
			{
				return (bool)_data["UseSenderAddressAsFrom"];
			}
			set
			{
				_data["UseSenderAddressAsFrom"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the AddressType property.
        /// </summary>
        [ManagedField(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
        public Api.AddressType AddressType
        {
			get
			{
                // This is a constant with no column. The managed Default of None is never
                // returned.
                return ixneVio.Api.AddressType.EMail;
			}
		}
        /// <summary>
        /// Gets the value of the SslHandling property.
        /// </summary>
        [ManagedField(Default = ixneVio.Api.TlsHandling.None)]
        [Column("SslHandling")]
        [VisibilityContext("Default", 50)]
        [PersistentField("SslHandling")]
        public Api.TlsHandling SslHandling
        {
			// This shares order 50 with the receive channel's SslHandling. Both use
			// Api.TlsHandling with a default of None.
			get
			{
				return (ixneVio.Api.TlsHandling)_data["SslHandling"];
			}
			set
			{
				_data["SslHandling"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the SslClientCertPfxFile property.
        /// </summary>
        [ManagedField]
        [Column("SslClientCertPfxFile")]
        [VisibilityContext("Default", 60)]
        [PersistentField("SslClientCertPfxFile")]
        public string SslClientCertPfxFile
        {
			// The client certificate file is optional and may be null.
			get
			{
				return (string)_data["SslClientCertPfxFile"];
			}
			set
			{
				_data["SslClientCertPfxFile"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the SslClientCertPfxPassword property.
        /// </summary>
        [ManagedField]
        [Column("SslClientCertPfxPassword")]
        [VisibilityContext("Default", 70)]
        [PersistentField("SslClientCertPfxPassword")]
        public string SslClientCertPfxPassword
        {
			// The certificate password is stored and returned as plain string data.
			get
			{
				return (string)_data["SslClientCertPfxPassword"];
			}
			set
			{
				_data["SslClientCertPfxPassword"] = value;
			}
		}

        #endregion
		

		#region Fields exposed to Eva.
		/// <summary>
		/// Represents the persistent/managed fields of the SmtpSendChannel class, respectively.
		/// </summary>
		public class Fields
		{
			/// <summary>
			/// Oid is internal, so outside assemblies cannot use the key name.
			/// </summary>
			internal const string Oid = "Oid";

			/// <summary>
			/// Each constant must equal the PersistentField or ManagedField name it stands for.
			/// Renaming one side only breaks access to that value.
			/// </summary>
			public const string Direction = "Direction";
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			public const string Username = "Username";
			public const string Password = "Password";
			public const string Host = "Host";
			public const string Port = "Port";
			public const string Authentification = "Authentification";
			public const string MailFrom = "MailFrom";
			public const string SendSingleAttachmentsAsBody = "SendSingleAttachmentsAsBody";
			public const string RequestNotification = "RequestNotification";
			public const string NotificationHash = "NotificationHash";
			public const string UseSenderAddressAsFrom = "UseSenderAddressAsFrom";
			public const string AddressType = "AddressType";
			public const string SslHandling = "SslHandling";
			public const string SslClientCertPfxFile = "SslClientCertPfxFile";
			public const string SslClientCertPfxPassword = "SslClientCertPfxPassword";
		}
		#endregion
	}
}
