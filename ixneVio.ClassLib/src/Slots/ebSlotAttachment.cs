/*
 * Attachment whose content is read from a disk file named by Fullname, which must be set before
 * OpenStream is called.
 */
namespace ixneVio.ClassLib.Slots
{
    public class ebSlotAttachment : SlotAttachment
    {
        public string Fullname;
        
        public System.IO.Stream CreationStream;

        public ebSlotAttachment(ebSlotMessage m, string fname)
            : base(m, fname)
        { }


        public override System.IO.Stream OpenStream()
        {                  

            // FileShare.None blocks other opens of the file until the caller disposes the returned
            // stream.
            return new System.IO.FileStream(this.Fullname,
                                                System.IO.FileMode.Open,
                                                System.IO.FileAccess.Read,
                                                System.IO.FileShare.None);
        }
    }
}
