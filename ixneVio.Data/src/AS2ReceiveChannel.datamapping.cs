namespace ixneVio.Data
{
	using System;
	using ixneVio;
	using ixneVio.Api;
	using Quavito.Eva.Attributes;
	using Quavito.Goma.Attributes;
	using PersistentData = Quavito.Eva.Core.Persistence.IData;

	/// <remarks>
	///	DataMapper encantation for AS2ReceiveChannel type from project Data.
	/// </remarks>
	[Table("AS2ReceiveChannel", typeof(AS2ReceiveChannel))]
	[PersistentClass("AS2ReceiveChannel", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application = typeof(Application))]
	public class AS2ReceiveChannel : IChannel
	{
		/// <summary>
		///	The associated IData.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		/// <summary>
		/// Oid is the row key in the InstanceTable. It is private, so only the persistence layer
		/// reads or sets it. Every property below reads and writes _data under a string key, and
		/// that key must stay equal to the PersistentField name and the matching Fields constant.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		private Guid Oid
		{
			// Unboxing to Guid throws if the stored value is null, so this getter needs an Oid to
			// have been assigned first.
			get { return (Guid)((PersistentData)_data)["Oid"]; }
			set { ((PersistentData)_data)["Oid"] = value; }
		}

		/// <exception cref="T:NullReferenceException">Thrown when the Application of the instance cannot be determined.</exception>
		public Application Application
		{
			get { return /*<property(_data,ReferenceType:Application:Application)>*/(Application)/*</property>*/_data.Application; }
		}

		/// <summary>
		/// There is no setter, column or persistent field, so nothing is stored here. A receive
		/// channel always reports Inbound, whatever the linked CoreChannel says.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public ChannelDirection Direction
		{
			get { return ChannelDirection.Receive; }
		}

		/// <summary>
		///	Links this transport channel with its core channel.
		/// </summary>
		[Column("CoreChannel_oid")]
		[ManagedField]
		[Reference("AS2ReceiveChannelAS2ReceiveChannelCoreChannelCoreChannel", typeof(CoreChannel), Association = true, First = true, Bidirectional = false)]
		[Relationship(typeof(CoreChannel), Reference = true)]
		[PersistentField("CoreChannel")]
		public CoreChannel CoreChannel
		{
			get { return (CoreChannel)((PersistentData)_data)["CoreChannel"]; }
			set { ((PersistentData)_data)["CoreChannel"] = value; }
		}

		/// <summary>
		/// This property has no setter and no column. The attribute ties it to Name viewed through
		/// CoreChannel, so a rename has to happen on the core channel.
		/// </summary>
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
		public string Name
		{
			get { return (string)((PersistentData)_data)["Name"]; }
		}

		/// <summary>
		/// The default is a relative path, so the folder it ends up in depends on the working
		/// directory of whatever opens it.
		/// </summary>
		[ManagedField(Default = "./AS2Log")]
		[PersistentField("AS2LogPath")]
		[VisibilityContext("Default", 1)]
		[Column("AS2LogPath")]
		public string AS2LogPath
		{
			get { return (string)((PersistentData)_data)["AS2LogPath"]; }
			set { ((PersistentData)_data)["AS2LogPath"] = value; }
		}

		/// <summary>
		/// This field's Default ordinal is 5, after the OwnCert fields (2 to 4) declared below it.
		/// The ordinals, not declaration order, are what differ between fields here.
		/// </summary>
		[Column("SignerCertCsrFile")]
		[ManagedField]
		[VisibilityContext("Default", 5)]
		[PersistentField("SignerCertCsrFile")]
		public string SignerCertCsrFile
		{
			get { return (string)((PersistentData)_data)["SignerCertCsrFile"]; }
			set { ((PersistentData)_data)["SignerCertCsrFile"] = value; }
		}

		[Column("OwnCertPfxFile")]
		[PersistentField("OwnCertPfxFile")]
		[VisibilityContext("Default", 2)]
		[ManagedField]
		public string OwnCertPfxFile
		{
			get { return (string)((PersistentData)_data)["OwnCertPfxFile"]; }
			set { ((PersistentData)_data)["OwnCertPfxFile"] = value; }
		}

		[VisibilityContext("Default", 3)]
		[Column("OwnCertPassword")]
		[PersistentField("OwnCertPassword")]
		[ManagedField]
		public string OwnCertPassword
		{
			get { return (string)((PersistentData)_data)["OwnCertPassword"]; }
			set { ((PersistentData)_data)["OwnCertPassword"] = value; }
		}

		[VisibilityContext("Default", 4)]
		[PersistentField("OwnCertSubject")]
		[ManagedField]
		[Column("OwnCertSubject")]
		public string OwnCertSubject
		{
			get { return (string)((PersistentData)_data)["OwnCertSubject"]; }
			set { ((PersistentData)_data)["OwnCertSubject"] = value; }
		}

		[PersistentField("UseSsl")]
		[VisibilityContext("Default", 6)]
		[ManagedField]
		[Column("UseSsl")]
		public bool UseSsl
		{
			// There is no declared default, and unboxing a null stored value to bool throws rather
			// than yielding false.
			get { return (bool)((PersistentData)_data)["UseSsl"]; }
			set { ((PersistentData)_data)["UseSsl"] = value; }
		}

		[ManagedField]
		[VisibilityContext("Default", 7)]
		[PersistentField("SslServerCertPfxFile")]
		[Column("SslServerCertPfxFile")]
		public string SslServerCertPfxFile
		{
			get { return (string)((PersistentData)_data)["SslServerCertPfxFile"]; }
			set { ((PersistentData)_data)["SslServerCertPfxFile"] = value; }
		}

		[PersistentField("SslServerCertPassword")]
		[ManagedField]
		[Column("SslServerCertPassword")]
		[VisibilityContext("Default", 8)]
		public string SslServerCertPassword
		{
			get { return (string)((PersistentData)_data)["SslServerCertPassword"]; }
			set { ((PersistentData)_data)["SslServerCertPassword"] = value; }
		}

		/// <summary>
		/// The getter always returns AS2, so the declared default(AddressType) never reaches
		/// callers.
		/// </summary>
		[ManagedField(Default = default(AddressType), ProxyField = true)]
		public AddressType AddressType
		{
			get {return AddressType.EdiInt; }
		}

		/// <summary>
		///	Lists the exposed field names of AS2ReceiveChannel.
		/// </summary>
		public class Fields
		{
			/// <summary>
			/// This constant is internal because Oid is private; keeping it out of the public list
			/// matches the property's access.
			/// </summary>
			internal const string Oid = "Oid";
			/// <summary>
			///	Links this transport channel with its core channel.
			/// </summary>
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			public const string Direction = "Direction";
			/// <summary>
			///	Path in which to store the message log and import the PKI keys.
			/// </summary>
			public const string AS2LogPath = "AS2LogPath";
			/// <summary>
			///	Points to a CSR with the public key to use when the system has to sign some data for an AS2 partner who wants to verify the digital signature. Configure it when the sender of a message wants to verify the signature of the acknowledgement of receipt ('Signed MDN') on your side.
			/// </summary>
			public const string SignerCertCsrFile = "SignerCertCsrFile";
			/// <summary>
			///	Points to a PKCS12 file containing ONE certificate and the corresponding private key with which to re-sign all outgoing messages. This enables business partners to verify the origin of messages and their signatures. Usually used together with the 'Own cert subject' value. If left empty we will only represent our own message since the certificate will be the same as on the sender channels.
			/// </summary>
			public const string OwnCertPfxFile = "OwnCertPfxFile";
			/// <summary>
			///	The password corresponding to the certificate 'Own cert PFX file'.
			/// </summary>
			public const string OwnCertPassword = "OwnCertPassword";
			/// <summary>
			///	The string you need to configure on the sending AS2 Middleware in the 'Signing certificate subject' value to make them found the 'Own cert PFX file' and re-sign the data they send to you. Usually used together with the 'Own cert PFX file' value.
			/// </summary>
			public const string OwnCertSubject = "OwnCertSubject";
			/// <summary>
			///	Check this if the transmissions are to be encrypted using SSL encryption. The certificate being used for SSL client validation must be stored in the file that is described by the nodes /BizTalk/Adapters/SSL/ClientCertFile and /Key.
			/// </summary>
			public const string UseSsl = "UseSsl";
			/// <summary>
			///	Name of the file that holds the server certificate of this service (MUST be .pfx format).
			/// </summary>
			public const string SslServerCertPfxFile = "SslServerCertPfxFile";
			/// <summary>
			///	Password for the pfx file holding the server certificate.
			/// </summary>
			public const string SslServerCertPassword = "SslServerCertPassword";
			/// <summary>
			/// These constants are the keys used by the _data indexer above, so renaming one
			/// without the other breaks lookups for that field.
			/// </summary>
			public const string AddressType = "AddressType";
		}
	}
}
