/*
 * Declares one value struct and a set of event-callback interfaces; they hold only field layouts
 * and signatures, with no behavior. Several interfaces repeat the same members: IClientEvents and
 * ISessionEvents match member for member, and so do IHttpEvents and IRequestEvents.
 * IConnectionEvents has the IClientEvents members except OnHeader and OnSSLServerAuthentication.
 * Because these are separate types, a class that implements one of them cannot be used as another
 * unless it declares that one too.
 */
using nsoftware.core.j2cs;

namespace nsoftware {
namespace core {
/// <summary>
/// Holds Address1 to Address4 as uint and Port1 to Port3 as ushort. As a struct it is copied on
/// assignment, so changing a field of a copy leaves the original unchanged.
/// </summary>
internal struct EndpointSet
{
  internal uint Address1;
  internal ushort Port1;
  internal uint Address2;
  internal ushort Port2;
  internal uint Address3;
  internal ushort Port3;
  internal uint Address4;
}

  internal interface IClientEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnConnected(int statusCode, ipe67d description);
    void OnHeader(ipe67d field, ipe67d value);
    void OnStartTransfer();
    void OnTransfer(long bytesTransferred);
    void OnEndTransfer();
    void OnDisconnected(int statusCode, ipe67d description);
    void OnSSLStatus(ipe67d message);
    /// <summary>
    /// accept is an array, so an implementation can write its decision into an element, and any
    /// caller holding the same array sees the change after the call returns.
    /// </summary>
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }

  internal interface ISessionEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnConnected(int statusCode, ipe67d description);
    void OnHeader(ipe67d field, ipe67d value);
    void OnStartTransfer();
    void OnTransfer(long bytesTransferred);
    void OnEndTransfer();
    void OnDisconnected(int statusCode, ipe67d description);
    void OnSSLStatus(ipe67d message);
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }

  internal interface IConnectionEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnStartTransfer();
    void OnConnected(int statusCode, ipe67d description);
    void OnSSLStatus(ipe67d message);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnEndTransfer();
    void OnTransfer(long bytesTransferred);
  }

  internal interface IMessageEvents {
    void OnConnected(int statusCode, ipe67d description);
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnDataIn(byte[] data, bool endOfMessage);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnError(int errorCode, ipe67d description);
    void OnReadyToSend();
  }

  internal interface IPacketEvents {
    /// <summary>
    /// The two OnDataIn overloads differ only in their last parameters: this one passes offset and
    /// length with data, and the next passes a complete flag instead, so an implementer must supply
    /// both.
    /// </summary>
    void OnDataIn(byte[] data, ipe67d source, ipe67d destination, ipe67d id, int offset, int length);
    void OnDataIn(byte[] data, ipe67d source, ipe67d destination, ipe67d id, bool complete);
    /// <summary>
    /// This OnLog takes a fourth int code argument, unlike the three-argument OnLog in the other
    /// event interfaces.
    /// </summary>
    void OnLog(ipe67d message, int level, ipe67d logType, int code);
    void OnStatus(ipe67d message);
  }

  internal interface IHttpEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnCookie(ipe67d name, ipe67d value, bool secure, long expires, ipe67d domain);
    void OnStartTransfer();
    void OnConnected(int statusCode, ipe67d description);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnEndTransfer();
    /// <summary>
    /// This OnTransfer also passes byte[] text with the count, unlike the count-only form in
    /// IClientEvents and IConnectionEvents.
    /// </summary>
    void OnTransfer(long bytesTransferred, byte[] text);
    void OnSSLStatus(ipe67d message);
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }

  internal interface IRequestEvents {
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnCookie(ipe67d name, ipe67d value, bool secure, long expires, ipe67d domain);
    void OnStartTransfer();
    void OnConnected(int statusCode, ipe67d description);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnEndTransfer();
    void OnTransfer(long bytesTransferred, byte[] text);
    void OnSSLStatus(ipe67d message);
    void OnSSLServerAuthentication(byte[] certEncoded, ipe67d certSubject, ipe67d certIssuer, ipe67d status, bool[] accept);
  }

}
}
