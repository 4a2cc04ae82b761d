using System;
using System.Collections;
using System.Xml.Serialization;

namespace ixneVio.ClassLib.Slots
{
	#region Enumerated types

	/// <summary>
	/// Type of ebSlot to be used
	/// </summary>
	public enum ebSlotType 
	{
		/// <summary>
		/// Yet undefined
		/// </summary>
		None		= 0,
		/// <summary>
		/// Extern: ixneVio.Gate EFU
		/// </summary>
		egate		= 1,
		/// <summary>
		/// Internet Peer-to-Peer
		/// </summary>
		inet		= 2,
		/// <summary>
		/// Harddisk
		/// </summary>
		hdsk		= 3,
		/// <summary>
		/// Toolbox
		/// </summary>
		tlbx		= 4,
		/// <summary>
		/// IBM MQSeries
		/// </summary>
		ibmn		= 5
	}

	/// <summary>
	/// Gruppierungsmodus
	/// </summary>
	public enum FileGrouping 
	{
		/// <summary>
		/// Keine Filegruppierung
		/// </summary>
		None	= 0,
		/// <summary>
		/// Unterschiedliche Extension
		/// </summary>
		ExtensionDiffers = 1
	}

	/// <summary>
	/// How the harddisk receiver sets the sender address: empty, path below the input folder, or
	/// full folder path.
	/// </summary>
	public enum AddressGeneration 
		{
		None		= 0,
		RelativePath	= 1,
		FullPath    = 2
	}
	#endregion

    #region Collection classes

	/// <summary>
	/// Typed list of slot messages; the indexer casts, so a wrong type put in through the list
	/// interface throws on read.
	/// </summary>
	public class SlotMessageList : CollectionBase
	{
		public void Add(SlotMessage a) 
		{ 
			InnerList.Add(a); 
		}

		public SlotMessage this[int index] 
		{
			get { return (SlotMessage) InnerList[index]; }
			set { InnerList[index] = value; }
		}
	}

	/// <summary>
	/// Typed list of slot attachments with the same casting indexer.
	/// </summary>
	public class SlotAttachmentList : CollectionBase
	{
		public void Add(SlotAttachment a) 
		{ 
			InnerList.Add(a); 
		}

		public SlotAttachment this[int index] 
		{
			get { return (SlotAttachment) InnerList[index]; }
			set { InnerList[index] = value; }
		}
	}

    #endregion
}
