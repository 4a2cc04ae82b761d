/*
 * Plain holder for a channel address: URI, display name, address type and an options string.
 */
using System;

using ixneVio.Api;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for SimpleChannelAddress.
  /// </summary>
  public class SimpleChannelAddress : IChannelAddress
  {
    public SimpleChannelAddress()
    {
    }
    public string Uri
    {
      get{return _uri;}
      set{_uri = value;}
    }
    public string Name
    {
      get{return _name;}
      set{_name = value;}
    }
    public AddressType Type
    {
      get{return _addressType;}
      set{_addressType = value;}
    }
    public string Options
    {
      get{return _options;}
      set{_options = value;}
    }
    /// <summary>
    /// Example: type Http, URI /in and name Orders give "Http: /in [Orders]". A blank name is left
    /// out.
    /// </summary>
    public override string ToString()
    {
      string rslt =  _addressType.ToString() + ": " + _uri;
      if(_name != null && _name.Trim() != string.Empty)
      {
        rslt += " ["+_name+"]";
      }
      return rslt;
    }
    #region members
    string _name;
    string _uri;
    string _options;
    AddressType _addressType;
    #endregion
  }
}
