/*
 * Copies up to numBytes from one stream to another in chunks of WriteBufferSize bytes, returning
 * true only when exactly numBytes were copied.
 */
using System;
using System.IO;

namespace ixneVio.BaseLib
{
	public class NetTools
	{
		public NetTools()
		{
		}

		public static int WriteBufferSize = 16 * 1024;

		public static bool WriteThrough(Stream src, int numBytes, Stream dst)
		{
			byte[] buffer = new byte[WriteBufferSize];
			int read = 0;
			int total = numBytes;

			do
			{
				int len = Math.Min(total, WriteBufferSize);
				read = src.Read(buffer, 0, len);
				dst.Write(buffer, 0, read);

				// Example: numBytes 40000 with the 16384-byte buffer reads 16384, 16384 and then
				// 7232, ending at zero.
				total -= read;
			} while (read > 0 && total > 0);

			return total == 0;
		}
	}
}
