using System;
using System.Collections;
using System.IO;
using System.Text;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// The service string advice of an interchange: six characters for the component separator,
	/// the data element separator, the decimal mark, the release character, a reserved character
	/// and the segment terminator, e.g. ":+.? '".
	/// </summary>
	public class UNA
	{
		public static readonly UNA UNADefault = new UNA(":+.? '");

		private string _definition;

		public UNA(string definition)
		{
			if (definition == null || definition.Length != 6)
				throw new ArgumentException("UNA definition must have 6 characters", "definition");
			_definition = definition;
		}

		/// <summary>Component separator (':').</summary>
		public char DataElementStart
		{
			get { return _definition[0]; }
		}

		/// <summary>Data element separator ('+').</summary>
		public char DataGroupStart
		{
			get { return _definition[1]; }
		}

		/// <summary>Release character ('?'): the character after it is taken as data.</summary>
		public char ReleaseCharacter
		{
			get { return _definition[3]; }
		}

		public char EndOfSegment
		{
			get { return _definition[5]; }
		}
	}

	public class EdiToken
	{
		public TokenType Type = TokenType.None;
		public string Value;
	}

	/// <summary>
	/// EDIFACT lexer. Read returns one token at a time: segment tag, data element separator
	/// (DataGroupStart), component separator (DataElementStart), value and segment terminator.
	/// A UNA segment switches the separators for the rest of the stream; it is returned as a
	/// token only with ReturnTokens.ReturnUNA, and whitespace between segments only with
	/// ReturnTokens.ReturnWhitespace. Released characters come back as data, without the release
	/// character. The stream is read as ISO-8859-1, one byte per character, so positions are
	/// byte offsets.
	/// </summary>
	public class EdiReader
	{
		private StreamReaderEx _reader;
		private UNA _una = UNA.UNADefault;
		private ParserState _state = ParserState.StartSegment;
		private ReturnTokens _returnTokens = ReturnTokens.Standard;
		private EdiToken _currentToken = new EdiToken();
		private long _tokenPosition;

		public EdiReader(Stream s)
		{
			_reader = new StreamReaderEx(s, Encoding.GetEncoding(28591));
		}

		public ReturnTokens ReturnTokens
		{
			get { return _returnTokens; }
			set { _returnTokens = value; }
		}

		public EdiToken CurrentToken
		{
			get { return _currentToken; }
		}

		/// <summary>
		/// Byte offset of the start of the current token.
		/// </summary>
		protected long TokenPosition
		{
			get { return _tokenPosition; }
		}

		public virtual bool Read()
		{
			while (ReadToken())
			{
				if (_currentToken.Type == TokenType.Whitespace && (_returnTokens & ReturnTokens.ReturnWhitespace) == 0)
					continue;
				if (_currentToken.Type == TokenType.UNA && (_returnTokens & ReturnTokens.ReturnUNA) == 0)
					continue;
				return true;
			}
			return false;
		}

		private bool ReadToken()
		{
			_currentToken = new EdiToken();
			_tokenPosition = _reader.EffectiveReadPosition;
			int c = _reader.ReadChar();
			if (c == -1)
				return false;

			StringBuilder sb = new StringBuilder();
			sb.Append((char) c);
			if (_state == ParserState.StartSegment)
			{
				if (char.IsWhiteSpace((char) c))
				{
					while (_reader.Peek() != -1 && char.IsWhiteSpace((char) _reader.Peek()))
						sb.Append((char) _reader.ReadChar());
					SetToken(TokenType.Whitespace, sb.ToString());
					return true;
				}
				while (_reader.Peek() != -1 && char.IsLetterOrDigit((char) _reader.Peek()))
					sb.Append((char) _reader.ReadChar());
				if (sb.ToString() == "UNA")
				{
					sb.Length = 0;
					while (sb.Length < 6 && (c = _reader.ReadChar()) != -1)
						sb.Append((char) c);
					_una = new UNA(sb.ToString());
					SetToken(TokenType.UNA, sb.ToString());
					return true;
				}
				_state = ParserState.StartDataElement;
				SetToken(TokenType.SegmentTag, sb.ToString());
				return true;
			}

			if (c == _una.DataGroupStart)
				SetToken(TokenType.DataGroupStart, null);
			else if (c == _una.DataElementStart)
				SetToken(TokenType.DataElementStart, null);
			else if (c == _una.EndOfSegment)
			{
				_state = ParserState.StartSegment;
				SetToken(TokenType.EndOfSegment, null);
			}
			else
			{
				sb.Length = 0;
				while (c != -1)
				{
					if (c == _una.ReleaseCharacter)
						c = _reader.ReadChar();
					if (c != -1)
						sb.Append((char) c);
					c = _reader.Peek();
					if (c == -1 || c == _una.DataGroupStart || c == _una.DataElementStart || c == _una.EndOfSegment)
						break;
					c = _reader.ReadChar();
				}
				SetToken(TokenType.DataElementValue, sb.ToString());
			}
			return true;
		}

		private void SetToken(TokenType type, string value)
		{
			_currentToken.Type = type;
			_currentToken.Value = value;
		}
	}

	/// <summary>
	/// One EDIFACT segment. Items holds the values under the key group * 100 + component, both
	/// counted from 0 after the tag: in "UNB+UNOC:3+SENDER:14" UNB[1,0] is "SENDER" and
	/// UNB[1,1] is "14".
	/// </summary>
	public class EdiSegment
	{
		private string _name;
		private SortedList _items = new SortedList();

		public EdiSegment(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Service segments (UNB, UNH, UNT, UNZ ...) are UNSegment, all others Segment.
		/// </summary>
		public SegmentType Type
		{
			get { return _name.StartsWith("UN") ? SegmentType.UNSegment : SegmentType.Segment; }
		}

		public IDictionary Items
		{
			get { return _items; }
		}

		public string this[int group, int component]
		{
			get { return _items[group * 100 + component] as string; }
			set { _items[group * 100 + component] = value; }
		}

		public override string ToString()
		{
			return ToString(UNA.UNADefault);
		}

		/// <summary>
		/// Writes the segment with the separators of una, releasing separator characters in the
		/// values.
		/// </summary>
		public string ToString(UNA una)
		{
			return Join(una.DataGroupStart, una.DataElementStart, una.EndOfSegment, una.ReleaseCharacter);
		}

		/// <summary>
		/// Empty values at the end of a group or of the segment are left out. Separator characters
		/// in the values get the release character before them, unless it is '\0' (X12 has none).
		/// </summary>
		protected string Join(char groupStart, char elementStart, char endOfSegment, char release)
		{
			StringBuilder sb = new StringBuilder(_name);
			int lastGroup = -1;
			foreach (DictionaryEntry de in _items)
			{
				if (de.Value != null && (de.Value as string).Length > 0)
					lastGroup = (int) de.Key / 100;
			}
			for (int g = 0; g <= lastGroup; g++)
			{
				sb.Append(groupStart);
				int lastComponent = -1;
				for (int i = 0; i < 100; i++)
				{
					if (this[g, i] != null && this[g, i].Length > 0)
						lastComponent = i;
				}
				for (int i = 0; i <= lastComponent; i++)
				{
					if (i > 0)
						sb.Append(elementStart);
					foreach (char c in this[g, i] ?? string.Empty)
					{
						if (release != '\0' && (c == groupStart || c == elementStart || c == endOfSegment || c == release))
							sb.Append(release);
						sb.Append(c);
					}
				}
			}
			sb.Append(endOfSegment);
			return sb.ToString();
		}
	}

	/// <summary>
	/// Reads whole segments. A UNA segment is applied and not returned; the segment after it
	/// takes the UNA's position as its LastSegmentPosition, so an interchange that starts with
	/// a UNA is read again with its own separators.
	/// </summary>
	public class EdiSegmentReader : EdiReader
	{
		private EdiSegment _currentSegment;
		private int _lastSegmentPosition;
		private bool _readAgain;

		public EdiSegmentReader(Stream s) : base(s)
		{
			ReturnTokens = ReturnTokens.ReturnUNA;
		}

		public EdiSegment CurrentSegment
		{
			get { return _currentSegment; }
		}

		/// <summary>
		/// Byte offset where the current segment starts.
		/// </summary>
		public int LastSegmentPosition
		{
			get { return _lastSegmentPosition; }
		}

		public override bool Read()
		{
			if (_readAgain)
			{
				_readAgain = false;
				return true;
			}
			_currentSegment = null;
			long unaPosition = -1;
			int group = -1;
			int component = 0;
			while (base.Read())
			{
				switch (CurrentToken.Type)
				{
					case TokenType.UNA:
						unaPosition = TokenPosition;
						break;
					case TokenType.SegmentTag:
						_currentSegment = new EdiSegment(CurrentToken.Value);
						_lastSegmentPosition = (int) (unaPosition >= 0 ? unaPosition : TokenPosition);
						break;
					case TokenType.DataGroupStart:
						group++;
						component = 0;
						break;
					case TokenType.DataElementStart:
						component++;
						break;
					case TokenType.DataElementValue:
						if (_currentSegment != null && group >= 0)
							_currentSegment[group, component] = CurrentToken.Value;
						break;
					case TokenType.EndOfSegment:
						if (_currentSegment != null)
							return true;
						break;
				}
			}
			// A last segment without terminator still counts.
			return _currentSegment != null;
		}

		/// <summary>
		/// Reads on to the UNH with the given message reference; the next Read returns that UNH
		/// again, so the message can be read from its start.
		/// </summary>
		public bool PositionOnDocument(string unhRef)
		{
			while (Read())
			{
				if (_currentSegment.Name == "UNH" && _currentSegment[0, 0] == unhRef)
				{
					_readAgain = true;
					return true;
				}
			}
			return false;
		}
	}
}
