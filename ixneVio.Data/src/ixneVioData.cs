/*
 * Declares shared contracts and enumerations of the data layer. These are managed interfaces
 * through which channel, listener and configuration objects expose a core counterpart and a name,
 * two empty marker interfaces, a constant holder and plain enums. XmlWriterConfig is one
 * implementer, of IWriterConfig.
 */
using System;
using System.Drawing;

using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma;
using Quavito.Goma.Attributes;

using ixneVio.Api;

namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	public interface IAddressView
	{
		AddressBase AddressBase
		{
			get;
		}

		bool Parse(String s);
	}

	[ManagedClass(Application = typeof(Application))]
	public interface IChannel
	{
		String Name
		{
			get;
		}

		/// <summary>
		/// Only CoreChannel is settable; Name, Direction and AddressType are read-only here.
		/// </summary>
		CoreChannel CoreChannel
		{
			get;
			set;
		}

		ChannelDirection Direction
		{
			get;
		}

		AddressType AddressType
		{
			get;
		}
	}

	[ManagedClass(Application = typeof(Application))]
	public interface IEventListener
	{
		String Name
		{
			get;
		}

		CoreEventListener CoreEventListener
		{
			get;
			set;
		}
	}

	[ManagedClass(Application = typeof(Application))]
	public interface IReaderConfig
	{
		/// <summary>
		/// Reader and writer configs have the same shape: a settable core object plus a settable
		/// Name.
		/// </summary>
		CoreObjectReader CoreObjectReader
		{
			get;
			set;
		}

		String Name
		{
			get;
			set;
		}
	}

	[ManagedClass(Application = typeof(Application))]
	public interface IWriterConfig
	{
		CoreObjectWriter CoreObjectWriter
		{
			get;
			set;
		}

		String Name
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Marker for the objects a message box or list view lists: Message, Attachment, Document and
	/// Interchange.
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	public interface IListObjectDummy
	{
	}

	/// <summary>
	/// Marker for the objects a PropertyEditor holds.
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	public interface IPropertyEditorDummy
	{
	}

	/// <summary>
	/// Named positions for VisibilityContext.
	/// </summary>
	public sealed class eContextLevel
	{
		public const int NoIcon = 1;
	}

	/// <summary>
	/// Values are explicit, so reordering members keeps their numbers. Unnumbered enums below, such
	/// as FileHandling, take 0, 1, 2 in declaration order, which makes their first member the
	/// default.
	/// </summary>
	public enum LocationType
	{
		HeadQuater = 0,
		Shop = 1,
		WareHouse = 2,
		Brand = 3,
		OtherLocation = 4,
	}

	public enum ArticleAttributeType
	{
		Color,
		Size,
		ProductGroup,
	}

	/// <summary>
	/// None is 0 here and in the other None = 0 enums, so an unset field of these types equals
	/// None.
	/// </summary>
	public enum ZipType
	{
		None = 0,
		GZip = 1,
		Zip = 2,
	}

	public enum SmtpReceiverRecipientValidation
	{
		None = 0,
		DomainList = 1,
	}

	public enum SmtpNotificationType
	{
		None = 0,
		DeliveryStatusNotification = 1,
		MessageDispositionNotification = 2,
	}

	public enum NotificationHashType
	{
		None = 0,
		Sha1 = 1,
		Md5 = 2,
	}

	public enum FileHandling
	{
		None,
		Delete,
		Move,
		MoveWithTimeStamp,
	}

	public enum AutoUncompressHandling
	{
		None,
		UncompressIfSingleFileContent
	}

	public enum MsgBoxViewType
	{
		Messages,
		Attachments,
		Interchanges,
		Documents
	}

	public enum ChangeType
	{
		Delete,
		Change
	}

	/// <summary>
	/// ReInitialize is 0 and so the default value of a field of this type.
	/// </summary>
	public enum CounterOverflowHandling
	{
		ReInitialize,
		FailError,
	}

	public enum ViewMode
	{
		Admin,
		User,
		Beginner,
		Readable,
		Detail,
	}

	public enum BadCharReplacingMethod
	{
		None,
		Underscore,
		Dot,
		Blank,
		Hyphen
	}
}
