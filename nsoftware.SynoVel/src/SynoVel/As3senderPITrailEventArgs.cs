/*
 * Carries one trail message and its integer direction to handlers; the assembly sets both values
 * and handlers only read them.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderPITrailEventArgs : System.EventArgs {
        #region Fields
        public int Direction { get { return _Direction; } }
        internal System.Int32 _Direction = 0;

        public string Message { get { return _Message; } }
        internal System.String _Message = null;
        #endregion
    }
}
