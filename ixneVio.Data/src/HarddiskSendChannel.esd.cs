/*
 * Describes a send channel that writes files to a hard-disk folder, stored in the
 * HarddiskSendChannel table. It keeps the OutputPath, FileNameHandling and FileExistsHandling
 * settings that FtpSendChannel also has, without the FTP connection fields. Each is read and
 * written through _data under its Fields key. Direction and AddressType store nothing and return
 * Send and Harddisk. Name is read from a slot that no setter in this class writes.
 */
using System;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(global::ixneVio.Data.Application))]
	[PersistentClass("HarddiskSendChannel", typeof(global::Quavito.Goma.InstanceTable))]
	[Table("HarddiskSendChannel", typeof(global::ixneVio.Data.HarddiskSendChannel))]
	public class HarddiskSendChannel : IChannel
	{
		[global::Quavito.Goma.Attributes.DataField]
		private IData _data;
		
		public new global::ixneVio.Data.Application Application
		{
			get { return (global::ixneVio.Data.Application)(_data.Application); }
		}
		
		public class Fields
		{
			internal const string Oid = ("Oid");
			public const string Direction = ("Direction");
			public const string CoreChannel = ("CoreChannel");
			public const string Name = ("Name");
			public const string OutputPath = ("OutputPath");
			public const string FileNameHandling = ("FileNameHandling");
			public const string FileExistsHandling = ("FileExistsHandling");
			public const string AddressType = ("AddressType");
		}
		/// <summary>
		/// Private identity key of the row. Unboxing a null slot to Guid throws
		/// NullReferenceException.
		/// </summary>
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField(Mandatory = true)]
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
		/// Fixed at Send. There is no setter and no slot read, so every instance reports the same
		/// value.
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
		/// This class is the Second end of a non-bidirectional association with CoreChannel, stored
		/// in the CoreChannel_oid column.
		/// </summary>
		[Relationship(typeof(global::ixneVio.Data.CoreChannel), Reference = true)]
		[Column("CoreChannel_oid")]
		[ManagedField]
		[PersistentField("CoreChannel")]
		[Reference("CoreChannelCoreChannelHarddiskSendChannelHarddiskSendChannel", typeof(global::ixneVio.Data.CoreChannel), Association = true, Second = true, Bidirectional = false)]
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
		/// Has only a getter, which reads the Name slot. The attribute points it at the Name field
		/// of CoreChannel.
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
		
		/// <summary>
		/// Mandatory and ranked 1 in the Default context. The same field is ranked 50 in
		/// FtpSendChannel, where the connection fields come first.
		/// </summary>
		[Column("OutputPath", Mandatory = true, DimensionOne = 256)]
		[PersistentField("OutputPath")]
		[ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 1)]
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
		/// Declared default UseOriginalFileName. The getter unboxes the enum, so a null slot throws
		/// NullReferenceException instead of yielding that default.
		/// </summary>
		[Column("FileNameHandling")]
		[PersistentField("FileNameHandling")]
		[ManagedField(Default = ixneVio.Api.HarddiskFileNameHandling.UseOriginalFileName)]
		[VisibilityContext("Default", 2)]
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
		
		/// <summary>
		/// Declared default RenameSequentialPart, the same as in FtpSendChannel. A null slot makes
		/// the enum unboxing throw.
		/// </summary>
		[Column("FileExistsHandling")]
		[PersistentField("FileExistsHandling")]
		[ManagedField(Default = ixneVio.Api.HarddiskFileExistsHandling.RenameSequentialPart)]
		[VisibilityContext("Default", 3)]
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
		/// The declared default is None, but the getter returns Harddisk without reading _data.
		/// </summary>
		[ManagedField(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
		public global::ixneVio.Api.AddressType AddressType
		{
			get
			{
				return ixneVio.Api.AddressType.Harddisk;
			}
		}
	}
}
