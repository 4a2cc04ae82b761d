using System;
using System.Collections;
using System.IO;
using System.Text;

namespace ixneVio.BaseLib.AnsiX12
{
	/// <summary>
	/// The separators of an X12 interchange: element separator ('*'), component separator ('>')
	/// and segment terminator ('~'). An interchange takes them from its ISA segment.
	/// </summary>
	public class Seperators
	{
		public static readonly Seperators SeperatorsDefault = new Seperators('*', '>', '~');

		private char _dataGroupStart;
		private char _dataElementStart;
		private char _endOfSegment;

		public Seperators(char dataGroupStart, char dataElementStart, char endOfSegment)
		{
			_dataGroupStart = dataGroupStart;
			_dataElementStart = dataElementStart;
			_endOfSegment = endOfSegment;
		}

		public char DataGroupStart
		{
			get { return _dataGroupStart; }
		}

		public char DataElementStart
		{
			get { return _dataElementStart; }
		}

		public char EndOfSegment
		{
			get { return _endOfSegment; }
		}
	}

	/// <summary>
	/// One X12 segment, held like an EDIFACT one: Items has the values under the key
	/// element * 100 + component, both counted from 0 after the segment name: ISA[5,0] is ISA06,
	/// the sender id.
	/// </summary>
	public class AnsiX12Segment : EdiSegment
	{
		public AnsiX12Segment(string name) : base(name)
		{
		}

		/// <summary>
		/// The interchange envelope (ISA, IEA) is FrameSegment, all others Segment.
		/// </summary>
		public new SegmentType Type
		{
			get { return (Name == "ISA" || Name == "IEA") ? SegmentType.FrameSegment : SegmentType.Segment; }
		}

		public override string ToString()
		{
			return ToString(Seperators.SeperatorsDefault);
		}

		/// <summary>
		/// X12 has no release character: values are written as they are.
		/// </summary>
		public string ToString(Seperators seps)
		{
			return Join(seps.DataGroupStart, seps.DataElementStart, seps.EndOfSegment, '\0');
		}
	}

	/// <summary>
	/// Reads X12 segments. The ISA has fixed widths, so its 4th character gives the element
	/// separator, its 105th (ISA16) the component separator and its 106th the terminator; these
	/// apply from then on. Whitespace between segments is skipped. The stream is read as
	/// ISO-8859-1, one byte per character, so positions are byte offsets.
	/// </summary>
	public class AnsiX12SegmentReader
	{
		private const int IsaLength = 106;

		private StreamReaderEx _reader;
		private Seperators _seps = Seperators.SeperatorsDefault;
		private AnsiX12Segment _currentSegment;
		private int _lastSegmentPosition;
		private bool _readAgain;

		public AnsiX12SegmentReader(Stream s)
		{
			_reader = new StreamReaderEx(s, Encoding.GetEncoding(28591));
		}

		public AnsiX12Segment CurrentSegment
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

		public bool Read()
		{
			if (_readAgain)
			{
				_readAgain = false;
				return true;
			}
			_currentSegment = null;
			while (_reader.Peek() != -1 && char.IsWhiteSpace((char) _reader.Peek()))
				_reader.ReadChar();
			if (_reader.Peek() == -1)
				return false;

			_lastSegmentPosition = (int) _reader.EffectiveReadPosition;
			StringBuilder sb = new StringBuilder();
			bool isa = false;
			int c;
			while ((c = _reader.ReadChar()) != -1)
			{
				if (sb.Length == 3 && sb.ToString() == "ISA")
				{
					isa = true;
					sb.Append((char) c);
					while (sb.Length < IsaLength && (c = _reader.ReadChar()) != -1)
						sb.Append((char) c);
					if (sb.Length < IsaLength)
						throw new Exception("AnsiX12SegmentReader: ISA segment is incomplete");
					_seps = new Seperators(sb[3], sb[IsaLength - 2], sb[IsaLength - 1]);
					sb.Length = IsaLength - 1;
					break;
				}
				if (c == _seps.EndOfSegment)
					break;
				sb.Append((char) c);
			}

			string[] elements = sb.ToString().Split(_seps.DataGroupStart);
			_currentSegment = new AnsiX12Segment(elements[0]);
			for (int e = 1; e < elements.Length; e++)
			{
				// ISA elements are simple and padded to their width; ISA16 is the component
				// separator itself.
				string[] components = isa ? new string[] { elements[e].Trim() } : elements[e].Split(_seps.DataElementStart);
				for (int i = 0; i < components.Length; i++)
				{
					if (components[i].Length > 0)
						_currentSegment[e - 1, i] = components[i];
				}
			}
			return true;
		}

		/// <summary>
		/// Reads on to the ST with the given control number (ST02); the next Read returns that ST
		/// again, so the transaction set can be read from its start.
		/// </summary>
		public bool PositionOnDocument(string stRef)
		{
			while (Read())
			{
				if (_currentSegment.Name == "ST" && _currentSegment[1, 0] == stRef)
				{
					_readAgain = true;
					return true;
				}
			}
			return false;
		}
	}
}
