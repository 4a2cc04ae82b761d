/*
 * Splits receipt bytes into a header in mo and a body in b. Leading whitespace is skipped, and the
 * header ends at the first CR LF CR LF. Everything after that separator becomes the body.
 */
using nsoftware.core.j2cs;

namespace nsoftware.core
{
	internal class ipe67b7
	{
		/// <summary>
		/// LF, CR and space fall through to return true; any other byte is whitespace only if it is
		/// a tab.
		/// </summary>
		private bool IsWhitespace(byte value)
		{
			switch (value)
			{
				case 10:
					break;
				case 13:
					break;
				case 32:
					break;
				default:
					return value == 9;
			}
			return true;
		}

		public ipe67d mo = ipe67d.a("");

		public byte[] b = null;

		public ipe67b7(byte[] data)
		{
			int start = 0;
			while (start < data.Length && IsWhitespace(data[start]))
			{
				start++;
			}
			bool found = false;
			int end = start;
			while (!found)
			{
				// Throws once fewer than four bytes remain from end, so the four-byte compare
				// never reads past the array, and input with no separator fails here.
				if (end + 3 >= data.Length)
				{
					throw new ipe67ap(0, ipe67d.a("Invalid receipt: no header separator found."));
				}
				if (data[end] == 13 && data[end + 2] == 13 && data[end + 1] == 10 && data[end + 3] == 10)
				{
					found = true;
				}
				if (!found)
				{
					end++;
				}
			}
			this.mo = new ipe67d(data, start, end);
			// Example: 50 bytes with no leading whitespace and the separator at index 20 give b 50
			// − 20 − 4 = 26 bytes, copied from index 24.
			this.b = new byte[checked((uint)unchecked(data.Length - end - 4))];
			ipe67g.a(data, end + 4, this.b, 0, this.b.Length);
		}
	}
}
