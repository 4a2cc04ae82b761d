/*
 * Holds the building blocks of an FTP-style client: a data-channel connection, a growable byte
 * buffer, a reader that removes dot-stuffing, a header parser, and Base64 decode and encode
 * streams. ipe67bt runs one transfer for its ipe67c1 owner. Each chunk it receives is routed by
 * its mode: it is written to a local file, forwarded to the owner, or parsed as a directory
 * listing line and reported as a name, size and date. The static helpers ipe67bq and ipe67ag wrap
 * the decoder ipe67bx and the encoder ipe67e6. Each of those pushes whole groups into a target
 * ipe67l and flushes the last partial group in e().
 */
using System;
using System.Threading;
using System.Runtime;
using System.Net.Sockets;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
#region SynoVelFTP

    #region ipe67bt
    /// <summary>
    /// Data connection that works for one ipe67c1 owner. Received data, progress, log messages and
    /// errors are passed on to the owner through its a and i overloads.
    /// </summary>
    internal class ipe67bt : ipe67c0
    {
        /// <summary>
        /// Running byte count for the transfer. It starts from the value stored here before e() is
        /// called, is passed to b(qq) as the starting point for a local file, and grows with every
        /// chunk and line end.
        /// </summary>
        internal long qq = 0;
        /// <summary>
        /// Set by e() from g.d() != 0; it chooses between writing received data through the base
        /// class and handing it to the owner.
        /// </summary>
        private bool toLocalFile;

        /// <summary>
        /// Selects how a(byte[], bool) treats each chunk: 0 drops it, 1 is a data transfer, 2
        /// forwards each line as an entry, and 3 parses each line as a listing row. It is set by
        /// e() or by a(int).
        /// </summary>
        private int mode = 0;

        /// <summary>
        /// The base gets null, and the owner is kept separately. Then j copies the client's b
        /// value, read through an ipe67cq cast, onto this connection.
        /// </summary>
        internal ipe67bt(ipe67c1 client, object context) : base(null, context)
        {
            owner = client;
            j(((ipe67cq)client).b);
        }

        internal ipe67bt(ipe67c1 client, Socket socket, object context) : base(null, socket, context)
        {
            owner = client;
            j(((ipe67cq)client).b);
        }

        /// <summary>
        /// Runs the base ci first and then the owner's ci, so that one call reaches both objects.
        /// </summary>
        internal override void ci()
        {
            base.ci();
            owner.ci();
        }

        /// <summary>
        /// Runs de() on this connection first and then tells the owner through s().
        /// </summary>
        private void CloseTransfer()
        {
            de();
            owner.s();
        }

        ipe67c1 owner = null;

        /// <summary>
        /// Before the base check runs, this throws ipe67bg(144) when owner.i() is false and the
        /// ipe67x built from the path text g reports f(). Otherwise it defers to base.a7().
        /// </summary>
        protected internal override void a7()
        {
            if (!owner.i() && (new ipe67x(ipe67d.a(g))).f())
            {
                throw new ipe67bg(144);
            }
            base.a7();
        }

        /// <summary>
        /// Shared by e() and a(int). It records the running thread, has the owner drive the
        /// exchange through ai(), and then closes. cj() in the finally block runs even if ai() or
        /// the close throws.
        /// </summary>
        private void RunTransfer()
        {
            try
            {
                // The thread is recorded under lock t, the same lock that guards cj(), so both
                // steps see a consistent value.
                lock (t)
                {
                    a(Thread.CurrentThread);
                }
                j(true);

                owner.ai();
                CloseTransfer();
            }
            finally
            {
                lock (t)
                {
                    cj();
                }
            }
        }
        #region Data Exchange Methods
        /// <summary>
        /// Starts a mode 1 data transfer. A failure while preparing the local file is logged and
        /// reported to the owner, but the transfer still goes ahead. df() runs on every exit path,
        /// including when RunTransfer throws.
        /// </summary>
        internal void e()
        {
            try
            {
                try
                {
                    // Preparation only happens for a local file: a7 runs its check, and b(qq)
                    // starts from the current count.
                    toLocalFile = (g.d() != 0);
                    if (toLocalFile)
                    {
                        a7();
                        b(qq);
                    }
                }
                catch (ipe67y x)
                {
                    // The error is wrapped for g and then handed to the owner. It is not rethrown,
                    // so control falls through to the transfer.
                    g(new ipe67dh(x));
                    owner.a(x);
                }
                mode = 1;
                // Passes ipe67d9.k when owner.qh is 1, and ipe67d9.b otherwise.
                m((owner.qh == 1) ? ipe67d9.k : ipe67d9.b);
                RunTransfer();
            }
            finally
            {
                // Runs whether the transfer succeeds or throws.
                df();
            }
        }

        /// <summary>
        /// Starts a transfer in the given mode, for example 2 or 3 for listings, and always passes
        /// ipe67d9.k to m before running.
        /// </summary>
        internal void a(int newMode)
        {
            mode = newMode;
            m(ipe67d9.k);
            RunTransfer();
        }

        /// <summary>
        /// Called once for each received chunk. lineEnd tells whether the chunk ended a line, and
        /// what happens next depends on mode.
        /// </summary>
        public override void a(byte[] data, bool lineEnd)
        {
            switch (mode)
            {
                // Mode 0 drops the data without counting it.
                case 0:
                    break;
                case 1:
                    // The count grows by the chunk length before the write is tried, so it already
                    // includes bytes from a chunk whose write then fails. A line end adds
                    // ipe67d9.k.Length more.
                    qq += data.Length;
            
                    try
                    {
                        if (toLocalFile)
                        {
                            // For a local file, a line end is written as ipe67d9.n after the data.
                            // The owner then gets the new count with ipe67d9.b as its payload.
                            base.a(data, lineEnd ? ipe67d9.n : ipe67d9.b);
                            if (lineEnd)
                            {
                                qq += ipe67d9.k.Length;
                            }
                            owner.a(qq, ipe67d9.b);
                        }
                        else
                        {
                            // Without a local file, the owner gets the count and the raw chunk. On
                            // a line end it gets a second call with the bumped count and
                            // ipe67d9.k.
                            owner.a(qq, data);
                            if (lineEnd)
                            {
                                qq += ipe67d9.k.Length;
                                owner.a(qq, ipe67d9.k);
                            }
                        }
                    }
                    catch (ipe67y x)
                    {
                        // A write failure is logged and reported to the owner, and then b(false,
                        // false) is tried. An exception from that call is swallowed so that it
                        // cannot hide the first error.
                        g(new ipe67dh(x));
                        owner.a(x);
                        try
                        {
                            b(false, false);
                        }
                        catch (ipe67y)
                        {
                        }
                    }
                    break;
                case 2:
                    // Mode 2 turns the chunk into an ipe67d and passes it as both the raw line and
                    // the name, with no directory flag, size 0 and ef.
                    ipe67d entry = s.j(data);
                    owner.a(entry, entry, false, 0L, ef);
                    break;
                case 3:
                    // Mode 3 hands the decoded line to the listing parser below.
                    b(s.j(data));
                    break;
            }
        }

        /// <summary>
        /// Parses one listing line into a name, directory flag, size and date text, then reports
        /// them to the owner. Lines whose first character is a digit use a date-first layout, and
        /// all other lines use a permissions-first layout. Any parse exception is swallowed, the
        /// fields keep the values reached so far, and the owner still receives the line.
        /// </summary>
        internal void b(ipe67d line)
        {

            // Lines starting with "total" return without anything being reported.
            if (line.g("total")) return;
            ipe67d name = ipe67d.a("");
            ipe67d dateText = ipe67d.a("");
            ipe67d field;
            var size = 0L;
            var isDirectory = false;
            try
            {
                j2cs.ipe67b tokens = new j2cs.ipe67b(line);
                char ch = line.b(0);
                // Date-first layout: the first two tokens are joined with a space as the date
                // text. The third token is either "<DIR>" or a size.
                if (ch >= '0' && ch <= '9')
                {
                    dateText = ipe67d.a(ipe67d.a(tokens.d(), ipe67d.a(" ")), tokens.d());
                    field = tokens.d();
                    isDirectory = field.e("<DIR>");
                    if (!isDirectory)
                    {
                        j2cs.ipe67s digits = 
                        new j2cs.ipe67s();
                        int fieldLength = field.d();
                        // Only the digit characters are kept, so a size written as 1,024 parses as
                        // 1024.
                        for (int index = 0;index < fieldLength;index++)
                        {
                            ch = field.b(index);
                            if (ch >= '0' && ch <= '9')
                            {
                                digits.a(ch);
                            }
                        }
                        size = long.Parse(ipe67d.a(digits.b()));
                    }

                }
                else
                {
                    // Permissions-first layout: a leading 'd' marks a directory. The first three
                    // tokens are skipped, and the fourth is tried as the size.
                    isDirectory = (ch == 'd');
                    tokens.d();
                    tokens.d();
                    tokens.d();
                    field = tokens.d();
                    try
                    {
                        // If the fourth token is a number, the next token starts the date. If that
                        // token is itself an integer, it is skipped and the one after it is used.
                        size = long.Parse(ipe67d.a(field));
                        dateText = tokens.d();
                        try
                        {
                            int.Parse(ipe67d.a(dateText));
                            dateText = tokens.d();
                        }
                        catch (Exception)

                        {
                        }
                    }
                    catch (Exception)
                    {
                        // When the fourth token is not a number, the size is taken from the fifth
                        // token, left at 0 if that also fails, and the date starts at the sixth
                        // token.
                        try
                        {
                            size = long.Parse(ipe67d.a(tokens.d()));
                        }
                        catch (Exception)
                        {
                        }
                        dateText = tokens.d();
                    }
                    // The date grows to three space-joined tokens. For "perm links owner group
                    // 4096 mon day time docs", group fails as a size, so the size is 4096, the
                    // date is "mon day time" and the name is docs.
                    dateText = ipe67d.a(dateText, ipe67d.a(ipe67d.a(" "), tokens.d()));
                    dateText = ipe67d.a(dateText, ipe67d.a(ipe67d.a(" "), tokens.d()));

                }
                // The name is the next token joined with tokens.a("") when tokens.f() holds, and
                // ef otherwise.
                name = ipe67d.a(tokens.d(), tokens.f() ? tokens.a(ipe67d.a("")) : ef);
            }
            catch (Exception)
            {
            }
            owner.a(line, name, isDirectory, size, dateText);
        }

        /// <summary>
        /// The data is ignored; only the position is passed on, with ipe67d9.b as the payload.
        /// </summary>
        public override void a(long position, byte[] data)
        {
            owner.a(position, ipe67d9.b);
        }

        /// <summary>
        /// Forwards only when nothing has set handled[0] yet; the same array goes to the owner so
        /// it can set the flag.
        /// </summary>
        public override void a(byte[] data, ipe67d first, ipe67d second, ipe67d third, bool[] handled)
        {
            if (!handled[0])
            {
                owner.a(data, first, second, third, handled);
            }
        }

        /// <summary>
        /// On any thread other than the recorded thread e, the message goes to the base class. On
        /// thread e, or before e is set, it goes to the owner with "[DI] " in front.
        /// </summary>
        public override void i(ipe67d message)
        {

            if (((ipe67cq)this).e != null && Thread.CurrentThread != ((ipe67cq)this).e)
            {
                base.i(message);
            }
            else
            {
                owner.i(ipe67d.a(ipe67d.a("[DI] "), message));
            }
        }

        #endregion

    }
    #endregion

    #region ipe67gg
    /// <summary>
    /// Client subclass whose constructor calls b(true) and sets bf to "*" after the base
    /// constructor has run.
    /// </summary>
    internal class ipe67gg : ipe67c1
    {
        #region Public Methods

        public ipe67gg(object owner, object context) : base(owner, context)
        {

            b(true);
            bf(ipe67d.a("*"));
        }
        #endregion

    }
    #endregion

    #region ipe67b3
    /// <summary>
    /// Growable byte buffer with append, remove, replace and search helpers. Most mutators return
    /// the same object, so calls can be chained.
    /// </summary>
    internal class ipe67b3
    {
        // buffer and associated data
        private byte[] buffer = new byte[256];
        /// <summary>
        /// Number of valid bytes; the array may be longer than this.
        /// </summary>
        private int length = 0;

        /// <summary>
        /// When true, EnsureCapacity calls GC.Collect after every reallocation.
        /// </summary>
        private bool collectOnGrow = false;

        #region Public Methods

        public void a(bool collect)
        {
            collectOnGrow = collect;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Character set that a() passes to ipe67b5 when the contents are turned into text.
        /// </summary>
        ipe67d charset;

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(ipe67d value)
        {
            charset = value;
            return this;
        }

        /// <summary>
        /// Empties the buffer. An array that has grown, or been adopted at a size other than 256,
        /// is swapped for a new 256-byte one.
        /// </summary>
        internal void c()
        {
            length = 0;
            if (buffer.Length != 256)
            {
                buffer = new byte[256];
            }
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(byte[] data, int count)
        {
            // Adopts the caller's array as the storage without copying it, so later changes
            // through either reference show up in both.
            buffer = data;
            length = count;

            return this;
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(byte[] data)
        {
            return a(data, data.Length);
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 c(byte[] data)
        {
            // Adopts the array while the buffer is empty and copies it otherwise, so existing
            // contents are never dropped.
            return (length == 0 ? a(data) : e(data));
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 e(byte[] data)
        {
            return a(data, 0, data.Length);
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(byte[] data, int start, int end)
        {
            // Appends data[start..end). A null array is ignored, and the result is still this
            // object.
            if (data != null)
            {
                int count = end - start;
                EnsureCapacity(count);

                Array.Copy(data, start, buffer, length, count);
                length += count;
            }
            return this;
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(int start, int end)
        {
            // Removes [start, end) by shifting the tail left. For example, with length 10, a(2, 5)
            // moves bytes 5 to 9 down to index 2 and sets length to 7. Out-of-range or empty
            // ranges change nothing.
            if (0 <= start && start < end && end <= length)
            {
                Array.Copy(buffer, end, buffer, start, length - end);
                length -= (end - start);
            }
            return this;
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 b(int start)
        {
            // Truncates to start bytes, through the remove overload.
            return a(start, length);
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 a(byte[] pattern, byte[] replacement, int start)
        {
            // Replaces every match of pattern from start onward. The search resumes after each
            // inserted replacement, so a replacement that contains the pattern is not matched
            // again. An empty pattern makes the search return -1, and the loop ends.
            if (0 <= start && start < length)
            {
                while (true)
                {
                    int found = b(pattern, start);
                    if (found == -1)
                    {
                        break;
                    }
                    int oldEnd = found + pattern.Length;
                    int newEnd = found + replacement.Length;
                    // Growth can be negative when the replacement is shorter; EnsureCapacity then
                    // does nothing, and the tail moves left.
                    int growth = newEnd - oldEnd;
                    EnsureCapacity(growth);

                    // The tail must be moved before the replacement is copied in, or a longer
                    // replacement would overwrite bytes that have not been moved yet. For "aXb"
                    // with X replaced by "YY": found=1, oldEnd=2, newEnd=3, growth=1, b moves to
                    // index 3, and length becomes 4.
                    Array.Copy(buffer, oldEnd, buffer, newEnd, length - oldEnd);
                    Array.Copy(replacement, 0, buffer, found, replacement.Length);

                    start = found + replacement.Length;
                    length += growth;
                }
            }
            return this;
        }

        /** @return This ipe67b3 object to allow for fluent syntax. */
        internal ipe67b3 c(byte[] pattern, byte[] replacement)
        {
            return a(pattern, replacement, 0);
        }

        /// <summary>
        /// Makes room for extra more bytes beyond length and keeps the current contents. The new
        /// size is required plus a quarter: length 256 plus 10 needs 266 and gets 332.
        /// </summary>
        private void EnsureCapacity(int extra)
        {
            int required = length + extra;
            if (buffer.Length < required)
            {
                byte[] grown = new byte[(int)(required + required / 4)];
                Array.Copy(buffer, 0, grown, 0, length);
                buffer = grown;
                if (collectOnGrow)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Forward search for pattern in data[start..end). Returns the first index of a full match,
        /// or -1 when the pattern is empty or longer than the range.
        /// </summary>
        internal static int b(byte[] data, byte[] pattern, int start, int end)
        {
            // Last possible starting index plus one. With end=10 and a 3-byte pattern, candidates
            // run from start to 7, and a match at 7 covers 7 to 9.
            var last = end - pattern.Length + 1;
            if (pattern.Length == 0 || last < 0)
            {
                return -1;
            }

            byte first = pattern[0];

            for (var index = start;index < last;index++)
            {
                if (data[index] == first)
                {
                    var matched = 1;
                    for (;matched < pattern.Length;matched++)
                    {
                        if (data[index + matched] != pattern[matched])
                        {
                            break;
                        }
                    }
                    if (matched == pattern.Length)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        internal static int b(byte[] data, byte[] pattern)
        {
            return b(data, pattern, 0, data.Length);
        }

        internal int b(byte[] pattern, int start)
        {
            return b(buffer, pattern, start, length);
        }

        internal int d(byte[] pattern)
        {
            return b(buffer, pattern, 0, length);
        }

        /// <summary>
        /// Backward search. start is the index of the last byte a match may cover, and stop is an
        /// exclusive lower bound for the match's start.
        /// </summary>
        internal static int a(byte[] data, byte[] pattern, int start, int stop)
        {
            // Shifts start to the latest index where a whole match can begin. With start=9 and a
            // 3-byte pattern, checking begins at index 7.
            start -= pattern.Length - 1;
            if (start < 0)
            {
                return -1;
            }

            byte first = pattern[0];

            for (var index = start; index > stop; index--)
            {
                if (data[index] == first)
                {
                    var matched = 1;
                    for (;matched < pattern.Length;matched++)
                    {
                        if (data[index + matched] != pattern[matched])
                        {
                            break;
                        }
                    }
                    if (matched == pattern.Length)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }


        /// <summary>
        /// Finds the last match in the whole buffer; stop of -1 lets index 0 be checked.
        /// </summary>
        internal int b(byte[] pattern)
        {
            return a(buffer, pattern, length - 1, -1);
        }

        /// <summary>
        /// Returns a new array holding exactly the valid bytes.
        /// </summary>
        internal byte[] f()
        {
            var copy = new byte[(int)length];
            Array.Copy(buffer, 0, copy, 0, length);
            return copy;
        }

        internal byte[] b(int start, int end)
        {
            var copy = new byte[(int)(end - start)];
            Array.Copy(buffer, start, copy, 0, end - start);
            return copy;
        }

        internal byte[] c(int start)
        {
            return b(start, length);
        }

        internal int b()
        {
            return length;
        }

        /// <summary>
        /// Returns the storage array itself, which may be longer than b() and is shared with this
        /// buffer.
        /// </summary>
        internal byte[] e()
        {
            return buffer;
        }

        // compare two byte arrays
        internal static bool a(byte[] first, byte[] second)
        {
            // True only for two non-null arrays of equal length with equal bytes; two nulls
            // compare as false.
            if (first == null || second == null || first.Length != second.Length)
            {
                return false;
            }

            for (var index = 0;index < first.Length;index++)
            {
                if (first[index] != second[index])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        public ipe67d d()
        {
            // Converts the valid bytes through ipe67b5.b, without the charset.
            return ipe67b5.b(buffer, 0, length);
        }

        public ipe67d a()
        {
            // Converts the valid bytes through ipe67b5.a with the charset set by a(ipe67d).
            return ipe67b5.a(buffer, 0, length, charset);
        }

    }
    #endregion

    #region ipe67et
    /// <summary>
    /// Wraps the base reader and undoes dot-stuffing on the bytes it returns.
    /// </summary>
    internal class ipe67et : j2cs.ipe67w
    {
        private byte[] pending;
        private int position=0;
        private int available=0;
        /// <summary>
        /// Survives between calls, so a dot that comes straight after a newline read in an earlier
        /// call is still dropped.
        /// </summary>
        private bool afterNewline = false;

        private static byte Dot = (byte)'.';
        private static byte Newline = (byte)'\n';

        /// <summary>
        /// Reads from the base stream, dropping each '.' that follows a newline, so a dot-stuffed
        /// ".." at the start of a line becomes a single '.'. Unread bytes are kept in pending for
        /// the next call. At the end of the stream -1 is returned only when nothing is left over.
        /// </summary>
        public override int a(byte[] target, int offset, int count)
        {
            // Refills only when the caller asks for more than is left over. The leftover bytes
            // move to the front of a new count-sized array, and the base read fills the rest.
            if (count > available)
            {
                var previous = pending;
                pending = new byte[(int)count];
                Array.Copy(previous, position, pending, 0, available);
                var read = base.a(pending, available, count - available);

                if (read == -1)
                {
                    if (available == 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    available += read;
                }
                // After a refill, valid bytes start at index 0 of the new array.
                position = 0;
            }

            var written = 0;
            var end = position + available;

            while (written < count && position < end)
            {
                // A dot after a newline is skipped without being written. The next byte is then
                // copied normally, so the two bytes ".." become one ".".
                if (pending[position] == Dot && afterNewline)
                {
                    position++;
                    afterNewline = false;
                }
                else
                {
                    afterNewline = (pending[position] == Newline);
                    target[written++] = pending[position++];
                }
            }

            // Bytes not copied because target filled up stay in pending for the next call.
            available = end - position;
            return written;
        }

    }
    #endregion

    #region ipe67di
    /// <summary>
    /// Splits a block of CRLF-separated header lines into name and value pairs, joining folded
    /// continuation lines first.
    /// </summary>
    internal class ipe67di
    {

        /// <summary>
        /// Starting capacity of the name and value arrays; b() doubles them when they fill up.
        /// </summary>
        private static int maxHeaders = 500;

        private ipe67d text = ipe67d.a("");
        private int position = 0;

        private ipe67d[] names = new ipe67d[maxHeaders];
        private ipe67d[] values = new ipe67d[maxHeaders]; 
        private int count = 0;

        private static bool IsFoldChar(char ch)
        {
            return (ch == ' ' || ch == '\t');
        }

        public void c(ipe67d value)
        {
            text=value;
        }

        public int c()
        {
            return count;
        }

        public ipe67d a(int index)
        {
            return names[index];
        }

        public ipe67d b(int index)
        {
            return values[index];
        }

        /// <summary>
        /// Returns the next logical header, starting at position and moving position past it. A
        /// physical line is joined with the following one only when that line begins with a space
        /// or tab. The CRLF is dropped and the leading whitespace is kept.
        /// </summary>
        private ipe67d NextHeader()
        {
            var header = ipe67d.a("");
            while (position < text.d())
            {
                var lineEnd = text.b("\r\n", position);
                if (lineEnd == -1)
                {
                    var start = position;
                    position = text.d();
                    return ipe67d.a(text.a(start));
                }
                // Text without a final CRLF is returned as is by the branch above and ends the
                // parse.
                header = ipe67d.a(header, ipe67d.a(text.a(position, lineEnd)));
                position = lineEnd + 2;
                if (position == text.d() || (!IsFoldChar(text.b(position))))
                {
                    return header;
                }

            }
            return header;
        }

        /// <summary>
        /// Rebuilds the whole list from text, resetting the count and position first, so calling it
        /// twice gives the same result.
        /// </summary>
        public void b()
        {
            count = 0;
            position = 0;
            while (position < text.d())
            {
                var header = NextHeader();
                var colon = header.b(':');

                if (count >= names.Length)
                {
                    Array.Resize(ref names, names.Length * 2);
                    Array.Resize(ref values, values.Length * 2);
                }

                // A header without a colon is stored whole as the name, with an empty value.
                if (colon == -1)
                {
                    names[count] = header;
                    values[count] = ipe67d.a("");
                }
                else
                {
                    names[count] = ipe67d.a(header.a(0, colon));
                    // The value starts two characters after the colon, skipping ": ". For
                    // "Subject: hi", the colon is at 7 and the value is "hi". Math.Min keeps the
                    // start inside the header when it ends at the colon.
                    values[count] = ipe67d.a(header.a(Math.Min(colon + 2, header.d())));
                }
                count++;

            }

        }

        /// <summary>
        /// Same unfolding as NextHeader, but from a given start and without keeping state. When no
        /// CRLF is left, the rest of the text is added and the header is returned.
        /// </summary>
        internal static ipe67d a(ipe67d source, int start)
        {
            ipe67d header = ipe67d.a("");
            while (start < source.d())
            {
                var lineEnd = source.b("\r\n", start);
                if (lineEnd == -1)
                {
                    return ipe67d.a(header, ipe67d.a(source.a(start)));
                }
                else
                {
                    header = ipe67d.a(header, ipe67d.a(source.a(start, lineEnd)));
                }

                start = lineEnd + 2;
                if (start == source.d() || (!IsFoldChar(source.b(start))))
                {
                    return header;
                }

            }
            return header;
        }

        /// <summary>
        /// Returns the name part of a header, or the whole header when there is no colon. Empty and
        /// folded lines, which start with a space or tab, give an empty name.
        /// </summary>
        internal static ipe67d b(ipe67d header)
        {
            if (header.d() == 0 || header.g(" ") || header.g("\t"))
            {
                return ipe67d.a("");
            }
            var colon = header.b(':');
            if (colon == -1)
            {
                colon = header.d();
            }
            return ipe67d.a(header.a(0, colon));
        }

        /// <summary>
        /// Returns the value part. A folded line loses only its first character; otherwise the
        /// value follows ": " when that is present, then ":", and is empty when there is no colon.
        /// </summary>
        internal static ipe67d a(ipe67d header)
        {
            if (header.g(" ") || header.g("\t"))
            {
                return ipe67d.a(header.a(1));
            }
            var separator = header.f(": ");

            if (separator != -1)
            {
                return ipe67d.a(header.a(separator + 2));
            }
            separator = header.b(':');

            return ipe67d.a(separator == -1 ? "" : header.a(separator + 1));
        }

    }
    #endregion

    #region ipe67bx
    /// <summary>
    /// Base64 decoding stream. Each input byte is looked up in a 128-entry table, every four kept
    /// values are turned into one to three bytes, and those bytes are written to target.
    /// </summary>
    internal class ipe67bx : ipe67l
    {
        /// <summary>
        /// Values of 128 or more and entries below zero are skipped. The entry value 99 is treated
        /// specially by EmitQuad.
        /// </summary>
        private static sbyte[] decodeTable = new sbyte[128];
        private static int tableLength = decodeTable.Length;

        static ipe67bx()
        {
            var index = 0;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = 62;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = 63;
            decodeTable[index++] = 52; decodeTable[index++] = 53; decodeTable[index++] = 54; decodeTable[index++] = 55;
            decodeTable[index++] = 56; decodeTable[index++] = 57; decodeTable[index++] = 58; decodeTable[index++] = 59;
            decodeTable[index++] = 60; decodeTable[index++] = 61; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = 99; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = 0; decodeTable[index++] = 1; decodeTable[index++] = 2;
            decodeTable[index++] = 3; decodeTable[index++] = 4; decodeTable[index++] = 5; decodeTable[index++] = 6;
            decodeTable[index++] = 7; decodeTable[index++] = 8; decodeTable[index++] = 9; decodeTable[index++] = 10;
            decodeTable[index++] = 11; decodeTable[index++] = 12; decodeTable[index++] = 13; decodeTable[index++] = 14;
            decodeTable[index++] = 15; decodeTable[index++] = 16; decodeTable[index++] = 17; decodeTable[index++] = 18;
            decodeTable[index++] = 19; decodeTable[index++] = 20; decodeTable[index++] = 21; decodeTable[index++] = 22;
            decodeTable[index++] = 23; decodeTable[index++] = 24; decodeTable[index++] = 25; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1; decodeTable[index++] = -1;
            decodeTable[index++] = -1; decodeTable[index++] = 26; decodeTable[index++] = 27; decodeTable[index++] = 28;
            decodeTable[index++] = 29; decodeTable[index++] = 30; decodeTable[index++] = 31; decodeTable[index++] = 32;
            decodeTable[index++] = 33; decodeTable[index++] = 34; decodeTable[index++] = 35; decodeTable[index++] = 36;
            decodeTable[index++] = 37; decodeTable[index++] = 38; decodeTable[index++] = 39; decodeTable[index++] = 40;
            decodeTable[index++] = 41; decodeTable[index++] = 42; decodeTable[index++] = 43; decodeTable[index++] = 44;
            decodeTable[index++] = 45; decodeTable[index++] = 46; decodeTable[index++] = 47; decodeTable[index++] = 48;
            decodeTable[index++] = 49; decodeTable[index++] = 50; decodeTable[index++] = 51;
        }

        private ipe67l target;

        /// <summary>
        /// Table values collected so far for the current group of four.
        /// </summary>
        private sbyte[] quad;
        private int count = 0;

        public ipe67bx(ipe67l target)
        {
            this.target = target;
            quad = new sbyte[4];
        }

        public override void b(byte[] data, int offset, int length)
        {
            for (var index = offset; index < offset + length; index++)
            {
                b(data[index]);
            }
        }

        /// <summary>
        /// Adds the table value when the byte is accepted. EmitQuad returns at once until four
        /// values are held.
        /// </summary>
        public override void b(int value)
        {
            if (value < tableLength && decodeTable[value] >= 0)
            {
                quad[count++] = decodeTable[value];
            }
            EmitQuad();
        }

        /// <summary>
        /// A group of fewer than four values is dropped here rather than emitted, and target is
        /// then finished.
        /// </summary>
        public override void e()
        {
            EmitQuad();
            target.e();
        }

        private void EmitQuad()
        {
            if (count < 4)
            {
                return;
            }
            // A 99 in slot 3 gives two bytes, 99 in slots 2 and 3 gives one byte, and anything
            // else gives three bytes.
            var outputLength = quad[3] == 99 ? (quad[2] == 99) ? 1 : 2 : 3;
            switch (outputLength)
            {
                case 1:
                    // Each output byte combines 6-bit values. For quad 19, 22, 5, 46, the first
                    // byte is 76|1=77, the second is (352|1)&255=97, and the third is
                    // (320|46)&255=110.
                    target.b(((quad[0] << 2 | quad[1] >> 4) & 255));
                    break;
                case 2:
                    target.b(((quad[0] << 2 | quad[1] >> 4) & 255));
                    target.b(((quad[1] << 4 | quad[2] >> 2) & 255));
                    break;
                case 3:
                    target.b(((quad[0] << 2 | quad[1] >> 4) & 255));
                    target.b(((quad[1] << 4 | quad[2] >> 2) & 255));
                    target.b((quad[2] << 6 | (byte)quad[3]) & 255);
                    break;
            }
            // The group is cleared only after a full group of four values.
            count = 0;
        }

    }
    #endregion

    #region ipe67bq
    /// <summary>
    /// Static entry points that run a byte range through ipe67bx and return the collected bytes or
    /// write them to a stream.
    /// </summary>
    internal class ipe67bq
    {

        /**
     * Decodes a BASE64 encoded byte array.
     *
     * @param data
     *            the bytes to decode
     * @return the decoded bytes.
     */
        public static byte[] a(byte[] data)
        {
            return a(data, 0, data.Length);
        }

        /**
     * Decodes a BASE64 encoded byte array.
     *
     * @param data
     *            the bytes to decode.
     * @param start
     *            the index in the bytes to begin decoding
     * @param length
     *            the number of bytes to decode.
     * @return the decoded bytes.
     */
        public static byte[] a(byte[] data, int start, int length)
        {
            var output = new j2cs.ipe67h();
            a(output, data, start, length);
            return output.a();
        }

        /**
     * Decodes the specified BASE64-encoded byte array to the given stream.
     *
     * @param stream
     *            the destination for decoded data.
     * @param data
     *            the block of BASE64 data to decode.
     * @param start
     *            the offset into the block from which to begin decoding.
     * @param length
     *            the number of bytes to decode.
     */
        public static void a(ipe67l stream, byte[] data, int start, int length)
        {
            var decoder = new ipe67bx(stream);

            decoder.b(data, start, length);
            decoder.e();
        }

    }
    #endregion

    #region ipe67e6
    /// <summary>
    /// Base64 encoding stream. Bytes are gathered in threes, each group is written to target as
    /// four characters, and CRLF is added after every 76 characters.
    /// </summary>
    internal class ipe67e6 : ipe67l
    {
        /// <summary>
        /// The 64 output characters, indexed by 6-bit value.
        /// </summary>
        private static char[] alphabet = new char[64];
        static ipe67e6()
        {
            var index = 0;
            alphabet[index++] = 'A'; alphabet[index++] = 'B'; alphabet[index++] = 'C'; alphabet[index++] = 'D';
            alphabet[index++] = 'E'; alphabet[index++] = 'F'; alphabet[index++] = 'G'; alphabet[index++] = 'H';
            alphabet[index++] = 'I'; alphabet[index++] = 'J'; alphabet[index++] = 'K'; alphabet[index++] = 'L';
            alphabet[index++] = 'M'; alphabet[index++] = 'N'; alphabet[index++] = 'O'; alphabet[index++] = 'P';
            alphabet[index++] = 'Q'; alphabet[index++] = 'R'; alphabet[index++] = 'S'; alphabet[index++] = 'T';
            alphabet[index++] = 'U'; alphabet[index++] = 'V'; alphabet[index++] = 'W'; alphabet[index++] = 'X';
            alphabet[index++] = 'Y'; alphabet[index++] = 'Z'; alphabet[index++] = 'a'; alphabet[index++] = 'b';
            alphabet[index++] = 'c'; alphabet[index++] = 'd'; alphabet[index++] = 'e'; alphabet[index++] = 'f';
            alphabet[index++] = 'g'; alphabet[index++] = 'h'; alphabet[index++] = 'i'; alphabet[index++] = 'j';
            alphabet[index++] = 'k'; alphabet[index++] = 'l'; alphabet[index++] = 'm'; alphabet[index++] = 'n';
            alphabet[index++] = 'o'; alphabet[index++] = 'p'; alphabet[index++] = 'q'; alphabet[index++] = 'r';
            alphabet[index++] = 's'; alphabet[index++] = 't'; alphabet[index++] = 'u'; alphabet[index++] = 'v';
            alphabet[index++] = 'w'; alphabet[index++] = 'x'; alphabet[index++] = 'y'; alphabet[index++] = 'z';
            alphabet[index++] = '0'; alphabet[index++] = '1'; alphabet[index++] = '2'; alphabet[index++] = '3';
            alphabet[index++] = '4'; alphabet[index++] = '5'; alphabet[index++] = '6'; alphabet[index++] = '7';
            alphabet[index++] = '8'; alphabet[index++] = '9'; alphabet[index++] = '+'; alphabet[index++] = '/';

        }

        private ipe67l target;
        /// <summary>
        /// Bytes waiting for a full group of three.
        /// </summary>
        private byte[] group;

        public ipe67e6(ipe67l target)
        {
            this.target = target;
            group = new byte[3];
        }
        /// <summary>
        /// groupLength counts the bytes in group; lineLength counts the characters written on the
        /// current output line.
        /// </summary>
        private int groupLength;
        private int lineLength = 0;

        public override void b(byte[] data, int offset, int length)
        {
            for (var index = offset; index < offset + length; index++)
            {
                b(data[index]);
            }
        }

        /// <summary>
        /// Only the low 8 bits of value are kept, and the group is written as soon as it holds
        /// three bytes.
        /// </summary>
        public override void b(int value)
        {
            group[groupLength++] = (byte)value;
            if (groupLength == 3)
            {
                EmitGroup();
            }
        }

        /// <summary>
        /// Writes any partial group with '=' padding, then finishes target. No CRLF follows a final
        /// short line.
        /// </summary>
        public override void e()
        {
            EmitGroup();
            target.e();
        }

        /// <summary>
        /// A group of 3 bytes gives four 6-bit indexes. Groups of 1 or 2 are padded with zero bits
        /// and one or two '=' characters, so each group writes exactly four characters.
        /// </summary>
        private void EmitGroup()
        {

            switch (groupLength)
            {
                case 0:
                    return;
                case 1:
                    // For the single byte 77, the indexes are 77>>2=19 and (77<<4)&48=16, followed
                    // by two '='.
                    target.a(alphabet[group[0] >> 2 & 63]);
                    target.a(alphabet[(group[0] << 4) & 48]);
                    target.a('=');
                    target.a('=');
                    break;
                case 2:
                    target.a(alphabet[group[0] >> 2 & 63]);
                    target.a(alphabet[(group[0] << 4 & 48) + (group[1] >> 4 & 15)]);
                    target.a(alphabet[(group[1] << 2 & 60)]);
                    target.a('=');
                    break;
                case 3:
                    target.a(alphabet[group[0] >> 2 & 63]);
                    target.a(alphabet[(group[0] << 4 & 48) + (group[1] >> 4 & 15)]);
                    target.a(alphabet[(group[1] << 2 & 60) + (group[2] >> 6 & 3)]);
                    target.a(alphabet[(group[2] & 63)]);
                    break;
            }

            // Four characters are added for each group, so a CRLF follows every 19th group. An
            // empty flush returns earlier, at case 0, and never reaches this count.
            lineLength += 4;
            if (lineLength == 76)
            {
                target.b('\r');
                target.b('\n');
                lineLength = 0;
            }
            groupLength = 0;
        }

    }
    #endregion

    #region ipe67ag
    /// <summary>
    /// Static entry points that run a byte range through ipe67e6 and return the collected bytes or
    /// write them to a stream.
    /// </summary>
    internal class ipe67ag
    {
        /**
     * Encodes the specified region of the specified byte array.
     *
     * @param data
     *            the byte array to encode.
     * @param start
     *            the location in the byte array to begin encoding.
     * @param length
     *            the number of bytes to encode.
     */
        public static byte[] a(byte[] data, int start, int length)
        {
            var output = new j2cs.ipe67h();
            a(output, data, start, length);
            return output.a();
        }

        /**
     * Encodes the specified region of the specified byte array to the given
     * stream.
     *
     * @param stream
     *            the destination for encoded output.
     * @param data
     *            the byte array to encode.
     * @param start
     *            the location in the byte array to begin encoding.
     * @param length
     *            the number of bytes to encode.
     */
        public static void a(ipe67l stream, byte[] data, int start, int length)
        {
            var encoder = new ipe67e6(stream);

            encoder.b(data, start, length);
            encoder.e();
        }

    }
    #endregion
}
#endregion
