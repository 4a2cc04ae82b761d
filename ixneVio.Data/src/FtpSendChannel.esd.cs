/*
 * Describes an FTP send channel as a managed record stored in the FtpSendChannel table. Each
 * stored property reads and writes one slot of the _data bag, keyed by a Fields constant, and
 * casts the result back to its type. Direction and AddressType store nothing and return Send and
 * Ftp. The channel links to a CoreChannel through a reference column. Name is read from its own
 * slot and has no setter in this class. Host, Port, the credentials, the output path and the
 * file-name options are the settable fields.
 */
using System;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(global::ixneVio.Data.Application))]
	[PersistentClass("FtpSendChannel", typeof(global::Quavito.Goma.InstanceTable))]
	[Table("FtpSendChannel", typeof(global::ixneVio.Data.FtpSendChannel))]
	public class FtpSendChannel : IChannel
	{
		[global::Quavito.Goma.Attributes.DataField]
		private IData _data;
		
		/// <summary>
		/// Casts the Application held by _data to this assembly's Application type. An object of
		/// any other type makes the cast throw InvalidCastException.
		/// </summary>
		public new global::ixneVio.Data.Application Application
		{
			get { return (global::ixneVio.Data.Application)(_data.Application); }
		}
		
		/// <summary>
		/// Slot keys for _data, one per field. Oid is internal, which matches the private Oid
		/// property, so code outside this assembly cannot name that key.
		/// </summary>
		public class Fields
		{
			internal const string Oid = ("Oid");
			public const string CoreChannel = ("CoreChannel");
			public const string Direction = ("Direction");
			public const string Name = ("Name");
			public const string OutputPath = ("OutputPath");
			public const string AddressType = ("AddressType");
			public const string FileNameHandling = ("FileNameHandling");
			public const string FileExistsHandling = ("FileExistsHandling");
			public const string Host = ("Host");
			public const string Port = ("Port");
			public const string Username = ("Username");
			public const string Password = ("Password");
			public const string UseTemporaryTransportFileName = ("UseTemporaryTransportFileName");
			public const string TemporaryTransportFileName = ("TemporaryTransportFileName");
		}
		/// <summary>
		/// Identity key of the row, marked Mandatory and as the Oid column. The getter unboxes to
		/// Guid, so a null slot throws NullReferenceException instead of returning Guid.Empty.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		private global::System.Guid Oid
		{
			set
			{
				this._data[Fields.Oid] = (value);
			}
			get
			{
				global::System.Guid value = (global::System.Guid)(this._data[Fields.Oid]);
				return value;
			}
		}
		
		/// <summary>
		/// Stored through the CoreChannel_oid column. Here this class is the First end of a
		/// non-bidirectional association, whereas the harddisk channels are the Second end of
		/// theirs.
		/// </summary>
		[ManagedField]
		[PersistentField("CoreChannel")]
		[Relationship(typeof(global::ixneVio.Data.CoreChannel), Reference = true)]
		[Column("CoreChannel_oid")]
		[Reference("FtpSendChannelFtpSendChannelCoreChannelCoreChannel", typeof(global::ixneVio.Data.CoreChannel), Association = true, First = true, Bidirectional = false)]
		public global::ixneVio.Data.CoreChannel CoreChannel
		{
			set
			{
				this._data[Fields.CoreChannel] = (value);
			}
			get
			{
				global::ixneVio.Data.CoreChannel value = (global::ixneVio.Data.CoreChannel)(this._data[Fields.CoreChannel]);
				return value;
			}
		}
		
		/// <summary>
		/// Fixed at Send. The getter reads no slot and there is no setter, so every instance
		/// reports the same value.
		/// </summary>
		[ManagedField(ProxyField = true)]
		[VisibilityContext("Detailed", 1)]
		public global::ixneVio.Api.ChannelDirection Direction
		{
			get
			{
				return ixneVio.Api.ChannelDirection.Send;
			}
		}
		
		/// <summary>
		/// Has only a getter, which reads the Name slot. The attribute ties this field to the Name
		/// field of CoreChannel, and nothing in this class writes the slot.
		/// </summary>
		[ManagedField(ReferenceField = "CoreChannel", ViewedField = "Name")]
		public string Name
		{
			get
			{
				string value = (string)(this._data[Fields.Name]);
				return value;
			}
		}
		
		[ManagedField(Mandatory = true)]
		[PersistentField("OutputPath")]
		[Column("OutputPath", Mandatory = true, DimensionOne = 256)]
		[VisibilityContext("Default", 50)]
		public string OutputPath
		{
			set
			{
				this._data[Fields.OutputPath] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.OutputPath]);
				return value;
			}
		}
		
		/// <summary>
		/// The attribute declares None as the default, but the getter returns Ftp without reading
		/// _data, so this class never reports None.
		/// </summary>
		[ManagedField(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
		public global::ixneVio.Api.AddressType AddressType
		{
			get
			{
				return ixneVio.Api.AddressType.Ftp;
			}
		}
		
		/// <summary>
		/// The getter unboxes the enum from the slot, so a null slot throws NullReferenceException
		/// rather than giving the declared UseOriginalFileName.
		/// </summary>
		[ManagedField(Default = ixneVio.Api.HarddiskFileNameHandling.UseOriginalFileName)]
		[PersistentField("FileNameHandling")]
		[Column("FileNameHandling")]
		[VisibilityContext("Default", 60)]
		public ixneVio.Api.HarddiskFileNameHandling FileNameHandling
		{
			set
			{
				this._data[Fields.FileNameHandling] = (value);
			}
			get
			{
				ixneVio.Api.HarddiskFileNameHandling value = (ixneVio.Api.HarddiskFileNameHandling)(this._data[Fields.FileNameHandling]);
				return value;
			}
		}
		
		[ManagedField(Default = ixneVio.Api.HarddiskFileExistsHandling.RenameSequentialPart)]
		[PersistentField("FileExistsHandling")]
		[Column("FileExistsHandling")]
		[VisibilityContext("Default", 70)]
		public ixneVio.Api.HarddiskFileExistsHandling FileExistsHandling
		{
			set
			{
				this._data[Fields.FileExistsHandling] = (value);
			}
			get
			{
				ixneVio.Api.HarddiskFileExistsHandling value = (ixneVio.Api.HarddiskFileExistsHandling)(this._data[Fields.FileExistsHandling]);
				return value;
			}
		}
		
		/// <summary>
		/// The second VisibilityContext argument runs from 10 here to 90 on
		/// TemporaryTransportFileName, in steps of 10 across the Default-context fields.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[PersistentField("Host")]
		[Column("Host", Mandatory = true)]
		[VisibilityContext("Default", 10)]
		public string Host
		{
			set
			{
				this._data[Fields.Host] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.Host]);
				return value;
			}
		}
		
		/// <summary>
		/// Declared mandatory with a default of 21. The getter unboxes to int, so a null slot
		/// throws NullReferenceException instead of yielding 0.
		/// </summary>
		[ManagedField(Mandatory = true, Default = 21)]
		[PersistentField("Port")]
		[Column("Port", Mandatory = true)]
		[VisibilityContext("Default", 20)]
		public int Port
		{
			set
			{
				this._data[Fields.Port] = (value);
			}
			get
			{
				int value = (int)(this._data[Fields.Port]);
				return value;
			}
		}
		
		/// <summary>
		/// Unlike Host, neither Username nor Password carries a Mandatory flag, so both may stay
		/// unset.
		/// </summary>
		[ManagedField]
		[PersistentField("Username")]
		[Column("Username")]
		[VisibilityContext("Default", 30)]
		public string Username
		{
			set
			{
				this._data[Fields.Username] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.Username]);
				return value;
			}
		}
		
		[ManagedField]
		[PersistentField("Password")]
		[Column("Password")]
		[VisibilityContext("Default", 40)]
		public string Password
		{
			set
			{
				this._data[Fields.Password] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.Password]);
				return value;
			}
		}
		
		/// <summary>
		/// Paired by name with TemporaryTransportFileName, but the class does not link the two, so
		/// a name can be stored while this flag is false. A null slot makes the bool unboxing
		/// throw.
		/// </summary>
		[ManagedField]
		[PersistentField("UseTemporaryTransportFileName")]
		[Column("UseTemporaryTransportFileName")]
		[VisibilityContext("Default", 80)]
		public bool UseTemporaryTransportFileName
		{
			set
			{
				this._data[Fields.UseTemporaryTransportFileName] = (value);
			}
			get
			{
				bool value = (bool)(this._data[Fields.UseTemporaryTransportFileName]);
				return value;
			}
		}
		
		[ManagedField]
		[PersistentField("TemporaryTransportFileName")]
		[Column("TemporaryTransportFileName")]
		[VisibilityContext("Default", 90)]
		public string TemporaryTransportFileName
		{
			set
			{
				this._data[Fields.TemporaryTransportFileName] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.TemporaryTransportFileName]);
				return value;
			}
		}
	}
}
