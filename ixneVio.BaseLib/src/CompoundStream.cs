using System;
using System.Collections;
using System.IO;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// A read-only, forward-only stream that reads its parts one after the other. Each part is
	/// read from the position its stream has when reading reaches it, either to its end or for
	/// the given number of bytes. Closing it leaves the parts open.
	/// </summary>
	public class CompoundStream : Stream
	{
		private class Part
		{
			public Stream Stream;
			public int Remaining;	// -1: up to the end of the stream
		}

		private ArrayList _parts = new ArrayList();
		private int _current = 0;
		private long _position = 0;

		public CompoundStream()
		{
		}

		public CompoundStream(Stream s)
		{
			AddStream(s);
		}

		public CompoundStream(Stream s, int length)
		{
			AddStream(s, length);
		}

		public void AddStream(Stream s)
		{
			AddStream(s, -1);
		}

		public void AddStream(Stream s, int length)
		{
			Part p = new Part();
			p.Stream = s;
			p.Remaining = length;
			_parts.Add(p);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			while (_current < _parts.Count && count > 0)
			{
				Part p = (Part) _parts[_current];
				int n = (p.Remaining < 0) ? count : Math.Min(count, p.Remaining);
				int read = (n > 0) ? p.Stream.Read(buffer, offset, n) : 0;
				if (read == 0)
				{
					_current++;
					continue;
				}
				if (p.Remaining > 0)
					p.Remaining -= read;
				_position += read;
				return read;
			}
			return 0;
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The number of bytes read so far.
		/// </summary>
		public override long Position
		{
			get { return _position; }
			set { throw new NotSupportedException(); }
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}
	}
}
