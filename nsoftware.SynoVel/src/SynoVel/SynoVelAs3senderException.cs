/*
 * Exception type for this sender component. Each constructor passes its arguments to
 * SynoVelException, including an internal one that takes an nsoftware.core.ipe67y value.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;
    public class SynoVelAs3senderException : SynoVelException {
        public SynoVelAs3senderException() {
        }
        public SynoVelAs3senderException(System.String msg) : base(msg) {
        }
        public SynoVelAs3senderException(System.String msg, Exception e) : base(msg, e) {
        }
        internal SynoVelAs3senderException(nsoftware.core.ipe67y e) : base(e) {
        }
    }
}
