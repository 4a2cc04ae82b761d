/*
 * Exposes a stream through MarshalByRefObject, so a remote caller can open, read and close it
 * through a proxy. Every call first runs AssertStream, which throws InvalidOperationException when
 * no stream is set. The file subclass overrides that check to open its file on first use, so the
 * file is opened only when a caller actually touches it.
 */
using System;
using System.IO;

namespace ixneVio.ClassLib
{
    // ---------------------------------------------------------
    //  C L A S S   RemotableStreamContainer
    // ---------------------------------------------------------
    public class RemotableStreamContainer : MarshalByRefObject, IRemoteableStreamContainer
    {
        // # fields
        private Stream _stream;

        // # ctors
        // ................................................
        // ctor: RemotableStreamContainer
        //
        //
        // ................................................
        public RemotableStreamContainer(Stream localStream)
        {
            this.Stream = localStream;
        }

        #region IRemoteableStreamContainer Member

        /// <summary>
        /// Only makes sure a stream exists; in the file subclass this is the call that opens the
        /// file.
        /// </summary>
        public void Open()
        {
            AssertStream();
        }
        public int Read(byte[] buffer, int offset, int count)
        {
            AssertStream();
            return Stream.Read(buffer, offset, count);
        }
        public void Close()
        {
            AssertStream();
            Stream.Close();
        }

        #endregion

        // # methods
        protected virtual void AssertStream()
        {
            if (Stream == null)
                throw new InvalidOperationException("No stream assigned");
        }

        // # properties
        protected Stream Stream
        {
            get { return _stream; }
            set { _stream = value; }
        }
    }

    // ---------------------------------------------------------
    //  C L A S S   RemotableFileStreamContainer
    // ---------------------------------------------------------
    public class RemotableFileStreamContainer : RemotableStreamContainer
    {
        // # fields
        private string _fileName;

        // # ctors
        // ................................................
        // ctor: RemotableFileStreamContainer
        //
        //
        // ................................................
        public RemotableFileStreamContainer(string fileName) : base (null)
        {
          // The base starts with no stream; AssertStream creates it on the first call.
          _fileName = fileName;
        }

        // # methods
        protected override void AssertStream()
        {
            if (Stream == null)
                Stream = new FileStream(_fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 0xffff);
            base.AssertStream();
        }
    }
}
