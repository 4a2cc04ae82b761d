/*
 * Declares callback interfaces for connection, status, progress and listing events, with
 * signatures only.
 */
using nsoftware.core.j2cs;

namespace nsoftware {
namespace core {
  internal interface IErrorEvents {
    void OnConnected(int statusCode, ipe67d description);
    void OnDisconnected(int statusCode, ipe67d description);
    void OnHeader(ipe67d field, ipe67d value);
    void OnTransfer(int direction, long bytesTransferred, byte[] text);
    void OnError(int errorCode, ipe67d description);
  }

  internal interface IStatusListener {
    void OnStatus(int code);
  }

  internal interface IProgressListener {
    void OnProgress(int percentDone);
  }

  internal interface IListingEvents {
    void OnConnected(int statusCode, ipe67d description);
    void OnLog(ipe67d message, int level, ipe67d logType);
    void OnDisconnected(int statusCode, ipe67d description);
    /// <summary>
    /// OnStatus and OnProgress repeat the signatures of IStatusListener and IProgressListener.
    /// IListingEvents does not inherit those interfaces, so its implementations cannot be used as
    /// either one unless they declare it as well.
    /// </summary>
    void OnStatus(int code);
    void OnError(int errorCode, ipe67d description);
    void OnHeader(ipe67d field, ipe67d value);
    /// <summary>
    /// accept uses the same shared-array pattern as the SSL callbacks: an implementation answers by
    /// writing into an element the caller can see.
    /// </summary>
    void OnConfirm(ipe67d prompt, bool[] accept);
    void OnEntry(ipe67d name, ipe67d size, ipe67d time, ipe67d owner, ipe67d attributes, bool isDirectory);
    void OnProgress(int percentDone);
    void OnTrace(ipe67d message, int level, ipe67d traceType);
    void OnTransfer(int direction, long bytesTransferred, byte[] text);
  }

}
}
