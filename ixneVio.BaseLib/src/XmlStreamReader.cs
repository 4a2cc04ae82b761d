using System;
using System.IO;
using System.Text;
using System.Xml;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// This class provides a simple way to read in a XML file and break it up
	/// into smaller pieces using the XmlReaderNode class.
	/// </summary>
	public class XmlStreamReader
	{
		private StreamReaderEx _reader;
		private XmlReaderNode _currentNode;
		private long _lastElementPosition;
		private int _depth;
		
		private const char sTagStart		= '<';
		private const char sTagEnd    		= '>';
		private const char sElementEnd		= '/';

		private const char sXmlProcessingInstrcution = '?';
		private const string sXmlDeclarationTag = "xml";

		private const char sXmlSpecial = '!';
		private const string sXmlCommentTag = "--";
		private const string sXmlCDataSection = "[cdata";
		
		private const char sAttribValueStart = '=';
		private const char sQuoteStart1 = '"';
		private const char sQuoteStart2 = '\'';
		private const char sEscape = '\\';

		private const char sBracket1Start = '[';
		private const char sBracket1End = ']';

		public XmlStreamReader(StreamReaderEx reader)
		{
			_reader = reader;
		}

		public XmlStreamReader(Stream s):this(new StreamReaderEx(s))
		{
			
		}

		/// <summary>
		/// Read an element from the stream 
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		public bool Read()
		{
			return ReadNextElement();
		}

		/// <summary>
		/// Return the attribute value associated with the given attribute name
		/// for the current node.
		/// </summary>
		/// <param name="attribName"></param>
		/// <returns></returns>
		public string GetAttribute(string attribName)
		{
			if(attribName == null)
			{
				throw new ArgumentException("attribName");
			}

			if(_currentNode == null)
			{
				return null;
			}

			return _currentNode.Attributes[attribName];

		}

		/// <summary>
		/// Return the current node
		/// </summary>
		public XmlReaderNode CurrentNode
		{
			get{ return _currentNode; }
		}

		/// <summary>
		/// Return the current node type
		/// </summary>
		public XmlNodeType NodeType
		{
			get
			{
				if(_currentNode != null)
				{
					return _currentNode.NodeType;
				}
				return XmlNodeType.None;
			}
		}

		/// <summary>
		/// Return the name of the current element
		/// </summary>
		public string Name
		{
			get
			{
				if(_currentNode != null)
				{
					return _currentNode.Name;	
				}
				return null;
			}
		}

		/// <summary>
		/// Return the value of the current element
		/// </summary>
		public string Value
		{
			get
			{
				if(_currentNode != null)
				{
					return _currentNode.Value;
				}
				return null;
			}
		}

		/// <summary>
		/// Return true if the current node has any attributes.
		/// </summary>
		public bool HasAttributes
		{
			get
			{
				return (_currentNode != null && _currentNode.HasAttributes);
			}
		}

		/// <summary>
		/// Returns the effective read position
		/// </summary>
		public long EffectiveReadPosition
		{
			get	{ return _reader.EffectiveReadPosition; }
		}

		/// <summary>
		/// Reads the next element in the stream
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadNextElement()
		{
			// Records where the node starts so that the offsets of comments, CDATA and tags point
			// at their opening character.
			_lastElementPosition = _reader.EffectiveReadPosition;
			int ch = _reader.ReadChar();
			if(ch == -1)
			{
				return false;
			}
			bool retVal = true;
			switch(ch)
			{
				case sTagStart:
					retVal = ReadElement();
					break;
				default:
					// The character is pushed back so that ReadText sees the whole text, including
					// its first character.
					_reader.PushBackChar();
					retVal = ReadText();
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Read a text element from the file
		/// </summary>
		/// <returns>True if an element was read (text), false if not</returns>
		private bool ReadText()
		{
			ClearNode();
			bool onlyWhitespace = true;

			// text elements (i.e. non xml elements) can be made up of more than 
			// one line.  This just reads in everything up until the next full blown xmlElement
			StringBuilder sb = new StringBuilder();
			int ch = _reader.ReadChar();
			// Text runs to the next '<' or end of stream and may span lines; entities are not
			// decoded.
			while(ch != -1)
			{
				if(ch == sTagStart)
				{
					_reader.PushBackChar();
					break;
				}
				else
				{
					if(!Char.IsWhiteSpace((char)ch))
					{
						onlyWhitespace = false;
					}
					sb.Append((char)ch);
				}
				ch = _reader.ReadChar();
			}
			
			if(onlyWhitespace)
			{
				_currentNode.NodeType = XmlNodeType.Whitespace;
			}
			else
			{
				_currentNode.NodeType = XmlNodeType.Text;
			}

			_currentNode.Value = sb.ToString();

			return true;
		}
		
		/// <summary>
		/// Read an xml element from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadElement()
		{
			ClearNode();
			int ch = _reader.ReadChar();
			switch(ch)
			{
				case sElementEnd:
					ReadTag();
					_currentNode.NodeType = XmlNodeType.EndElement;
					// An end tag lowers the depth before it is stored, so it gets the same depth
					// as its start tag.
					_currentNode.Depth = --_depth;
					break;
				case sXmlSpecial:
					ReadSpecial();
					break;
				case sXmlProcessingInstrcution:
					ReadProcessingInstruction();
					break;
				default:
					_reader.PushBackChar();
					ReadTag();
					// Only start tags that are not self-closed raise the depth, so "<a/>" leaves
					// it unchanged.
					if(!_currentNode.IsSelfEnded)
					{
						_depth ++;
					}

					break;
			}
			return true;
		}

		/// <summary>
		/// Read an xml processing instruction from the file
		/// <typeref name="http://www.w3.org/TR/WD-xml-961114.html#sec-pi">W3.org XML Specification</typeref>
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadProcessingInstruction()
		{
			ReadTag();
			_currentNode.NodeType = XmlNodeType.ProcessingInstruction;
			// The name check ignores case, so "<?XML ...?>" also counts as a declaration.
			if(_currentNode.Name != null && _currentNode.Name.ToLower() == sXmlDeclarationTag)
			{
				_currentNode.NodeType = XmlNodeType.XmlDeclaration;
			}
			return true;
		}

		/// <summary>
		/// Read an xml special element from the file.
		/// Special elements can be comments, cdata, element definitions, or xml
		/// definitions.
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadSpecial()
		{
			StringBuilder sb = new StringBuilder();
			EatSpace();
			int ch = _reader.ReadChar();
			int cur = 0;
			while(ch != -1 && !Char.IsWhiteSpace((char)ch) && ch != sTagEnd)
			{
				// A '[' after the first character ends the keyword, so "<![CDATA[" yields "[cdata"
				// and leaves the second '[' for ReadCData.
				if(cur++ > 0 && ch == sBracket1Start)
				{
					_reader.PushBackChar();
					break;
				}
				sb.Append((char)ch);
				if(sb.ToString() == sXmlCommentTag)
				{
					break;
				}
				ch = _reader.ReadChar();
			}

			string tag = sb.ToString().ToLower().Trim();
			// Special tags other than comments and CDATA, such as DOCTYPE, are neither read to
			// their end nor typed; their contents come back as later nodes.
			switch(tag)
			{
				case sXmlCommentTag: // a comment
					ReadComment();
					break;
				case sXmlCDataSection: // cdata
					ReadCData();
					break;
			}
			return true;
		}

		/// <summary>
		/// Read an xml comment from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadComment()
		{
			StringBuilder sb = new StringBuilder();
			
			int ch = _reader.ReadChar();
			while(ch != -1)
			{
				// On "--" not followed by '>' the text keeps both dashes; when it is followed by
				// '>', that '>' is consumed as the end of the comment.
				if(ch == sXmlCommentTag[0] && _reader.Peek() == sXmlCommentTag[0])
				{
					// we're at the end??
					ch = _reader.ReadChar(); // second '-'
					if(_reader.Peek() == sTagEnd)
					{
						_reader.ReadChar(); // closing '>'
						break; // end of comment
					}
					else
					{
						sb.Append(sXmlCommentTag[0]);
					}
				}
				sb.Append((char)ch);
				ch = _reader.ReadChar();
			}

			_currentNode.NodeType = XmlNodeType.Comment;
			_currentNode.Value = sb.ToString();
			_currentNode.Offset = _lastElementPosition;
			return true;
		}

		/// <summary>
		/// Read an xml cdata section from the file
		/// <typeref name="http://www.w3.org/TR/WD-xml-961114.html#sec-pi">W3.org XML Specification</typeref>
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadCData()
		{
			StringBuilder sb = new StringBuilder();
			// The first [ should be the very next character in the stream
			EatSpace();
			int ch = _reader.ReadChar();
			if(ch != sBracket1Start)
			{
				throw new XmlReaderException("No OpenBracket for CData Section");
			}
			// the next thing should be all the text up to the next ]]>
			ch = _reader.ReadChar();
			// Ends at the first "]]>", so a ']' in the body, also a last one, is kept as text.
			while(ch != -1 && !(ch == sTagEnd && sb.Length >= 2 && sb[sb.Length - 1] == sBracket1End && sb[sb.Length - 2] == sBracket1End))
			{
				sb.Append((char)ch);
				ch = _reader.ReadChar();
			}
			if(ch == -1)
			{
				throw new XmlReaderException("Expecting CData close \"]]>\"; got end of file");
			}
			// drop the "]]" of the closing "]]>"
			sb.Length -= 2;

			_currentNode.NodeType = XmlNodeType.CDATA;
			_currentNode.Value = sb.ToString();
			_currentNode.Offset = _lastElementPosition;
			return true;
		}

		/// <summary>
		/// Read an xml tag from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>		
		private bool ReadTag()
		{
			StringBuilder sb = new StringBuilder();
			EatSpace();
			// everything up until the first whitespace, /, or > is the tag
			// read everything into one StringBuilder.  The Name will be the first
			// String (called a token).  Everything else can be a seperate token.
			int ch = _reader.ReadChar();
			while(ch != -1 && ch != sTagEnd && !Char.IsWhiteSpace((char)ch) && ch != sElementEnd)
			{
				sb.Append((char)ch);
				ch = _reader.ReadChar();
			}

			_currentNode.NodeType = XmlNodeType.Element;
			_currentNode.Name = sb.ToString();
			_currentNode.Offset = _lastElementPosition;
			// Checked before the push-back: the last character read decides whether attributes
			// follow, and when none follow that character is returned to the stream for
			// ReadTagEnd.
			if(Char.IsWhiteSpace((char)ch))
			{
				ReadAttributes();
			}
			_reader.PushBackChar();
			ReadTagEnd();
			return true;
		}

		/// <summary>
		/// Read an xml tag end from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>
		private bool ReadTagEnd()
		{
			EatSpace();
			int ch = _reader.ReadChar();
			// '?' counts as a self-close too, so "<?xml ...?>" ends the same way as "<a/>".
			if(ch == sElementEnd || ch == sXmlProcessingInstrcution)
			{
				_currentNode.IsSelfEnded = true;
				if(_reader.ReadChar() != sTagEnd)
				{
					throw new XmlReaderException("Expecting TagEnd; got" + (char)ch);
				}
			}
			else if(ch == -1)
			{
				throw new XmlReaderException("Unexpected end of file.");
			}
			else if(ch != sTagEnd)
			{
				throw new XmlReaderException("Unexpected end character; got " + (char)ch);
			}
			return true;
		}

		/// <summary>
		/// Read the attributes of an xml tag from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>			
		private int ReadAttributes()
		{
			StringBuilder sb = new StringBuilder();
			EatSpace();
			int ch = _reader.ReadChar();
			int attribCount = 0;
			// Attribute names collect every character up to '=', spaces between attributes
			// included, so names come back untrimmed, like " b".
			while(ch != -1 && ch != sTagEnd && ch != sElementEnd)
			{
				if(ch == sAttribValueStart)
				{
					// there's an attribute value present
					string attribVal = ReadAttributeValue();
					// ReadAttributeValue consumes the closing quote with the next ReadChar, so the
					// quote is not added to the next name.
					_currentNode.AddAttribute(sb.ToString(), attribVal);
					sb = new StringBuilder();
					attribCount ++;
				}
				else
				{
					sb.Append((char)ch);
				}
				ch = _reader.ReadChar();
			}
			return attribCount;
		}

		/// <summary>
		/// Read an attribute value from the file
		/// </summary>
		/// <returns>True if an element was read, false if not</returns>			
		private string ReadAttributeValue()
		{
			StringBuilder sb = new StringBuilder();
			EatSpace();
			int quoteStart = -1;
			int ch = _reader.ReadChar();
			if(ch == sQuoteStart1 || ch == sQuoteStart2)
			{
				quoteStart = ch;
				ch = _reader.ReadChar();
			}

			// A backslash is an ordinary character, as in plain XML, so a file path is read in
			// full; unquoted values end at whitespace.
			while(ch != -1 && ch != quoteStart)
			{
				if(Char.IsWhiteSpace((char)ch) && quoteStart == -1)
				{
					break;
				}
				sb.Append((char)ch);
				ch = _reader.ReadChar();
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Move to the next non-whitespace char (don't read it, just peek)
		/// </summary>
		private void EatSpace()
		{
			// Peek returns -1 at the end; cast to char that is not whitespace, so the loop stops.
			while(Char.IsWhiteSpace((char)_reader.Peek()))
			{
				_reader.ReadChar();
			}
		}
			
		/// <summary>
		/// Clear out the current node for the next read
		/// </summary>
		private void ClearNode()
		{
			if(_currentNode == null)
			{
				_currentNode = new XmlReaderNode();
			}

			// The same node instance is cleared and reused, so references held by callers change
			// on the next Read.
			_currentNode.Clear();
			_currentNode.Depth = _depth;
			_currentNode.Offset = _lastElementPosition;
		}

	}

	public class XmlReaderException : Exception
	{
		
		public XmlReaderException(string msg):base(msg)
		{
		}
		
	}

}
