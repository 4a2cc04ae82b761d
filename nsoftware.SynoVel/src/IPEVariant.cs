/*
 * Declares native-layout structs for entries, strings and times, plus transfer and certificate
 * callback interfaces. ISecureEvents and ICertificateEvents declare the same two members.
 * ITransferEvents is IHttpEvents without its two SSL callbacks.
 */
using System;
using System.Runtime.InteropServices;
using nsoftware.core.j2cs;

namespace nsoftware {
namespace core {

  /// <summary>
  /// Pack = 1 removes padding between fields, and Size = 512 fixes the total size. In a 64-bit
  /// process Name takes bytes 0 to 7 and Value 8 to 15, the three uints follow at 16, 20 and 24,
  /// Data starts at the unaligned offset 28, DataLength ends at byte 40, and bytes 40 to 511 are
  /// trailing space. The Size field is unrelated to the attribute's Size.
  /// </summary>
  [StructLayout (LayoutKind.Sequential, Pack = 1, Size = 512)]
  internal struct NativeEntry
  {
    internal unsafe char* Name;
    internal unsafe char* Value;
    internal uint Flags;
    internal uint Size;
    internal uint Kind;
    internal unsafe void* Data;
    internal uint DataLength;
  }

  internal struct TaggedValue
  {
    internal uint Tag;
    internal ipe67a6 Value;
  }

  internal struct NativeString
  {
    internal int Kind;
    /// <summary>
    /// Ansi points to 8-bit sbyte characters and Wide to 16-bit UTF-16 chars, and each has its own
    /// length field.
    /// </summary>
    internal unsafe sbyte* Ansi;
    internal unsafe char* Wide;
    internal int AnsiLength;
    internal int WideLength;
    internal NativeHandle Handle;
  }

  /// <summary>
  /// The eight shorts follow the field order of the Win32 SYSTEMTIME structure, with DayOfWeek
  /// between Month and Day, and take 16 bytes in all.
  /// </summary>
  internal struct NativeTime
  {
    internal short Year;
    internal short Month;
    internal short DayOfWeek;
    internal short Day;
    internal short Hour;
    internal short Minute;
    internal short Second;
    internal short Milliseconds;
  }

  internal interface ITransferEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnCookie(ipe67d name, ipe67d value, bool secure, long expires, ipe67d domain);
    void OnStartTransfer();
    void OnConnected(int statusCode, ipe67d description);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnEndTransfer();
    void OnTransfer(long bytesTransferred, byte[] text);
  }

  internal interface IDownloadEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnStartTransfer();
    void OnConnected(int statusCode, ipe67d description);
    void OnHeader(ipe67d field, ipe67d value);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnEndTransfer();
    /// <summary>
    /// This OnTransfer adds a last flag after text, unlike the two-argument form in
    /// ITransferEvents.
    /// </summary>
    void OnTransfer(long bytesTransferred, byte[] text, bool last);
    void OnStatus(int code, ipe67d description, int percentDone);
  }

  internal interface ISecureEvents {
    void OnSSLStatus(ipe67d message);
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }

  internal interface ICertificateEvents {
    void OnSSLStatus(ipe67d message);
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }
}
}
