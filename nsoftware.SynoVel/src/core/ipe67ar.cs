/*
 * Captures the current ASP.NET request into memory when constructed. e reads the Content-Length
 * header from HttpContext.Current, copies exactly that many body bytes from the input stream, and
 * then rebuilds the headers as text; c and d return that header text and the body bytes. Failures
 * surface as ipe67ap: 704 when no context exists, 702 for a missing, unparsable or negative
 * Content-Length, and 703 for a short read or any other exception.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;
namespace nsoftware.core {
    class ipe67ar {
        public nsoftware.core.j2cs.ipe67d c() {
            nsoftware.core.j2cs.ipe67d result = headers;
            return result;
        }
        public byte[] d() {
            byte[] result = body;
            return result;
        }
        /// <summary>
        /// headers and body stay empty until e succeeds, and headerCollection is set during e and
        /// cleared once the read completes.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d headers = nsoftware.core.j2cs.ipe67d.a("");
        private byte[] body = new byte[0];
        private System.Collections.Specialized.NameValueCollection headerCollection = null;
        public ipe67ar() {
            this.e();
        }
        /// <summary>
        /// Each key becomes one "Key: value" line ending in CRLF; NameValueCollection.Get joins
        /// repeated values with commas, so duplicate headers share one line.
        /// </summary>
        private void BuildHeaders() {
            headers = nsoftware.core.j2cs.ipe67d.a("");
            string[] keys = headerCollection.AllKeys;
            foreach (string key in keys) {
                headers = nsoftware.core.j2cs.ipe67d.a(headers, nsoftware.core.j2cs.ipe67d.a("" + key + ": " + headerCollection.Get(key) + "\r\n"));
            }
        }
        private System.Web.HttpContext GetContext() {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            return context;
        }
        /// <summary>
        /// With fromCollection true, a missing header reads as an empty value rather than null;
        /// otherwise the lookup runs over the built header text through ipe67au.b.
        /// </summary>
        private nsoftware.core.j2cs.ipe67d GetHeader(nsoftware.core.j2cs.ipe67d name, bool fromCollection) {
            string value;
            nsoftware.core.j2cs.ipe67d result;
            if (fromCollection) {
                value = headerCollection.Get(nsoftware.core.j2cs.ipe67d.a(name));
                result = nsoftware.core.j2cs.ipe67d.a(value == null ? "" : value);
            } else {
                result = ipe67au.b(headers, name);
            }
            return result;
        }
        public void e() {
            System.Web.HttpContext context = this.GetContext();
            if (context == null) {
                throw new ipe67ap(704, nsoftware.core.j2cs.ipe67d.a("There is not a current HTTP Context."));
            }
            try {
                System.Web.HttpRequest request = context.Request;
                headerCollection = request.Headers;
                nsoftware.core.j2cs.ipe67d lengthHeader = this.GetHeader(nsoftware.core.j2cs.ipe67d.a("Content-Length"), true);
                if (lengthHeader.c("")) {
                    throw new ipe67ap(702, nsoftware.core.j2cs.ipe67d.a("Invalid HTTP headers: no Content-Length."));
                }
                int length = 0;
                try {
                    length = int.Parse(nsoftware.core.j2cs.ipe67d.a(lengthHeader));
                } catch (System.Exception) {
                    throw new ipe67ap(702, nsoftware.core.j2cs.ipe67d.a("Invalid HTTP headers: Invalid Content-Length."));
                }
                if (length < 0) {
                    throw new ipe67ap(702, nsoftware.core.j2cs.ipe67d.a("Invalid HTTP headers: Invalid Content-Length."));
                }
                System.IO.Stream input = request.InputStream;
                System.IO.MemoryStream received = new System.IO.MemoryStream();
                byte[] buffer = new byte[1000];
                int total = 0;
                int read;
                // Each read asks for at most 1000 bytes and never more than remain. For a length
                // of 2500 the requests are 1000, 1000 and 500, after which chunk is 0 and the loop
                // stops; a length of 0 reads nothing and leaves the body empty.
                int chunk = length < 1000 ? length : 1000;
                while (chunk > 0 && (read = input.Read(buffer, 0, chunk)) > 0) {
                    received.Write(buffer, 0, read);
                    total += read;
                    chunk = length - total < 1000 ? length - total : 1000;
                }
                // If the stream ends early, say after 1800 of 2500 bytes, the totals differ and
                // 703 is thrown.
                if (total != length) {
                    throw new ipe67ap(703, nsoftware.core.j2cs.ipe67d.a("Error reading HTTP message body."));
                }
                body = received.ToArray();
                this.BuildHeaders();
            } catch (System.Exception ex) {
                // ipe67ap errors, including the 702 cases above, keep their own code and are
                // rethrown unchanged; any other exception is wrapped as 703.
                if (ex is ipe67ap) {
                    throw (ipe67ap)ex;
                }
                throw new ipe67ap(703, ipe67y.a(ex));
            }
            headerCollection = null;
        }
    }
}
