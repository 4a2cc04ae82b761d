/*
 * Owns one cryptographic provider handle and one key handle. a(...) acquires the provider after
 * first releasing both handles through c(). Afterwards b(int) loads an existing user key, or
 * a(int...) generates a new one into keyHandle. c() and the finalizer release whatever is held and
 * reset each handle to zero, so a second release does nothing.
 */
using System;

namespace nsoftware.core {
internal class ipe67be {
	internal IntPtr b() {
		IntPtr handle = this.providerHandle;
		return handle;
	}

	internal ipe67be() {
		providerHandle = IntPtr.Zero;
		keyHandle = IntPtr.Zero;
	}

	internal void c() {
		if (providerHandle != IntPtr.Zero) {
			ipe67b0.CryptReleaseContext(providerHandle, 0);
			providerHandle = IntPtr.Zero;
		}
		if (keyHandle != IntPtr.Zero) {
			ipe67b0.CryptDestroyKey(keyHandle);
			keyHandle = IntPtr.Zero;
		}
	}

	internal void a(String providerName, String containerName) {
		a(providerName, containerName, 1, 0);
	}

	internal void a(String providerName, String containerName, uint flags) {
		a(providerName, containerName, 1, flags);
	}

	internal void a(String providerName, String containerName, uint providerType, uint flags) {
		c();
		// An empty provider name is turned into null before the native call.
		if (providerName != null && providerName.Length == 0) {
			providerName = null;
		}
		if (!ipe67b0.a(ref providerHandle, containerName, providerName, 1, flags)) {
			// If acquisition fails with this specific error code, the call is retried once with
			// flag 8 added; any other failure, or a failed retry, raises ipe67a8 with code 10221.
			if (-2146893802 == nsoftware.Sys.Internal.Private.ipe67a.GetLastError()) {
				if (!ipe67b0.a(ref providerHandle, containerName, providerName, 1, 8 | flags)) {
					throw new ipe67a8(10221, j2cs.ipe67d.a("Could not create new keyset."));
				}
			} else {
				throw new ipe67a8(10221, j2cs.ipe67d.a("Could not acquire CSP."));
			}
		}
	}

	/// <summary>
	/// Requires a provider acquired through a(...) first; the returned handle stays owned by this
	/// object and is destroyed by c().
	/// </summary>
	internal IntPtr b(int keySpec) {
		if (!ipe67b0.CryptGetUserKey(providerHandle, keySpec, ref keyHandle)) {
			throw new ipe67a8(10221, j2cs.ipe67d.a("Cannot find user key."));
		}

		IntPtr handle = this.keyHandle;
		return handle;
	}

	internal void a(int algorithmId) {
		a(algorithmId, keySize, 1);
	}

	internal void a(int algorithmId, uint keyLength, int flags) {
		// The key length goes into the upper 16 bits of the flags: with the default keySize 1024
		// and flags 1 this passes (1024 << 16) | 1 = 67108865.
		if (!ipe67b0.CryptGenKey(providerHandle, algorithmId, ((keyLength << 16) | (uint) flags), ref keyHandle)) {
			throw new ipe67a8(10222, j2cs.ipe67d.a("Could not generate key."));
		}
	}

	~ipe67be() {
		c();
	}

	private IntPtr providerHandle;
	private IntPtr keyHandle;
	private uint keySize = 1024;
}
}
