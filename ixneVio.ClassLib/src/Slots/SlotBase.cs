using System;
using System.Collections;
using System.Xml.Serialization;
using ixneVio.Api;
using ixneVio.BaseLib;



namespace ixneVio.ClassLib.Slots 
{
	/// <summary>
	/// Basisklasse für alle Slot-Objekte
	/// </summary>
	[LazySerialize,Serializable]
	public abstract class SlotBase
	{
		/// <summary>
		/// Öffnet den Slot
		/// </summary>
		/// <returns>true if successful</returns>
		public abstract bool Open();
		
		/// <summary>
		/// Schliesst den Slot
		/// </summary>
		/// <returns>true if successfule</returns>
		public abstract bool Close();
        
        /// <summary>
        /// Address type a partner address from this slot is tagged with; each subclass fixes it,
        /// some from the slot type.
        /// </summary>
        public abstract AddressType AddressType { get; }
    }

	/// <summary>
	/// Empfangs-slot
	/// </summary>
	[LazySerialize,Serializable]
	public abstract class SlotReceiver : SlotBase
	{ 
		/// <summary>
		/// Liste der verfügbaren Nachrichten (SlotMessage)
		/// </summary>
		public abstract IEnumerable Messages { get; }
	}

	/// <summary>
	/// Slot-Sender
	/// </summary>
	[LazySerialize,Serializable]
	public abstract class SlotSender : SlotBase
	{
		/// <summary>
		/// In den Slot wird eine neue SlotMessage Instanz erstellt
		/// </summary>
		/// <returns>Neue SlotMessage Instanz</returns>
		public abstract SlotMessage CreateMessage();
	}

	/// <summary>
	/// Slot-Sender der die Nachrichten puffert und diese zum Versand bringen kann
	/// </summary>
	[LazySerialize,Serializable]
	public abstract class SlotBatchSender : SlotSender
	{
		/// <summary>
		/// Return message to be send.
		/// </summary>
		/// <param name="sm"></param>
		public abstract void SpoolMessage(SlotMessage sm);

		/// <summary>
		/// Sendet die Nachrichten tatsächlich ab.
		/// </summary>
		/// <returns>true falls Nachrichten zum Versand bereitstehen, false bei Systemfehlern</returns>
		public abstract bool SendMessages();
	}

}
