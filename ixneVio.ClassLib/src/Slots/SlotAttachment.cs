/*
 * Abstract base for one attachment of a slot message. It holds the owning message, a file name and
 * a size, and subclasses supply OpenStream to read the content.
 */
using System.IO;

namespace ixneVio.ClassLib.Slots
{
    // ---------------------------------------------------------
    //  C L A S S   SlotAttachment
    // ---------------------------------------------------------
    public abstract class SlotAttachment
    {
        // # fields
        private SlotMessage _Msg;
        public string Filename;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until a subclass or caller assigns it.
        /// </summary>
        public long Size;

        // # ctors
        // ................................................
        // ctor: SlotAttachment
        //
        //
        // ................................................
        public SlotAttachment(SlotMessage m, string fname)
        {
            _Msg = m;
            Filename = fname;
        }

        // # methods
        // ................................................
        // mtd: OpenStream
        //
        //
        // ................................................
        public abstract Stream OpenStream();
    }
}
