/*
 * Carries one status message text to handlers; only the assembly can set it.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderSSLStatusEventArgs : System.EventArgs {
        #region Fields
        public string Message { get { return _Message; } }
        internal System.String _Message = null;
        #endregion
    }
}
