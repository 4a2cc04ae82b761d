using System;
using System.ComponentModel;
using Quavito.Eva;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma.Attributes;
using Quavito.Collections;
using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
	///<summary>
	/// Loads specified channel with parameters when started.
	///</summary>
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("ChannelProxyEventListener", typeof(InstanceTable))]
	[Table("ChannelProxyEventListener", typeof(ChannelProxyEventListener))]
	public class ChannelProxyEventListener : IEventListener
	{
		#region Data
		/// <summary>Container</summary>
		[DataField]
		IData _data;
		#endregion
		#region Properties
		/// <summary>Unique ID in database.</summary>
		[Column("Oid", Mandatory = true, Oid = true)]
		[PersistentField("Oid")]
		[ManagedField(Mandatory = true)]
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
		/// <summary>Instance that uses this instance.</summary>
		/// <returns>Application object of this application.</returns>
		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}
		///<summary>
		/// Refers to listener data common to all kind of channels (Name, ...).
		///</summary>
		[ManagedField]
		[Reference("ChannelProxyEventListenerChannelProxyEventListenerCoreEventListenerCoreEventListener", typeof(CoreEventListener), Association = true, First = true, Bidirectional = false)]
		[Relationship(typeof(CoreEventListener), Reference = true)]
		[PersistentField("CoreEventListener")]
		[Column("CoreEventListener_oid")]
		public CoreEventListener CoreEventListener
		{
			get
			{
				return (CoreEventListener)_data["CoreEventListener"];
			}
			set
			{
				// The cast is redundant for the property type. The reference is stored directly in
				// the data container, and Name is read through it.
				_data["CoreEventListener"] = value;
			}
		}
		/// <summary>Name</summary>
		[ManagedField(ReferenceField = "CoreEventListener", ViewedField = "Name")]
		public string Name
		{
			get
			{
				// Name is read through the CoreEventListener reference and has no setter here.
				// Renaming is done on the common listener data.
				return (string)_data["Name"];
			}
		}
		///<summary>
		/// Typename of the channel. It must be located in the server/plugins directory.
		///</summary>
		[ManagedField]
		[ValueSet("GetChannelTypeNames", ImplicitValidation = false)]
		[PersistentField("ChannelTypeName")]
		[Column("ChannelTypeName")]
		[VisibilityContext("Default", 10)]
		public string ChannelTypeName
		{
			get
			{
				return (string)_data["ChannelTypeName"];
			}
			set
			{
				_data["ChannelTypeName"] = value;
			}
		}
		///<summary>
		/// Address to listen on, if it has one.
		///</summary>
		[ManagedField]
		[PersistentField("ListenUri")]
		[Column("ListenUri")]
 		[VisibilityContext("Default", 30)]
		public string ListenUri
		{
			get
			{
				return (string)_data["ListenUri"];
			}
			set
			{
				_data["ListenUri"] = value;
			}
		}
		///<summary>
		/// Use ListenUri or generate one?
		/// Defaults to false, i.e. main URI of channel address is generated using parameters if possible.
		/// To be used with the browser address.
		/// Else the service based URI is being used.
		/// Not all channel types could generate an URI based on the channel parameters.
		///</summary>
		[ManagedField]
		[PersistentField("UseListenUri")]
		[Column("UseListenUri")]
		[VisibilityContext("Default", 20)]
		public bool UseListenUri
		{
			get
			{
				return (bool)_data["UseListenUri"];
			}
			set
			{
				// When false, the channel address is built from its parameters where the channel
				// type supports that. ListenUri then matters only when this is true or the channel
				// cannot build one.
				_data["UseListenUri"] = value;
			}
		}
		#endregion
		#region Internal
		/// <summary>Arrays belonging to this class.</summary>
		public class Fields
		{
			#region P_Oid
			/// <summary>Oid</summary>
			internal const string Oid = "Oid";
			#endregion
			#region CoreEventListener
			/// <summary>CoreEventListener</summary>
			public const string CoreEventListener = "CoreEventListener";
			#endregion
			#region Name
			/// <summary>Name</summary>
			public const string Name = "Name";
			#endregion
			#region ChannelTypeName
			/// <summary>ChannelTypeName</summary>
			public const string ChannelTypeName = "ChannelTypeName";
			#endregion
			#region ListenUri
			/// <summary>ListenUri</summary>
			public const string ListenUri = "ListenUri";
			#endregion
			#region UseListenUri
			/// <summary>UseListenUri</summary>
			public const string UseListenUri = "UseListenUri";
			#endregion
		}
		#endregion
		#region Methods & Onlines
		///<summary>
		/// Records the time of the last change on the common listener data.
		///</summary>
		[ManagedMethod(MethodType.OnCommit)]
		public void OnCommit()
		{
			// Every commit of this listener stamps the shared CoreEventListener, so a change to
			// channel settings here counts as a change to the listener as a whole.
			CoreEventListener.LastChanged = DateTime.Now;
		}
		/// <summary>
		/// For the typename selection.
		/// </summary>
		/// <returns>A bunch of typenames implementing IChannel, that means compilable channel plugins.</returns>
		public IReadSet GetChannelTypeNames()
		{
			// Choices come from the loaded plugins whose types implement IChannel. The set holds
			// full type names, which is the form stored in ChannelTypeName and resolved again by
			// ChannelType.
			System.Type[] channelTypes = PluginManager.GetTypesByInterface("IChannel");
			Quavito.Collections.Set result = new Quavito.Collections.Set();
			foreach (System.Type type in channelTypes)
			{
				// The set collects the names, so a type name is listed once even when it appears
				// more than once among the returned types.
				result.Insert(type.FullName);
			}
			return result;
		}
		///<summary>
		/// Actuall channel type that does the work, it must implement IChannel.
		///</summary>
		public System.Type ChannelType
		{
			get
			{
				// The type is resolved by name on each access and is not cached. A renamed or
				// removed plugin only shows up when the channel type is requested, and the stored
				// name is not validated against the list because ImplicitValidation is off.
				return PluginManager.GetTypeByName(ChannelTypeName);
			}
		}
		#endregion
	}
}
