namespace ixneVio.Data
{
	using System;
	using ixneVio;
	using ixneVio.Api;
	using Quavito.Collections;
	using Quavito.Eva.Attributes;
	using Quavito.Goma.Attributes;
	using PersistentData = Quavito.Eva.Core.Persistence.IData;

	/// <remarks>
	///	DataMapper encantation for AS2SendChannel type from project Data.
	/// </remarks>
	[Table("AS2SendChannel", typeof(AS2SendChannel))]
	[PersistentClass("AS2SendChannel", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application = typeof(Application))]
	public class AS2SendChannel : IChannel
	{
		/// <summary>
		///	The associated IData.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[Column("Oid", Oid = true, Mandatory = true)]
		[PersistentField("Oid")]
		[ManagedField(Mandatory = true)]
		private Guid Oid
		{
			get { return (Guid)((PersistentData)_data)["Oid"]; }
			set { ((PersistentData)_data)["Oid"] = value; }
		}

		/// <exception cref="T:NullReferenceException">Thrown when the Application of the instance cannot be determined.</exception>
		public Application Application
		{
			get { return /*<property(_data,ReferenceType:Application:Application)>*/(Application)/*</property>*/_data.Application; }
		}

		/// <summary>
		/// Direction is fixed to Outbound and nothing is persisted for it. Unlike the receive
		/// channel, it carries an ordinal only in the Detailed context.
		/// </summary>
		[ManagedField(ProxyField = true)]
		[VisibilityContext("Detailed", 1)]
		public ChannelDirection Direction
		{
			get { return ChannelDirection.Send; }
		}

		/// <summary>
		///	Links this transport channel with its core channel.
		/// </summary>
		[Relationship(typeof(CoreChannel), Reference = true)]
		[Reference("AS2SendChannelAS2SendChannelCoreChannelCoreChannel", typeof(CoreChannel), Association = true, First = true, Bidirectional = false)]
		[ManagedField]
		[Column("CoreChannel_oid")]
		[PersistentField("CoreChannel")]
		public CoreChannel CoreChannel
		{
			get { return (CoreChannel)((PersistentData)_data)["CoreChannel"]; }
			set { ((PersistentData)_data)["CoreChannel"] = value; }
		}

		[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
		public string Name
		{
			get { return (string)((PersistentData)_data)["Name"]; }
		}

		/// <summary>
		/// Url is the only setting here that the column and managed attributes both mark mandatory.
		/// Its column declares DimensionOne = 254.
		/// </summary>
		[PersistentField("Url")]
		[VisibilityContext("Default", 1)]
		[ManagedField(Mandatory = true)]
		[Column("Url", Mandatory = true, DimensionOne = 254)]
		public string Url
		{
			get { return (string)((PersistentData)_data)["Url"]; }
			set { ((PersistentData)_data)["Url"] = value; }
		}

		[ManagedField]
		[VisibilityContext("Default", 2)]
		[PersistentField("AS2Sender")]
		[Column("AS2Sender")]
		public string AS2Sender
		{
			get { return (string)((PersistentData)_data)["AS2Sender"]; }
			// The value is stored first, then copied into RequestMDNTo only while RequestMDNTo is
			// still null. An empty string counts as set and is never overwritten. Example: setting
			// AS2Sender to "A" and then "B" leaves RequestMDNTo as "A". If RequestMDNTo is meant
			// to differ, set it after AS2Sender.
			set
			{
				((PersistentData)_data)["AS2Sender"] = value;
				if (RequestMDNTo == null)
				{
					RequestMDNTo = value;
				}
			}
		}

		/// <summary>
		/// The default suits EDIFACT payloads. Other document types need this value changed per
		/// channel.
		/// </summary>
		[ManagedField(Default = "application/edifact")]
		[Column("ContentType")]
		[PersistentField("ContentType")]
		[VisibilityContext("Default", 4)]
		public string ContentType
		{
			get { return (string)((PersistentData)_data)["ContentType"]; }
			set { ((PersistentData)_data)["ContentType"] = value; }
		}

		[Column("UseSenderAddressAsFrom")]
		[ManagedField]
		[VisibilityContext("Default", 3)]
		[PersistentField("UseSenderAddressAsFrom")]
		public bool UseSenderAddressAsFrom
		{
			get { return (bool)((PersistentData)_data)["UseSenderAddressAsFrom"]; }
			set { ((PersistentData)_data)["UseSenderAddressAsFrom"] = value; }
		}

		[Column("AS2LogPath")]
		[PersistentField("AS2LogPath")]
		[VisibilityContext("Default", 5)]
		[ManagedField(Default = "./AS2Log")]
		public string AS2LogPath
		{
			get { return (string)((PersistentData)_data)["AS2LogPath"]; }
			set { ((PersistentData)_data)["AS2LogPath"] = value; }
		}

		[ManagedField]
		[Column("RequestMDNTo")]
		[VisibilityContext("Default", 6)]
		[PersistentField("RequestMDNTo")]
		public string RequestMDNTo
		{
			get { return (string)((PersistentData)_data)["RequestMDNTo"]; }
			set { ((PersistentData)_data)["RequestMDNTo"] = value; }
		}

		/// <summary>
		/// This is one of the few flags with a declared default (true). UseSenderAddressAsFrom,
		/// SignMessage, RequestSignedMdn and the compression flag declare none.
		/// </summary>
		[ManagedField(Default = true)]
		[PersistentField("SendFromAnToHeaders")]
		[VisibilityContext("Default", 7)]
		[Column("SendFromAnToHeaders")]
		public bool SendFromAnToHeaders
		{
			get { return (bool)((PersistentData)_data)["SendFromAnToHeaders"]; }
			set { ((PersistentData)_data)["SendFromAnToHeaders"] = value; }
		}

		[VisibilityContext("Default", 8)]
		[Column("AsynchronousReceiptTo")]
		[PersistentField("AsynchronousReceiptTo")]
		[ManagedField]
		public string AsynchronousReceiptTo
		{
			get { return (string)((PersistentData)_data)["AsynchronousReceiptTo"]; }
			set { ((PersistentData)_data)["AsynchronousReceiptTo"] = value; }
		}

		/// <summary>
		/// There is no declared default, so a row without a stored value throws on unboxing to
		/// bool.
		/// </summary>
		[VisibilityContext("Default", 9)]
		[ManagedField]
		[Column("UseInternalZLibCompression")]
		[PersistentField("UseInternalZLibCompression")]
		public bool UseInternalZLibCompression
		{
			get { return (bool)((PersistentData)_data)["UseInternalZLibCompression"]; }
			set { ((PersistentData)_data)["UseInternalZLibCompression"] = value; }
		}

		[ManagedField]
		[PersistentField("RequestSignedMdn")]
		[VisibilityContext("Default", 10)]
		[Column("RequestSignedMdn")]
		public bool RequestSignedMdn
		{
			get { return (bool)((PersistentData)_data)["RequestSignedMdn"]; }
			set { ((PersistentData)_data)["RequestSignedMdn"] = value; }
		}

		[PersistentField("SigningCertPfxFile")]
		[VisibilityContext("Default", 11)]
		[Column("SigningCertPfxFile")]
		[ManagedField]
		public string SigningCertPfxFile
		{
			get { return (string)((PersistentData)_data)["SigningCertPfxFile"]; }
			set { ((PersistentData)_data)["SigningCertPfxFile"] = value; }
		}

		[Column("SigningCertPassword")]
		[PersistentField("SigningCertPassword")]
		[VisibilityContext("Default", 13)]
		[ManagedField]
		public string SigningCertPassword
		{
			get { return (string)((PersistentData)_data)["SigningCertPassword"]; }
			set { ((PersistentData)_data)["SigningCertPassword"] = value; }
		}

		[VisibilityContext("Default", 14)]
		[PersistentField("SslClientCertPfxFile")]
		[ManagedField]
		[Column("SslClientCertPfxFile")]
		public string SslClientCertPfxFile
		{
			get { return (string)((PersistentData)_data)["SslClientCertPfxFile"]; }
			set { ((PersistentData)_data)["SslClientCertPfxFile"] = value; }
		}

		[PersistentField("SslClientCertPassword")]
		[Column("SslClientCertPassword")]
		[VisibilityContext("Default", 16)]
		[ManagedField]
		public string SslClientCertPassword
		{
			get { return (string)((PersistentData)_data)["SslClientCertPassword"]; }
			set { ((PersistentData)_data)["SslClientCertPassword"] = value; }
		}

		[ManagedField]
		[Column("RecipientCertCerFile")]
		[PersistentField("RecipientCertCerFile")]
		[VisibilityContext("Default", 17)]
		public string RecipientCertCerFile
		{
			get { return (string)((PersistentData)_data)["RecipientCertCerFile"]; }
			set { ((PersistentData)_data)["RecipientCertCerFile"] = value; }
		}

		[ManagedField]
		[Column("SignMessage")]
		[VisibilityContext("Default", 18)]
		[PersistentField("SignMessage")]
		public bool SignMessage
		{
			get { return (bool)((PersistentData)_data)["SignMessage"]; }
			set { ((PersistentData)_data)["SignMessage"] = value; }
		}

		/// <summary>
		/// The default "3DES" is one of the names GetPossibleAlgorithms inserts, so keep the two in
		/// step when renaming either.
		/// </summary>
		[Column("CryptMessageAlgorithm")]
		[PersistentField("CryptMessageAlgorithm")]
		[ValueSet("GetPossibleAlgorithms", ImplicitValidation = false)]
		[VisibilityContext("Default", 19)]
		[ManagedField(Default = "3DES")]
		public string CryptMessageAlgorithm
		{
			get { return (string)((PersistentData)_data)["CryptMessageAlgorithm"]; }
			set { ((PersistentData)_data)["CryptMessageAlgorithm"] = value; }
		}

		[PersistentField("AcceptServerCertCerFile")]
		[ManagedField]
		[VisibilityContext("Default", 20)]
		[Column("AcceptServerCertCerFile")]
		public string AcceptServerCertCerFile
		{
			get { return (string)((PersistentData)_data)["AcceptServerCertCerFile"]; }
			set { ((PersistentData)_data)["AcceptServerCertCerFile"] = value; }
		}

		/// <returns>The encryption algorithms offered for CryptMessageAlgorithm.</returns>
		public IReadSet GetPossibleAlgorithms()
		{
			// The names are stored verbatim in CryptMessageAlgorithm. Changing the spelling here
			// leaves existing rows holding the old name.
			Set result = new Set();
			result.Insert("3DES");
			result.Insert("RC2");
			result.Insert("RC2CBC40");
			result.Insert("RC2CBC64");
			result.Insert("DES");
			return result;
		}

		/// <summary>
		/// Ordinal 12 places this field between SigningCertPfxFile (11) and SigningCertPassword
		/// (13), even though it is declared much later.
		/// </summary>
		[Column("SigningCertSubject")]
		[PersistentField("SigningCertSubject")]
		[VisibilityContext("Default", 12)]
		[ManagedField]
		public string SigningCertSubject
		{
			get { return (string)((PersistentData)_data)["SigningCertSubject"]; }
			set { ((PersistentData)_data)["SigningCertSubject"] = value; }
		}

		/// <summary>
		/// Ordinal 15 places this field between SslClientCertPfxFile (14) and SslClientCertPassword
		/// (16). Ordinals 21 to 24 are unused before Timeout.
		/// </summary>
		[Column("SslClientCertSubject")]
		[PersistentField("SslClientCertSubject")]
		[VisibilityContext("Default", 15)]
		[ManagedField]
		public string SslClientCertSubject
		{
			get { return (string)((PersistentData)_data)["SslClientCertSubject"]; }
			set { ((PersistentData)_data)["SslClientCertSubject"] = value; }
		}

		/// <summary>
		/// The getter always returns AS2, regardless of the declared default.
		/// </summary>
		[ManagedField(Default = default(AddressType), ProxyField = true)]
		public AddressType AddressType
		{
			get {return AddressType.EdiInt; }
		}

		/// <summary>
		/// The Fields documentation gives the unit as milliseconds, so a 30-second limit is stored
		/// as 30000. No default is declared, and unboxing a null stored value to int throws.
		/// </summary>
		[VisibilityContext("Default", 25)]
		[ManagedField]
		[Column("Timeout")]
		[PersistentField("Timeout")]
		public int Timeout
		{
			get { return (int)((PersistentData)_data)["Timeout"]; }
			set { ((PersistentData)_data)["Timeout"] = value; }
		}

		/// <summary>
		///	Lists the exposed field names of AS2SendChannel.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Direction = "Direction";
			/// <summary>
			///	Links this transport channel with its core channel.
			/// </summary>
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			/// <summary>
			///	URL of the AS2 Middleware you will connect to.
			/// </summary>
			public const string Url = "Url";
			/// <summary>
			///	MCD identifier of the sender posting AS2 messages to the AS2 Middleware. This is used in the AS2-MessageSender HTTP Header.
			/// </summary>
			public const string AS2Sender = "AS2Sender";
			/// <summary>
			///	The ContentType that the AS2 message should be set to. Use 'application/edifact' for EDI documents.
			/// </summary>
			public const string ContentType = "ContentType";
			/// <summary>
			///	Should the 'AS2-From' and 'AS2-To' headers be set to the MCD addresses of the sender/receiver or should they default to AS2Id (for the senders http AS2From header value) and 900000000 (a fixed value for the receiver, according to TEC1147's AS2 restrictions)?
			/// </summary>
			public const string UseSenderAddressAsFrom = "UseSenderAddressAsFrom";
			/// <summary>
			///	Path in which to store the message log and import the PKI keys.
			/// </summary>
			public const string AS2LogPath = "AS2LogPath";
			/// <summary>
			///	Mail to identify and target the Message Disposition Notifications (MDNs) that AS2 can return as acknowledgement of the received message.
			/// </summary>
			public const string RequestMDNTo = "RequestMDNTo";
			public const string SendFromAnToHeaders = "SendFromAnToHeaders";
			/// <summary>
			///	Email address to deliver the asynchronous response (MDN) to. Required when 'Request MDN' has the value 'Asynchronous'.
			/// </summary>
			public const string AsynchronousReceiptTo = "AsynchronousReceiptTo";
			public const string UseInternalZLibCompression = "UseInternalZLibCompression";
			/// <summary>
			///	Should the sender expect a 'Signed MDN' as acknowledgement of the received message. Requires 'Accept server cert' PKI key to be able to verify the response.
			/// </summary>
			public const string RequestSignedMdn = "RequestSignedMdn";
			/// <summary>
			///	Signing certificate in PFX format which is the files identifies us for signing the message.
			/// </summary>
			public const string SigningCertPfxFile = "SigningCertPfxFile";
			/// <summary>
			///	Password for the Signing certificate in PFX format.
			/// </summary>
			public const string SigningCertPassword = "SigningCertPassword";
			/// <summary>
			///	Certificate in CER or PFX format which identifies us in the web service connection, if the target AS2 Middleware requires SSL client certificate authentication.
			/// </summary>
			public const string SslClientCertPfxFile = "SslClientCertPfxFile";
			/// <summary>
			///	Password for the Client certificate in PFX format.
			/// </summary>
			public const string SslClientCertPassword = "SslClientCertPassword";
			/// <summary>
			///	Points to a CSR with the public key to use when the target AS2 Middleware has to verify the digital signature.
			/// </summary>
			public const string RecipientCertCerFile = "RecipientCertCerFile";
			/// <summary>
			///	Should the messages be signed ? The certificate to use is stored in the value 'Signing cert subject'.
			/// </summary>
			public const string SignMessage = "SignMessage";
			/// <summary>
			///	Algorithm to use for encrypting messages. Required when 'Crypt message' is instructed.
			/// </summary>
			public const string CryptMessageAlgorithm = "CryptMessageAlgorithm";
			/// <summary>
			///	Certificate in CER or PFX format which is used to verify the acknowledges messages (MDNs) 'Request singed MDN' received from the other party.
			/// </summary>
			public const string AcceptServerCertCerFile = "AcceptServerCertCerFile";
			/// <summary>
			///	The certificate subject to find in the certificate store to lookup the private key to sign the outgoing message with. Required when 'Sign message' is instructed.
			/// </summary>
			public const string SigningCertSubject = "SigningCertSubject";
			/// <summary>
			///	Subject of the certificate. Can be partial. Is needed to look up the client certificate in store. Only uses the first result.
			/// </summary>
			public const string SslClientCertSubject = "SslClientCertSubject";
			public const string AddressType = "AddressType";
			/// <summary>
			///	Timeout in miliseconds to apply to this transport. Required for two-way send transports (WCF, HTTP etc).
			/// </summary>
			public const string Timeout = "Timeout";
		}
	}
}
