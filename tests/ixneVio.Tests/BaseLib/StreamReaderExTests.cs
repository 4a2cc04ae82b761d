using System.IO;
using System.Text;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class StreamReaderExTests
	{
		/// <summary>
		/// Hands out one byte per read, as a slow network does.
		/// </summary>
		class Trickle : MemoryStream
		{
			public Trickle(byte[] data) : base(data) {}
			public override int Read(byte[] buffer, int offset, int count)
			{
				return base.Read(buffer, offset, count > 0 ? 1 : 0);
			}
		}

		[Fact]
		public void BytesOfACharacterArrivingInPiecesAreAllRead()
		{
			byte[] data = Encoding.UTF8.GetBytes("ab\u00e9c");
			StreamReaderEx r = new StreamReaderEx(new Trickle(data), Encoding.UTF8);
			Assert.Equal(data, r.ReadByteArray(data.Length));
		}
	}
}
