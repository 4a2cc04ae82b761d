/*
 * Carries an error to handlers as a numeric code and a description, both set inside the assembly
 * and read-only to handlers.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderErrorEventArgs : System.EventArgs {
        #region Fields
        public int ErrorCode { get { return _ErrorCode; } }
        internal System.Int32 _ErrorCode = 0;

        public string Description { get { return _Description; } }
        internal System.String _Description = null;
        #endregion
    }
}
