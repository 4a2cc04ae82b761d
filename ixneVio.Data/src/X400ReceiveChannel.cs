/*
 * Two persistent configuration records hold the X.400 addressing settings for a channel, one for
 * receiving and one for sending, and each links to a shared CoreChannel. Every stored property
 * reads and writes one entry of the `_data` store, keyed by the field name, and casts the result
 * to its declared type. Direction and AddressType are computed and never read from the store, so
 * each class reports a fixed direction and address type. The two classes declare the same fields
 * in the same way, except that only the receive channel has FetchMask. Because of that, its
 * DeleteTemporaryDirectory field sits one position later in the Default visibility context.
 */
using System;
using ixneVio;
using ixneVio.Api;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Services;

namespace ixneVio.Data
{
	/// <summary>
	/// The attributes map this class to the table "X400ReceiveChannel" and register it as a managed
	/// class of `Application`. Implementing IChannel lets it be handled alongside other channel
	/// kinds.
	/// </summary>
	[PersistentClass("X400ReceiveChannel", typeof(Quavito.Goma.InstanceTable))]
	[Table("X400ReceiveChannel", typeof(X400ReceiveChannel))]
	[ManagedClass(Application=typeof(Application))]
	public class X400ReceiveChannel : IChannel
	{
		/// <summary>
		/// Backing store for every field. A property getter fails with InvalidCastException if the
		/// entry holds another type. The bool and Guid getters also fail if the entry is null,
		/// since a null cannot be unboxed to a value type.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		/// <summary>
		/// Private identity key: the Column attribute marks it with Oid = true, and it is mandatory
		/// both as a column and as a managed field.
		/// </summary>
		[PersistentField("Oid"), Column("Oid", Oid=true, Mandatory=true), ManagedField(Mandatory=true)]
		private Guid Oid
		{
			get
			{
				return (Guid)_data["Oid"];
			}
			set
			{
				_data["Oid"] = value;
			}
		}


		/// <summary>
		/// Read-only, and taken from the data store rather than from a field of this class, so it
		/// is only available once `_data` has been set.
		/// </summary>
		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}

		/// <summary>
		/// Field-name constants for callers that address fields by string. Oid is internal, so code
		/// outside this assembly cannot name the key field.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Direction = "Direction"; 
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			public const string Country= "Country";
			public const string ADMD = "ADMD";
			public const string Organisation = "Organisation";
			public const string Surname = "Surname";
			public const string GivenName = "GivenName";
			public const string Password = "Password";
			public const string OrganisationalUnit1 = "OrganisationalUnit1";
			public const string AdditionalX400Identifiers = "AdditionalX400Identifiers";
			public const string CharSet = "Charset";
			public const string FetchMask = "FetchMask";
			public const string DeleteTemporaryDirectory = "DeleteTemporaryDirectory";
			public const string AddressType = "AddressType";
		}

		/// <summary>
		/// Proxy field with no setter and no stored value: it returns Receive for every instance,
		/// whatever the store holds.
		/// </summary>
		[ManagedField(ProxyField=true)]
		public ixneVio.Api.ChannelDirection Direction
		{
			get
			{
				return ChannelDirection.Receive;
			}
		}

		/// <summary>
		/// One-way association to CoreChannel (Bidirectional = false), stored as the referenced
		/// object's oid in the column CoreChannel_oid.
		/// </summary>
		[PersistentField("CoreChannel"),
		 ManagedField,
		 Reference("CoreChannelCoreChannelX400ReceiveChannelX400ReceiveChannel", typeof(CoreChannel), Bidirectional = false, Association = true, Second = true),
		 Column("CoreChannel_oid"),
		 Relationship(typeof(CoreChannel), Reference = true)]
		public CoreChannel CoreChannel
		{
			get
			{
				return (CoreChannel)_data["CoreChannel"];
			}
			set
			{
				_data["CoreChannel"] = value;
			}
		}

		/// <summary>
		/// Declared as a view of CoreChannel's Name, with no persistent column and no setter. The
		/// getter reads whatever the store holds under "Name".
		/// </summary>
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
		public string Name
		{
			get
			{
				return (string)_data["Name"];
			}
		}

		/// <summary>
		/// Country, ADMD and Organisation are the only mandatory address fields. Country's column
		/// is limited to 10 characters (DimensionOne) and the other two to 64.
		/// </summary>
		[PersistentField("Country"), Column("Country", Mandatory=true, DimensionOne=10), ManagedField(Mandatory = true), VisibilityContext("Default", 1)]
		public string Country
		{
			get
			{
				return (string)_data["Country"];
			}
			set
			{
				_data["Country"] = value;
			}
		}

		/// <summary>
		/// Second argument of VisibilityContext runs 1, 2, 3 and so on through the configurable
		/// fields in the "Default" context. Inserting a field means renumbering the ones that
		/// follow it.
		/// </summary>
		[PersistentField("ADMD"), Column("ADMD", Mandatory=true, DimensionOne=64), ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 2)]
		public string ADMD
		{
			get
			{
				return (string)_data["ADMD"];
			}
			set
			{
				_data["ADMD"] = value;
			}
		}

		[PersistentField("Organisation"), Column("Organisation", Mandatory=true, DimensionOne=64), ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 3)]
		public string Organisation
		{
			get
			{
				return (string)_data["Organisation"];
			}
			set
			{
				_data["Organisation"] = value;
			}
		}

		/// <summary>
		/// Optional field, so the getter may return null when nothing has been stored.
		/// </summary>
		[PersistentField("Surname"), Column("Surname", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 4)]
		public string Surname
		{
			get
			{
				return (string)_data["Surname"];
			}
			set
			{
				_data["Surname"] = value;
			}
		}

		[PersistentField("GivenName"), Column("GivenName", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 5)]
		public string GivenName
		{
			get
			{
				return (string)_data["GivenName"];
			}
			set
			{
				_data["GivenName"] = value;
			}
		}

		/// <summary>
		/// Stored in an ordinary 64-character string column, in the same way as the other optional
		/// fields.
		/// </summary>
		[PersistentField("Password"), Column("Password", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 6)]
		public string Password
		{
			get
			{
				return (string)_data["Password"];
			}
			set
			{
				_data["Password"] = value;
			}
		}

		[PersistentField("OrganisationalUnit1"), Column("OrganisationalUnit1", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 7)]
		public string OrganisationalUnit1
		{
			get
			{
				return (string)_data["OrganisationalUnit1"];
			}
			set
			{
				_data["OrganisationalUnit1"] = value;
			}
		}

		/// <summary>
		/// Widest column in the class at 256 characters, against 64 for most of the other string
		/// fields.
		/// </summary>
		[PersistentField("AdditionalX400Identifiers"), Column("AdditionalX400Identifiers", Mandatory=false, DimensionOne=256), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 8)]
		public string AdditionalX400Identifiers
		{
			get
			{
				return (string)_data["AdditionalX400Identifiers"];
			}
			set
			{
				_data["AdditionalX400Identifiers"] = value;
			}
		}

		/// <summary>
		/// Column holds at most 3 characters.
		/// </summary>
		[PersistentField("CharSet"), Column("CharSet", Mandatory=false, DimensionOne=3), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 9)]
		public string CharSet
		{
			get
			{
				return (string)_data["CharSet"];
			}
			set
			{
				_data["CharSet"] = value;
			}
		}

		/// <summary>
		/// Exists only on the receive channel, with the managed default "new listed". Its presence
		/// pushes DeleteTemporaryDirectory to visibility position 11.
		/// </summary>
		[PersistentField("FetchMask"), Column("FetchMask", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false, Default="new listed")]
		[VisibilityContext("Default", 10)]
		public string FetchMask
		{
			get
			{
				return (string)_data["FetchMask"];
			}
			set
			{
				_data["FetchMask"] = value;
			}
		}

		/// <summary>
		/// Managed default is true. The getter unboxes the stored value to bool.
		/// </summary>
		[PersistentField("DeleteTemporaryDirectory"), Column("DeleteTemporaryDirectory", Mandatory=false), ManagedField(Mandatory = false, Default=true)]
		[VisibilityContext("Default", 11)]
		public bool DeleteTemporaryDirectory
		{
			get
			{
				return (bool)_data["DeleteTemporaryDirectory"];
			}
			set
			{
				_data["DeleteTemporaryDirectory"] = value;
			}
		}

		/// <summary>
		/// Managed Default is default(AddressType), but the getter ignores the store and always
		/// returns X400.
		/// </summary>
		[ManagedField(Default=default(ixneVio.Api.AddressType), ProxyField = true)]
		public ixneVio.Api.AddressType AddressType
		{
			get
			{
				return AddressType.X400;
			}
		}
	}
	/// <summary>
	/// Send-side counterpart of X400ReceiveChannel, mapped to its own table "X400SendChannel". It
	/// has the same fields apart from FetchMask, and Direction reports Send.
	/// </summary>
	[PersistentClass("X400SendChannel", typeof(Quavito.Goma.InstanceTable))]
	[Table("X400SendChannel", typeof(X400SendChannel))]
	[ManagedClass(Application=typeof(Application))]
	public class X400SendChannel : IChannel
	{
		/// <summary>
		/// Same role as in the receive class: every property reads and writes through this store
		/// with a cast.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[PersistentField("Oid"), Column("Oid", Oid=true, Mandatory=true), ManagedField(Mandatory=true)]
		private Guid Oid
		{
			get
			{
				return (Guid)_data["Oid"];
			}
			set
			{
				_data["Oid"] = value;
			}
		}


		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}

		/// <summary>
		/// Matches the receive channel's name list except that FetchMask is absent.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Direction = "Direction"; 
			public const string CoreChannel = "CoreChannel";
			public const string Name = "Name";
			public const string Country= "Country";
			public const string ADMD = "ADMD";
			public const string Organisation = "Organisation";
			public const string Surname = "Surname";
			public const string GivenName = "GivenName";
			public const string Password = "Password";
			public const string OrganisationalUnit1 = "OrganisationalUnit1";
			public const string AdditionalX400Identifiers = "AdditionalX400Identifiers";
			public const string CharSet = "Charset";
			public const string DeleteTemporaryDirectory = "DeleteTemporaryDirectory";
			public const string AddressType = "AddressType";
		}

		/// <summary>
		/// Proxy field fixed to Send, with no setter and no stored value.
		/// </summary>
		[ManagedField(ProxyField=true)]
		public ixneVio.Api.ChannelDirection Direction
		{
			get
			{
				return ChannelDirection.Send;
			}
		}

		/// <summary>
		/// Same one-way CoreChannel link and CoreChannel_oid column as the receive class, under a
		/// relationship name of its own.
		/// </summary>
		[PersistentField("CoreChannel"),
		 ManagedField,
		 Reference("CoreChannelCoreChannelX400SendChannelX400SendChannel", typeof(CoreChannel), Bidirectional = false, Association = true, Second = true),
		 Column("CoreChannel_oid"),
		 Relationship(typeof(CoreChannel), Reference = true)]
		public CoreChannel CoreChannel
		{
			get
			{
				return (CoreChannel)_data["CoreChannel"];
			}
			set
			{
				_data["CoreChannel"] = value;
			}
		}

		/// <summary>
		/// Viewed from CoreChannel's Name and read-only here, as in the receive class.
		/// </summary>
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
		public string Name
		{
			get
			{
				return (string)_data["Name"];
			}
		}

		/// <summary>
		/// Country, ADMD and Organisation are mandatory here too, with the same column widths of
		/// 10, 64 and 64.
		/// </summary>
		[PersistentField("Country"), Column("Country", Mandatory=true, DimensionOne=10), ManagedField(Mandatory = true), VisibilityContext("Default", 1)]
		public string Country
		{
			get
			{
				return (string)_data["Country"];
			}
			set
			{
				_data["Country"] = value;
			}
		}

		[PersistentField("ADMD"), Column("ADMD", Mandatory=true, DimensionOne=64), ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 2)]
		public string ADMD
		{
			get
			{
				return (string)_data["ADMD"];
			}
			set
			{
				_data["ADMD"] = value;
			}
		}

		[PersistentField("Organisation"), Column("Organisation", Mandatory=true, DimensionOne=64), ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 3)]
		public string Organisation
		{
			get
			{
				return (string)_data["Organisation"];
			}
			set
			{
				_data["Organisation"] = value;
			}
		}

		[PersistentField("Surname"), Column("Surname", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 4)]
		public string Surname
		{
			get
			{
				return (string)_data["Surname"];
			}
			set
			{
				_data["Surname"] = value;
			}
		}

		[PersistentField("GivenName"), Column("GivenName", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 5)]
		public string GivenName
		{
			get
			{
				return (string)_data["GivenName"];
			}
			set
			{
				_data["GivenName"] = value;
			}
		}

		[PersistentField("Password"), Column("Password", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 6)]
		public string Password
		{
			get
			{
				return (string)_data["Password"];
			}
			set
			{
				_data["Password"] = value;
			}
		}

		[PersistentField("OrganisationalUnit1"), Column("OrganisationalUnit1", Mandatory=false, DimensionOne=64), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 7)]
		public string OrganisationalUnit1
		{
			get
			{
				return (string)_data["OrganisationalUnit1"];
			}
			set
			{
				_data["OrganisationalUnit1"] = value;
			}
		}

		[PersistentField("AdditionalX400Identifiers"), Column("AdditionalX400Identifiers", Mandatory=false, DimensionOne=256), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 8)]
		public string AdditionalX400Identifiers
		{
			get
			{
				return (string)_data["AdditionalX400Identifiers"];
			}
			set
			{
				_data["AdditionalX400Identifiers"] = value;
			}
		}

		[PersistentField("CharSet"), Column("CharSet", Mandatory=false, DimensionOne=3), ManagedField(Mandatory = false)]
		[VisibilityContext("Default", 9)]
		public string CharSet
		{
			get
			{
				return (string)_data["CharSet"];
			}
			set
			{
				_data["CharSet"] = value;
			}
		}

		/// <summary>
		/// Takes visibility position 10 instead of 11 because this class has no FetchMask. It keeps
		/// the managed default of true.
		/// </summary>
		[PersistentField("DeleteTemporaryDirectory"), Column("DeleteTemporaryDirectory", Mandatory=false), ManagedField(Mandatory = false, Default=true)]
		[VisibilityContext("Default", 10)]
		public bool DeleteTemporaryDirectory
		{
			get
			{
				return (bool)_data["DeleteTemporaryDirectory"];
			}
			set
			{
				_data["DeleteTemporaryDirectory"] = value;
			}
		}

		/// <summary>
		/// Always returns X400 regardless of the stored data or the declared default.
		/// </summary>
		[ManagedField(Default=default(ixneVio.Api.AddressType), ProxyField = true)]
		public ixneVio.Api.AddressType AddressType
		{
			get
			{
				return AddressType.X400;
			}
		}
	}
}
