/*
 * Reads and parses an HTTP request header from a stream for HttpChannelReceiver. ReadHeader
 * collects lines up to the blank line. ParseHeader then checks the request line, accepting only
 * GET or POST with HTTP/1.0 or HTTP/1.1, URL-decodes the URL, and stores the header fields by
 * name. Content-Length becomes an int. The properties keep their defaults until a non-empty header
 * has been parsed.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using System.Web;

using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for HttpRequest.
  /// </summary>
  internal class HttpRequest
  {
    #region members
    int _contentLength;
    NameValueCollection _header;
    HttpVersion _httpVersion;
    string _url;
    HttpRequestType _requestType;
    #endregion
    private StringCollection _rawHeader;
    #region Header receiving
    public bool ReadHeader(Stream s)
    {
      _rawHeader = new StringCollection();
      string headerLine;
      while(true)
      {
        // The blank line that ends the header must come back as exactly "\n". Every other line
        // loses its final character before it is stored.
        headerLine = FileTools.ReadLine(s,16384);
        if(headerLine == null)
        {
          throw new Exception("Unexpected end of stream while receiving http header");
        }
        if(headerLine == "\n")
        {
          break;
        }
        _rawHeader.Add(headerLine.Substring(0,headerLine.Length-1));
      }
      // A stream that starts with the blank line gives false, and Header stays null.
      if(_rawHeader.Count == 0)
      {
        return false;
      }
      ParseHeader(_rawHeader);
      return true;
    }
    #endregion
    #region Header parsing
    private bool ParseHeader(StringCollection sc)
    {
      if(_rawHeader.Count == 0)
      {
        return false;
      }
      string line = _rawHeader[0];
      // Example: "POST /in/orders HTTP/1.1" splits into the method, the URL and the version. A
      // line with more parts uses only the first three.
      string[] parts = line.Split(' ');
      if(parts.Length < 3)
      {
        throw new Exception("Invalid http request: "+line);
      }
      if(parts[0] == "GET")
      {
        _requestType = HttpRequestType.Get;
      }
      else if(parts[0] == "POST")
      {
        _requestType = HttpRequestType.Post;
      }
      else
      {
        throw new Exception("Invalid http request (requestType): "+line);
      }
      _url = HttpUtility.UrlDecode(parts[1]);
      if(parts[2] == "HTTP/1.0")
      {
        _httpVersion = HttpVersion.V10;
      }
      else if(parts[2] == "HTTP/1.1")
      {
        _httpVersion = HttpVersion.V11;
      }
      else
      {
        throw new Exception("Invalid http request (version): "+line);
      }
      _header = new NameValueCollection();
      for(int i=1;i<_rawHeader.Count;i++)
      {
        string l = _rawHeader[i];
        // Splits at the first colon only, so a value such as 10:30 stays whole. Lines without a
        // colon are skipped, and a repeated name keeps its last value.
        string[] subparts = l.Split(new char[]{':'},2);
        if(subparts.Length >= 2)
        {
          _header[subparts[0].Trim()] = subparts[1].Trim();
        }
      }
      return ParseKnownHeaders(_header);
    }
    private bool ParseKnownHeaders(NameValueCollection _headers)
    {
      if(_headers["Content-Length"] != null)
      {
        _contentLength = (int)StringTools.FromXmlString(_header["Content-Length"],typeof(int));
      }
      return true;
    }
    #endregion
    #region Properties:
    public NameValueCollection Header
    {
      get{return _header;}
    }
    public HttpVersion HttpVersion
    {
      get{return _httpVersion;}
    }
    public string URL
    {
      get{return _url;}
    }
    public HttpRequestType RequestType
    {
      get{return _requestType;}
    }
    public int ContentLength
    {
      get{return _contentLength;}
    }
    #endregion
  }
}
