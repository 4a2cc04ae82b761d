/*
 * Carries one connection change to handlers: an event name, a numeric status code and a
 * description, set by the assembly through internal fields and read-only outside it.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderConnectionStatusEventArgs : System.EventArgs {
        #region Fields
        public string ConnectionEvent { get { return _ConnectionEvent; } }
        internal System.String _ConnectionEvent = null;

        public int StatusCode { get { return _StatusCode; } }
        internal System.Int32 _StatusCode = 0;

        public string Description { get { return _Description; } }
        internal System.String _Description = null;
        #endregion
    }
}
