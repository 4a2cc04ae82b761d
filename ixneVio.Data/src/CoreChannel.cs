/*
 * Holds one persisted channel record that ties an IChannel implementation to its owning Node, a
 * MessageBox and optional default partners. Property values live in _data under string keys.
 * Initialize creates the implementation, links the two objects both ways and copies its direction
 * into the record. The Channel getter can later find the implementation again by turning
 * ChannelTypeName into a Type and querying for the instance whose CoreChannel points back here.
 * The sender and recipient choice lists depend on MessageDirection.
 */
using System;
using System.Data;
using ixneVio.Api;
using Quavito.Eva;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Collections;
using Quavito.Goma.Attributes;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
    [Table("CoreChannel", typeof(CoreChannel))]
    [PersistentClass("CoreChannel", typeof(InstanceTable))]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	[ManagedClass(Application = typeof(Application))]
	public class CoreChannel : IComparable
	{

		/// <summary>
		/// The constants match the keys used with _data and the persistent field names, so other
		/// code can name a field without repeating string literals.
		/// </summary>
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Node = "Node";
			public const string Channel = "Channel";
			public const string ChannelTypeName = "ChannelTypeName";
			public const string ChannelSystemType = "ChannelSystemType";
			public const string MessageBox = "MessageBox";
			public const string ChannelDirection = "ChannelDirection";
			public const string Name = "Name";
			public const string MessageDirection = "MessageDirection";
			public const string SenderValidation = "SenderValidation";
			public const string RecipientValidation = "RecipientValidation";
			public const string DefaultSender = "DefaultSender";
			public const string DefaultRecipient = "DefaultRecipient";
			public const string AutoUncompress = "AutoUncompress";
			public const string Public = "Public";
		}
		
		[Quavito.Goma.Attributes.DataField()]
		private Quavito.Eva.Core.IData _data;
		[PersistentField("Oid"), ManagedField( Mandatory = true), Column("Oid", Oid = true, Mandatory = true)]
    	public System.Guid Oid
    	{
			get
			{
				return (System.Guid)_data["Oid"];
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
		
		[ManagedField( Mandatory = true), Column("Node_oid", Mandatory = true), Relationship(typeof(Node), PairField = "Channels", Part = true, Reference = true), Reference("CoreChannelChannelsNodeNode", typeof(Node), Part = true), PersistentField("Node")]
    	public Node Node
    	{
			get
			{
				return (Node)_data["Node"];
			}
			set
			{
				_data["Node"] = value;
			}
		}
		
	
		
		/// <summary>
		/// channelType must implement IChannel, or the as cast gives null and the Channel setter's
		/// GetType call fails. The Channel setter also records ChannelTypeName. ChannelDirection
		/// has no setter, so this method writes it straight into _data from the new implementation.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		public void Initialize(Type channelType)
		{
			Channel = this.Application.CreateInstance(channelType) as IChannel;
			Channel.CoreChannel = this;
			_data["ChannelDirection"] = Channel.Direction;
			
		}


		/// <summary>
		/// Orders by Name with string comparison. A null or non-CoreChannel argument puts this
		/// instance after it (1), and a null own Name puts this instance first (-1). For example,
		/// "Alpha" compared with "Beta" gives a negative result.
		/// </summary>
		public int CompareTo(object obj)
		{
			CoreChannel item = (obj as CoreChannel);
			if (item == null)
				return 1;
			if (this.Name == null)
				return -1;
			return this.Name.CompareTo(item.Name);
		}


		[ManagedField(), Relationship(typeof(IChannel), PairField = "CoreChannel", Reference = true)]
		public IChannel Channel
		{
			get
			{
				// A cached instance is returned at once; only an empty slot leads to the query
				// below.
				IChannel sd = (IChannel)_data["Channel"];
				if (sd == null)
				{
					// This depends on ChannelSystemType resolving ChannelTypeName, which also
					// searches the assemblies loaded in the current application domain.
					Query q = this.Application.CreateQuery(ChannelSystemType);
					// The first matching instance is cached in _data, so later reads skip the
					// query. If nothing matches, null is returned and the next read queries again.
					q.Criterion = q.Field("CoreChannel") == this;
					IReadSet set = q.Execute();
					if (set.Count > 0)
					{
						sd = set[0] as IChannel;
						_data["Channel"] = sd;
					}
				}
				return sd;
			}
			set
			{
				_data["Channel"] = value;
				// Storing the runtime type's full name is what lets ChannelSystemType, and so the
				// lookup in the getter, find the implementation type again later.
				ChannelTypeName = value.GetType().FullName;	
			}
		}

		[ManagedField( Mandatory = true), Column("ChannelTypeName", Mandatory = true), PersistentField("ChannelTypeName"), VisibilityContext("Lookup", 2)]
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
		
		[ManagedField(ProxyField = true), VisibilityContext("Default", 3)]
    	public Type ChannelSystemType
    	{
			get
			{
				// FullName is not assembly-qualified, so Type.GetType only finds types in the
				// calling assembly or mscorlib. The loop then tries each loaded assembly and keeps
				// the first one that knows the name.
				Type t = Type.GetType(ChannelTypeName);
				if (t == null && ChannelTypeName != null)
				{
					foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						t = a.GetType(ChannelTypeName);
						if (t != null)
							break;
					}
				}
				return t;
			}
		}



		/// <summary>
		/// The editor's choices come from GetMessageBoxes, which returns the Node's message boxes.
		/// </summary>
		[ManagedField( Mandatory = true), Column("MessageBox_oid", Mandatory = true), Relationship(typeof(MessageBox), Reference = true), Reference("CoreChannelCoreChannelMessageBoxMessageBox", typeof(MessageBox), Association = true, First = true, Bidirectional = false), ValueSet("GetMessageBoxes", ImplicitValidation = false), PersistentField("MessageBox")]
    	public ixneVio.Data.MessageBox MessageBox
    	{
			get
			{
				return (MessageBox)_data["MessageBox"];
			}
			set
			{
				_data["MessageBox"] = value;
			}
		}
		
		/// <summary>
		/// Read-only here; Initialize sets the value from the channel implementation.
		/// </summary>
		[Column("ChannelDirection", Mandatory = true), ManagedField( Mandatory = true, Default = ixneVio.Api.ChannelDirection.Send), VisibilityContext("Default", 1), PersistentField("ChannelDirection")]
    	public ixneVio.Api.ChannelDirection ChannelDirection
    	{
			get
			{
				return (ixneVio.Api.ChannelDirection)_data["ChannelDirection"];
			}
		}
		
		[Column("Name", Mandatory = true), ManagedField( Mandatory = true), VisibilityContext("Default", 2), VisibilityContext("Lookup", 1), PersistentField("Name")]
    	public string Name
    	{
			get
			{
				return (string)_data["Name"];
			}
			set
			{
				_data["Name"] = value;
			}
		}
		
		[Column("MessageDirection", Mandatory = true), ManagedField( Mandatory = true, Default = ixneVio.Api.MessageDirection.Inbound), VisibilityContext("Default", 4), PersistentField("MessageDirection")]
    	public ixneVio.Api.MessageDirection MessageDirection
    	{
			get
			{
				return (ixneVio.Api.MessageDirection)_data["MessageDirection"];
			}
			set
			{
				_data["MessageDirection"] = value;
			}
		}
		
		[Column("SenderValidation"), ManagedField(Default = ChannelAddressValidation.None), PersistentField("SenderValidation")]
    	public ixneVio.Api.ChannelAddressValidation SenderValidation
    	{
			get
			{
				return (ixneVio.Api.ChannelAddressValidation)_data["SenderValidation"];
			}
			set
			{
				_data["SenderValidation"] = value;
			}
		}
		
		[Column("RecipientValidation"), ManagedField(Default = ChannelAddressValidation.None), PersistentField("RecipientValidation")]
    	public ixneVio.Api.ChannelAddressValidation RecipientValidation
    	{
			get
			{
				return (ixneVio.Api.ChannelAddressValidation)_data["RecipientValidation"];
			}
			set
			{
				_data["RecipientValidation"] = value;
			}
		}
		
		
		/// <summary>
		/// The choices come from GetSenderList, which depends on MessageDirection.
		/// </summary>
		[Column("DefaultSender_oid"), ManagedField(), Relationship(typeof(Partner), Reference = true), Reference("CoreChannelCoreChannelPartnerDefaultSender", typeof(Partner), Association = true, First = true, Bidirectional = false), ValueSet("GetSenderList", ImplicitValidation = false), PersistentField("DefaultSender")]
    	public ixneVio.Data.Partner DefaultSender
    	{
			get
			{
				return (Partner)_data["DefaultSender"];
			}
			set
			{
				_data["DefaultSender"] = value;
			}
		}
		
		
		/// <summary>
		/// The choices come from GetRecipientList, which depends on MessageDirection.
		/// </summary>
		[Column("DefaultRecipient_oid"), ManagedField(), Relationship(typeof(Partner), Reference = true), Reference("CoreChannelCoreChannelPartnerDefaultRecipient", typeof(Partner), Association = true, First = true, Bidirectional = false), ValueSet("GetRecipientList", ImplicitValidation = false), PersistentField("DefaultRecipient")]
    	public Partner DefaultRecipient
    	{
			get
			{
				return (Partner)_data["DefaultRecipient"];
			}
			set
			{
				_data["DefaultRecipient"] = value;
			}
		}
		
		
        /// <summary>
        /// Permission comes from the owning Node's "CanCreateChannels" right, so Node must be set
        /// before this is called.
        /// </summary>
        [ManagedMethod(MethodType.CanChange)]
		public bool CanChange()
        {
			if  (this.Node.HasRight("CanCreateChannels" ) )
            {
				return true;
			}
			return false;
        }
		
		
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete()
		{
			if (this.Node.HasRight("CanDeleteChannel"))
            {
				return true;
			}
			return false;
		}


		/// <summary>
		/// The linked implementation is deleted before this record. Reading Channel here may run
		/// the lookup query first.
		/// </summary>
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			if(this.Channel != null)
				this.Application.DeleteInstance(Channel);
			_data.Delete();
		}



		/// <summary>
		/// An Inbound channel offers MessageBox partners as senders; any other direction offers
		/// TradingPartner partners.
		/// </summary>
		private IReadSet GetSenderList()
		{
			PartnerType tp = PartnerType.TradingPartner;
			if (this.MessageDirection == ixneVio.Api.MessageDirection.Inbound)
				tp = PartnerType.MessageBox;

			return GetPartnerList(tp);
		}


		private IReadSet GetPartnerList(ixneVio.Api.PartnerType tp)
		{
			Query q = this.Application.CreateQuery(typeof(ixneVio.Data.Partner));
			// & joins both conditions, so only partners of this Node that also have the requested
			// type are returned.
			q.Criterion = q.Field("Node") == this.Node & q.Field("Type") == tp;
			return q.Execute();
		}


		/// <summary>
		/// This mirrors GetSenderList: an Outbound channel offers MessageBox partners as
		/// recipients. An Inbound channel therefore offers trading partners as recipients and
		/// message boxes as senders.
		/// </summary>
		private IReadSet GetRecipientList()
		{
			PartnerType tp = PartnerType.TradingPartner;
			if (this.MessageDirection == ixneVio.Api.MessageDirection.Outbound)
				tp = PartnerType.MessageBox;

			return GetPartnerList(tp);
		}

		[Column("AutoUncompress"), ManagedField(Default = AutoUncompressHandling.None), PersistentField("AutoUncompress")]
    	public ixneVio.Data.AutoUncompressHandling AutoUncompress
    	{
			get
			{
				return (AutoUncompressHandling)_data["AutoUncompress"];
			}
			set
			{
				_data["AutoUncompress"] = value;
			}
		}

		
		/// <summary>
		/// Value set for the MessageBox field, named in its ValueSet attribute.
		/// </summary>
		public IReadSet GetMessageBoxes()
		{
			return this.Node.MessageBoxes;
		}
		
		/// <summary>
		/// The column is named "dbPublic", while the persistent field and _data key are "Public".
		/// </summary>
		[Column("dbPublic"), ManagedField(), PersistentField("Public")]
    	public bool Public
    	{
			get
			{
				return (bool)_data["Public"];
			}
			set
			{
				_data["Public"] = value;
			}
		}
		
	}
}
