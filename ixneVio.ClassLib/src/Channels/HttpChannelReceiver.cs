/*
 * Handles one accepted socket connection as an HTTP receive channel. It reads a GET or POST
 * request header through HttpRequest, turns a POST body into a message with one attachment, and
 * writes a status response back on the same stream. Initialize must run before any other member,
 * because it creates the network stream and the request parser. The header is read lazily, exactly
 * once, by whichever of HasMoreMessages, ReceiveMessage or GetProxyEvent is called first, and each
 * connection delivers at most one message. GetProxyEvent can instead map the request URL to a
 * node, handing the connection on as a proxy event.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Reflection;
using System.Text;
using System.Globalization;
using Quavito.Eva.Core.Persistence;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for HttpChannelReceiver.
  /// </summary>
  public class HttpChannelReceiver: IChannelReceiver, IProxyableChannel, IDisposable
  {

    private bool _proxyMode = false;
    /// <summary>
    /// Routing target set by FindProxyNodeByURL and copied into the proxy event.
    /// </summary>
    private Guid _routeToNodeOid;
    private string _routeToUri;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="s">A connected Socket.</param>
    public HttpChannelReceiver(Socket s)
    {
      // The receiver owns this socket; Dispose closes it.
      _socket = s;
    }

    /// <summary>
    /// Reads the request header if not done so before.
    /// </summary>
    private void AsureReadHeader()
    {
      // _hasMoreMessages becomes true only when a non-empty header was read, so a connection that
      // sends only the blank line yields no message.
      if(!_headerIsRead)
      {
        if(_request.ReadHeader(_netStream))
        {
          _hasMoreMessages = true;
        }
        _headerIsRead = true;
      }
    }

    #region IChannelReceiver Members
    /// <summary>
    /// Initializes the channel.
    /// </summary>
    /// <param name="channelConfig">A HttpReceiveChannel instance.</param>
    public void Initialize(IChannel channelConfig)
    {
      _channelConfig = channelConfig as HttpReceiveChannel;
      // ownsSocket is false, so closing this stream leaves the socket open; Dispose closes the
      // socket itself.
      _netStream = new NetworkStream(_socket,FileAccess.ReadWrite,false);
      _request = new HttpRequest();
    }
    /// <summary>
    /// True if there are more messages inside one connection.
    /// </summary>
    public bool HasMoreMessages
    {
      get
      {
        AsureReadHeader();
        // GET requests never count as messages. A POST counts only until ReceiveMessage has
        // consumed it.
        if(_request.RequestType == HttpRequestType.Post && _hasMoreMessages)
        {
          return true;
        }

        return false;
      }
    }
    /// <summary>
    /// Receives one message.
    /// </summary>
    /// <returns>A new SimpleChannelMessage instance.</returns>
    public IChannelMessage ReceiveMessage()
    {
      AsureReadHeader();
      SimpleChannelMessage message = new SimpleChannelMessage();
      SimpleChannelAddress sender = new SimpleChannelAddress();
      SimpleChannelAddress recipient = new SimpleChannelAddress();
      // Initialization
      sender.Type = AddressType.Http;
      recipient.Type = AddressType.Http;
      // The To header takes precedence over the decoded request URL as recipient, and From takes
      // precedence over the remote endpoint as sender.
      if(_request.Header["To"] != null)
      {
        recipient.Uri = _request.Header["To"];
      }
      else
      {
        recipient.Uri = _request.URL;
      }
      if(_request.Header["From"] != null)
      {
        sender.Uri = _request.Header["From"];
      }
      else
      {
        sender.Uri = _socket.RemoteEndPoint.ToString();
      }
      message.Sender = sender;
      message.Recipient = recipient;
      message.Subject = _request.Header["Subject"];
      MemoryStream ms = new MemoryStream();
      // für sehr kleine Datenmengen Addiert der StreamReader aufgrund seines internen Datapuffers
      // ein Delay auf
      NetTools.WriteThrough(_netStream,_request.ContentLength,ms);
      // Rewound so that readers start at the beginning of the body. CreateAttachment also takes
      // the stream length as the attachment Size.
      ms.Seek(0,SeekOrigin.Begin);
      IChannelAttachment attachment = message.CreateAttachment(ms);
      if(_request.Header["Filename"] != null)
      {
        attachment.FileName = _request.Header["Filename"];
      }
      else
      {
        attachment.FileName = "HttpReceive.dat";
      }
      // Makes HasMoreMessages return false from now on, which limits each connection to one
      // message.
      _hasMoreMessages = false;
      return message;
    }
    /// <summary>
    /// Sends an Answerdocument indicating Commit.
    /// </summary>
    /// <param name="msg">The ChannelMessage.</param>
    public void CommitMessage(IChannelMessage msg)
    {
      // Sends 200 with the positive answer document as body when answer documents are enabled and
      // one is configured, otherwise with an empty body and no Content-Length header. The writer
      // is flushed but not closed, so the connection stream stays open.
      StreamWriter sw = new StreamWriter(_netStream);
      string body = string.Empty;
      if(_channelConfig.SendAnswerDocuments && _channelConfig.PositiveAnswerDocument != null)
      {
        body = _channelConfig.PositiveAnswerDocument;
      }
      int len = body.Length;
      sw.Write(MakeResponseHeaders(200,"Ok",len,false));
      sw.Write(body);
      sw.Flush();
    }
    /// <summary>
    /// Sends an Answerdocument indicating Rollback.
    /// </summary>
    /// <param name="msg">The ChannelMessage.</param>
    public void RollbackMessage(IChannelMessage msg)
    {
      // Sends 400 and, when enabled, the negative answer document as body. The header is built
      // with a length of 0, so it carries no Content-Length.
      StreamWriter sw = new StreamWriter(_netStream);
      string body = string.Empty;
      if(_channelConfig.SendAnswerDocuments && _channelConfig.NegativeAnswerDocument != null)
      {
        body = _channelConfig.NegativeAnswerDocument;
      }
      int len = body.Length;
      sw.Write(MakeResponseHeaders(400,"Sorry",0,false));
      sw.Write(body);
      sw.Flush();
    }
    #endregion
    #region IChannel Implementation
    /// <summary>
    /// The ChannelConfig object.
    /// </summary>
    public IChannel ChannelConfig
    {
      get{return _channelConfig;}
    }
    #endregion
    #region IProxyableChannel
    /// <summary>
    /// Reads the header first so that the URL is known, then returns null when no route target is
    /// found. Otherwise it returns an event that carries this receiver itself, with the connection
    /// still open.
    /// </summary>
    public IChannelProxyEvent GetProxyEvent()
    {
      ChannelProxyEvent proxyEvent = null;
      _proxyMode = true;
      AsureReadHeader();
      _proxyMode = false;
      if(! FindProxyNodeByURL())
      {
        return null;
      }
      proxyEvent = new ChannelProxyEvent();
      proxyEvent.Channel = this;
      proxyEvent.ChannelConfigType = typeof(HttpReceiveChannel);
      proxyEvent.RouteToNodeOid = _routeToNodeOid;
      proxyEvent.Uri = _routeToUri;
      return proxyEvent;
    }

    /// <summary>
    /// Only the configuration is replaced; the stream, the parsed header and the read flags are
    /// kept.
    /// </summary>
    public void Reconfigure(IChannel channelConfig)
    {
      _channelConfig = channelConfig as HttpReceiveChannel;
    }
    #endregion
    /// <summary>
    /// Searches inside a read transaction according to ProxyBehaviour. Any other behaviour, or no
    /// match, returns false.
    /// </summary>
    private bool FindProxyNodeByURL()
    {
      string recipientUrl = _request.URL;
      ixneVio.Data.Application eap = _channelConfig.Application;
      using(Quavito.Eva.Core.ITransaction trans = eap.ReadTransaction())
      {
        switch(_channelConfig.ProxyBehaviour)
        {
          case HttpReceiveChannel.ProxyHandling.UriAsLocalAddress :
            // The first address whose Uri exactly equals the URL and whose partner is a node
            // administration gives the target node.
            Query q = eap.CreateQuery(typeof(AddressBase));
            q.Criterion = q.Field("Uri") == recipientUrl;
            foreach(AddressBase a in q.Execute())
            {
              if(a.Partner.Type == PartnerType.NodeAdministration)
              {
                _routeToNodeOid = a.Partner.Node.Oid;
                _routeToUri = "";
                return true;
              }
            }
            break;
          case HttpReceiveChannel.ProxyHandling.UriAsNodePath :
            // Walks the URL segments down the node tree, starting at the application's node, and
            // skips a segment that names the current node itself. Example: /root/a/b starting at
            // node root finds no child named root, skips it, then descends to a and then to b. Any
            // other unknown segment gives no route, and a URL made only of slashes routes to the
            // starting node.
            string[] paths = recipientUrl.Split('/');
            Node node = eap.Node;
            foreach(string path in paths)
            {
              if(path == null || path == string.Empty)
              {
                continue;
              }
              Node subNode = eap.FindObject(node.SubNodes,"Name",path) as Node;
              if(subNode == null)
              {
                if(path == node.Name)
                {
                  continue;
                }
                node = null;
                break;
              }
              node = subNode;
            }
            if(node != null)
            {
              _routeToNodeOid = node.Oid;
              _routeToUri = string.Empty;
              return true;
            }
            break;
        }
      }
      return false;
    }
    /// <summary>
    /// Closes the connected socket.
    /// </summary>
    public void Dispose()
    {
      _socket.Close();
    }
    #region Response Header makeing
    /// <summary>
    /// Builds the status line and the header lines, ending with the blank line. Content-Length is
    /// added only when it is positive, and an X-tid header from the request is echoed back.
    /// </summary>
    private string MakeResponseHeaders(int statusCode,string statusText,int contentLength,bool keepAlive)
    {
      StringBuilder headers = new StringBuilder();
      headers.Append("HTTP/1.1 "+statusCode+" "+statusText+"\r\n");
      headers.Append("Server: ixneVio.HttpChannelReceiver/"+MyVersion+"\r\n");
      // The "R" format gives the RFC 1123 date form that HTTP uses, taken in UTC.
      headers.Append("Date: "+DateTime.Now.ToUniversalTime().ToString("R",DateTimeFormatInfo.InvariantInfo)+"\r\n");
      if(contentLength > 0)
      {
        headers.Append("Content-Length: "+contentLength+"\r\n");
      }
      if(_request.Header["X-tid"] != null)
      {
        headers.Append("X-tid: "+_request.Header["X-tid"]+"\r\n");
      }
      headers.Append("\r\n");
      return headers.ToString();
    }
    private static string MyVersion
    {
      get
      {
        System.Reflection.AssemblyName aName = typeof(HttpChannelReceiver).Assembly.GetName();
        int version = aName.Version.Major;
        return version.ToString()+"."+aName.Version.Minor.ToString();
      }
    }
    #endregion
    #region members
    private Socket _socket;
    private Stream _netStream;
    private HttpRequest _request;
    private bool _hasMoreMessages = false;
    private bool _headerIsRead = false;
    private HttpReceiveChannel _channelConfig;
    #endregion
  }
}
