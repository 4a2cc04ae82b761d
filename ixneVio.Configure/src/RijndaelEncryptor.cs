#pragma warning disable 1591

namespace ixneVio.Configure
{
	/// <summary>
	/// Simple interface for using the RijndaelManaged Algorithm
	/// </summary>
	/// <remarks>
	/// RijndaelManager is a nice, useful and forall encryption algorithm provided by the System.Security.Cryptography assembly.
	/// This class wraps it up into an simple, easy to use encryptor
	/// NOTE: Do not forget that each Client should have the same key and InitialisationVector values, otherwise the decryption on Client side
	/// won't be possible
	/// NOTE2: Texts encrypted with this class will results in non-ASCII chars within the encrypted text
	/// </remarks>
	public class RijndaelEncryptor
	{
		/// <summary>
		/// Our RijndaelManaged Encryptor
		/// </summary>
		private System.Security.Cryptography.SymmetricAlgorithm _encryptor = new System.Security.Cryptography.RijndaelManaged();

		/// <summary>
		/// Our Encoding
		/// </summary>
		private System.Text.Encoding stringEncoding = System.Text.Encoding.GetEncoding("windows-1252");

		/// <summary>
		/// Constructor
		/// </summary>
		public RijndaelEncryptor()
		{
			// Both values go through the property setters, so the length and 8-bit checks run here
			// too: 32 chars give a 256-bit key and 16 chars a 128-bit IV.
			Key = "KEY_PLACEHOLDER_0123456789ABCDEF";
			InitializationVector = "IV_PLACEHOLDER_0";
		}

		/// <summary>
		/// The key (as string) that should be used for Encryption/Decryption.
		/// </summary>
		/// <remarks>
		/// <para><br>The key must be 128, 192 or 256 bit long (that is 16, 24, 32 chars long).</br><br>The key contain more bits than required, the other bits are just ignored.</br></para>
		/// <para>
		/// On somekind of derived encryption algorithms, that are called "weak key", there are also some further requirements (number of bits set, etc.).<br/>
		/// To be save from this, just use the keys from System.Security.Cryptography.* *.GetValidKeys()
		/// </para>
		/// </remarks>
		public string Key
		{
			// ISO-8859-1 maps each byte 0-255 to the char with the same code, so this string fed
			// back to the setter yields the same key bytes.
			get
			{
				// Since the symmetric algorithm expects byte-arrays (8 bit), but only 256 possible chars, we return the key as string
				return System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(_encryptor.Key);
			}
			set
			{
				#region check arguments
                // Each char becomes one byte, so 16, 24 or 32 chars give 128, 192 or 256 bits.
                if (!_encryptor.ValidKeySize(value.Length * 8))
				{
					string errorMessage = null;
					for (int i=0 ; i < _encryptor.LegalKeySizes.Length ; i++)
					{
						if (errorMessage!=null)
							errorMessage+=", ";
						errorMessage += _encryptor.LegalKeySizes[i].MinSize + ", " + _encryptor.LegalKeySizes[i].MaxSize;
					}
				}

				for (int i=0; i < value.Length; i++)
				{
					// Chars above 0xFF have no single-byte form in ISO-8859-1 and would not
					// round-trip, so they are rejected before the key is set.
					if (value[i] > 255)
						throw new System.Security.Cryptography.CryptographicException("Der übergebene Schlüssel enthält mindestens ein Unicode-Zeichen, das größer ist als 0x00FF (255): " + value[i] + " (" + ((int)value[i]) + "). Unterstützt werden lediglich 8-Bit-Unicode-Zeichen");		
				}
				#endregion

				// Since the symmetric algorithm expects byte-arrays (8 bit), but only 256 possible chars, we use our own encoding
				_encryptor.Key = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(value);
			}
		}

		/// <summary>
		/// The initialization vector (as string) that should be used for Encryption/Decryption.
		/// </summary>
		/// <remarks>
		/// The initialization vector must be 128 bit long (that is 16 chars long).
		/// </remarks>
		public string InitializationVector
		{
			get
			{
				// Since the symmetric algorithm expects byte-arrays, but only 256 possible chars, we return the key as string
				return System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(_encryptor.IV);
			}
			// The check demands exactly BlockSize bits, not a multiple of it; with the default
			// 128-bit block only 16 chars pass.
			set
			{
				#region check arguments
				// Rijndael IS using a BlockSize of 128 bit (that is 16 Chars). We therefore assume, that the
				// length of the IV must be dividable to 128 (which needs (n*128/8) chars)
				if ((value.Length * 8) != _encryptor.BlockSize)
					throw new System.Security.Cryptography.CryptographicException("Der übergebene Initialisierungsvektor ist mit " + (value.Length * 8) + " Bit für den Rijndael-Algorithmus ungültig. Die Länge des Initialisierungsvektors muss durch die Blockgröße (aktuell " + _encryptor.BlockSize + ") ohne Rest teilbar sein");

				// Same 8-bit rule as for the key, for the same reason.
				for (int i=0; i < value.Length; i++)
				{
					if (value[i] > 255)
						throw new System.Security.Cryptography.CryptographicException("Der übergebene Initialisierungsvektor enthält mindestens ein Unicode-Zeichen, das größer ist als 0x00FF (255): " + value[i] + " (" + ((int)value[i]) + "). Unterstützt werden lediglich 8-Bit-Unicode-Zeichen");		
				}
				#endregion

				// Since the symmetric algorithm expects byte-arrays, but only 256 possible chars, we use our own encoding
				_encryptor.IV = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(value);
			}
		}

		/// <summary>
		/// Encrypts the given Source text
		/// </summary>
		/// <param name="source">The text to encrypt</param>
		/// <returns>The encrypted text</returns>
		public string Encrypt(string source)
		{
			// Setup Streams
			System.IO.MemoryStream sourceStream = new System.IO.MemoryStream(this.stringEncoding.GetBytes(source));
			System.IO.MemoryStream destStream = new System.IO.MemoryStream();

			// Reset Positions
			sourceStream.Position = 0;

			// Encrypt
			this.Encrypt(sourceStream,destStream);

			// Get the Result
			destStream.Position = 0;
			byte[] result = destStream.ToArray();	

			// Close the streams
			sourceStream.Close();
			destStream.Close();

			// Return encrypt Text
			return this.stringEncoding.GetString(result);
		}

		/// <summary>
		/// Encrypts a given sourceStream into the destStream
		/// </summary>
		/// <param name="sourceStream">The source stream</param>
		/// <param name="destStream">The destination stream</param>
		public void Encrypt(System.IO.Stream sourceStream, System.IO.Stream destStream)
		{
			// Setup CryptoStream
			System.Security.Cryptography.CryptoStream encryptStream = new System.Security.Cryptography.CryptoStream(destStream,this._encryptor.CreateEncryptor(),System.Security.Cryptography.CryptoStreamMode.Write);

			// Read the Source and Write into Encryptor
			int byteCount = 0;
			byte[] blockBuffer = new byte[1024];
			// The 1024-byte buffer needs no block alignment, since CryptoStream holds partial
			// blocks until FlushFinalBlock pads the last one; with the default PKCS7 padding 5
			// bytes encrypt to 16 and 16 bytes to 32. The CryptoStream is never closed, so
			// destStream stays open for the caller.
			while (true) 
			{
				// Read into Buffer
				byteCount = sourceStream.Read(blockBuffer, 0, 1024);

				// Write Into Encryptor
				encryptStream.Write(blockBuffer,0,byteCount);

				// break if we reached the end of the Source
				if (byteCount <= 0)
					break;
			}

			// Flush the Encryptor
			encryptStream.FlushFinalBlock();
		}
		/// <summary>
		/// Decrypts the given source 
		/// </summary>
		/// <param name="source">The source to decrypt</param>
		/// <returns>The decrypted Text</returns>
		public string Decrypt(string source)
		{
			// Any failure, including a wrong key, bad padding or a null source, returns null
			// instead of throwing, so callers must test for null.
			try
			{
				// Setup Streams
				System.IO.MemoryStream sourceStream = new System.IO.MemoryStream(this.stringEncoding.GetBytes(source));
				System.IO.MemoryStream destStream = new System.IO.MemoryStream();
			
				// Decrypt
				this.Decrypt(sourceStream,destStream);
			
				// Get Result
				destStream.Position = 0;
				byte[] result = destStream.ToArray();	
				
				// Close the streams
				sourceStream.Close();
				destStream.Close();

				// Return Result
				return this.stringEncoding.GetString(result);
			}
			catch 
			{
				// There was an Error, the recalculated Key was wrong
				return null;
			}
		}
		/// <summary>
		/// Decrypts a source stream into the destination Stream
		/// </summary>
		/// <param name="sourceStream">The SourceStream</param>
		/// <param name="destStream">The Destination Stream</param>
		public void Decrypt(System.IO.Stream sourceStream, System.IO.Stream destStream)
		{
			// Setup Decryptstream
			System.Security.Cryptography.CryptoStream decryptStream = new System.Security.Cryptography.CryptoStream(sourceStream, this._encryptor.CreateDecryptor(),System.Security.Cryptography.CryptoStreamMode.Read);
			// Read the Source and Write into Encryptor
			int byteCount = 0;
			byte[] blockBuffer = new byte[1024];
			// Read returns 0 only once the source is exhausted and the padding has been stripped;
			// a mismatched key or IV usually throws here. The zero-length Write on the last pass
			// writes nothing.
			while (true) 
			{
				// Read into Buffer
				byteCount = decryptStream.Read(blockBuffer, 0, 1024);
                destStream.Write(blockBuffer, 0, byteCount);
				// break if we reached the end of the Source
				if (byteCount <= 0)
					break;
			}
		}
	}
}

#pragma warning restore 1591
