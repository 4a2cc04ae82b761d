/*
 * Wraps a Windows CryptoAPI certificate context, held as the native pointer l, together with the
 * store name bytes (zf), store type (zg), password (zh) and subject (zi) used to pick it. Setting
 * the subject through c first passes null to the handle setter, then hands the store bytes and
 * subject to zp, which reads store type and password back through this object's ipe67a0 interface.
 * Property getters read l->d directly and fall back to pending local values such as zj, q or v
 * when no certificate is selected. Key-container, PFX-import and request-issuing methods call
 * CryptoAPI through ipe67b0 and release native handles in finally blocks. Listing methods append
 * text to the shared StringWriter zn and forward each item to the owner zo as an event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using JFileOutputStream = nsoftware.core.j2cs.ipe67c;
using JFileInputStream = nsoftware.core.j2cs.ipe67e;
using JString = nsoftware.core.j2cs.ipe67d;
namespace nsoftware.core
{
	// Implementation class for the CertMgr component.
	internal partial class ipe67f7 : ipe67d9, ipe67a0
	{
		#region ' Other Members
		// Constructors
		internal ipe67f7(Object owner, Object config) : base(config)
		{
			// The owner is kept only when it is an ipe67do; otherwise zo stays null and the
			// event-forwarding methods at the end of the class do nothing.
			if (owner is ipe67do)
				zo = (ipe67do)owner;

			// Bound to the overload of a whose signature matches ipe67b0.eb, which is the
			// store-enumeration callback further down.
			zd = new ipe67b0.eb(this.a);
			// Index 0 is blank so that a month number from 1 to 12 indexes its name directly.
			zq[0] = "";
			zq[1] = "Jan";
			zq[2] = "Feb";
			zq[3] = "Mar";
			zq[4] = "Apr";
			zq[5] = "May";
			zq[6] = "Jun";
			zq[7] = "Jul";
			zq[8] = "Aug";
			zq[9] = "Sep";
			zq[10] = "Oct";
			zq[11] = "Nov";
			zq[12] = "Dec";

			// Runs the reset routine last so that every certificate field starts from its default
			// value.
			this.a();
		}

		// Destructor
		internal override void d(bool disposing)
		{
			// Close the cert if it is open.
			f(JString.a((string)null));
			// Clears the subject; c also passes null to the handle setter before asking zp to
			// reselect.
			c((JString)null);
			// Drops the certificate handle before the base class disposes its own state.
			this.a((Object)null);
			base.d(disposing);
		}
		#endregion ' Other Members
		// Variables
		private int zb;
		/// <summary>
		/// The store callback keeps enumerating only while this is null.
		/// </summary>
		private ipe67y zc = null;
		/// <summary>
		/// Delegate for the store callback; changed only through the synchronized add and remove
		/// methods below.
		/// </summary>
		private ipe67b0.eb zd = null;
		private int ze;
		/// <summary>
		/// Native certificate context; null means no certificate is selected, and most getters
		/// return empty values in that case.
		/// </summary>
		internal unsafe ipe67cc* l;
		/// <summary>
		/// Owner that receives forwarded events; may be null.
		/// </summary>
		private ipe67do zo;
		private byte[] zr;

		/// <summary>
		/// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
		/// delegate.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void b(ipe67b0.eb handler)
		{
			zd += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void a(ipe67b0.eb handler)
		{
			zd -= handler;
		}

		/// <summary>
		/// Store name bytes, starting as "MY"; passed to zp whenever a certificate is selected or a
		/// store is opened.
		/// </summary>
		private byte[] zf = ipe67b5.b(JString.a("MY"));
		private int zg = 0;
		private string zh = "";
		/// <summary>
		/// Subject used to select the certificate; passed by ref to zp, which may rewrite it.
		/// </summary>
		private string zi = "";
		/// <summary>
		/// Serial number for a certificate not yet selected, stored after transformation by
		/// ipe67b5.a mode 8.
		/// </summary>
		private string zj = "";
		/// <summary>
		/// Cached public key blob text; filled lazily by a2 and emptied by the reset routine.
		/// </summary>
		private string j = "";
		private string k = "";
		/// <summary>
		/// Key spec used when generating keys; d accepts only 1 or 2.
		/// </summary>
		private int m = 1;
		private int n = 365;
		private int o = 1024;
		private string p = "Microsoft Base Cryptographic Provider v1.0";
		private string q = "";
		private string r = "";
		private string zk = "";
		private int zl = 0;
		/// <summary>
		/// Key length packed into the upper 16 bits of the CryptGenKey flags; reset to 1024.
		/// </summary>
		private int u = 1024;
		private string v = "";
		private byte[] w = ipe67d9.b;
		private byte[] x = ipe67d9.b;
		private byte[] zm = ipe67d9.b;
		/// <summary>
		/// Accumulates the text returned by the listing methods; ListKeyContainers replaces it with
		/// a fresh writer.
		/// </summary>
		private StringWriter zn = null;
		private ipe67b0 zp = new ipe67b0();
		// field: MonthNames
		private string[] zq = new string[13];

		#region ' Other Methods
		/// <summary>
		/// Copies length bytes from the native pointer into a managed array, then runs them through
		/// ipe67b5.a mode 8, the same transform used for the serial setter and the key blob.
		/// </summary>
		private unsafe string a(byte* data, int length)
		{
			byte[] bytes = new byte[length];

			int i;
			for (i = 0; i < length; i++)
			{
				bytes[i] = data[i];
			}
			string encoded = JString.a(ipe67b5.b(ipe67b5.a(8, bytes)));
			return encoded;
		}

		internal void f(JString value)
		{
			// A null value becomes ipe67d9.ef before conversion, so the store name is never set to
			// null through this path.
			b(ipe67b5.b((value == null) ? ipe67d9.ef : value));
		}

		internal void b(byte[] value)
		{
			// Stores the caller's array itself, so later changes to that array also change the
			// store name.
			zf = value;
		}

		internal void a(byte[] value, int offset, int length)
		{
			// Copies only the requested slice; an offset or length outside value makes Array.Copy
			// throw before the store name changes.
			byte[] part = new byte[length];
			Array.Copy(value, offset, part, 0, length);
			b(part);
		}

		internal byte[] ai()
		{
			// Returns the stored array itself, not a copy.
			byte[] value = zf;
			return value;
		}

		internal void c(JString value)
		{
			// The old handle is dropped before zp selects again, so a failed selection leaves no
			// stale certificate.
			this.a((Object)null);
			zi = JString.a((value == null) ? ipe67d9.ef : value);
			// zi is passed by ref because zp may rewrite the subject while selecting.
			zp.a((ipe67a0)this, zf, ref zi, false);
		}

		internal JString an()
		{
			JString value = JString.a(zi);
			return value;
		}

		// method: get_CertValidityTime
		internal int i()
		{
			int value = n;
			return value;
		}

		// method: set_CertValidityTime
		internal void b(int value)
		{
			n = value;
		}

		// method: get_CertKeyLength
		internal int @as()
		{
			int value = o;
			return value;
		}

		// method: set_CertKeyLength
		internal void c(int value)
		{
			o = value;
		}

		// method: get_CertKeyType
		internal int ak()
		{
			int value = m;
			return value;
		}

		// method: set_CertKeyType
		internal void d(int value)
		{
			if (value != 2 && value != 1)
			{
				// Any value other than 1 or 2 is rejected with error 202 and m keeps its old
				// value.
				throw new ipe67y(202, JString.a("KeyType must be either 1 or 2."));
			}
			m = value;
		}

		// method: get_CSP
		internal string a0()
		{
			string value = p;
			return value;
		}

		// method: set_CSP
		internal void b(string value)
		{
			p = value;
		}

		// method: get_CertBytes
		internal unsafe byte[] aw()
		{
			ipe67b3 buffer;
			if (l == null)
			{
				// Without a certificate the shared empty array is returned, so callers such as
				// SaveCert write nothing.
				return ipe67d9.b;
			}
			else
			{
				buffer = new ipe67b3();
				// Builds PEM text: the DER bytes from ao, encoded by ipe67b5.a mode 1, between
				// BEGIN and END CERTIFICATE lines with CRLF line ends.
				buffer.a(ipe67b5.b(JString.a("-----BEGIN CERTIFICATE-----\r\n")));
				buffer.e(ipe67b5.a(1, ao()));
				buffer.e(ipe67b5.b(JString.a("\r\n-----END CERTIFICATE-----\r\n")));
				return buffer.f();
			}
		}

		// method: get_CertBytesDER
		internal unsafe byte[] ao()
		{
			byte[] der;
			if (l == null)
			{
				return ipe67d9.b;
			}
			else
			{
				// l->c gives the encoded length and l->b the encoded bytes; the copy goes into a
				// new managed array.
				der = new byte[(int)l->c];
				fixed (byte* target = &der[0])
				{
					// RtlMoveMemory copies exactly der.Length bytes from the native buffer into
					// the pinned array.
					ipe67ce.RtlMoveMemory(target, l->b, der.Length);
				}
				return der;
			}
		}
		
		internal void b(byte[] value, int offset, int length)
		{
			// Copies the requested range and passes it to the byte-array overload of c, the one
			// LoadCertFile also uses.
			c(ipe67b5.d(value, offset, length));
		}

		// method: set_CertStoreType
		internal void a(int value)
		{
			zg = value;
		}

		// method: get_CertStoreType
		internal int ae()
		{
			// Routed through aa so that internal callers and zp's interface view read the same
			// field.
			int value = aa();
			return value;
		}

		// method: get_CertStoreType
		public int aa()
		{
			int value = zg;
			return value;
		}
		// method: get_CertStoreType
		int ipe67a0.aInt()
		{
			// Lets zp read the store type through the ipe67a0 interface.
			return this.aa();
		}

		// method: set_CertStorePassword
		internal void c(string value)
		{
			zh = value;
		}

		// method: get_CertStorePassword
		internal string ar()
		{
			// Converted from the JString form so internal callers and zp read the same password.
			string value = JString.a(av());
			return value;
		}

		// method: get_CertStorePassword
		public JString av()
		{
			JString value = JString.a(zh);
			return value;
		}
		// method: get_CertStorePassword
		JString ipe67a0.a()
		{
			// Lets zp read the store password through the ipe67a0 interface.
			return this.av();
		}

		// method: get_CertHandle
		internal Object s()
		{
			Object handle = aq();
			return handle;
		}

		// method: set_CertHandle
		internal void a(Object value)
		{
			b(value);
		}

		// method: get_CertHandle
		public unsafe Object aq()
		{
			// The pointer is boxed as an IntPtr, so a missing certificate comes back as
			// IntPtr.Zero inside a box.
			Object handle = (IntPtr)l;
			return handle;
		}

		// method: get_UserKeyExists
		internal unsafe bool ap()
		{
			// No context or no info block means there is no certificate to ask, so false.
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return false;

			int pcbData = 0;
			// Asks for the size of property 6 with a null buffer; only the size is used and the
			// call's own result is ignored.
			ipe67b0.CertGetCertificateContextProperty((IntPtr)l, 6, IntPtr.Zero, ref pcbData);
			// Any non-zero size counts as present.
			return pcbData > 0;
		}

		// method: get_CertPublicKeyBlob
		internal unsafe JString a2()
		{
			// Served from the cache when filled; the reset routine empties it.
			if (j.Length > 0)
			{
				return JString.a(j);
			}
			else if (l != null)
			{
				// Emptied before export, so if al throws the cache stays empty and the next call
				// retries.
				j = JString.a(ipe67d9.ef);

				byte[] keyBytes = al();
				if (keyBytes.Length > 0)
				{
					// The exported bytes pass through ipe67b5.a mode 8 before being converted to
					// text.
					keyBytes = ipe67b5.a(8, keyBytes);
					j = JString.a(ipe67b5.b(keyBytes));
				}
				return JString.a(j);
			}
			else
			{
				return ipe67d9.ef;
			}
		}

		/// <summary>
		/// Exports the key behind the certificate's private-key provider as a blob of type 7,
		/// throwing error 10144 with no certificate and a CryptoAPI error on any failed step.
		/// </summary>
		internal unsafe byte[] al()
		{
			if (l == null)
				throw new ipe67bf(10144);

			IntPtr hKey = IntPtr.Zero;
			bool pfCallerFreeProv = false;
			IntPtr hProv = IntPtr.Zero;
			int pdwKeySpec = 0;
			// The export writes into a fixed 2000-byte buffer and shrinks cbData to the bytes
			// actually written.
			int cbData = 2000;
			byte[] pbData = new byte[cbData];

			// Flag 1 is passed to CryptAcquireCertificatePrivateKey; the key spec it reports is
			// then used to fetch the user key.
			if (ipe67b0.CryptAcquireCertificatePrivateKey(l, 1, null, ref hProv, ref pdwKeySpec, ref pfCallerFreeProv) == false)
				throw new ipe67l(ipe67ce.GetLastError(), ipe67ce.a());

			if (ipe67b0.CryptGetUserKey(hProv, pdwKeySpec, ref hKey) == false)
				throw new ipe67l(ipe67ce.GetLastError(), ipe67ce.a());

			if (ipe67b0.CryptExportKey(hKey, IntPtr.Zero, 7, 0, ref pbData[0],
				ref cbData) == false)
				throw new ipe67l(ipe67ce.GetLastError(), ipe67ce.a());

			if (hKey != IntPtr.Zero)
				ipe67b0.CryptDestroyKey(hKey);

			// Trims the buffer to cbData, the length the export reported.
			byte[] keyBytes = ipe67b5.d(pbData, 0, cbData);

			return keyBytes;
		}
		
		// method: get_CertPublicKey
		internal unsafe string c()
		{
			// Builds hex text from the public key bit string in info->h.
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return "";

			string hex = "";
			// info->h.b.a is the byte count and info->h.b.c the number of unused bits in the last
			// byte.
			int byteCount = info->h.b.a;

			int i;
			// Every byte except the last is written as two hex digits; bytes {0x30, 0x82} give
			// "30" before the last byte is handled.
			for (i = 0; i < byteCount - 1; i++)
			{
				int value = info->h.b.b[i];
				hex += value.ToString("X2");
			}
			int lastByte = info->h.b.b[byteCount - 1];
			int unusedBits;
			// The last byte is halved once per unused bit, so 0xF0 with 4 unused bits becomes
			// 0x0F.
			for (unusedBits = info->h.b.c; unusedBits > 0; unusedBits--)
			{
				lastByte /= 2;
			}
			return hex + lastByte.ToString("X2");
		}

		// method: get_CertPublicKeyAlgorithm
		internal unsafe string am()
		{
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return "";

			// Reads the algorithm OID as a null-terminated 8-bit string and maps it through the
			// name table; unlisted OIDs come back unchanged.
			string oid = new string((sbyte*)info->h.a.a);
			return a(oid);
		}
		
		// method: set_CertSerialNumber
		internal void d(string value)
		{
			// Null is treated as an empty serial.
			if (value == null)
				value = "";

			// The serial is transformed by ipe67b5.a mode 8 before storage, so af returns the
			// transformed text while no certificate is selected.
			zj = JString.a(ipe67b5.a(8, JString.a(value)));
		}

		// method: get_CertSerialNumber
		internal unsafe string af()
		{
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return (zj != null) ? zj : "";

			string hex = "";
			byte* serialBytes = (byte*)(void*)(IntPtr)info->b.b;
			int count = info->b.a;
			// Walks the serial bytes from last to first, so stored bytes {0x01, 0x02} give "0201".
			while (count > 0)
			{
				int value = serialBytes[--count];
				hex += value.ToString("X2");
			}
			return hex;
		}

		// method: get_CertSignatureAlgorithm
		internal unsafe string ax()
		{
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return v;

			return a(new string((sbyte*)info->c.a));
		}

		private static void a(int flag, string text, ref string result, ref int flags)
		{
			// When the bit is present it is appended once and cleared, so whatever remains after
			// all checks is unrecognised bits.
			if ((flags & flag) != 0)
			{
				flags &= ~flag;
				result += text;
			}
		}

		// method: get_CertUsage
		internal string z()
		{
			int flags = az();
			string usage = "";
			// Example: flags 0xA0 match 128 and 32 and give "Digital Signatures, Key Encryption"
			// after the trailing separator is removed.
			a(128, "Digital Signatures, ", ref usage, ref flags);
			a(64, "Key Authentication, ", ref usage, ref flags);
			a(32, "Key Encryption, ", ref usage, ref flags);
			a(16, "Data Encryption, ", ref usage, ref flags);
			a(8, "Key Agreement, ", ref usage, ref flags);
			a(4, "Certificate Signing, ", ref usage, ref flags);
			a(2, "Key Signing, ", ref usage, ref flags);

			// Bits not matched above are appended in eight-digit hex; flags 0x81 give "Digital
			// Signatures, Other Purposes: 00000001".
			if (flags != 0)
				usage = usage + "Other Purposes: " + flags.ToString("X8");

			// Removes the separator left by the last matched name.
			if (usage.EndsWith(", "))
				usage = usage.Substring(0, usage.Length - 2);

			return usage;
		}

		// method: get_CertUsageFlags
		internal unsafe int az()
		{
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return 0;

			short usage = (short)0;
			// l->a and the info block are passed with a buffer size of 1 byte, so only the first
			// byte of usage is written; if the call fails usage stays 0.
			ipe67b0.CertGetIntendedKeyUsage(l->a,
				(IntPtr)info, ref usage, 1);
			return usage;
		}

		// method: get_CertVersion
		internal unsafe string aj()
		{
			ipe67d8* info = (l == null) ? null : l->d;
			if (info == null)
				return (q != null) ? q : "";

			// The stored version is zero-based: 0 gives "V1", 2 gives "V3"; any other value is
			// returned as its number.
			switch (info->a)
			{
				case 0:
					return "V1";
				case 1:
					return "V2";
				case 2:
					return "V3";
				default:
					return info->a.ToString();
			}
		}

		/// <summary>
		/// Handles four named settings: setting.a() true means a read that returns the value as
		/// text, otherwise a write that returns ipe67d9.ef; any other name goes to the base class.
		/// </summary>
		protected internal override JString a(ipe67fo setting)
		{
			if (setting.a(JString.a("CertValidityTime")))
			{
				if (setting.a())
				{
					return JString.a(JString.a(ipe67d9.ef) + i());
				}
				else
				{
					b(setting.b());
					return ipe67d9.ef;
				}
			}
			else if (setting.a(JString.a("CertKeyLength")))
			{
				if (setting.a())
				{
					return JString.a(JString.a(ipe67d9.ef) + @as());
				}
				else
				{
					c(setting.b());
					return ipe67d9.ef;
				}
			}
			else if (setting.a(JString.a("CSP")))
			{
				if (setting.a())
				{
					return JString.a(a0());
				}
				else
				{
					b(JString.a(setting.c()));
					return ipe67d9.ef;
				}
			}
			else if (setting.a(JString.a("CertKeyType")))
			{
				if (setting.a())
				{
					return JString.a("" + ak());
				}
				else
				{
					// Goes through d, so a key type other than 1 or 2 throws here too.
					d(setting.b());
					return ipe67d9.ef;
				}
			}
			else
			{
				// Names not handled here are left to the base class.
				return base.a(setting);
			}
		}

		// method: LoadCertFile
		internal void b(JString path)
		{
			// Reads the whole file before touching the current certificate, so a failed read
			// leaves the previous state in place.
			JFileInputStream input = null;
			try
			{
				try
				{
					input = new JFileInputStream(JString.a(path));
					byte[] inputBytes = new byte[1024];

					ipe67b3 tmpCert = new ipe67b3();
					int count = 0;
					// Reads in 1024-byte chunks until the stream reports no more bytes.
					while ((count = input.b(inputBytes)) > 0)
					{
						tmpCert.a(inputBytes, 0, count);
					}
					// Resets the certificate fields only after the file has been fully read, then
					// loads the collected bytes.
					a1();
					c(tmpCert.f());
				}
				catch (ipe67y)
				{
					// A null stream means opening failed (303); otherwise the read failed (305).
					if (input == null)
						throw new ipe67x(303, JString.a("Can't open certificate file."));
					throw new ipe67x(305, JString.a("Can't read from certificate file."));
				}
			}
			finally
			{
				// The stream is closed whether reading succeeded or not.
				if (input != null)
					// File is open, close it
					input.c();
			}
		}

		// method: SaveCert
		internal void e(JString path)
		{
			JFileOutputStream output = null;
			try
			{
				try
				{
					output = new JFileOutputStream(JString.a(path));
					// Writes the PEM form from aw; with no certificate selected the file is
					// written empty.
					output.a(aw());
				}
				catch (ipe67y)
				{
					// A null stream means the file could not be opened (303); any later ipe67y
					// becomes error 305.
					if (output == null)
						throw new ipe67x(303, JString.a("Can't open certificate file."));
					throw new ipe67x(305, JString.a("Can't read from certificate file."));
				}
			}
			finally
			{
				// The stream is closed whether writing succeeded or not.
				if (output != null)
				{
					// File is open, close it
					output.c();
				}
			}
		}

		internal void a(JString value, int storeType)
		{
			// The two wrappers differ only in the bool they pass to the three-argument overload.
			this.a(value, storeType, true);
		}

		internal void b(JString value, int storeType)
		{
			this.a(value, storeType, false);
		}

		// method: DeleteCryptoAPICert
		internal unsafe void ah()
		{
			// Reload the cert in case it has been changed:
			zp.a((ipe67a0)this, ai(), ref zi, false);

			// Checks the boxed handle before any delete is tried.
			if (aq() == null)
				throw new ipe67a8(10272,
					JString.a("Please select a certificate first."));

			// CertDeleteCertificateFromStore takes the context from l and reports failure as error
			// 10287.
			if (ipe67b0.CertDeleteCertificateFromStore((IntPtr)l) == false)
			{
				throw new ipe67a8(10287, JString.a("Can't delete certificate."));
			}
			// The delete call releases the context, so the handle is cleared rather than left
			// pointing at it.
			b((Object)null);
		}

		// method: ImportPFXToStore
		internal unsafe void a(JString pfxData, string password, string subject)
		{
			// Store types 2 and 3 are refused as targets with error 10282.
			if (2 == ae() || 3 == ae())
			{
				string temp = "Cannot import certificates into a PFX store.";
				throw new ipe67bf(10282, JString.a(temp));
			}

			IntPtr hSysStore = IntPtr.Zero;
			IntPtr hPFXStore = IntPtr.Zero;
			ipe67cc* certToAdd = null;
			ipe67cc* addedCert = null;
			try
			{
				// Opens the target store from the current store name, type and password.
				if ((hSysStore = zp.a(ai(), ae(), ar(), false)) == IntPtr.Zero)
					throw new ipe67a8(10271, JString.a("Can't open certificate store."));

				byte[] pfxBytes = pfxData.f();

				// Opens the PFX bytes as a store of type 2 with the given password.
				if ((hPFXStore = zp.a(pfxBytes, 2, password, false)) == IntPtr.Zero)
					throw new ipe67a8(10271, JString.a("Can't open PFX store."));

				zp.a(IntPtr.Zero, false);

				// Selects, within the PFX store, the certificate matching subject; the selected
				// handle is read back through aq.
				zp.a((ipe67a0)this, hPFXStore, ref subject);

				void* handle = (void*)(IntPtr)aq();
				certToAdd = (ipe67cc*)handle;

				if (handle == null)
					throw new ipe67a8(10272, JString.a("The certificate could not be found."));

				// Copies the selected certificate into the target store with disposition 3;
				// failure raises error 10282.
				if (ipe67b0.CertAddCertificateContextToStore(hSysStore, certToAdd, 3, ref addedCert) == false)
				{
					throw new ipe67a8(10282, JString.a("Can't add certificate to store."));
				}
			}
			finally
			{
				// The context returned by the add is freed whether or not later steps failed.
				if (addedCert != null)
					// Don't care w/ return code
					ipe67b0.CertFreeCertificateContext((IntPtr)addedCert);
				if (hPFXStore != IntPtr.Zero)
					zp.a(IntPtr.Zero, true);
				// The target store is passed to zp.b even if opening it failed.
				zp.b(hSysStore);
			}
		}

		// method: CreateNewKeysetInCryptoAPI
		internal void g(JString containerName)
		{
			IntPtr hCSP = IntPtr.Zero;
			IntPtr hKey = IntPtr.Zero;
			try
			{
				// First tries to open an existing container with flags 0 and, if that fails, tries
				// again with flags 8; both use provider type 1 and the CSP name in p.
				if (ipe67b0.a(ref hCSP, JString.a(containerName), p, 1u, 0u) == false
					&& ipe67b0.a(ref hCSP, JString.a(containerName), p, 1u, 8u) == false)
				{
					string temp = string.Format("Could not create new keyset: {0}", nsoftware.Sys.Internal.Private.ipe67a.a());
					throw new ipe67a8(10221, JString.a(temp));
				}

				// Does the appropriate private/public pair already exist?
				if (ipe67b0.CryptGetUserKey(hCSP, m, ref hKey))
				{
					string temp = "Could not generate key: a key with that name already exists.";
					throw new ipe67a8(10221, JString.a(temp));
				}
				// The key length goes in the upper 16 bits and flag 1 in the low bits: u = 1024
				// gives 0x04000001.
				if (ipe67b0.CryptGenKey(hCSP, m, (uint)((u << 16) | 0x00000001), ref hKey) == false)
				{
					string temp = nsoftware.Sys.Internal.Private.ipe67a.a();
					throw new ipe67a8(10222, JString.a("Could not generate key: " + temp));
				}
			}
			finally
			{
				// Both the provider and any key handle are released even when an exception was
				// thrown.
				if (hCSP != IntPtr.Zero)
					ipe67b0.CryptReleaseContext(hCSP, 0u);

				if (hKey != IntPtr.Zero)
					ipe67b0.CryptDestroyKey(hKey);
			}
		}

		// method: DeleteCryptoAPIKeyset
		internal void d(JString containerName)
		{
			IntPtr hCSP = IntPtr.Zero;
			try
			{
				// Opens the container with flags 16; any failure is reported as error 10221.
				if (ipe67b0.a(ref hCSP, JString.a(containerName),
					p, 1u, 16u) == false)
				{
					throw new ipe67a8(10221,
						JString.a("Could not delete keyset."));
				}
			}
			finally
			{
				if (hCSP != IntPtr.Zero)
				{
					ipe67b0.CryptReleaseContext(hCSP, 0u);
				}
			}
		}

		// method: IssueCertFromRequest
		internal unsafe JString a(byte[] request, long serialNumber)
		{
			// Strips the "NEW CERTIFICATE REQUEST" armour to get the binary request.
			byte[] pkcs10Binary = ipe67b5.b(request, JString.a("NEW CERTIFICATE REQUEST"));
			int pDecodedLength = 2048;
			byte[] pDecoded = new byte[pDecodedLength];
			// Decodes the request as structure type 4 into a fixed 2048-byte buffer; failure
			// throws.
			if (ipe67b0.CryptDecodeObject(65537, 4, pkcs10Binary,
				pDecoded.Length, 0, pDecoded, ref pDecodedLength) == false)
			{
				throw new nsoftware.Sys.Internal.Private.ipe67b();
			}

			ipe67bh distRequest;
			fixed (byte* pDecodedPtr = &pDecoded[0])
			{
				// Copies the decoded header structure out of the buffer.
				distRequest = *((ipe67bh*)pDecodedPtr);
			}

			{
				// Builds certificate info from distRequest.b and the serial, then takes the public
				// key from the request into h, the field c() and am() read.
				ipe67d8 certInfo = this.a(distRequest.b, serialNumber);
				certInfo.h = distRequest.c;

				// Turns the info into encoded certificate bytes, which are then armoured with the
				// "CERTIFICATE" label.
				byte[] signedCert = this.a(certInfo);

				byte[] pemCert = ipe67b5.c(signedCert, JString.a("CERTIFICATE"));

				JString certString = ipe67b5.b(pemCert);
				return certString;
			}
		}

		// method: ListKeyContainers
		internal JString ac()
		{
			IntPtr hCSP = IntPtr.Zero;
			IntPtr hKey = IntPtr.Zero;
			uint dwFlags = 1u;
			int dwNameLen = 256;
			byte[] cbNameData = new byte[dwNameLen];
			// A fresh writer per call, so only this call's results are returned.
			zn = new StringWriter();
			string containerName;
			ipe67be tmpContainer;

			try
			{
				// Opens the CSP with no container name and flags 0xF0000000, only for enumerating
				// containers.
				if (ipe67b0.a(ref hCSP, (string)null, p, 1u, 4026531840u) == false)
				{
					throw new ipe67a8(10221,
						JString.a("Could not acquire CSP."));
				}

				containerName = "";

				// Enumerates container names with parameter 2; flag 1 on the first call starts the
				// enumeration.
				while (ipe67b0.CryptGetProvParam(hCSP, 2u, cbNameData,
					ref dwNameLen, dwFlags))
				{
					// After first time, turn off bit.
					dwFlags = 0u;

					// Strip the trailing null char
					containerName = this.a(cbNameData);

					// Each name is opened separately so that both key specs can be checked.
					tmpContainer = new ipe67be();

					try
					{
						tmpContainer.a(p, containerName, 0u);

						// Key specs 1 and 2 are each checked; for each one found,
						// ListContainerKeys writes a line and raises an event.
						if (ipe67b0.CryptGetUserKey(tmpContainer.b(), 1, ref hKey))
						{
							this.a(tmpContainer.b(), containerName, 1);
							if (hKey != IntPtr.Zero)
							{
								ipe67b0.CryptDestroyKey(hKey);
							}
						}
						if (ipe67b0.CryptGetUserKey(tmpContainer.b(), 2, ref hKey))
						{
							this.a(tmpContainer.b(), containerName, 2);
							if (hKey != IntPtr.Zero)
							{
								ipe67b0.CryptDestroyKey(hKey);
							}
						}
					}
					catch
					{
						// If the container cannot be opened, an event with key spec 0, no
						// algorithm and length 0 is raised, and nothing is written to zn.
						this.a(JString.a(containerName), 0, JString.a(""), 0);
					}

					// The call shrinks dwNameLen to the name just returned, so it is reset to the
					// full buffer size before the next call.
					dwNameLen = cbNameData.Length;
				}
			}
			finally
			{
				if (hCSP != IntPtr.Zero)
				{
					ipe67b0.CryptReleaseContext(hCSP, 0u);
				}
			}

			// Returns the tab-separated lines written by ListContainerKeys.
			return JString.a(zn.ToString());
		}

		// method: cleanup
		private string a(byte[] nameData)
		{
			byte[] source = nameData;
			int length;
			byte[] terminator = new byte[1];
			// The length is found by searching for a single zero byte, so the returned name stops
			// at the first terminator.
			length = ipe67b3.b(source, terminator);
			return JString.a(ipe67b5.b(nameData, 0, length));
		}

		// method: ListContainerKeys
		internal unsafe bool a(IntPtr hProv, string containerName, int keySpec)
		{
			ipe67b0.ipe67i* oidInfo = null;
			IntPtr hKey = IntPtr.Zero;
			int dwBufLen = 256;
			byte[] pBuf = new byte[dwBufLen];
			string strExpAlgOid = "";
			int dwKeySize = 0;
			// A failed key lookup leaves hKey zero, and the method then returns false without
			// writing anything.
			if (hProv != IntPtr.Zero && (ipe67b0.CryptGetUserKey(hProv, keySpec, ref hKey) == false))
			{
				hKey = IntPtr.Zero;
			}

			try
			{
				if (hKey != IntPtr.Zero)
				{
					dwBufLen = pBuf.Length;
					// Parameter 7 gives the key's algorithm id; CryptFindOIDInfo with key type 3
					// looks up its OID entry.
					if (ipe67b0.CryptGetKeyParam(hKey, 7u, pBuf,
						ref dwBufLen, 0u))
					{
						oidInfo = ipe67b0.CryptFindOIDInfo(3u, pBuf, 0);
						if (oidInfo != null)
						{
							// The OID text goes through the name table, which returns it unchanged
							// when not listed.
							strExpAlgOid = a(new string(oidInfo->b));
						}
					}

					dwBufLen = pBuf.Length;
					// Parameter 9 gives the key size, read as a 32-bit integer from the start of
					// the buffer.
					if (ipe67b0.CryptGetKeyParam(hKey, 9u, pBuf,
						ref dwBufLen, 0u))
					{
						dwKeySize = BitConverter.ToInt32(pBuf, 0);
					}

					// Writes one tab-separated line: container, key spec, algorithm, size, for
					// example "box\t1\tRSA_RSA\t2048".
					zn.Write("{0}\t", containerName);
					zn.Write("{0}\t", keySpec);
					zn.Write("{0}\t", strExpAlgOid);
					zn.WriteLine("{0}", dwKeySize);
					this.a(JString.a(containerName), keySpec, JString.a(strExpAlgOid), dwKeySize);
					return true;
				}
				return false;
			}
			finally
			{
				// The key fetched here is destroyed on every path.
				if (hKey != IntPtr.Zero)
				{
					ipe67b0.CryptDestroyKey(hKey);
				}
			}
		}

		// method: Reinit
		internal void a1()
		{
			this.a();
		}

		// method: Uninit_Cert
		private void a()
		{
			// Clears the certificate fields to defaults; the handle l and the store name zf are
			// not touched here.
			zb = 0;
			q = JString.a(ipe67d9.ef);

			ze = 65537;
			zi = JString.a(ipe67d9.ef);

			r = JString.a(ipe67d9.ef);
			w = ipe67d9.b;
			u = 1024;
			j = JString.a(ipe67d9.ef);
			k = JString.a(ipe67d9.ef);

			// Seeds a pending serial from the current tick count, transformed through d like any
			// set serial.
			d("" + DateTime.Now.Ticks);

			zk = JString.a(ipe67d9.ef);
			zl = 0;

			x = ipe67d9.b;
			zm = ipe67d9.b;
		}

		internal JString ag()
		{
			// The four list methods differ only in the mode passed to e; each returns what zn
			// holds afterwards.
			e(1);
			return JString.a(zn.ToString());
		}

		internal JString g()
		{
			e(4);
			return JString.a(zn.ToString());
		}

		internal JString e()
		{
			e(2);
			return JString.a(zn.ToString());
		}

		internal JString at()
		{
			e(3);
			return JString.a(zn.ToString());
		}

		// method: CertEnumSystemStoreCallBack
		private bool a(IntPtr pvSystemStore, uint dwFlags, IntPtr pStoreInfo, IntPtr pvReserved, IntPtr pvArg)
		{
			// The store name arrives as a UTF-16 string.
			string storeName = Marshal.PtrToStringUni(pvSystemStore);
			// In mode 4 the name is prefixed with "LOCAL_MACHINE\".
			if (zb == 4)
				storeName = "LOCAL_MACHINE\\"
					+ storeName;
			// Each name is written to zn and forwarded to the owner as an event.
			zn.WriteLine(storeName);
			h(JString.a(storeName));
			// A false return stops the enumeration; that happens once zc holds a value.
			bool keepGoing = (zc == null) ? true : false;

			return keepGoing;
		}
		#endregion ' Other Methods
		/// <summary>
		/// Exact string match against a fixed table: "1.2.840.113549.1.1.5" gives "RSA_SHA1RSA",
		/// and an unlisted OID such as "1.2.3" is returned unchanged.
		/// </summary>
		private static string a(string oid)
		{
			if (oid.Equals("1.2.840.113549"))
			{
				return "RSA";
			}
			else if (oid.Equals("1.2.840.113549.1"))
			{
				return "PKCS";
			}
			else if (oid.Equals("1.2.840.113549.2"))
			{
				return "RSA_HASH";
			}
			else if (oid.Equals("1.2.840.113549.3"))
			{
				return "RSA_ENCRYPT";
			}
			else if (oid.Equals("1.2.840.113549.1.1"))
			{
				return "PKCS_1";
			}
			else if (oid.Equals("1.2.840.113549.1.2"))
			{
				return "PKCS_2";
			}
			else if (oid.Equals("1.2.840.113549.1.3"))
			{
				return "PKCS_3";
			}
			else if (oid.Equals("1.2.840.113549.1.4"))
			{
				return "PKCS_4";
			}
			else if (oid.Equals("1.2.840.113549.1.5"))
			{
				return "PKCS_5";
			}
			else if (oid.Equals("1.2.840.113549.1.6"))
			{
				return "PKCS_6";
			}
			else if (oid.Equals("1.2.840.113549.1.7"))
			{
				return "PKCS_7";
			}
			else if (oid.Equals("1.2.840.113549.1.8"))
			{
				return "PKCS_8";
			}
			else if (oid.Equals("1.2.840.113549.1.9"))
			{
				return "PKCS_9";
			}
			else if (oid.Equals("1.2.840.113549.1.10"))
			{
				return "PKCS_10";
			}
			else if (oid.Equals("1.2.840.113549.1.12"))
			{
				return "PKCS_12";
			}
			else if (oid.Equals("1.2.840.113549.1.1.2"))
			{
				return "RSA_MD2";
			}
			else if (oid.Equals("1.2.840.113549.1.1.3"))
			{
				return "RSA_MD4";
			}
			else if (oid.Equals("1.2.840.113549.1.1.4"))
			{
				return "RSA_MD5";
			}
			else if (oid.Equals("1.2.840.113549.1.1.1"))
			{
				return "RSA_RSA";
			}
			else if (oid.Equals("1.2.840.113549.1.1.5"))
			{
				return "RSA_SHA1RSA";
			}
			else if (oid.Equals("1.2.840.113549.1.3.1"))
			{
				return "RSA_DH";
			}
			else if (oid.Equals("1.2.840.113549.1.7.1"))
			{
				return "RSA_data";
			}
			else if (oid.Equals("1.2.840.113549.1.7.2"))
			{
				return "RSA_signedData";
			}
			else if (oid.Equals("1.2.840.113549.1.7.3"))
			{
				return "RSA_envelopedData";
			}
			else if (oid.Equals("1.2.840.113549.1.7.4"))
			{
				return "RSA_signEnvData";
			}
			else if (oid.Equals("1.2.840.113549.1.7.5"))
			{
				return "RSA_digestedData";
			}
			else if (oid.Equals("1.2.840.113549.1.7.6"))
			{
				return "RSA_encryptedData";
			}
			else if (oid.Equals("1.2.840.113549.1.9.1"))
			{
				return "RSA_emailAddr";
			}
			else if (oid.Equals("1.2.840.113549.1.9.2"))
			{
				return "RSA_unstructName";
			}
			else if (oid.Equals("1.2.840.113549.1.9.3"))
			{
				return "RSA_contentType";
			}
			else if (oid.Equals("1.2.840.113549.1.9.4"))
			{
				return "RSA_messageDigest";
			}
			else if (oid.Equals("1.2.840.113549.1.9.5"))
			{
				return "RSA_signingTime";
			}
			else if (oid.Equals("1.2.840.113549.1.9.6"))
			{
				return "RSA_counterSign";
			}
			else if (oid.Equals("1.2.840.113549.1.9.7"))
			{
				return "RSA_challengePwd";
			}
			else if (oid.Equals("1.2.840.113549.1.9.8"))
			{
				return "RSA_unstructAddr";
			}
			else if (oid.Equals("1.2.840.113549.1.9.9"))
			{
				return "RSA_extCertAttrs";
			}
			else if (oid.Equals("1.2.840.113549.1.9.15"))
			{
				return "RSA_SMIMECapabilities";
			}
			else if (oid.Equals("1.2.840.113549.1.9.15.1"))
			{
				return "RSA_preferSignedData";
			}
			else if (oid.Equals("1.2.840.113549.3.2"))
			{
				return "RSA_RC2CBC";
			}
			else if (oid.Equals("1.2.840.113549.3.4"))
			{
				return "RSA_RC4";
			}
			else if (oid.Equals("1.2.840.113549.3.7"))
			{
				return "RSA_DES_EDE3_CBC";
			}
			else if (oid.Equals("1.2.840.113549.3.9"))
			{
				return "RSA_RC5_CBCPad";
			}
			else if (oid.Equals("1.2.840.10046"))
			{
				return "ANSI_x942";
			}
			else if (oid.Equals("1.2.840.10046.2.1"))
			{
				return "ANSI_x942_DH";
			}
			else if (oid.Equals("1.2.840.10040"))
			{
				return "X957";
			}
			else if (oid.Equals("1.2.840.10040.4.1"))
			{
				return "X957_DSA";
			}
			else if (oid.Equals("1.2.840.10040.4.3"))
			{
				return "DATA_STRUCTURE";
			}
			else if (oid.Equals("2.5"))
			{
				return "DS";
			}
			else if (oid.Equals("2.5.8"))
			{
				return "DSALG";
			}
			else if (oid.Equals("2.5.8.1"))
			{
				return "DSALG_CRPT";
			}
			else if (oid.Equals("2.5.8.2"))
			{
				return "DSALG_HASH";
			}
			else if (oid.Equals("2.5.8.3"))
			{
				return "DSALG_SIGN";
			}
			else if (oid.Equals("2.5.8.1.1"))
			{
				return "DSALG_RSA";
			}
			else if (oid.Equals("1.3.14"))
			{
				return "OIW";
			}
			else if (oid.Equals("1.3.14.3.2"))
			{
				return "OIWSEC";
			}
			else if (oid.Equals("1.3.14.3.2.2"))
			{
				return "OIWSEC_md4RSA";
			}
			else if (oid.Equals("1.3.14.3.2.3"))
			{
				return "OIWSEC_md5RSA";
			}
			else if (oid.Equals("1.3.14.3.2.4"))
			{
				return "OIWSEC_md4RSA2";
			}
			else if (oid.Equals("1.3.14.3.2.6"))
			{
				return "OIWSEC_desECB";
			}
			else if (oid.Equals("1.3.14.3.2.7"))
			{
				return "OIWSEC_desCBC";
			}
			else if (oid.Equals("1.3.14.3.2.8"))
			{
				return "OIWSEC_desOFB";
			}
			else if (oid.Equals("1.3.14.3.2.9"))
			{
				return "OIWSEC_desCFB";
			}
			else if (oid.Equals("1.3.14.3.2.10"))
			{
				return "OIWSEC_desMAC";
			}
			else if (oid.Equals("1.3.14.3.2.11"))
			{
				return "OIWSEC_rsaSign";
			}
			else if (oid.Equals("1.3.14.3.2.12"))
			{
				return "OIWSEC_dsa";
			}
			else if (oid.Equals("1.3.14.3.2.13"))
			{
				return "OIWSEC_shaDSA";
			}
			else if (oid.Equals("1.3.14.3.2.14"))
			{
				return "OIWSEC_mdc2RSA";
			}
			else if (oid.Equals("1.3.14.3.2.15"))
			{
				return "OIWSEC_shaRSA";
			}
			else if (oid.Equals("1.3.14.3.2.16"))
			{
				return "OIWSEC_dhCommMod";
			}
			else if (oid.Equals("1.3.14.3.2.17"))
			{
				return "OIWSEC_desEDE";
			}
			else if (oid.Equals("1.3.14.3.2.18"))
			{
				return "OIWSEC_sha";
			}
			else if (oid.Equals("1.3.14.3.2.19"))
			{
				return "OIWSEC_mdc2";
			}
			else if (oid.Equals("1.3.14.3.2.20"))
			{
				return "OIWSEC_dsaComm";
			}
			else if (oid.Equals("1.3.14.3.2.21"))
			{
				return "OIWSEC_dsaCommSHA";
			}
			else if (oid.Equals("1.3.14.3.2.22"))
			{
				return "OIWSEC_rsaXchg";
			}
			else if (oid.Equals("1.3.14.3.2.23"))
			{
				return "OIWSEC_keyHashSeal";
			}
			else if (oid.Equals("1.3.14.3.2.24"))
			{
				return "OIWSEC_md2RSASign";
			}
			else if (oid.Equals("1.3.14.3.2.25"))
			{
				return "OIWSEC_md5RSASign";
			}
			else if (oid.Equals("1.3.14.3.2.26"))
			{
				return "OIWSEC_sha1";
			}
			else if (oid.Equals("1.3.14.3.2.27"))
			{
				return "OIWSEC_dsaSHA1";
			}
			else if (oid.Equals("1.3.14.3.2.28"))
			{
				return "OIWSEC_dsaCommSHA1";
			}
			else if (oid.Equals("1.3.14.3.2.29"))
			{
				return "OIWSEC_sha1RSASign";
			}
			else if (oid.Equals("1.3.14.7.2"))
			{
				return "OIWDIR";
			}
			else if (oid.Equals("1.3.14.7.2.1"))
			{
				return "OIWDIR_CRPT";
			}
			else if (oid.Equals("1.3.14.7.2.2"))
			{
				return "OIWDIR_HASH";
			}
			else if (oid.Equals("1.3.14.7.2.3"))
			{
				return "OIWDIR_SIGN";
			}
			else if (oid.Equals("1.3.14.7.2.2.1"))
			{
				return "OIWDIR_md2";
			}
			else if (oid.Equals("1.3.14.7.2.3.1"))
			{
				return "OIWDIR_md2RSA";
			}
			else if (oid.Equals("2.16.840.1.101.2.1"))
			{
				return "INFOSEC";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.1"))
			{
				return "INFOSEC_sdnsSignature";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.2"))
			{
				return "INFOSEC_mosaicSignature";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.3"))
			{
				return "INFOSEC_sdnsConfidentiality";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.4"))
			{
				return "INFOSEC_mosaicConfidentiality";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.5"))
			{
				return "INFOSEC_sdnsIntegrity";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.6"))
			{
				return "INFOSEC_mosaicIntegrity";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.7"))
			{
				return "INFOSEC_sdnsTokenProtection";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.8"))
			{
				return "INFOSEC_mosaicTokenProtection";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.9"))
			{
				return "INFOSEC_sdnsKeyManagement";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.10"))
			{
				return "INFOSEC_mosaicKeyManagement";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.11"))
			{
				return "INFOSEC_sdnsKMandSig";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.12"))
			{
				return "INFOSEC_mosaicKMandSig";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.13"))
			{
				return "INFOSEC_SuiteASignature";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.14"))
			{
				return "INFOSEC_SuiteAConfidentiality";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.15"))
			{
				return "INFOSEC_SuiteAIntegrity";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.16"))
			{
				return "INFOSEC_SuiteATokenProtection";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.17"))
			{
				return "INFOSEC_SuiteAKeyManagement";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.18"))
			{
				return "INFOSEC_SuiteAKMandSig";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.19"))
			{
				return "INFOSEC_mosaicUpdatedSig";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.20"))
			{
				return "INFOSEC_mosaicKMandUpdSig";
			}
			else if (oid.Equals("2.16.840.1.101.2.1.1.21"))
			{
				return "INFOSEC_mosaicUpdatedInteg";
			}
			return oid;
		}

		// Inner Type
		internal class ea
		{
			// field: AltName
			private ipe67eh altName;
			/// <summary>
			/// Backing array for the bytes altName.b points at after the setter runs.
			/// </summary>
			private byte[] encodedName = new byte[0];

			internal ea()
			{
				// Starts with a zero pointer and zero length, meaning no name.
				altName = new ipe67eh();
				altName.b = IntPtr.Zero;
				altName.a = 0;
			}

			// method: get_AltNameEncoded
			internal ipe67eh a()
			{
				// Returns a copy of the blob struct; its pointer still refers to encodedName.
				ipe67eh value = altName;
				return value;
			}

			// method: set_AltNameString
			internal unsafe void a(string name)
			{
				altName.b = IntPtr.Zero;
				altName.a = 0;
				// First pass: a null output buffer makes CertStrToName report only the needed
				// length in altName.a.
				if (!ipe67b0.CertStrToName(65537, name, 3, IntPtr.Zero, IntPtr.Zero, ref altName.a, IntPtr.Zero))
				{
					altName.a = 0;
					throw new ipe67a8(10280, JString.a("Can't encode certificate subject."));
				}
				// Sized from the first pass; the second pass fills it through the pinned pointer.
				encodedName = new byte[altName.a];

				fixed (byte* buffer = &encodedName[0])
				{
					altName.b = (IntPtr)buffer;
					// Second pass writes the encoded name; on failure the length is zeroed and
					// error 10280 is raised.
					if (!ipe67b0.CertStrToName(65537, name, 3, IntPtr.Zero, altName.b, ref altName.a, IntPtr.Zero))
					{
						altName.a = 0;
						throw new ipe67a8(10280, JString.a("Can't encode certificate subject."));
					}
				}
			}
		}

		#region ICertMgr Implementation

		/// <summary>
		/// Forwards a certificate with trust status and flags to the owner; does nothing when there
		/// is no owner.
		/// </summary>
		internal virtual void a(byte[] encoded, JString subject, JString issuer, 
			JString serialNumber, int trustStatus, int trustFlags)
		{
			if (zo != null) 
				zo.a(encoded, subject, issuer, serialNumber, trustStatus, trustFlags);
		}

		/// <summary>
		/// Forwards a certificate with a has-private-key flag to the owner; does nothing when there
		/// is no owner.
		/// </summary>
		internal virtual void a(byte[] encoded, JString subject, JString issuer,
			JString serialNumber, bool hasPrivateKey)
		{
			if (zo != null)
				zo.a(encoded, subject, issuer, serialNumber, hasPrivateKey);
		}

		/// <summary>
		/// Raised by ListContainerKeys for each key and by ListKeyContainers for a container it
		/// could not open.
		/// </summary>
		internal virtual void a(JString containerName, int keySpec, JString algorithm,
			int keyLength)
		{
			if (zo != null)
				zo.a(containerName, keySpec, algorithm, keyLength);
		}

		/// <summary>
		/// Raised by the store callback for each store name.
		/// </summary>
		internal virtual void h(JString storeName)
		{
			if (zo != null)
				zo.a(storeName);
		}

		#endregion
	}
}
