/*
 * Persisted configuration of a receiving FTP channel: server host, port and login, the remote
 * input path and file mask, and whether accepted files are deleted. Direction and AddressType are
 * computed constants rather than stored values. Name is declared as viewed through the linked
 * CoreChannel. Everything else lives in the injected data record under the keys in Fields.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Data;

namespace ixneVio.Data
{
	[Table("FtpReceiveChannel", typeof(FtpReceiveChannel))]
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("FtpReceiveChannel", typeof(Quavito.Goma.InstanceTable))]
	public class FtpReceiveChannel : IChannel
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;

		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set	{ _data["Oid"] = value; }
		}
		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		/// <summary>
		/// Optional link to the CoreChannel, declared with Bidirectional = false; its Name is what
		/// the Name property below shows.
		/// </summary>
		[ManagedField()]
		[Reference("FtpReceiveChannelFtpReceiveChannelCoreChannelCoreChannel", typeof(CoreChannel), Association = true, First = true, Bidirectional = false)]
		[PersistentField("CoreChannel")]
		[Column("CoreChannel_oid")]
		[Relationship(typeof(CoreChannel), Reference = true)]
		public CoreChannel CoreChannel
		{
			get { return (CoreChannel)_data["CoreChannel"]; }
			set	{ _data["CoreChannel"] = value; }
		}

		/// <summary>
		/// Has no setter and never reads the record; it always returns Receive.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public ixneVio.Api.ChannelDirection Direction
		{
			get { return ixneVio.Api.ChannelDirection.Receive; }
		}

		/// <summary>
		/// Read-only here and has no Column; the value is declared as the Name viewed through
		/// CoreChannel.
		/// </summary>
		[ManagedField(ReferenceField = "CoreChannel", ViewedField = "Name")]
		public string Name
		{
			get { return (string)_data["Name"]; }
		}

		/// <summary>
		/// A mandatory path, limited by DimensionOne = 256 in its column declaration.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 50)]
		[Column("InputPath", Mandatory = true, DimensionOne = 256)]
		[PersistentField("InputPath")]
		public string InputPath
		{
			get { return (string)_data["InputPath"]; }
			set	{ _data["InputPath"] = value; }
		}

		[ManagedField()]
		[Column("InputFileMask")]
		[VisibilityContext("Default", 60)]
		[PersistentField("InputFileMask")]
		public string InputFileMask
		{
			get { return (string)_data["InputFileMask"]; }
			set	{ _data["InputFileMask"] = value; }
		}

		/// <summary>
		/// Declares a default of None, but the getter ignores it and always returns Ftp.
		/// </summary>
		[ManagedField(ProxyField = true, Default = ixneVio.Api.AddressType.None)]
		public ixneVio.Api.AddressType AddressType
		{
			get { return ixneVio.Api.AddressType.Ftp; }
		}

		/// <summary>
		/// Visibility orders 10 to 40 put the connection fields (host, port, username, password)
		/// before path, mask and the delete flag at 50 to 70.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[Column("Host", Mandatory = true)]
		[VisibilityContext("Default", 10)]
		[PersistentField("Host")]
		public string Host
		{
			get { return (string)_data["Host"]; }
			set	{ _data["Host"] = value; }
		}
		
		/// <summary>
		/// Defaults to 21, the standard FTP control port.
		/// </summary>
		[ManagedField(Mandatory = true, Default = 21)]
		[Column("Port", Mandatory = true)]
		[VisibilityContext("Default", 20)]
		[PersistentField("Port")]
		public int Port
		{
			get { return (int)_data["Port"]; }
			set	{ _data["Port"] = value; }
		}

		[ManagedField()]
		[Column("Username")]
		[VisibilityContext("Default", 30)]
		[PersistentField("Username")]
		public string Username
		{
			get { return (string)_data["Username"]; }
			set	{ _data["Username"] = value; }
		}

		[ManagedField()]
		[Column("Password")]
		[VisibilityContext("Default", 40)]
		[PersistentField("Password")]
		public string Password
		{
			get { return (string)_data["Password"]; }
			set	{ _data["Password"] = value; }
		}

		[ManagedField()]
		[Column("DeleteAcceptedFiles")]
		[VisibilityContext("Default", 70)]
		[PersistentField("DeleteAcceptedFiles")]
		public bool DeleteAcceptedFiles
		{
			get { return (bool)_data["DeleteAcceptedFiles"]; }
			set	{ _data["DeleteAcceptedFiles"] = value; }
		}

		/// <summary>
		/// Keys for the data record; Direction and AddressType are listed even though their getters
		/// never touch the record.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreChannel = "CoreChannel";
			public const string Direction = "Direction";
			public const string Name = "Name";
			public const string InputPath = "InputPath";
			public const string InputFileMask = "InputFileMask";
			public const string AddressType = "AddressType";
			public const string Host = "Host";
			public const string Port = "Port";
			public const string Username = "Username";
			public const string Password = "Password";
			public const string DeleteAcceptedFiles = "DeleteAcceptedFiles";
		}
	}
}
