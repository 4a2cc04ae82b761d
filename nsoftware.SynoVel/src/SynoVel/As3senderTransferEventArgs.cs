/*
 * Carries transfer data to handlers: a byte count and the data as bytes. Text is computed from
 * TextB on every read rather than stored.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderTransferEventArgs : System.EventArgs {
        #region Fields
        public long BytesTransferred { get { return _BytesTransferred; } }
        internal System.Int64 _BytesTransferred = 0;

        public byte[] TextB { get { return _TextB; } }
        internal System.Byte[] _TextB = null;

        public string Text { get { return ipe67a.a(TextB); } }
        #endregion
    }
}
