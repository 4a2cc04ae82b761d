using System;

using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;

namespace ixneVio.Data
{
	/// <summary>
	/// ShoeTransactionSendChannel represents the persistent class 'ShoeTransactionSendChannel'.  
	/// </summary>
    [ManagedClass(Application = typeof(Application))]
    [PersistentClass("ShoeTransactionSendChannel", typeof(InstanceTable))]
	[Table("ShoeTransactionSendChannel", typeof(ShoeTransactionSendChannel))]
	public class ShoeTransactionSendChannel : IChannel
	{
		#region Fields
		/// <summary>
		/// Every property below reads and writes this one data record by a string key. A key must
		/// match its PersistentField name and its entry in Fields, or the value goes to a different
		/// slot.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;
		#endregion

		#region Fields representing columns in the table ShoeTransactionSendChannel.
		
		/// <summary>
		/// Identifies the Oid column in the ShoeTransactionSendChannel table.
		/// </summary>
		[PersistentField("Oid")]
        [ManagedField(Mandatory=true)]
		[Column("Oid", Oid=true, Mandatory=true)]
        private System.Guid Oid
		{
			// The cast unboxes, so it throws if the record holds no Guid under "Oid". It throws
			// rather than returning an empty Guid.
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
            // This hides any inherited Application and gives the record's owner as the concrete
            // Application type. The cast fails if the record belongs to another kind of
            // application.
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
        public Api.ChannelDirection Direction
        {
			// The direction is a constant and is not stored. ProxyField marks it as managed
			// without a column, so it has no setter and a Fields entry is only a name.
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
        [Reference("ShoeTransactionSendChannelShoeTransactionSendChannelCoreChannelCoreChannel", typeof(Data.CoreChannel), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(Data.CoreChannel), Reference = true)]
        public Data.CoreChannel CoreChannel
        {
			// The value lives in column CoreChannel_oid. The reference is one-way, so a
			// CoreChannel does not know which send channel points at it.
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
        /// Gets the value of the AddressType property.
        /// </summary>
        [ManagedField(Default = ixneVio.Api.AddressType.None, ProxyField = true)]
        public Api.AddressType AddressType
        {
			// The value is a fixed constant, not a stored column. The Default of None on the
			// attribute is never what this getter returns.
			get
			{
                return ixneVio.Api.AddressType.SHOE;
			}
		}
		
		/// <summary>
		/// Gets the value of the Url property.
		/// </summary>
		/// <value>The value of the Url property.</value>
        [ManagedField(Mandatory=true)]
		[Column("Url", Mandatory=true, DimensionOne=128)]
		[VisibilityContext("Default", 10)]
		[PersistentField("Url")]
		public string Url
	    {
			// The column holds at most 128 characters and must not be empty. A longer address is
			// limited by the column, not by this setter.
			get
			{
				return (string)_data["Url"];
			}
			set
			{
				_data["Url"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the AuthUserName property.
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Column("AuthUserName", Mandatory = true)]
        [VisibilityContext("Default", 20)]
        [PersistentField("AuthUserName")]
        public string AuthUserName
        {
			// This is a mandatory column. The setter itself does no check, so an empty value is
			// only rejected where the managed-field rules are enforced.
			get
			{
				return (string)_data["AuthUserName"];
			}
			set
			{
				_data["AuthUserName"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the AuthPassword property.
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Column("AuthPassword", Mandatory = true)]
        [VisibilityContext("Default", 30)]
        [PersistentField("AuthPassword")]
        public string AuthPassword
        {
			// The password is kept as plain string data in the record. This getter returns it
			// exactly as stored.
			get
			{
				return (string)_data["AuthPassword"];
			}
			set
			{
				_data["AuthPassword"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the TransactionType property.
        /// </summary>
        [ManagedField]
        [Column("TransactionType")]
        [VisibilityContext("Default", 40)]
        [PersistentField("TransactionType")]
        public string TransactionType
        {
			// This column is optional, so the getter can return null.
			get
			{
				return (string)_data["TransactionType"];
			}
			set
			{
				_data["TransactionType"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the TimeoutSeconds property.
        /// </summary>
        [ManagedField]
        [Column("TimeoutSeconds")]
        [VisibilityContext("Default", 50)]
        [PersistentField("TimeoutSeconds")]
        public int TimeoutSeconds
        {
			// The cast unboxes to int, so it throws if the record has no value here. It does not
			// fall back to zero.
			get
			{
				return (int)_data["TimeoutSeconds"];
			}
			set
			{
				_data["TimeoutSeconds"] = value;
			}
		}
        /// <summary>
        /// Gets the value of the Name property.
        /// </summary>
        [ManagedField(ViewedField = "Name", ReferenceField = "CoreChannel")]
        public string Name
        {
			// This is read-only. The value is the Name of the referenced CoreChannel, fetched
			// through ReferenceField, and changing it means changing the CoreChannel.
			get
			{
				return (string)_data["Name"];
			}
		}

        #endregion
		

		#region Fields exposed to Eva.
		/// <summary>
		/// Represents the persistent/managed fields of the ShoeTransactionSendChannel class, respectively.
		/// </summary>
		public class Fields
		{
			/// <summary>
			/// Oid is internal, so outside assemblies cannot address the key column by name.
			/// </summary>
			internal const string Oid = "Oid";

			/// <summary>
			/// These strings are the keys used with the data record. Renaming one without renaming
			/// the matching PersistentField breaks reads and writes of that field.
			/// </summary>
			public const string Direction = "Direction";
			public const string CoreChannel = "CoreChannel";
			public const string AddressType = "AddressType";

			public const string Url = "Url";
			public const string AuthUserName = "AuthUserName";
			public const string AuthPassword = "AuthPassword";
			public const string TransactionType = "TransactionType";
			public const string TimeoutSeconds = "TimeoutSeconds";
			public const string Name = "Name";
		}
		#endregion
	}
}
