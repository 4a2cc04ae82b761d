/*
 * Defines tagged elements built on ipe67fw, which writes through an ipe67eu writer and reads from
 * an ipe67eu reader. Each subclass sets its tag in its constructor and overrides the virtual
 * b(writer) and a(reader) to keep its value in one typed field. b() and a(byte[]) wrap those
 * overrides to produce or parse byte arrays. The tag is checked after the value has been read. The
 * vf flag turns that check off, and vg is a presence flag that other code sets and reads.
 */
namespace nsoftware.core {
    using nsoftware.core.j2cs;

    internal class ipe67fw {

        /// <summary>
        /// Tag that b(writer) writes and that decoding checks; it stays 5 until a subclass
        /// constructor or d(reader) changes it.
        /// </summary>
        internal int vd = 5;
        internal byte[] ve = new byte[0];
        /// <summary>
        /// When false, the base a(reader) skips the tag check; ipe67cy clears it so that any tag is
        /// accepted.
        /// </summary>
        internal bool vf = true;
        internal bool vg = true;

        public void b(int tag) {
            this.vd = tag;
        }

        public void b(bool checkTag) {
            this.vf = checkTag;
        }

        public void a(bool present) {
            this.vg = present;
        }

        public bool c() {
            bool present = this.vg;
            return present;
        }

        public virtual void b(ipe67eu writer) {
            writer.b(this.ve, this.vd);
        }

        public void a(byte[] data) {
            this.a(new ipe67eu(data));
        }

        /// <summary>
        /// Content is kept as raw bytes in ve, so an element read here is written back unchanged by
        /// b(writer) as long as vd holds its tag.
        /// </summary>
        public virtual void a(ipe67eu reader) {
            reader.d();
            this.ve = reader.c();
            if (this.vf) {
                this.c(reader);
            }
        }

        public byte[] b() {
            ipe67eu writer = new ipe67eu();
            this.b(writer);
            byte[] encoded = writer.f();
            return encoded;
        }

        protected internal void c(ipe67eu reader) {
            // Clearing bit 0x20 on both sides lets tags that differ only in that bit match:
            // expected 4 and found 0x24 both reduce to 4, so nothing is thrown.
            int tag = reader.n() & ~0x20;
            if (tag != (this.vd & ~0x20)) {
                throw new ipe67y(ipe67d.a("ASN type mismatch. Expected: " + this.vd + " Found: " + reader.r()));
            }
        }

        protected internal void e(ipe67eu reader) {
            if (reader.r() != this.vd) {
                throw new ipe67y(ipe67d.a("ASN type mismatch. Expected: " + this.vd + " Found: " + reader.r()));
            }
        }

        protected internal void d(ipe67eu reader) {
            this.vd = reader.n();
        }
    }

    internal class ipe67cy : ipe67fw {

        public ipe67cy() {
            this.vf = false;
        }

        /// <summary>
        /// Reads without a check and then takes on the tag it found, so a later b(writer) writes
        /// the element back under that tag.
        /// </summary>
        public override void a(ipe67eu reader) {
            base.a(reader);
            this.d(reader);
        }
    }

    internal class ipe67ai : ipe67fw {
    }

    internal class ipe67f3 : ipe67fw {

        public ipe67f3() {
            this.vd = 5;
        }

        /// <summary>
        /// Only the tag is written; decoding reads no value before the tag check.
        /// </summary>
        public override void b(ipe67eu writer) {
            writer.a(this.vd);
        }

        public override void a(ipe67eu reader) {
            reader.a();
            this.c(reader);
        }
    }

    internal class ipe67ge : ipe67fw {

        internal int vh;

        public ipe67ge() {
            this.vd = 2;
        }

        public override void b(ipe67eu writer) {
            writer.a(this.vh, this.vd);
        }

        public override void a(ipe67eu reader) {
            this.vh = reader.k();
            this.c(reader);
        }
    }

    internal class ipe67fy : ipe67fw {

        /// <summary>
        /// Shares tag 2 with ipe67ge but keeps the value as raw bytes instead of an int; the
        /// signature and decryption code compare serial numbers in this form.
        /// </summary>
        internal byte[] vi = null;

        public ipe67fy() {
            this.vd = 2;
        }

        public override void b(ipe67eu writer) {
            writer.b(this.vi, this.vd);
        }

        public override void a(ipe67eu reader) {
            this.vi = reader.c();
            this.c(reader);
        }
    }

    internal class ipe67e9 : ipe67fw {

        internal ipe67d vj;

        public ipe67e9() {
            this.vd = 6;
        }

        public override void b(ipe67eu writer) {
            writer.a(this.vj, this.vd);
        }

        public override void a(ipe67eu reader) {
            this.vj = reader.l();
            this.c(reader);
        }
    }

    internal class ipe67gl : ipe67fw {

        internal byte[] vk = new byte[0];

        public ipe67gl() {
            this.vd = 4;
        }

        public ipe67gl(byte[] value) {
            this.vd = 4;
            this.vk = value;
        }

        public override void b(ipe67eu writer) {
            writer.b(this.vk, this.vd);
        }

        public override void a(ipe67eu reader) {
            this.vk = reader.c();
            this.c(reader);
        }
    }

    internal class ipe67d4 : ipe67fw {

        internal byte[] vl = new byte[0];

        public ipe67d4() {
            this.vd = 3;
        }

        public override void b(ipe67eu writer) {
            writer.a(this.vl, this.vd);
        }

        public override void a(ipe67eu reader) {
            this.vl = reader.t();
            this.c(reader);
        }
    }
}
