using System;
using System.IO;
using System.Text;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

	/// <summary>
	/// An ASN.1 decoder and encoder. The decoder is suitable for decoding BER/DER/CER encodings of ASN.1.
	/// </summary>
	internal class ipe67eu
	{

		/// <summary>
		/// Constructor for encoding.
		/// </summary>
		internal ipe67eu()
		{
			encodedOutput = new j2cs.ipe67h();
		}
		
		/// <summary>
		/// Constructs a Asn1BerDecoder from a byte array of bytes. 
		/// </summary>
		/// <param name="encoded">Byte array constaining the encoded data.</param>
		/// <param name="packetCode">Packet type code</param>
		/// <param name="parent">Parent packet</param>
		internal ipe67eu(byte[] encoded, int packetCode, ipe67eu parent) 
		{
			this.binary = encoded;
			this.packetCode = packetCode;
			// A child of an indefinite-length parent must expect end-of-contents octets instead of
			// a length limit.
			this.parentInfinite = parent.packetInfinite;
			this.maxInputDataLength = encoded.Length;
			this.parent1 = parent;
		}

		/// <summary>
		/// Constructs a Asn1BerDecoder from a byte array of bytes.
		/// </summary>
		/// <param name="encoded">Byte array constaining the encoded data.</param>
		/// <param name="packetCode">Packet type code</param>
		internal ipe67eu(byte[] encoded, int packetCode) 
		{
			this.binary = encoded;
			this.packetCode = packetCode;
			this.maxInputDataLength = encoded.Length;
		}
		
		/// <summary>
		/// Constructs a Asn1BerDecoder from a byte array of bytes.
		/// </summary>
		/// <param name="encoded">Byte array constaining the encoded data.</param>
		internal ipe67eu(byte[] encoded)
		{
			this.binary = encoded;
			this.maxInputDataLength = encoded.Length;
		}


		/// <summary>
		/// Returns the current packet's packet type.
		/// </summary>
		/// <returns>The packet type.</returns>
		internal int r()
		{
			int ret = packetCode;
			return ret;
		}


		/// <summary>
		/// Returns the tag octet of the current packet.
		/// </summary>
		/// <returns>The tag octet.</returns>
		internal int n()
		{
			int ret = val;
			return ret;
		}

		/// <summary>
		/// Checks if the end of the content has been reached.
		/// </summary>
		/// <returns>True if at end of packet.</returns>
		internal bool j()
		{
			// The end of content is reached when no further packet can be read.
			return !e();
		}

		/// <summary>
		/// Checks if the character pointed to by pos is the start of a new 
		/// packet or the end of packet.
		/// </summary>
		/// <returns>False if at end of packet, true if start of new packet.</returns>
		internal bool e()
		{
			// This peeks ahead only. Position, length and tag are restored, so the caller's cursor
			// is unchanged.
			bool ret;
			int oldPos = pos;
			int oldLen = packetLen;
			int oldTag = val;

			try {
				p();
				if (packetTypeError)
					ret = false;
				else if (parentInfinite)
					ret = true;
				else		
					ret = (pos + packetLen - 1) < binary.Length; 
			} catch (ipe67y ex) {
				// Error 447 means the input ran out, which counts as the end rather than a
				// failure.
				if (ex.c() == 447)
					ret = false;
				else
					throw ex;
			}
				
			pos = oldPos;
			packetLen = oldLen;
			val = oldTag;
			return ret;
		}

		/// <summary>
		/// Converts from an int array to OID string.
		/// </summary>
		/// <param name="oidBytes">Array of the OID's parts.</param>
		/// <returns>String form of OID, ex: 1.2.3</returns>
		internal static ipe67d a(int [] oidBytes)
		{
			
			StringBuilder st = new StringBuilder();

			int parts = oidBytes.Length;
			for (int i = 0; i < parts; i++) {
				// Masking prints each part as unsigned.
				st.Append((long)(oidBytes[i] & 0xFFFFFFFFL));
				if (i < (parts - 1))
					st.Append('.');
			}

			return ipe67d.a(st.ToString());
		}



		/// <summary>
		/// Returns a new Asn1BerDecoder object over the content of the current packet.
		/// </summary>
		/// <returns>
		/// An Asn1BerDecoder containing this packet's data.
		/// </returns>
		internal ipe67eu g()
		{
			ipe67eu ab = new ipe67eu(c(), val);
			return ab;
		}

		/// <summary>
		/// Gets an ASN.1 primitive integer and decodes it.
		/// </summary>
		/// <returns>An int containing the value of the ASN.1 primitive integer.</returns>
		internal int k()
		{
			p();

			int firstByte = m();
			
			// At most 4 content bytes are allowed, or 5 when the first is a zero sign byte.
			if (packetLen > 5 || (packetLen == 5 && firstByte != 0))
				throw  new ipe67gc(446);
		
			// Starting from -1 sign-extends negatives. For example, bytes FF 7F give -129.
			int retVal = ((firstByte & 0x80 ) != 0 ? -1 : 0);
			for (int i = 0; i < packetLen; i++)
				retVal = (retVal << 8) | h();

			return retVal;
		}

		/// <summary>
		/// Returns a nested decoder positioned at the content of the current packet.
		/// Only the "Value" portion of the current packet will be decoded.
		/// </summary>
		internal ipe67eu q()
		{
			p();

			ipe67eu micro = new ipe67eu(binary, val, this);
			micro.pos = pos;
			// With a definite length, the nested decoder is bounded to this packet's content.
			if (!(packetInfinite))
				micro.maxInputDataLength = pos + packetLen;

			return micro;
		}

		/// <summary>
		/// Seeks past the current packet.
		/// </summary>
		internal void s()
		{
			if (!j())
				throw new ipe67gc(446);

			if (parentInfinite)
				pos += 2;
			if (parent1 != null)
				parent1.pos = pos;
		}

		/// <summary>
		/// Returns an ASN octet string.
		/// </summary>
		/// <returns>A byte [] of the octet string.</returns>
		internal byte[] c()
		{
			p();
			
			if (!(packetInfinite)) {
				
				if ((pos + packetLen) > binary.Length)
					throw  new ipe67gc(447);
				
				byte[] retVal = new byte [packetLen];
				
				ipe67g.a(binary, pos, retVal, 0, packetLen);
				
				pos += packetLen;

				return retVal;

			} else { // Infinite length coded
			
				if ((val | 0x20) == 0x00)
					throw new ipe67gc(446);

				// This steps back over the tag and the 0x80 length byte, then reads the
				// constructed segments and concatenates them.
				pos -= 2;
				ipe67eu ab = q();
				ipe67b3 baos2 = new ipe67b3();
			
				while (!ab.j()) {
					baos2.e(ab.c());
				}
				
				ab.s();
		
				return baos2.f();

			}

			
		}

		/// <summary>
		/// Returns an ASN primitive bit string, with the number of pad bits set to the 
		/// first element of the byte[].
		/// </summary>
		/// <returns>A bit string, plus pad bits.</returns>
		internal byte[] t()
		{
			byte[] tmp = c();
			// The first byte holds the unused-bit count, which must be 0 to 7.
			if (packetLen == 0 || tmp[0] > 7)
				throw new ipe67gc(446);

			return tmp;

		}
	
		/// <summary>
		/// Returns an OID as a String.
		/// </summary>
		/// <returns>String from.</returns>
		internal ipe67d l()
		{
			return a(i());
		}

		/// <summary>
		/// Returns an OID as a int [].
		/// </summary>
		/// <returns>int .</returns>
		internal int [] i()
		{ 
	
			int cur, x;
			// Slot 0 is kept free, because the first subidentifier is later split into two arcs.
			int acc = 1;
			int [] parts = new int [255];
			
			p();

			if (packetLen == 0)
				throw new ipe67gc(446);

			int maxPos = packetLen;
			while (maxPos > 0)
			{                                     
				cur = 0; 

				do {
					x = h();
					// If the top 7 bits are already set, the next shift would overflow an int.
					if ((cur & 0xFE000000L) != 0)
						throw new ipe67gc(446);
					cur = (cur << 7) + (x & 0x7F);
					maxPos--;

				} while ((x & 0x80) != 0);

				// At most 254 subidentifiers are accepted.
				if (acc == 255)
					throw new ipe67gc(446, ipe67d.a("MaxObjID value (" + 255 + ") has been reached."));

				parts[acc] = cur;
				acc++;

			}

			int[] parts2 = new int[(int)checked((uint)acc)];
			ipe67g.a(parts, 0, parts2, 0, acc);

			cur = parts2[1];
			// The first subidentifier holds two arcs. For example, 42 becomes 1.2.
			parts2[0] = cur / 40;
			parts2[1] = cur % 40;
			
			return parts2;
		}

		/// <summary>
		/// Gets an ASN.1 primitive null.
		/// </summary>
		internal void a()
		{ 
			p();
			
			if (packetLen != 0)
				throw new ipe67gc(446);
		}	
		
		/// <summary>
		/// Basic method to return the next code octet without consuming it.
		/// </summary>
		/// <returns>Code in an int, or -1 at the end of the data.</returns>
		internal int d()
		{
			try {
				return m();
			} catch (ipe67y) {
				return -1;
			}
		}

		internal void p()
		{
			val = h();
			// High tag numbers (low bits 0x1F) are rejected.
			if ((val & 0x1F) == 0x1F)
				throw new ipe67gc(305);

			b();
		}

		internal void b()
		{		
			int curOctet = h();

			// A tag and length of 00 00 is the end-of-contents marker. No length follows.
			packetTypeError = ((val & 0xDF) == 0 && (curOctet & 0xDF) == 0);
			if (packetTypeError)
				return;
		
			if ((curOctet & 0x80) > 0) { // More than one length octet
				curOctet = (byte) (curOctet & 0x7F);

				// A length byte of 0x80 marks indefinite length. More than 4 length octets are
				// rejected.
				if ((packetInfinite = (curOctet == 0)))
					return;

				if (curOctet > 4)
					throw new ipe67gc(446);
				
				packetLen = 0;
				for (int i = 0; i < curOctet; i++)
					packetLen = (packetLen << 8) | h();
			} else {
				packetInfinite = false;
				packetLen = curOctet;
			}


		}	

		/// <summary>
		/// Returns the byte at the current position without moving past it.
		/// </summary>
		/// <returns>A byte.</returns>
		internal int m()
		{
			int retVal;
			if (pos < maxInputDataLength)
				retVal = (binary[pos] & 0xFF);
			else
				throw new ipe67gc(447);

			return retVal;
		}

		internal int h()
		{
			int ret;
			if (pos < maxInputDataLength) {
				ret = binary[pos++] & 0xFF;
				return ret;
			}
			else
				throw new ipe67gc(447);
		}

		/// <summary>
		/// Converts an OID string to its int parts.
		/// </summary>
		/// <param name="code">The OID string.</param>
		/// <returns>An int[].</returns>
		internal static int [] a(ipe67d code)
		{ 
			int [] temp = new int [255];
			int j = 0;
			int begin = 0;
			int pos = 0;
			int newlen = code.d();
			
			while (pos < newlen) {
				begin = pos;
				// Any run of non-digits acts as a separator, so "1.2.3" and "1 2 3" give the same
				// parts.
				while (begin < newlen && !char.IsDigit(code.b(begin)))
					begin++;
				pos = begin;
				while (pos < newlen && char.IsDigit(code.b(pos)))
					pos++;
				if (begin == pos)
					continue;

				temp[j] = (int)long.Parse(code.a(begin, pos)); 
				j++;
			}

			int[] retValArr = new int [(int)checked((uint)j)];
			ipe67g.a(temp, 0, retValArr, 0, j);

			int[] ret = retValArr;
				
			return ret;

		}

		/// <summary>
		/// Sets the packet code used to wrap the encoded output.
		/// </summary>
		/// <param name="code">The packet code.</param>
		internal void b(int code)
		{
			packetCode = code;
		}

		/// <summary>
		/// Copies the encoded array into a byte array for to encode this structure.
		/// </summary>
		/// <param name="obs">A byte array with the encoding</param>
		internal void a(byte[] obs)
		{
			try {
				encodedOutput.a(obs);
			} catch (IOException ex) {
				throw new ipe67y(ex);
			}
		}

		/// <summary>
		/// Adds an OID given as a string to this structure.
		/// </summary>
		/// <param name="oid">The OID string.</param>
		/// <param name="code">Packet code.</param>
		internal void a(ipe67d oid, int code)
		{
			encodeObjectId(a(oid), 6);
		}

		/// <summary>
		/// Sets the Asn1Code.UNIVERSAL_SEQUENCE as the packet code to use to decode.
		/// </summary>
		internal void o()
		{
			packetCode = 48;
		}

		/// <summary>
		/// Adds an encoded int to this data structure.
		/// </summary>
		/// <param name="integerValue">The value.</param>
		/// <param name="code">Packet code.</param>
		internal void a(int integerValue, int code)
		{
			// Leading bytes that only repeat the sign are dropped. 127 gives 7F, 128 gives 00 80,
			// and -1 gives FF.
			uint mask = 0xFF800000; // only checks for three bytes
			int parts = 4;
			for (; ((integerValue & mask) == 0x00 || (integerValue & mask) == mask) && parts > 1; parts--, integerValue <<= 8) ;

			try {
				writeHeader(encodedOutput, code, parts);
			} catch (IOException ex) {
				throw new ipe67y(ex);
			}

			mask = 0xFF000000;
			while (parts > 0) {
				// The remaining bytes are written from the top byte, most significant first.
				encodedOutput.b((byte)((uint)(integerValue & (int)mask) >> 24));
				integerValue <<= 8;
				parts--;
			}
		}


		internal void b(byte[] octetString, int code)
		{
			if (octetString == null)
				throw new ipe67gc(445);

			try {
				writeHeader(encodedOutput, code, octetString.Length);
				encodedOutput.a(octetString);
			} catch (IOException ex) {
				throw new ipe67y(ex);
			}
		}


		internal void a(byte[] bits, int code)
		{
			if (bits == null || bits.Length == 0 || bits[0] > 7)
				throw new ipe67gc(445);

			b(bits, code);
		}

		/// <summary>
		/// Adds an empty element with the given packet code.
		/// </summary>
		/// <param name="code">Packet code.</param>
		internal void a(int code)
		{
			try {
				writeHeader(encodedOutput, code, 0);
			} catch (IOException ex) {
				throw new ipe67y(ex);
			}
		}

		private void encodeObjectId(int[] value, int code)
		{
			int i = value.Length;
			int o = 0;
			j2cs.ipe67h tempStream = new j2cs.ipe67h();
	
			if (i < 2) {
				tempStream.b(0);
				o++;
			}else{
				// The first two arcs share one subidentifier, 40*a+b. With fewer than two arcs, a
				// single 0 is written.
				tempStream.b((40*value[0]) + value[1]);
				o+=2;
			}

			while (o < i) {
				uint curOID = (uint)value[o++];
				if (curOID < 127) 
					tempStream.c(curOID);
				else {
					uint tmpMask = 0x7F;
					int position = 0;
					uint mask = 0x7F;
					int tmpPosition = 0;

					// This finds the highest nonzero 7-bit group. Each group except the last gets
					// the 0x80 continuation bit, so 840 becomes 86 48.
					while (mask != 0) {
						if ((curOID & mask) != 0) {
							tmpMask = mask;
							position = tmpPosition;
						}
						mask <<= 7;
						tmpPosition += 7;
					}
					while (tmpMask != 0x7F) {
						if (tmpMask == 0x1E00000)
							tmpMask = 0xFE00000; // the top group was cut short by the shift
						tempStream.c(((curOID & tmpMask) >> position) | 0x80);
						tmpMask >>= 7;
						position -= 7;
					}
					tempStream.c(curOID & tmpMask);
				}
			}
			byte[] value2 = tempStream.a();

			try {
				writeHeader(encodedOutput, code, value2.Length);
				encodedOutput.a(value2);
			} catch (IOException ex) {
				throw new ipe67y(ex);
			}
		}

		private static void writeHeader(ipe67l output, int code, int len) 
		{
			output.b(code);
			writeLength(output, len);
		}
	
		private static void writeLength(ipe67l output, int num)
		{
			// Below 128 the short form is used. Otherwise 0x80 plus the byte count comes first,
			// then big-endian bytes, so 300 becomes 82 01 2C.
			if (num < 0x80)
				output.b(num);
			else {
				int parts = 0;
				for (int i = 0; i < 4; i++)
					if ((num >> (8 * i)) != 0)
						parts = i + 1;
				
				output.b((parts | 0x80));
				for (int i = parts; i > 0; i--)
					output.c((long)((num >> (8 * (i - 1))) & 0xFF));
			}
		}

		internal byte[] f()
		{
			// A nonzero packet code wraps all added elements in one outer header. Zero returns the
			// elements as they are.
			if (packetCode != 0) {
				j2cs.ipe67h tmpStream = new j2cs.ipe67h();
 				try {
					writeHeader(tmpStream, packetCode, (int)encodedOutput.b());
					tmpStream.a(encodedOutput.a());
					return tmpStream.a();
				} catch (IOException ex) {
					throw new ipe67y(ex);
				}
			}
			return encodedOutput.a();
		}

	    /// <summary>
        /// packet type.
		/// </summary>
		int packetCode = 0;      
		/// <summary>
		/// Length of current packet i.e the length of the value field.
        /// </summary>
		int packetLen = 0; 
		/// <summary>
		/// Indicating whether packet is infinitely encoded.
        /// </summary>
		bool packetInfinite = false; 
		/// <summary>
		/// Indicating whether the content read by this decoder is infinitely encoded.
		/// </summary>
		bool parentInfinite = false;
		/// <summary>
		/// Max possible lenght of the current packet.
        /// </summary>
		int maxInputDataLength; 
		/// <summary>
		/// current cursor in the packet.
        /// </summary>
		int pos = 0;         
		/// <summary>
		/// Indicates that an end-of-contents marker was read.
        /// </summary>
		bool packetTypeError = false; 
		/// <summary>
		/// Parent decoder.
        /// </summary>
		ipe67eu parent1 = null;
		/// <summary>
		/// Stores the encoded structure.
		/// </summary>
		j2cs.ipe67h encodedOutput;
		/// <summary>
		/// Stream to hold the entire decoded object.
		/// </summary>
		byte[] binary;   

		int val = 0;
    }
}
