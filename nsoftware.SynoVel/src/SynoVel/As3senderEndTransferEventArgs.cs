/*
 * Signals the end of a transfer to handlers; it carries no data.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderEndTransferEventArgs : System.EventArgs {
        #region Fields
        #endregion
    }
}
