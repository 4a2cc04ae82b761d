/*
 * Signals the start of a transfer to handlers; it carries no data.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderStartTransferEventArgs : System.EventArgs {
        #region Fields
        #endregion
    }
}
