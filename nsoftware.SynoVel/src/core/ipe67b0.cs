/*
 * Binds Windows SSPI, CryptoAPI and certificate-store functions through P/Invoke. Each SSPI call
 * is routed to either the schannel.dll ANSI export or the security.dll export, chosen by the
 * static isWin9x flag. The class also parses an exported key blob into an ipe67gk. It opens
 * certificate stores by name in the user or machine location, from a file, or from raw bytes. Each
 * instance keeps one current store handle in currentStore, which a(IntPtr, bool) replaces and the
 * finalizer clears.
 */
using System;
using System.Runtime.InteropServices;

namespace nsoftware.core {
internal partial class ipe67b0 {
	/// <summary>
	/// Callback type passed to CertEnumSystemStore below; the native side invokes it for the system
	/// stores it enumerates.
	/// </summary>
	internal delegate bool eb (IntPtr systemStore, uint flags, IntPtr storeInfo, IntPtr reserved, IntPtr arg);
	internal unsafe delegate ipe67cc* ec (void *context, uint flags, ipe67d8* info, IntPtr reserved);

    /// <summary>
    /// Each SSPI function is declared twice: against schannel.dll with ANSI strings, used when
    /// isWin9x is true, and against security.dll, used otherwise; the wrapper methods further down
    /// pick between the two so callers go through one method.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("schannel.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi )]
    internal static extern unsafe int AcquireCredentialsHandleA(String principal, String package, int credentialUse, void *logonId, ipe67dt *authData, uint getKeyFunction, 
                                             uint getKeyArgument, ref ulong credential, void *expiry);

    /// <summary>
    /// CharSet.Auto marshals strings as Unicode on NT-family Windows, which is the only case in
    /// which this variant is selected.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("security.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern unsafe int AcquireCredentialsHandleW(String principal, String package, int credentialUse, void *logonId, ipe67dt *authData, uint getKeyFunction, 
                                             uint getKeyArgument, ref ulong credential, void *expiry);

    [System.Runtime.InteropServices.DllImport("schannel.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
    internal static extern unsafe int InitializeSecurityContextA(ref ulong credential, ulong *context, String targetName, uint contextRequirements, 
                                     uint reserved1, uint targetDataRepresentation, ipe67fs *input, uint reserved2, ref ulong newContext, ipe67fs *output, ref uint contextAttributes, 
                                     ref ulong expiry);

    [System.Runtime.InteropServices.DllImport("security.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern unsafe int InitializeSecurityContextW(ref ulong credential, ulong *context, String targetName, uint contextRequirements, 
                                     uint reserved1, uint targetDataRepresentation, ipe67fs *input, uint reserved2, ref ulong newContext, ipe67fs *output, ref uint contextAttributes, 
                                     ref ulong expiry);

    [System.Runtime.InteropServices.DllImport("schannel.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
    internal static extern unsafe int AcceptSecurityContext(ref ulong credential, ulong *context, ipe67fs *input, uint contextRequirements, 
                                 uint targetDataRepresentation, ref ulong newContext, ipe67fs *output, ref uint contextAttributes, ref ulong expiry);

    /// <summary>
    /// These 9X/NT pairs bind the same native export name in the two DLLs through EntryPoint, so
    /// only the C# names differ.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="DeleteSecurityContext")]
    internal static extern int DeleteSecurityContext9X(ref ulong context);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="DeleteSecurityContext")]
    internal static extern int DeleteSecurityContextNT(ref ulong context);

    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="FreeContextBuffer")]
    internal static extern unsafe int FreeContextBuffer9X(void *buffer);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="FreeContextBuffer")]
    internal static extern unsafe int FreeContextBufferNT(void *buffer);

    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="QueryContextAttributes")]
    internal static extern unsafe int QueryContextAttributes9X(ref ulong context, uint attribute, void *buffer);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="QueryContextAttributes")]
    internal static extern unsafe int QueryContextAttributesNT(ref ulong context, uint attribute, void *buffer);

    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="FreeCredentialsHandle")]
    internal static extern int FreeCredentialsHandle9X(ref ulong credential);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="FreeCredentialsHandle")]
    internal static extern int FreeCredentialsHandleNT(ref ulong credential);

    /// <summary>
    /// On the schannel.dll side decryption and encryption bind to the exports UnsealMessage and
    /// SealMessage, while the security.dll side uses DecryptMessage and EncryptMessage; the
    /// wrappers below hide the difference.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="UnsealMessage")]
    internal static extern unsafe int DecryptMessage9X(ref ulong context, void *message, uint sequenceNumber, int *qualityOfProtection);

    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="SealMessage")]
    internal static extern unsafe int EncryptMessage9X(ref ulong context, uint qualityOfProtection, void *message, uint sequenceNumber);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="DecryptMessage")]
    internal static extern unsafe int DecryptMessageNT(ref ulong context, void *message, uint sequenceNumber, int *qualityOfProtection);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="EncryptMessage")]
    internal static extern unsafe int EncryptMessageNT(ref ulong context, uint qualityOfProtection, void *message, uint sequenceNumber);

    [System.Runtime.InteropServices.DllImport("schannel.dll", EntryPoint="ApplyControlToken")]
    internal static extern int ApplyControlToken9X(ref ulong context, ref ipe67fs input);

    [System.Runtime.InteropServices.DllImport("security.dll", EntryPoint="ApplyControlToken")]
    internal static extern int ApplyControlTokenNT(ref ulong context, ref ipe67fs input);


    /// <summary>
    /// From here on the crypt32.dll and advapi32.dll functions have a single declaration with no
    /// platform switch, except CryptAcquireContext, which again has A and W forms.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern IntPtr CertDuplicateCertificateContext( IntPtr certContext );

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern int CertFreeCertificateContext( IntPtr certContext );

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CertCloseStore( IntPtr store, int flags );

    /// <summary>
    /// With CharSet.Unicode the buffer holds UTF-16 characters, so bufferLength counts characters
    /// rather than bytes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("crypt32.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal static extern unsafe int CertNameToStr( int encodingType, ref ipe67eh name, uint stringType, char *buffer, int bufferLength );

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern IntPtr CertFindCertificateInStore( IntPtr store, int encodingType, int findFlags, int findType, IntPtr findPara, IntPtr previousContext );

    [System.Runtime.InteropServices.DllImport("crypt32.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal static extern bool CertStrToName( int encodingType, String x500Name, int stringType, IntPtr reserved, IntPtr encoded, ref int encodedLength, 
                   IntPtr error );

    [System.Runtime.InteropServices.DllImport("crypt32.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal static extern unsafe IntPtr CertOpenStore( int storeProvider, int encodingType, IntPtr cryptProvider, int flags, void *para);

    [System.Runtime.InteropServices.DllImport("crypt32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern unsafe IntPtr PFXImportCertStore(void *pfx, String password, uint flags);

    [System.Runtime.InteropServices.DllImport("crypt32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern unsafe bool PFXExportCertStore(IntPtr store, void *pfx, String password, uint flags);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CertVerifyCertificateChainPolicy(void *policyOid, void *chainContext, void *policyPara, void *policyStatus);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CertDeleteCertificateFromStore(IntPtr certContext);

    /// <summary>
    /// chainContext receives a chain pointer that has to be released later with
    /// CertFreeCertificateChain.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe int CertGetCertificateChain(IntPtr chainEngine, ipe67cc *certContext, IntPtr time, void *additionalStore, void *chainPara, 
                   int flags, IntPtr reserved, ref ipe67cm *chainContext);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern void CertFreeCertificateChain(IntPtr chainContext);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CertEnumSystemStore(int flags, IntPtr storeLocationPara, IntPtr arg, eb callback);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern int CertGetPublicKeyLength(int encodingType, IntPtr publicKey);
    
    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CertGetIntendedKeyUsage(int encodingType, IntPtr certInfo, ref short keyUsage, int keyUsageLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe IntPtr CertCreateCertificateContext(int encodingType, void *encoded, int encodedLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CertGetCertificateContextProperty(IntPtr certContext, int propertyId, IntPtr data, ref int dataLength);

    /// <summary>
    /// Binds the same export as the declaration above but types the data buffer as an ipe67af
    /// pointer, so a struct can be passed directly instead of an IntPtr.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("crypt32.dll", EntryPoint="CertGetCertificateContextProperty")]
    internal static extern unsafe bool CertGetCertificateContextProperty2Hack(IntPtr certContext, int propertyId, ipe67af *data, ref int dataLength);

    [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
    internal static extern bool CryptAcquireContextA(ref IntPtr provider, String container, String providerName, uint providerType, uint flags);

    [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern bool CryptAcquireContextW(ref IntPtr provider, String container, String providerName, uint providerType, uint flags);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    internal static extern bool CryptReleaseContext(IntPtr provider, uint flags);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    internal static extern bool CryptGenKey(IntPtr provider, int algorithmId, uint flags, ref IntPtr key);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    internal static extern bool CryptDestroyKey(IntPtr key);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptAcquireCertificatePrivateKey(ipe67cc *certContext, int flags, void *reserved, ref IntPtr provider, 
                                     ref int keySpec, ref bool callerFreeProvider);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    internal static extern bool CryptGetUserKey(IntPtr provider, int keySpec, ref IntPtr key);

    /// <summary>
    /// data is passed as ref byte, so a caller passes the first element of an array; dataLength is
    /// in bytes and receives the length written.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    internal static extern bool CryptExportKey(IntPtr key, IntPtr exportKey, int blobType, int flags, ref byte data, ref int dataLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptExportPublicKeyInfo(IntPtr provider, int keySpec, int encodingType, ipe67cb *info, ref int infoLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptEncryptMessage(void *encryptPara, int recipientCount, ipe67cc **recipients, byte *toBeEncrypted, int toBeEncryptedLength, byte *encrypted, int *encryptedLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptDecryptMessage(void *decryptPara, byte *encrypted, int encryptedLength, byte *decrypted, int *decryptedLength, int **exchangeCert);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptSignMessage(void *signPara, bool detached, int toBeSignedCount, byte **toBeSigned, int *toBeSignedLengths, byte *signedBlob, int *signedBlobLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptSignAndEncodeCertificate(IntPtr provider, int keySpec, int encodingType, int structType, 
                                        void *structInfo, ipe67e4 *signatureAlgorithm, IntPtr hashAuxInfo, byte *encoded, ref int encodedLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern bool CryptDecodeObject(int encodingType, int structType, byte[] encoded, int encodedLength, int flags, byte[] structInfo, ref int structInfoLength);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe ipe67i *CryptFindOIDInfo(uint keyType, byte[] key, int groupId);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    public static extern bool CryptGetProvParam(IntPtr provider, uint parameter, byte[] data, ref int dataLength, uint flags);

    [System.Runtime.InteropServices.DllImport("advapi32.dll")]
    public static extern bool CryptGetKeyParam(IntPtr key, uint parameter, byte[] data, ref int dataLength, uint flags);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CertAddEncodedCertificateToStore(IntPtr store, int encodingType, byte *encoded, int encodedLength, int addDisposition, 
                       ref ipe67cc *certContext);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CertAddCertificateContextToStore(IntPtr store, ipe67cc *certContext, int addDisposition, ref ipe67cc *storeContext);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CertSetCertificateContextProperty(ipe67cc *certContext, int propertyId, int flags, void *data);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptVerifyMessageSignature(ref ipe67fb verifyPara, uint signerIndex, void *signedBlob, int signedBlobLength, 
                                      byte *decoded, int *decodedLength, ipe67cc **signerCert);

    [System.Runtime.InteropServices.DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptVerifyDetachedMessageSignature(ref ipe67fb verifyPara, uint signerIndex, byte *detachedSignature, int detachedSignatureLength, 
                                              uint toBeSignedCount, byte **toBeSigned, int *toBeSignedLengths, ipe67cc **signerCert);

	/// <summary>
	/// True on every platform other than Win32NT, not only on Windows 9x; it is computed once at
	/// type initialisation and decides the DLL for every wrapper below.
	/// </summary>
	private static bool isWin9x = System.Environment.OSVersion.Platform != System.PlatformID.Win32NT;

	/// <summary>
	/// Forwards to the ANSI schannel.dll or the security.dll export according to isWin9x and
	/// returns the native status unchanged; credential receives the new handle, which b(ref ulong)
	/// later frees through the same DLL.
	/// </summary>
	internal virtual unsafe int a(String principal, String package, int credentialUse, void *logonId, ipe67dt *authData, uint getKeyFunction, uint getKeyArgument, ref ulong credential, void *expiry) {
		unsafe {
			int result = isWin9x == true ? AcquireCredentialsHandleA(principal, package, credentialUse, logonId, authData, getKeyFunction, getKeyArgument, ref credential, expiry) : AcquireCredentialsHandleW(principal, package, credentialUse, logonId, authData, getKeyFunction, getKeyArgument, ref credential, expiry);
			return result;
		}
	}

	/// <summary>
	/// Frees a credential handle obtained through a(...) above, using the same isWin9x choice, so a
	/// handle is released by the library family that issued it.
	/// </summary>
	internal virtual int b(ref ulong credential) {
		int result = isWin9x == true ? FreeCredentialsHandle9X(ref credential) : FreeCredentialsHandleNT(ref credential);
		return result;
	}

	/// <summary>
	/// context may be null on the first call of a handshake; newContext, output and
	/// contextAttributes receive the results, and the status code is returned for the caller to
	/// interpret.
	/// </summary>
	internal virtual unsafe int a(ref ulong credential, ulong *context, String targetName, uint contextRequirements, uint reserved1, uint targetDataRepresentation, ipe67fs *input, uint reserved2, ref ulong newContext, ipe67fs *output, ref uint contextAttributes, ref ulong expiry) {
		unsafe {
			int result = isWin9x == true ? InitializeSecurityContextA(ref credential, context, targetName, contextRequirements, reserved1, targetDataRepresentation, input, reserved2, ref newContext, output, ref contextAttributes, ref expiry) : InitializeSecurityContextW(ref credential, context, targetName, contextRequirements, reserved1, targetDataRepresentation, input, reserved2, ref newContext, output, ref contextAttributes, ref expiry);
			return result;
		}
	}

	/// <summary>
	/// Releases a buffer allocated by the security package, such as an output token, through the
	/// same DLL that produced it.
	/// </summary>
	internal virtual unsafe int a(void *buffer) {
		unsafe {
			int result = isWin9x == true ? FreeContextBuffer9X(buffer) : FreeContextBufferNT(buffer);
			return result;
		}
	}

	/// <summary>
	/// Deletes a security context handle; among the overloads named a it is told apart by its
	/// single ref ulong parameter.
	/// </summary>
	internal virtual int a(ref ulong context) {
		int result = isWin9x == true ? DeleteSecurityContext9X(ref context) : DeleteSecurityContextNT(ref context);
		return result;
	}

	/// <summary>
	/// attribute selects what the package writes into buffer, so the caller has to supply a buffer
	/// large enough for that attribute.
	/// </summary>
	internal virtual unsafe int a(ref ulong context, uint attribute, void *buffer) {
		unsafe {
			int result = isWin9x == true ? QueryContextAttributes9X(ref context, attribute, buffer) : QueryContextAttributesNT(ref context, attribute, buffer);
			return result;
		}
	}

	/// <summary>
	/// Decrypt wrapper: the message pointer comes second and qualityOfProtection is an out pointer,
	/// which is how this overload differs from the encrypt one below.
	/// </summary>
	internal virtual unsafe int a(ref ulong context, void *message, uint sequenceNumber, int *qualityOfProtection) {
		unsafe {
			int result = isWin9x == true ? DecryptMessage9X(ref context, message, sequenceNumber, qualityOfProtection) : DecryptMessageNT(ref context, message, sequenceNumber, qualityOfProtection);
			return result;
		}
	}

	/// <summary>
	/// Encrypt wrapper: qualityOfProtection is passed by value before the message, the reverse
	/// order of the decrypt overload.
	/// </summary>
	internal virtual unsafe int a(ref ulong context, uint qualityOfProtection, void *message, uint sequenceNumber) {
		unsafe {
			int result = isWin9x == true ? EncryptMessage9X(ref context, qualityOfProtection, message, sequenceNumber) : EncryptMessageNT(ref context, qualityOfProtection, message, sequenceNumber);
			return result;
		}
	}

	/// <summary>
	/// Unlike the other SSPI wrappers this one is not virtual, so a subclass cannot redirect it.
	/// </summary>
	internal int a(ref ulong context, ref ipe67fs input) {
		int result = isWin9x == true ? ApplyControlToken9X(ref context, ref input) : ApplyControlTokenNT(ref context, ref input);
		return result;
	}

	/// <summary>
	/// Static so it can be called without an instance, as ipe67be does; it returns false on failure
	/// and leaves reading the cause to the caller.
	/// </summary>
	internal static bool a(ref IntPtr provider, String container, String providerName, uint providerType, uint flags) {
		bool result = isWin9x == true ? CryptAcquireContextA(ref provider, container, providerName, providerType, flags) : CryptAcquireContextW(ref provider, container, providerName, providerType, flags);
		return result;
	}

	/// <summary>
	/// Copies blob into unmanaged memory and reads it in order into a new ipe67gk: two header
	/// structs first, then seven byte arrays whose lengths come from the header field key.b.b. With
	/// key.b.b = 1024, c and i get 1024/8 = 128 bytes each and d through h get 1024/16 = 64 bytes
	/// each, 576 bytes after the headers.
	/// </summary>
	internal static ipe67gk a(byte[] blob, int length) {
		ipe67gk key = new ipe67gk();

		// The HGlobal copy gives PtrToStructure and Marshal.Copy plain addresses to read from; the
		// buffer is freed once all fields are read.
		IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(length);
		System.Runtime.InteropServices.Marshal.Copy(blob, 0, buffer, length);
		long address = buffer.ToInt64();

		key.a = (ipe67bu)System.Runtime.InteropServices.Marshal.PtrToStructure(new IntPtr(address), typeof(ipe67bu));
		// Advancing by the marshalled size of each header makes the next read start right after
		// it, which relies on the struct layouts matching the blob.
		address += System.Runtime.InteropServices.Marshal.SizeOf(key.a);
		key.b = (ipe67bn)System.Runtime.InteropServices.Marshal.PtrToStructure(new IntPtr(address), typeof(ipe67bn));
		address += System.Runtime.InteropServices.Marshal.SizeOf(key.b);
		// Rejects the blob when the header's magic field differs from the expected constant,
		// before any variable-length field is read.
		if (key.b.a != 843141970) {
			throw new Exception("Corrupt RSA Key Blob.");
		}

		// The order of these seven reads follows the field order in the blob; reordering them
		// would put bytes into the wrong members.
		ReadBytes(ref address, ref key.c, key.b.b / 8);
		ReadBytes(ref address, ref key.d, key.b.b / 16);
		ReadBytes(ref address, ref key.e, key.b.b / 16);
		ReadBytes(ref address, ref key.f, key.b.b / 16);
		ReadBytes(ref address, ref key.g, key.b.b / 16);
		ReadBytes(ref address, ref key.h, key.b.b / 16);
		ReadBytes(ref address, ref key.i, key.b.b / 8);

		System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
		return key;
	}

	/// <summary>
	/// Allocates a new array of count bytes, copies them from address and advances address by count
	/// so successive calls walk the buffer; the checked cast throws OverflowException for a
	/// negative count.
	/// </summary>
	private static void ReadBytes(ref long address, ref byte[] target, int count) {
		target = new byte[checked((UInt32) count)];
		System.Runtime.InteropServices.Marshal.Copy(new IntPtr(address), target, 0, count);
		address = address + count;
	}

	/// <summary>
	/// Passes IntPtr.Zero with closePrevious true, so a non-zero currentStore is handed to a(...)
	/// and currentStore ends up zero.
	/// </summary>
	~ipe67b0() {
		a(IntPtr.Zero, true);
	}
	
	/// <summary>
	/// Reads the whole file into memory, closes it, and opens the contents as a store through the
	/// byte-array overload together with password.
	/// </summary>
	internal IntPtr a(String fileName, String password, bool readOnly) {

		IntPtr store;
		{
			byte[] data;
			System.IO.FileStream file = null;
			try {
				file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				// The checked conversion throws OverflowException rather than allocating a wrong
				// size when the file length is outside the UInt32 range.
				data = new byte[checked((UInt32) file.Length)];
				file.Read(data, 0, data.Length);
			} catch (System.IO.IOException ex) {
				// Only IOException, including FileNotFoundException, is converted, to ipe67x with
				// code 305 and the original message; other exceptions pass through unchanged.
				throw new ipe67x(305, j2cs.ipe67d.a(ex.Message));
			}
			finally {
				if (file != null) {
					// The close runs whether or not the read succeeded, and its own failures are
					// swallowed so they cannot replace the exception being thrown.
					try { file.Close(); } catch (Exception) {}
				}
			}

			store = (this).a(data, password, readOnly);
		}
		return store;
	}

	/// <summary>
	/// Opens a named store in the current user's location, read-only when requested. storeName is
	/// passed to the native call with a terminating null character appended.
	/// </summary>
	private unsafe IntPtr OpenUserStore(String storeName, bool readOnly) {
		IntPtr store;
		char [] name;
		name = (storeName + "\0").ToCharArray();
		unsafe{
		// fixed pins the array so the native call receives a pointer that stays valid for the
		// duration of the call.
		fixed ( char *namePointer = &name[0]){
		// Store provider 10 with the base flags 81920; 32768 is OR-ed in only when readOnly is
		// true, giving 81920 | 32768 = 114688.
		store = CertOpenStore(10, 0, IntPtr.Zero, 81920 | (readOnly == true ? 32768 : 0), namePointer);
		}
		}
		return store;
	}

	/// <summary>
	/// Same as OpenUserStore but opens the store in the machine location. The name is
	/// null-terminated in the same way.
	/// </summary>
	private unsafe IntPtr OpenMachineStore(String storeName, bool readOnly) {
		IntPtr store;
		char [] name;
		name = (storeName + "\0").ToCharArray();
		unsafe{
		fixed ( char *namePointer = &name[0]){
		// Differs from OpenUserStore only in the base flags 147456; with readOnly true the value
		// passed is 147456 | 32768 = 180224.
		store = CertOpenStore(10, 0, IntPtr.Zero, 147456 | (readOnly == true ? 32768 : 0), namePointer);
		}
		}
		return store;
	}

	/// <summary>
	/// storeType decides how storeData is read: for 0 and 1 it is converted through ipe67b5.b and
	/// j2cs.ipe67d.a into a store name opened in the user or machine location, for 2 into a file
	/// path that is read from disk, and for any other value the bytes themselves go to the
	/// byte-array overload. A null storeData returns IntPtr.Zero without opening anything. For
	/// example storeType 2 with the bytes of a path loads that file and opens its contents with
	/// password.
	/// </summary>
	internal IntPtr a(byte[] storeData, int storeType, String password, bool readOnly) {
		IntPtr store;
		if (storeData == null) {
			store = IntPtr.Zero;
		} else {
			switch (storeType){
			case 0:
				store = OpenUserStore(j2cs.ipe67d.a(ipe67b5.b(storeData)), readOnly);
				break;
			case 1:
				store = OpenMachineStore(j2cs.ipe67d.a(ipe67b5.b(storeData)), readOnly);
				break;
			case 2:
				store = a(j2cs.ipe67d.a(ipe67b5.b(storeData)), password, readOnly);
				break;
			default:
				store = a(storeData, password, readOnly);
				break;
			}
		}
		return store;
	}

	/// <summary>
	/// Closes store unless it is the handle held in currentStore, so a temporary store can be
	/// released without closing the one this instance keeps; the result of CertCloseStore is
	/// ignored.
	/// </summary>
	internal void b(IntPtr store) {
		if (store != currentStore) {
			CertCloseStore(store, 0);
		}
	}

	/// <summary>
	/// Makes store the current store; when closePrevious is true and a store is already held, the
	/// old handle goes to a(...) first, while with closePrevious false the old handle is simply
	/// overwritten and its release is left elsewhere.
	/// </summary>
	internal void a(IntPtr store, bool closePrevious) {
	if (closePrevious && currentStore != IntPtr.Zero) {
		a(currentStore);
	}
	currentStore = store;
}

	/// <summary>
	/// Converts storeData with f() and forwards to the byte-array overload below.
	/// </summary>
	internal void a(ipe67a0 certificate, j2cs.ipe67d storeData, ref String name, bool readOnly) {
		a(certificate, storeData.f(), ref name, readOnly);
	}

	/// <summary>
	/// Null or empty storeData or name makes the call return without doing anything. Otherwise the
	/// store type comes from certificate.aInt() and the password from certificate.a(). A zero store
	/// handle raises ipe67a8 with code 10271 before anything is passed on to a(certificate, store,
	/// ref name).
	/// </summary>
	internal void a(ipe67a0 certificate, byte[] storeData, ref String name, bool readOnly) {
		if (storeData == null || storeData.Length == 0 || name == null || name.Length == 0) {
			return;
		}
		IntPtr store = a(storeData, (int) certificate.aInt(), j2cs.ipe67d.a(certificate.a()), readOnly);
		if (store == IntPtr.Zero) {
			throw new ipe67a8(10271);
		}
		a(certificate, store, ref name);
	}

	/// <summary>
	/// The single store handle kept between calls; b(IntPtr) skips closing it, and a(IntPtr, bool)
	/// and the finalizer replace it.
	/// </summary>
	private IntPtr currentStore;
}
}
