using System;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ixneVio.BaseLib
{
    /// <summary>
    /// StreamReader class that implements a mix between byte, 
    /// text and line based reading.
    /// 
    /// Enhanced features include:
    /// 
    /// - Consistent Position pointers during char, byte and mixed reads
    /// - Pushback (PushBackChar) for chars that have been read
    /// - Full byte reads (without line noise such as CtrlZ)
    /// - Option to ignore CtrlZ (substitution) from the stream
    /// - Read Limiting for binary reads (lets you ensure no overread happens)
    /// - Write stream contents to a file
    /// </summary>
    public class StreamReaderEx : TextReader
    {
        #region Class Constants & private variables
        /// <summary>
        /// Bytes read from the stream per ReadBuffer call.
        /// </summary>
        internal const int BufferSize = 32768;
        internal const int DefaultMaxLineLength = 16384;
        /// <summary>
        /// In milliseconds (180 seconds). Applies only to NetworkStream sources.
        /// </summary>
        internal const int DefaultTimeout = 180000;
        /// <summary>
        /// Polling interval in milliseconds while waiting for network data.
        /// </summary>
        internal const int TimeoutSleepSteps = 100;

        // DEFAULTS: ignores ^Z
        private ReadOptionsFlags _readOptions;

        // internal position and ReadType for ExtendedStreamReadAdministration
        private long _filePosition; // file position independent of Block 
        /// <summary>
        /// All three positions are relative to _fileStartPosition; the public properties add it
        /// back.
        /// </summary>
        private long _lastLineFilePosition;
        private long _fileStartPosition;
        private long _fileBlockPosition; // Block position - independent of ReadType

        // character buffer
        private char[] _charBuffer;
        private int _charCount;
        private int _charPos;

        // byte buffers
        private byte[] _byteBuffer;
        private int _byteCount;
        private int _bytePos;

        // bytes collected during byte reads to keep the char position in sync - decoderByteCount denotes # of bytes on special stack
        private byte[] _decoderByteStack;
        /// <summary>
        /// Holds the bytes of one character that is still being collected by ReadByte.
        /// </summary>
        private int _decoderByteCount;

        // stream and encodings
        private Stream _stream;
        private Encoding _encoding;
        private Encoder _encoder;
        private Decoder _decoder;
        private ReadType _lastReadType = ReadType.Char;
        #endregion

        #region CONSTRUCTOR and INIT Code
        public StreamReaderEx(Stream stream)
            : this(stream, Encoding.Default)
        {
        }

        public StreamReaderEx(Stream stream, Encoding encoding)
        {
            if (stream == null)
                throw new ArgumentException("Stream may not be null", "stream");
            if (encoding == null)
                throw new ArgumentException("Encoding may not be emtpy", "encoding");

            _stream = stream;
            _encoding = encoding;

            Initialize();
        }

        private void Initialize()
        {
            _fileStartPosition = 0L;

            // For a non-seekable stream, positions count from 0 at construction.
            if (_stream.CanSeek)
                _fileStartPosition = _stream.Position;

            // Initialze Options
            _readOptions = ReadOptionsFlags.IgnoreCtrlZ;

            _fileBlockPosition = 0L;
            _filePosition = 0L;
            _lastLineFilePosition = 0L;

            InitBuffer();
            InitEncoders();
        }

        private void InitBuffer()
        {
            // Allocate byte Buffer
            _byteBuffer = new byte[BufferSize];
            _byteCount = 0;
            _bytePos = 0;

            // create char buffer assuming full read size
            _charBuffer = new char[_encoding.GetMaxCharCount(_byteBuffer.Length)];
            _charPos = 0;
            _charCount = 0;
        }

        private void InitEncoders()
        {
            _encoder = _encoding.GetEncoder();
            _decoder = _encoding.GetDecoder();
            // Room for the longest byte sequence of a single character in this encoding.
            _decoderByteStack = new byte[_encoding.GetMaxByteCount(1)];
        }
        #endregion

        #region Char Reading; Line Reading
        public override int Peek()
        {
            if (!CheckReadBuffer())
                return -1;

            // Peek neither skips Ctrl-Z nor moves any position.
            return _charBuffer[_charPos];
        }

        public override int Read()
        {
            return ReadChar();
        }

        public int ReadChar()
        {
            CheckReadType(ReadType.Char);

            if (!CheckReadBuffer())
                return -1;

            // mneed to determin the byte length of the character being read
            // and adjust both file and byte position
            // NOTE: it is possible that byte and char length don't match once
            //       decoded (surrogates, multibyte characters and such)
            int bytes = _encoder.GetByteCount(_charBuffer, _charPos, 1, true);
            _filePosition += bytes;
            _bytePos += bytes;

            int c = _charBuffer[_charPos++];

            // ignore Ctrl-Z's since they're line noise in text files - we don't
            // want to treat the as EOF as StreamReader does
            if (c == 0x1a && (ReadOptions & ReadOptionsFlags.IgnoreCtrlZ) != 0)
                return ReadChar();

            return c;
        }

        /// <summary>
        /// Similar to UnRead, but using ReadChar() reads last char
        /// </summary>
        public void PushBackChar()
        {
            // Push-back works only within the current char buffer; after a refill the earlier
            // characters are gone.
            if (_charPos < 1)
                throw new System.InvalidOperationException("No unread chars to push back!");

            // compensate for position for backread read to ensure correct positions
            int bytes = _encoder.GetByteCount(_charBuffer, --_charPos, 1, true);
            _filePosition -= bytes;
            _bytePos -= bytes;
        }

        public void PushBackChars(int numChars)
        {
            if (_charPos < numChars)
                throw new System.InvalidOperationException("Cannot Pushback " + numChars + " chars in this state");

            int bytes = _encoder.GetByteCount(_charBuffer, _charPos - numChars, numChars, true);
            _charPos -= numChars;
            _filePosition -= bytes;
            _bytePos -= bytes;
        }

        public override string ReadLine()
        {
            return ReadLine(_maxLineLength);
        }

        public string ReadLine(int maxLineLength)
        {
            // Recorded before reading so LastLinePosition points at the first byte of this line.
            _lastLineFilePosition = _filePosition;

            StringBuilder value = new StringBuilder();

            int chr = -1;
            string retVal = null;
            int ln;
            // Stops after maxLineLength characters without a newline. The rest of the line comes
            // back on the next call.
            for (ln = 0; ln < maxLineLength; ln++)
            {
                chr = Read();

                if (chr == -1)
                    break;

                if (chr == '\n')
                {
                    // "abc\r\n" comes back as "abc\n". A lone "\n" is kept as is, and a lone "\r"
                    // stays inside the line.
                    if (value.Length > 0 && value[value.Length - 1] == '\r')
                    {
                        // return the \n as line separator
                        value[value.Length - 1] = (char)chr;
                        break;
                    }

                    value.Append((char)chr);
                    break;
                }
                value.Append((char)chr);
            }

            retVal = value.ToString();

            // Null only when the stream ended before any character was read. A last line with no
            // newline is still returned.
            if (chr == -1)
            {
                if (retVal == null || retVal == string.Empty)
                    return null;
            }
            return retVal;
        }

        /// <summary>
        /// Just in case somebody actually uses us as a TextReader :-)
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (_stream != null)
                _stream.Close();

            base.Dispose(disposing);
        }
        #endregion

        #region Byte/Char Buffer Management
        private bool CheckReadBuffer()
        {
            if (CheckBuffer())
                return true;

            return ReadBuffer();
        }

        private bool ReadBuffer()
        {
            // start with read buffer pointers initialized
            _charPos = 0;
            _charCount = 0;
            _byteCount = 0;
            _bytePos = 0;

            do
            {
                // if we've lmited the byte Buffer  - limit the size of our buffer read count
                int bufferSize = _byteBuffer.Length - _byteCount;
                // Caps the read at the limit. For example, limit 1000, buffered up to 900 and
                // buffer 32768 gives a read of 100 bytes.
                if (_byteBufferReadLimit != -1 && _byteBufferReadLimit < EffectiveFilePosition + bufferSize)
                {
                    bufferSize = (int)(_byteBufferReadLimit - EffectiveFilePosition);
                    if (bufferSize == 0)
                    {
                        if (_byteCount > 0)
                            return true;
                        throw new Exception("Try to read beyond the limit of: " + _byteBufferReadLimit);
                    }
                }

                // if we're using a network stream wait until data is available
                // classes such as load document use this stream reader
                if (!WaitForData())
                    return false;

                // Read the raw buffer
                int read = _stream.Read(_byteBuffer, _byteCount, bufferSize);
                // Zero bytes read means end of stream.
                if (read == 0)
                    return false;

                // keep track of the absolute block position
                _fileBlockPosition += read;

                _charCount = _decoder.GetChars(_byteBuffer, _byteCount, read, _charBuffer, 0);
                _byteCount += read;
            } while (_charCount == 0);

            return true;
        }

        /// <summary>
        /// Waits for the number of milliseconds specified with ReadTimeout
        /// to make sure we have data available. ReadBuffer calls this
        /// so that our read operations have timeout behavior.
        /// </summary>
        /// <returns>true is data is available; false if not</returns>
        private bool WaitForData()
        {
            int sleepTime = 0;
            if (_stream is NetworkStream)
            {
                // Polls every 100 ms until data arrives or ReadTimeout is exceeded.
                while (!(_stream as NetworkStream).DataAvailable)
                {
                    sleepTime += TimeoutSleepSteps;
                    if (sleepTime > ReadTimeout)
                        return false;

                    Thread.Sleep(TimeoutSleepSteps);
                }
            }
            return true;
        }

        private bool CheckBuffer()
        {
            if (_charPos < _charCount)
                return true;

            return false;
        }
        #endregion

        #region Byte Read Operations
        public int ReadByte()
        {
            CheckReadType(ReadType.Byte);

            // A refill resets _charPos and _charCount, so char and byte reads stay on the same
            // buffer.
            if (_bytePos >= _byteCount)
                if (!ReadBuffer())
                    return -1;

            _filePosition++;
            byte b = _byteBuffer[_bytePos++];

            // manage chars too so that ordering of byte and char calls doesn't cause potential hickups
            _decoderByteStack[_decoderByteCount++] = b;
            int charCount = _decoder.GetCharCount(_decoderByteStack, 0, _decoderByteCount);

            // if we found a char inc our overall char pointer and reset byte state
            if (charCount > 0)
            {
                _charPos += charCount;
                _decoderByteCount = 0;
            }

            return b;
        }

        public byte[] ReadByteArray(int numBytes)
        {
            if (numBytes < 0)
                throw new ArgumentOutOfRangeException("numBytes", "Number of bytes may not be negative");

            // prevent buffer overruns in Read Byte
            _byteBufferReadLimit = EffectiveReadPosition + numBytes;

            // grow with the data actually received instead of allocating the requested size up front
            MemoryStream retVal = new MemoryStream(Math.Min(numBytes, BufferSize));
            // End of stream before numBytes throws; a partial result is never returned.
            for (int i = 0; i < numBytes; i++)
            {
                int b = ReadByte();
                if (b == -1)
                    throw new Exception("Unexpected end of stream: Wanted bytes " + numBytes + "; read bytes " + i);

                retVal.WriteByte((byte)b);
            }

            // turn pointer back off
            _byteBufferReadLimit = -1;

            return retVal.ToArray();
        }

        /// <summary>
        /// Extracts the data from the stream until the end of the stream and writes it
        /// to a file.
        /// </summary>
        /// <param name="fileName">Name of the file to create</param>
        public void WriteToFile(string fileName)
        {
            FileStream fsout = File.Create(fileName);

            try
            {
                int b;
                while ((b = ReadByte()) != -1)
                {
                    fsout.WriteByte((byte)b);
                }
            }
            finally
            {
                fsout.Close();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Stream position of the next char or byte to be read. Setting it
        /// seeks the stream and resets the reader.
        /// </summary>
        public long EffectiveReadPosition
        {
            get
            {
                // Counts consumed bytes, not buffered ones.
                return _fileStartPosition + _filePosition;
            }
            set
            {
                // Needs a seekable stream. Initialize takes the new position as the start and
                // discards buffered data and options.
                _stream.Seek(value, SeekOrigin.Begin);
                Initialize();
            }
        }

        /// <summary>
        /// Position of the start of the last line read
        /// </summary>
        public long LastLinePosition
        {
            get
            {
                return _fileStartPosition + _lastLineFilePosition;
            }
        }

        /// <summary>
        /// Stream position up to which data has been read into the buffer.
        /// </summary>
        public long EffectiveFilePosition
        {
            get
            {
                // Everything up to here has been pulled from the stream, whether or not it has
                // been consumed yet.
                return _fileStartPosition + _fileBlockPosition;
            }
        }
        #endregion

        #region ReadType Management
        private enum ReadType
        {
            Byte = 0,
            Char = 1
        }

        private void CheckReadType(ReadType rt)
        {
            if (rt != _lastReadType)
                SwitchReadType(rt);
        }

        private void SwitchReadType(ReadType rt)
        {
            // Drops any partly collected character bytes when switching between byte and char
            // reads.
            _decoderByteCount = 0;
            _lastReadType = rt;
        }
        #endregion

        #region ReadLimiting Management
        /// <summary>
        /// Options for the ExtendedStreamReader
        /// </summary>
        public ReadOptionsFlags ReadOptions
        {
            get
            {
                return _readOptions;
            }
            set
            {
                _readOptions = value;
            }
        }

        [Flags]
        public enum ReadOptionsFlags
        {
            None = 0,
            IgnoreCtrlZ = 0x0001,

            Default = IgnoreCtrlZ,
            /// <summary>
            /// Sets every flag bit, including bits with no defined meaning.
            /// </summary>
            All = 0xFFFF
        }
        #endregion

        #region Timeout Management
        private int _readTimeout = DefaultTimeout;
        public int ReadTimeout
        {
            get { return _readTimeout; }
            set { _readTimeout = value; }
        }
        /// <summary>
        /// -1 means no limit. ReadByteArray sets it and clears it again.
        /// </summary>
        private long _byteBufferReadLimit = -1;
        private int _maxLineLength = DefaultMaxLineLength;
        #endregion
    }
}
