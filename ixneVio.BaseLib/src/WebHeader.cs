/*
 * Parses raw header text into named values and unnamed lines, and writes the named values back out
 * as "Name: value" lines. The string constructor stores the text and runs ParseHeader, which takes
 * unfolded lines from ParseLines and splits each one at its first colon. The named collection is
 * shared by parsing, the indexer, the Header property and WriteTo, so a later duplicate key
 * replaces the earlier value.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Summary description for WebHeader.
	/// </summary>
	public class WebHeader
	{
		public const string ContentType					= "Content-Type";
		public const string ContentDisposition			= "Content-Disposition";
		public const string ContentTransferEncoding		= "Content-Transfer-Encoding";
		public const string DispositionNotificationTo	= "Disposition-Notification-To";
		public const string MimeVersion					= "Mime-Version";
		public const string To							= "To";
		public const string From						= "From";
		public const string MessageId					= "Message-Id";
		public const string Subject						= "Subject";

		private StringCollection _unnamedHeaders;
		private NameValueCollection _header;
		private string _rawContent;

		public WebHeader()
		{
			_header = new NameValueCollection();
			_unnamedHeaders = new StringCollection();
		}
		
		public WebHeader(string headerContent) : this()
		{
			_rawContent = headerContent;
			ParseHeader();
		}
		
		protected virtual void ParseHeader()
		{
			if(_rawContent.Length == 0)
			{
				return;
			}

			string[] lines = ParseLines();
			if(lines.Length == 0)
			{
				return;
			}

			for(int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				
				// A count of 2 keeps later colons in the value: "X-Id: a:b" gives key "X-Id" and
				// value "a:b".
				string[] items = line.Split(new char[] {':'}, 2);
				if(items.Length < 2)
				{					
					// A line with no colon is kept whole, trimmed, as an unnamed header.
					_unnamedHeaders.Add(items[0].Trim());
				}
				else
				{
					// if the key already exists, overwrite it with the new value.
					_header[items[0].Trim()] = items[1].Trim();
				}
			}
		}

		private string[] ParseLines()
		{
			ArrayList lines = new ArrayList();
			// The text is split on '\n' only; a trailing '\r' is removed by the Trim below, and
			// empty pieces are skipped.
			string[] _lines = _rawContent.Split(new char[]{'\n'});
			foreach(string line in _lines)
			{
				if(line.Length == 0)
				{
					continue;
				}

				string trimLine = line.Trim();

				// starts with a whitespace
				if(lines.Count > 0 && Char.IsWhiteSpace(line[0])) // it's a continuation
				{
					// A line that starts with whitespace is a folded continuation and is appended
					// trimmed, with no separator: "Subject: a" then " b" gives "Subject: ab". A
					// first line that starts with whitespace is added as an ordinary line.
					string prevLine = (string)lines[lines.Count - 1];
					prevLine += trimLine;
					lines[lines.Count - 1] = prevLine;
				}
				else
				{
					lines.Add(trimLine);
				}

			}
			return lines.ToArray(typeof(string)) as string[];
		}

		public StringCollection UnnamedHeaders
		{
			get { return _unnamedHeaders; }
		}

		public NameValueCollection Header
		{
			get { return _header; }
		}
		
		public string this[string key]
		{
			get { return _header[key]; }
			set { _header[key] = value; }
		}
		
		public void WriteTo(Stream s)
		{
			// The StreamWriter is not closed here; the TextWriter overload flushes it before the
			// stream itself is flushed.
			WriteTo(new StreamWriter(s));
			s.Flush();
		}
		
		public void WriteTo(TextWriter tw)
		{
			// Only named headers are written, and UnnamedHeaders are left out; the blank line
			// after them ends the header block.
			foreach(string k in _header.Keys)
			{
				string line = k + ": " + _header[k];
				tw.WriteLine(line);
			}
			// terminate		
			tw.WriteLine();
			tw.Flush();
		}
	}
}
