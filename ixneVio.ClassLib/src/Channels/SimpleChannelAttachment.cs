/*
 * Holds one message attachment: its content stream, file name, content type and a free-use tag,
 * plus a reference to the message that created it.
 */
using System.IO;

using ixneVio.Api;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for SimpleChannelAttachment.
  /// </summary>
  public class SimpleChannelAttachment : IChannelAttachment
  {
    #region construction and baseclass overrides

    public SimpleChannelAttachment(IChannelMessage message)
    {
      _message = message;
      // The content type starts as Auto until it is set.
      _contentType = AttachmentContentType.Auto;
    }

    #endregion
    #region IChannelAttachment implementation

    public string FileName
    {
      get{return _fileName;}
      set{_fileName = value;}
    }

    public long Size
    {
      get{return _size;}
    }

    public Stream Content
    {
      get{return _content;}
      // Size is read from the stream's Length when Content is assigned, so the stream must support
      // Length. Later changes to the stream do not update Size.
      set{_content = value; _size = _content.Length;}
    }

    public AttachmentContentType ContentType
    {
      get{return _contentType;}
      set{_contentType = value;}
    }
    /// <summary>
    /// The Tag-Property may be used to hold any application specific information.
    /// </summary>
    public object Tag
    {
      get{return _tag;}
      set{_tag = value;}
    }

    #endregion
    #region members
    //data
    string _fileName;
    long _size;
    Stream _content;
    AttachmentContentType _contentType;
    object _tag;
    //relations
    IChannelMessage _message;
    #endregion
  }
}
