/*
 * Turns Win32 error codes into message text and copies unmanaged memory into byte arrays. ipe67b
 * is an exception whose message is built from the last Win32 error code at the moment it is
 * constructed.
 */
using nsoftware.core;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace nsoftware.Sys.Internal.Private {
/// <exclude/>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class ipe67b:System.Exception {
        private int errorCode = 0;
		/// <summary>
		/// The message is built from GetLastError during construction, so the exception has to be
		/// created right after the failing native call, before another call can change the thread's
		/// error code.
		/// </summary>
		public ipe67b() : base(ipe67a.a()) { }
	}
/// <exclude/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ipe67a {
        [DllImport ("Kernel32.dll")]
		public static extern int GetLastError();
		[DllImport("Kernel32.dll", SetLastError=false, CharSet=CharSet.Auto)]
		internal static extern int FormatMessage(int A_0, IntPtr A_1, int A_2, int A_3, ref string A_4, int A_5, IntPtr A_6);
		public static string a() {
            string message;
            message = a(GetLastError());
            return message;
        }
        public static string a(int A_0) {
            int flags = 0x00001300;
            string message = "";
            int length = FormatMessage(flags, IntPtr.Zero, A_0, 0, ref message, 0, IntPtr.Zero);
            string result;
            // The result is the system text followed by the code in lowercase hex; for example,
            // code 87 gives the text plus " (57).".
            result = string.Format("{0} ({1:x}).", message, A_0);
            return result;
        }
        public static byte[] a(IntPtr A_0, int A_1) {
            byte[] result;
            if (A_0 == IntPtr.Zero) {
                result = null;
            } else {
                // A zero pointer gives null rather than an empty array. Otherwise exactly A_1
                // bytes are copied, so the caller must make sure that many bytes are readable at
                // A_0.
                byte[] output = new byte[A_1];
                Marshal.Copy(A_0, output, 0, A_1);
                result = output;
            }
            return result;
        }
    }
}
