/*
 * Packs data into a compressed-data message and unpacks it again. Packing calls b() first to
 * create a deflating stream over a memory buffer, then a(byte[]) any number of times, then a() to
 * close the stream and wrap the output as an ipe67gl inside ipe67f and ipe67e8. Because a() closes
 * both streams, b() must run again before the next message. b(byte[]) parses such a message,
 * inflates it, splits the result into header text in d and body bytes in e, and notifies the
 * listener c.
 */
namespace nsoftware.core {
    using System;
    using System.Security.Cryptography;
    using nsoftware.core.j2cs;

    class ipe67ah {

        private System.IO.MemoryStream buffer = null;
        private System.IO.Stream compressor = null;
        internal ipe67cq c = null;
        internal ipe67d d = ipe67d.a("");
        internal byte[] e = null;

        public void a(ipe67cq listener) {
            this.c = listener;
        }

        public void b() {
            ipe67c7 deflater = new ipe67c7(null, new object());
            deflater.a(ipe67c7.aao);
            this.buffer = new System.IO.MemoryStream();
            this.compressor = deflater.a(this.buffer);
        }

        public void a(byte[] data) {
            this.compressor.Write(data, 0, data.Length);
        }


        /// <summary>
        /// The compressor is closed before the buffer is read so that any output it still holds is
        /// written; ToArray still works on a closed MemoryStream.
        /// </summary>
        public byte[] a() {
            this.compressor.Close();
            byte[] compressed = this.buffer.ToArray();
            this.buffer.Close();

            ipe67f compressedData = new ipe67f();
            compressedData.yx.xn.vj = ipe67ee.n;
            ipe67gl content = new ipe67gl();
            content.vk = compressed;
            compressedData.c.xy.xw = content;
            compressedData.c.xx.vj = ipe67ee.b;
            ipe67e8 contentInfo = new ipe67e8();
            contentInfo.xy.xw = compressedData;
            contentInfo.xx.vj = ipe67ee.m;
            byte[] encoded = contentInfo.b();
            return encoded;
        }

        /// <summary>
        /// Errors in the message structure propagate as they are thrown; only failures during
        /// inflating and splitting are wrapped as ipe67bz with code 501.
        /// </summary>
        public void b(byte[] data) {
            ipe67e8 contentInfo = new ipe67e8();
            contentInfo.a(data);

            if (!(contentInfo.xy.xw is ipe67f)) {
                throw new ipe67y(ipe67d.a("Data is of the incorrect type."));
            }

            ipe67f compressedData = (ipe67f)contentInfo.xy.xw;
            if (!compressedData.yx.xn.vj.c(ipe67d.a(ipe67ee.n))) {
                throw new ipe67y(ipe67d.a("Data was compressed using an unrecognized algorithm."));
            }

            if (!(compressedData.c.xy.xw is ipe67gl)) {
                throw new ipe67y(ipe67d.a("Internal data is of the incorrect type."));
            }

            byte[] compressed = ((ipe67gl)compressedData.c.xy.xw).vk;
            ipe67c7 inflater = new ipe67c7(null, new object());
            inflater.a(ipe67c7.aao);
            System.IO.MemoryStream input = new System.IO.MemoryStream(compressed);
            System.IO.Stream decompressor = inflater.b(input);

            try {
                // d and e are reset first, and e is assigned only after the whole body is read, so
                // it is null after any failure.
                this.d = ipe67d.a("");
                this.e = null;
                int headerLength = 0;
                byte[] headerBytes = new byte[10000];
                bool headersDone = false;
                int next;
                // Reads one byte at a time until bytes 13,10,13,10 (CR LF CR LF) end the header
                // block; d keeps the terminator, so "A: b\r\n\r\n" yields all 8 bytes. Output
                // shorter than four bytes, or without the terminator, fails.
                while (!headersDone) {
                    next = decompressor.ReadByte();
                    if (next == -1) {
                        throw new ipe67y(ipe67d.a("Reached premature end of stream."));
                    }

                    // The limit is checked before each byte is stored, so 10000 header bytes with
                    // no terminator throw on reading the next byte.
                    if (headerLength == 10000) {
                        throw new ipe67y(ipe67d.a("Could not find end of message headers."));
                    }

                    headerBytes[headerLength] = (byte)next;
                    if (headerBytes[headerLength] == ((byte)10) && headerLength >= 3 && headerBytes[headerLength - 1] == ((byte)13) && headerBytes[headerLength - 2] == ((byte)10) && headerBytes[headerLength - 3] == ((byte)13)) {
                        this.d = ipe67b5.b(headerBytes, 0, headerLength + 1);
                        headersDone = true;
                    }

                    headerLength++;
                }

                // Everything after the header block is appended to body in chunks of up to 5000
                // bytes.
                byte[] chunk = new byte[5000];
                ipe67b3 body = new ipe67b3();
                body.a(true);
                int read;
                while ((read = decompressor.Read(chunk, 0, chunk.Length)) != -1) {
                    if (read > 0) {
                        body.a(chunk, 0, read);
                    }
                }

                // The listener gets z(0) after the body is read and before e is assigned.
                if (this.c != null) {
                    this.c.z(0);
                }
                decompressor.Close();
                input.Close();

                this.e = body.f();
            } catch (Exception ex) {
                throw new ipe67bz(501, ipe67y.a(ex));
            }
        }
    }
}
