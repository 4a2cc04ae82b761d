using ixneVio.Api;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for SimpleChannelStateInfo.
  /// </summary>
  public class SimpleChannelStateInfo : IChannelMessageStateInfo
  {
    #region Construcion and Baseclass overrides

    public SimpleChannelStateInfo()
    {
    }

    #endregion
    #region IChannelStateInfo Implementation

    public IChannelMessage Message
    {
      get{return _message;}
      set{_message = value;}
    }
    public bool Success
    {
      // Success depends only on ErrorCode. Any nonzero code means failure regardless of ErrorText,
      // and a fresh instance reports success.
      get{return _errorCode == 0;}
    }
    public int ErrorCode
    {
      get{return _errorCode;}
      set{_errorCode = value;}
    }
    public string ErrorText
    {
      get{return _errorText;}
      set{_errorText = value;}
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
    // data
    private string _errorText;
    private int _errorCode;
    // relations
    private IChannelMessage _message;
    private object _tag;
    #endregion
  }
}
