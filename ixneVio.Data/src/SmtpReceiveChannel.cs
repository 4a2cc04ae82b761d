using System;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;

namespace ixneVio.Data
{
	/// <summary>
	/// SmtpReceiveChannel represents the persistent class 'SmtpReceiveChannel'.  
	/// </summary>
    [ManagedClass(Application = typeof(Application))]
    [PersistentClass("SmtpReceiveChannel", typeof(InstanceTable))]
	[Table("SmtpReceiveChannel", typeof(SmtpReceiveChannel))]
	public class SmtpReceiveChannel : IChannel
	{
		#region Types
        /// <summary>
        /// AuthentificationType represents the managed enumeration [SmtpReceiverAuthentification].
        /// </summary>
        public enum AuthentificationType
        {
            /// <summary>
            /// These numbers may be stored in the Authentification column. Changing or reordering
            /// them reinterprets existing rows.
            /// </summary>
            None = 0,
            Optional = 1,
            Required = 2
        }
        /// <summary>
        /// ProxyHandling represents the managed enumeration [SmtpReceiverForwardMode].
        /// </summary>
        public enum ProxyHandling
        {
            /// <summary>
            /// These numbers may be stored in the ProxyBehaviour column, and 0 is the managed
            /// default. Renumbering changes the meaning of existing rows.
            /// </summary>
            None = 0,
            UseAuthentification = 1,
            UseAuthOrMailFrom = 2
        }
		#endregion

		#region Fields
		/// <summary>
		/// All properties share this record keyed by field name. The constants in Fields must stay
		/// equal to the PersistentField names.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;
		#endregion

		#region Fields representing columns in the table SmtpReceiveChannel.
		
		/// <summary>
		/// Identifies the Oid column in the SmtpReceiveChannel table.
		/// </summary>
		[PersistentField("Oid")]
        [ManagedField(Mandatory=true)]
		[Column("Oid", Oid=true, Mandatory=true)]
        private System.Guid Oid
		{
			// The cast unboxes, so it throws if no Guid is present under "Oid".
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
            // This exposes the record's owning application as the concrete Application type. The
            // cast fails for any other application type.
            get
            {
                return (Application)_data.Application;
            }
        }
        #endregion
		
		#region Managed properties
        /// <summary>
        /// Gets the value of the CoreChannel property.
        /// </summary>
        [ManagedField]
        [Column("CoreChannel_oid")]
        [PersistentField("CoreChannel")]
        [Reference("SmtpReceiveChannelSmtpReceiveChannelCoreChannelCoreChannel", typeof(Data.CoreChannel), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(Data.CoreChannel), Reference = true)]
        public Data.CoreChannel CoreChannel
        {
			// The reference is one-way and is stored in CoreChannel_oid. A CoreChannel does not
			// navigate back to this receive channel.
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
			// This is read-only and comes from the referenced CoreChannel's Name through
			// ReferenceField, not from a column of this table.
			get
			{
				return (string)_data["Name"];
			}
		}
        /// <summary>
        /// Gets the value of the Direction property.
        /// </summary>
        [ManagedField(ProxyField=true)]
        public Api.ChannelDirection Direction
        {
			get
			{
                // This is a fixed value with no column and no setter. It marks every instance as
                // an incoming channel.
                return ixneVio.Api.ChannelDirection.Receive;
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
                // This is a constant and is never read from storage. The managed Default of None
                // is not what this getter reports.
                return ixneVio.Api.AddressType.EMail;
			}
		}
		
		/// <summary>
		/// Gets the value of the RecipientValidation property.
		/// </summary>
		/// <value>The value of the RecipientValidation property.</value>
        [ManagedField(Default=SmtpReceiverRecipientValidation.None)]
		[Column("RecipientValidation")]
		[VisibilityContext("Default", 10)]
		[PersistentField("RecipientValidation")]
		public SmtpReceiverRecipientValidation RecipientValidation
	    {
			// The value is stored as an enum and defaults to None. An unboxing cast on a missing
			// value throws instead of returning None.
			get
			{
				return (SmtpReceiverRecipientValidation)_data["RecipientValidation"];
			}
			set
			{
				_data["RecipientValidation"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the DomainList property.
        /// </summary>
        [ManagedField]
        [Resource("Tooltip", Quavito.Eva.ResourceType.String, "list of valid recipient domains seperated by semicolon")]
        [Column("DomainList", DimensionOne = 2048)]
        [VisibilityContext("Default", 20)]
        [PersistentField("DomainList")]
        public string DomainList
        {
			// This holds up to 2048 characters and, per its tooltip, separates domains with
			// semicolons. The getter returns the raw string and does not split or trim it, and it
			// may be null.
			get
			{
				return (string)_data["DomainList"];
			}
			set
			{
				_data["DomainList"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the Authentification property.
        /// </summary>
        [ManagedField(Default=AuthentificationType.None)]
        [Column("Authentification")]
        [VisibilityContext("Default", 30)]
        [PersistentField("Authentification")]
        public AuthentificationType Authentification
        {
			// The cast unboxes to the nested enum, so an absent value throws. The managed default
			// is None.
			get
			{
				return (AuthentificationType)_data["Authentification"];
			}
			set
			{
				_data["Authentification"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the ProxyBehaviour property.
        /// </summary>
        [ManagedField(Default=ProxyHandling.None)]
        [Column("ProxyBehaviour")]
        [VisibilityContext("Default", 40)]
        [PersistentField("ProxyBehaviour")]
        public ProxyHandling ProxyBehaviour
        {
			// The managed default is None. The nested enum numbering is what gets stored.
			get
			{
				return (ProxyHandling)_data["ProxyBehaviour"];
			}
			set
			{
				_data["ProxyBehaviour"] = value;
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
			// The encryption mode uses the shared Api.TlsHandling enum with a default of None. The
			// certificate fields below are only read where this mode asks for them.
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
        /// Gets the value of the SslServerCertPfxFile property.
        /// </summary>
        [ManagedField]
        [Column("SslServerCertPfxFile")]
        [VisibilityContext("Default", 60)]
        [PersistentField("SslServerCertPfxFile")]
        public string SslServerCertPfxFile
        {
			// This holds a path or name for a PFX file as a plain string. It is optional and can
			// be null.
			get
			{
				return (string)_data["SslServerCertPfxFile"];
			}
			set
			{
				_data["SslServerCertPfxFile"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the SslServerCertPfxPassword property.
        /// </summary>
        [ManagedField]
        [Column("SslServerCertPfxPassword")]
        [VisibilityContext("Default", 70)]
        [PersistentField("SslServerCertPfxPassword")]
        public string SslServerCertPfxPassword
        {
			// The certificate password is stored and returned as plain string data.
			get
			{
				return (string)_data["SslServerCertPfxPassword"];
			}
			set
			{
				_data["SslServerCertPfxPassword"] = value;
			}
		}

        #endregion
		

		#region Fields exposed to Eva.
		/// <summary>
		/// Represents the persistent/managed fields of the SmtpReceiveChannel class, respectively.
		/// </summary>
		public class Fields
		{
			/// <summary>
			/// Oid is internal, so only this assembly can refer to the key column by name.
			/// </summary>
			internal const string Oid = "Oid";

			/// <summary>
			/// These must equal the PersistentField and ManagedField names used above. A mismatch
			/// silently addresses another slot in the data record.
			/// </summary>
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			public const string Direction = "Direction";
			public const string AddressType = "AddressType";

			public const string RecipientValidation = "RecipientValidation";
			public const string DomainList = "DomainList";
			public const string Authentification = "Authentification";
			public const string ProxyBehaviour = "ProxyBehaviour";
			public const string SslHandling = "SslHandling";
			public const string SslServerCertPfxFile = "SslServerCertPfxFile";
			public const string SslServerCertPfxPassword = "SslServerCertPfxPassword";
		}
		#endregion
	}
}
