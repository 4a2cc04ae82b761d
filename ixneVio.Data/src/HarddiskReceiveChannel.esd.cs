/*
 * Describes a receive channel that reads from a hard-disk folder, stored in the
 * HarddiskReceiveChannel table. Each stored property indexes _data with a Fields constant and
 * casts the value back. Direction and AddressType read nothing and return Receive and Harddisk.
 * InputPath, InputFileMask, FileHandling and MoveToPath hold the folder settings. The private
 * DeleteAcceptedFiles property is read by nothing here except ReOrganizeDeleteAcceptedFilesField,
 * which copies its slot into FileHandling.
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
	[PersistentClass("HarddiskReceiveChannel", typeof(global::Quavito.Goma.InstanceTable))]
	[Table("HarddiskReceiveChannel", typeof(global::ixneVio.Data.HarddiskReceiveChannel))]
	public class HarddiskReceiveChannel : IChannel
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
			public const string InputPath = ("InputPath");
			public const string DeleteAcceptedFiles = ("DeleteAcceptedFiles");
			public const string InputFileMask = ("InputFileMask");
			public const string FileHandling = ("FileHandling");
			public const string MoveToPath = ("MoveToPath");
			public const string AddressType = ("AddressType");
		}
		/// <summary>
		/// Private identity key of the row. Unboxing a null slot to Guid throws
		/// NullReferenceException.
		/// </summary>
		[Column("Oid", Oid = true, Mandatory = true)]
		[PersistentField("Oid")]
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
		/// Fixed at Receive with no setter and no slot read, which sets this class apart from the
		/// two send channels.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public global::ixneVio.Api.ChannelDirection Direction
		{
			get
			{
				return ixneVio.Api.ChannelDirection.Receive;
			}
		}
		
		/// <summary>
		/// This class is the Second end of its CoreChannel association, whereas FtpSendChannel is
		/// the First end of its own.
		/// </summary>
		[ManagedField]
		[Relationship(typeof(global::ixneVio.Data.CoreChannel), Reference = true)]
		[Reference("CoreChannelCoreChannelHarddiskReceiveChannelHarddiskReceiveChannel", typeof(global::ixneVio.Data.CoreChannel), Association = true, Second = true, Bidirectional = false)]
		[Column("CoreChannel_oid")]
		[PersistentField("CoreChannel")]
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
		/// Has only a getter, which reads the Name slot. The attribute names CoreChannel and its
		/// Name field as the source.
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
		/// Ranked 1 among the Default-context fields. The ranks then run 2 for InputFileMask, 3 for
		/// FileHandling and 4 for MoveToPath, which differs from the order of declaration.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[PersistentField("InputPath")]
		[Column("InputPath", Mandatory = true, DimensionOne = 256)]
		[VisibilityContext("Default", 1)]
		public string InputPath
		{
			set
			{
				this._data[Fields.InputPath] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.InputPath]);
				return value;
			}
		}
		
		/// <summary>
		/// Private and without a VisibilityContext, unlike the other settings. The getter unboxes
		/// to bool, so a null slot throws.
		/// </summary>
		[ManagedField]
		[PersistentField("DeleteAcceptedFiles")]
		[Column("DeleteAcceptedFiles")]
		private bool DeleteAcceptedFiles
		{
			set
			{
				this._data[Fields.DeleteAcceptedFiles] = (value);
			}
			get
			{
				bool value = (bool)(this._data[Fields.DeleteAcceptedFiles]);
				return value;
			}
		}
		
		/// <summary>
		/// Copies the raw object from the DeleteAcceptedFiles slot into the FileHandling slot as it
		/// is. Nothing is converted, the source slot is left in place, and repeating the call with
		/// an unchanged source gives the same result.
		/// </summary>
		public void ReOrganizeDeleteAcceptedFilesField()
		{
			_data[Fields.FileHandling] = _data[Fields.DeleteAcceptedFiles];
		}
		
		/// <summary>
		/// No Default is declared here, unlike the enum fields of the send channels. The getter
		/// unboxes, so a null slot throws NullReferenceException.
		/// </summary>
		[ManagedField]
		[PersistentField("FileHandling")]
		[Column("FileHandling")]
		[VisibilityContext("Default", 3)]
		public FileHandling FileHandling
		{
			set
			{
				this._data[Fields.FileHandling] = (value);
			}
			get
			{
				FileHandling value = (FileHandling)(this._data[Fields.FileHandling]);
				return value;
			}
		}
		
		/// <summary>
		/// Not mandatory, and nothing in this class makes it depend on the FileHandling value.
		/// </summary>
		[ManagedField]
		[PersistentField("MoveToPath")]
		[Column("MoveToPath")]
		[VisibilityContext("Default", 4)]
		public string MoveToPath
		{
			set
			{
				this._data[Fields.MoveToPath] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.MoveToPath]);
				return value;
			}
		}
		
		[ManagedField]
		[PersistentField("InputFileMask")]
		[Column("InputFileMask")]
		[VisibilityContext("Default", 2)]
		public string InputFileMask
		{
			set
			{
				this._data[Fields.InputFileMask] = (value);
			}
			get
			{
				string value = (string)(this._data[Fields.InputFileMask]);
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
