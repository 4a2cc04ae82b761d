/*
 * Abstract slot message carrying sender and receiver addresses, subject, size and state fields.
 * Subclasses supply the attachment list, deletion and attachment creation. ebSlotMessage stores
 * attachments in a SlotAttachmentList, keeps Size as the sum of their sizes, and deletes itself
 * through its slot only when that slot is an ebSlotReceiver.
 */
using System;
using System.Collections;
using System.IO;

namespace ixneVio.ClassLib.Slots
{
    // ---------------------------------------------------------
    //  C L A S S   SlotMessage
    // ---------------------------------------------------------
    public abstract class SlotMessage
    {
        // # fields
        public string MsgId;
        public string ComAddr_Sender;
        public string ComAddr_Receiver;
        public string Subject;
        public long Size;
        public int State;
        public string StateText = String.Empty;
        public string StateInfo = String.Empty;

        // # ctors
        // ................................................
        // ctor: SlotMessage
        //
        //
        // ................................................
        protected SlotMessage()
        {
        }

        // # properties
        public abstract IEnumerable Attachments
        {
            get;
        }

        // # methods
        public abstract void Delete();
        public abstract void CreateAttachment(Stream s);
    }

    // ---------------------------------------------------------
    //  C L A S S   ebSlotMessage
    // ---------------------------------------------------------
    public class ebSlotMessage : SlotMessage
    {
        // # fields
        private SlotBase _Slot;
        /// <summary>
        /// Starts empty, so Size is first replaced by the first attachment's size in AddAttachment.
        /// </summary>
        private SlotAttachmentList _Attachments = new SlotAttachmentList();

        // # ctors
        // ................................................
        // ctor: ebSlotMessage
        //
        //
        // ................................................
        public ebSlotMessage(SlotBase slot)
        {
            _Slot = slot;
        }

        // # properties
        public override IEnumerable Attachments
        {
            get { return _Attachments; }
        }

        // # methods
        // ................................................
        // mtd: Delete
        //
        //
        // ................................................
        public override void Delete()
        {
            // Deletion is delegated to the receiving slot; any other slot type raises
            // InvalidOperationException.
            ebSlotReceiver slot = _Slot as ebSlotReceiver;
            if (slot == null)
                throw new InvalidOperationException("Slot is not an ebSlotReceiver; cannot Delete");
            slot.DeleteMessage(this);
        }

        // ................................................
        // mtd: CreateAttachment
        //
        //
        // ................................................
        public override void CreateAttachment(Stream s)
        {
            // The attachment gets an empty file name and wraps the given stream. The size added to
            // the message is whatever that attachment reports when it is added.
            ebSlotAttachment a = new ebSlotAttachment(this, string.Empty);
            a.CreationStream = s;
            this.AddAttachment(a);
        }

        // ................................................
        // mtd: AddAttachment
        //
        //
        // ................................................
        public void AddAttachment(ebSlotAttachment a)
        {
            // The first attachment overwrites any earlier Size, and later ones add to it. For
            // example, attachments of 100 and 50 bytes give a Size of 150.
            if (_Attachments.Count == 0)
                Size = a.Size;
            else
                Size += a.Size;
            _Attachments.Add(a);
        }
    }
}
