/*
 * Describes a receiving SHOE channel as a persistent IChannel record linked to a CoreChannel.
 * Direction and AddressType are fixed in code rather than stored. The CoreChannel link and the
 * ImmediateCommit flag live in the shared IData record.
 */
using System;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	[global::Quavito.Goma.Attributes.Table("ShoeTransactionResponseChannel", typeof(ShoeTransactionResponseChannel))]
	[global::Quavito.Goma.Attributes.PersistentClass("ShoeTransactionResponseChannel", typeof(global::Quavito.Goma.InstanceTable))]
	public class ShoeTransactionResponseChannel : IChannel
	{
		#region Data

		/// <summary>
		/// Backing record for the stored fields, indexed by the Fields key strings.
		/// </summary>
		[global::Quavito.Goma.Attributes.DataField()]
		IData _data;

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Direction = "Direction";
			public const string Name = "Name";
			public const string AddressType = "AddressType";
			public const string CoreChannel = "CoreChannel";
			public const string ImmediateCommit = "ImmediateCommit";
		}

		[ManagedField(Mandatory = true)]
		[global::Quavito.Goma.Attributes.PersistentField("Oid")]
		[global::Quavito.Goma.Attributes.Column("Oid", Oid = true, Mandatory = true)]
		Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}
		/// <summary>
		/// Proxy field with no stored column; it always reports Receive.
		/// </summary>
		[ManagedField(ProxyField = true)]
		public ChannelDirection Direction
		{
			get { return ChannelDirection.Receive; }
		}

		/// <summary>
		/// Read-only and not persisted here; the attribute presents it as the Name of the linked
		/// CoreChannel.
		/// </summary>
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
		public string Name
		{
			get { return (string)_data["Name"]; }
		}

		/// <summary>
		/// Always SHOE. The getter ignores _data, so the None default in the attribute never shows
		/// through it.
		/// </summary>
		[ManagedField(Default = AddressType.None, ProxyField = true)]
		public AddressType AddressType
		{
			get { return AddressType.SHOE; }
		}
		/// <summary>
		/// Optional one-way link, stored as the channel's Oid in column CoreChannel_oid.
		/// </summary>
		[ManagedField]
		[Relationship(typeof(CoreChannel), Reference = true)]
		[global::Quavito.Goma.Attributes.PersistentField("CoreChannel")]
		[global::Quavito.Goma.Attributes.Column("CoreChannel_oid")]
		[global::Quavito.Goma.Attributes.Reference("ShoeTransactionResponseChannelShoeTransactionResponseChannelCoreChannelCoreChannel", typeof(CoreChannel), Association=true, Bidirectional=false, First=true)]
		public CoreChannel CoreChannel
		{
			get { return (CoreChannel)_data["CoreChannel"]; }
			set { _data["CoreChannel"] = value; }
		}

		/// <summary>
		/// Persisted flag; nothing in this class reads it.
		/// </summary>
		[ManagedField]
		[global::Quavito.Goma.Attributes.PersistentField("ImmediateCommit")]
		[global::Quavito.Goma.Attributes.Column("ImmediateCommit")]
		public bool ImmediateCommit
		{
			get { return (bool)_data["ImmediateCommit"]; }
			set { _data["ImmediateCommit"] = value; }
		}

		#endregion
	}
}
