/*
 * Reads an HTTP request header line by line from a stream, then parses the request line and
 * Content-Length so the body can be read. ReadHeader must run before GetRequestBytes, because the
 * body length comes from the parsed header. Both read through the one StreamReaderEx, whose buffer
 * may already hold the first body bytes.
 */
using System;
using System.Text;
using System.IO;

namespace ixneVio.BaseLib
{
   /// <summary>
	/// Parses a simple http request from a stream.
	/// </summary>
	public class SimpleHttpRequest
	{
		public SimpleHttpRequest(Stream s)
		{
			_stream = s;
			// All reads go through this reader. Reading the raw stream directly would skip bytes
			// the reader has already buffered.
			_reader = new StreamReaderEx(_stream);
		}

		public bool ReadHeader()
		{
			StringBuilder header = new StringBuilder(1024);

			string line;
			// ReadLine returns each line with its terminator, turning CRLF into a single '\n'. A
			// line equal to "\n" is the blank line that ends the header, and it is appended too.
			do
			{
				line = _reader.ReadLine();

				if (line == null)
					throw new Exception("Unexpected end of stream while receiving http header");

				header.Append(line);
			} while (line != "\n");


			if (header.Length == 0)
				return false;

			_rawHeader = header.ToString();

			ParseHeader();
			return true;
		}

		public byte[] GetRequestBytes()
		{
			// Reads exactly ContentLength bytes and throws if the stream ends first. ContentLength
			// is 0 unless the header gave one, which yields an empty array.
			return _reader.ReadByteArray(ContentLength);
		}


		// Message parsing
		private bool ParseHeader()
		{
			_header = new WebHeader(_rawHeader);

			if (_header.UnnamedHeaders.Count > 0)
			{
				string line = _header.UnnamedHeaders[0];
				// Splitting "GET /a HTTP/1.1" on spaces gives method "GET", URL "/a" and version
				// "HTTP/1.1". Tokens past the third are ignored.
				string[] tokens = line.Split(' ');
				if (tokens.Length < 3)
					throw new Exception("Invalid http request: " + line);

				if (tokens[0] == "GET")
					_requestType = HttpRequestType.Get;
				else if (tokens[0] == "POST")
					_requestType = HttpRequestType.Post;
				else
					throw new Exception("Invalid http request (requestType): " + line);

				_url = tokens[1];

				if (tokens[2] == "HTTP/1.0")
					_httpVersion = ixneVio.BaseLib.HttpVersion.V10;
				else if (tokens[2] == "HTTP/1.1")
					_httpVersion = ixneVio.BaseLib.HttpVersion.V11;
				else
					throw new Exception("Invalid http request (version): " + line);	
			}
			


			return ParseKnownHeaders();

		}

		private bool ParseKnownHeaders()
		{
			// Without a Content-Length header, the length stays at its initial 0.
			if (_header.Header["Content-Length"] != null)
			{
				_contentLength = (int) StringTools.FromXmlString(_header.Header["Content-Length"],typeof(int));
				if (_contentLength < 0)
					throw new Exception("Invalid http request (Content-Length): " + _header.Header["Content-Length"]);
			}

			return true;
		}


		#region Public Properties
		public HttpVersion HttpVersion
		{
			get	{ return _httpVersion; }
		}

		public string URL
		{
			get	{ return _url; }
		}

		public HttpRequestType RequestType
		{
			get	{ return _requestType; }
		}

		public int ContentLength
		{
			get	{ return _contentLength; }
		}

		public string RawHeader
		{
			get { return _rawHeader; }
		}

		public string this[string key]
		{
			get	{ return _header[key]; }
		}

		public StreamReaderEx Reader
		{
			get { return _reader; }
		}

		public WebHeader Header
		{
			get	{ return _header; }
		}
		#endregion

		#region Class Members
		private int _contentLength = 0;

		private HttpVersion _httpVersion;
		private string _url;
		private HttpRequestType _requestType;

		private WebHeader _header;
		private string _rawHeader;

		private Stream _stream;
		private StreamReaderEx _reader;
		#endregion
	}
}
