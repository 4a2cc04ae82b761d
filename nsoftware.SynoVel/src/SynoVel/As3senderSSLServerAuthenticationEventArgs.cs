/*
 * Carries a server certificate check to handlers: the encoded certificate bytes, subject, issuer
 * and status text. It also has an Accept flag, the only value handlers can write. CertEncoded is
 * computed from CertEncodedB on each read rather than stored.
 */
namespace nsoftware.SynoVel {
    using System;

    using nsoftware.core.j2cs;

    public class As3senderSSLServerAuthenticationEventArgs : System.EventArgs {
        /* begin of public properties */
        public byte[] CertEncodedB { get { return _CertEncodedB; } }
        internal System.Byte[] _CertEncodedB = null;

        public string CertEncoded { get { return ipe67a.a(CertEncodedB); } }

        public string CertSubject { get { return _CertSubject; } }
        internal System.String _CertSubject = null;

        public string CertIssuer { get { return _CertIssuer; } }
        internal System.String _CertIssuer = null;

        public string Status { get { return _Status; } }
        internal System.String _Status = null;

        public bool Accept { get { return _Accept; } set { _Accept = value; } }
        /// <summary>
        /// Starts false, so the certificate stays unaccepted unless a handler sets Accept to true.
        /// </summary>
        internal System.Boolean _Accept = false;
        /* end of public properties */
    }
}
