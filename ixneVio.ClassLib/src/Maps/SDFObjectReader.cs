/*
 * Reads separator-delimited text lines (tab by default) into a MapObjectDocument, one element per
 * line, using each line's first token as the record tag matched against the document meta.
 * ReadNextObject and ReadObject call ReadStep in a loop. ReadStep takes each line from
 * ReadNextElement, which serves the push-back queue before reading the stream. A line that belongs
 * to the next document is handed back to that queue and read again on the next call. The stream
 * line counter is the document reference used by GetDocumentRef and PositionOnDocument. Initialize
 * or InitializeSteppedRead must run before reading, and EndSteppedRead closes the reader.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class SDFObjectReader : IObjectReaderEx
	{
		/// <summary>
		/// Meta used to build each new document; ReadNextObject replaces it when a different type
		/// is passed.
		/// </summary>
		MapObjectMeta _DocMeta;
		MapObjectDocument _Doc;
		StreamReader _Reader;

		SdfSeperator _seperatorType  = SdfSeperator.Tab;


		MapObjectElement _curObj;

		/// <summary>
		/// Counts only lines read from the stream; lines served from the push-back queue were
		/// counted when first read.
		/// </summary>
		int _lineCount;
		string _readLine;
		string [] _lineTokens;
		string _recordTag;
		/// <summary>
		/// Set once the root line or a trigger child of the root has been read; a later root line
		/// then ends the document.
		/// </summary>
		bool _hadHeader;
		/// <summary>
		/// -1 means no limit; ReadObject returns once the step count exceeds this value.
		/// </summary>
		int _maxReadElements = -1;	// unlimited by default
		/// <summary>
		/// FIFO queue of lines handed back; ReadNextElement takes from its front before touching
		/// the stream.
		/// </summary>
		StringCollection _pushBackLines=new StringCollection();

		public SDFObjectReader()
		{
		}

		public SDFObjectReader(MapObjectMeta mom)
		{
			_DocMeta = mom;

		}
		#region IObjectReader Members

		public MapObjectMeta MetaInfo
		{
			get
			{
				return _DocMeta;
			}
		}

		public MapObjectDocument Doc
		{
			get
			{
				// A null _Doc starts a fresh document from the current meta on the next access.
				if (_Doc == null)
				{
					_Doc = new MapObjectDocument(_DocMeta);
				}
				return _Doc;
			}
		}

		public  void Initialize(Stream s, Encoding encoding)
		{
			if (encoding == null)
			{
				// With byte-order-mark detection on, a BOM in the stream still takes precedence
				// over this fallback.
				encoding = Encoding.ASCII;
			}
			InitializeSteppedRead(new StreamReader(s,encoding,true));
		}

		public bool PositionOnDocument(string doc_ref) 
		{
			if (_Reader == null)
			{
				throw new InvalidOperationException("StreamReader is not initialized");
			}
			if (doc_ref == null || doc_ref.Length==0)
			{
				// current position
				return true;
			}
			// doc_ref must be a decimal line number; Int32.Parse throws on anything else.
			int index = Int32.Parse(doc_ref);
			// Going backwards rewinds to the start of the stream, drops buffered data and queued
			// lines, then falls through to the forward loop below.
			if (index < _lineCount)
			{
				_Reader.DiscardBufferedData();
				_pushBackLines.Clear();
				_Reader.BaseStream.Seek(0,SeekOrigin.Begin);
				_lineCount = 0;
				// fallthrough wanted
			}
			else if (index == _lineCount)
			{
				// The requested line is the one just read, so it is queued again (if not already
				// queued) and the next read returns it.
				if (!_pushBackLines.Contains(_readLine))
				{
					PushBackElement();
				}
				
				return true;
			}
			while (_lineCount < index - 1)
			{
				if (!ReadNextElement())
				{
					throw new Exception("PositionOnDocumentException: Line number " + doc_ref + " cannot be found");
				}
			}
			// now we should be at <index>  
			return true;
		}

		public IMapObjectDocument ReadNextObject()
		{
			return ReadNextObject(null);

		}
		public IMapObjectDocument ReadNextObject(Type t)
		{
			return ReadNextObject(t,-1);
		}
		/// <summary>
		/// numElements -1 reads without limit; any previous document is discarded before reading.
		/// </summary>
		public IMapObjectDocument ReadNextObject(Type t, int numElements)
		{
			if (t != null)
			{
				if ((_DocMeta == null) || (_DocMeta.MapObjectType != t))
				{
					_DocMeta = new MapObjectMeta(t);
				}
			}
			_maxReadElements = numElements;
			_Doc = null;
			ReadObject();
			return Doc;	

		}
		
		
		#endregion
		// IObjectReaderEx impl


		public string CurrentElementTag
		{
			get
			{
				return _recordTag;
			}
		}
		public string CurrentElementString
		{
			get
			{
				// The newline lets PushBackElements split the string back into lines.
				return _readLine + '\n';
			}
		}

		public bool ReadNextElement()
		{
			_lineTokens = null;
			_recordTag=null;
			if (_pushBackLines.Count > 0)
			{
				_readLine = _pushBackLines[0];
				_pushBackLines.RemoveAt(0);
			}
			else
			{
				_readLine = _Reader.ReadLine();
				if (_readLine == null)
				{
					return false;
				}
				++_lineCount;
			}
			// Tokens keep their positions: index 0 is the record tag, the rest are field values in
			// meta item order.
			_lineTokens = _readLine.Split(Seperator);
			if (_lineTokens.Length==0)
			{
				// try again
				return ReadNextElement();
			}
			_recordTag=_lineTokens[0];

			return true;
		}

		public void PushBackElement()
		{
			PushBackElements(CurrentElementString);
		}

		public string GetDocumentRef()
		{
			return this._lineCount.ToString();
		}

		/// <summary>
		/// Each non-empty line is appended after any lines already queued, so multi-line strings
		/// come back in order.
		/// </summary>
		public void PushBackElements(string elements)
		{
			foreach(string line in elements.Split('\n'))
				if (line != null && line != string.Empty)
					_pushBackLines.Add(line);
		}

		public void InitializeSteppedRead(StreamReader xmr)
		{
			_Reader = xmr;
			_curObj = null;
		}

		public void EndSteppedRead()
		{
			_Reader.Close();
			// With the reader gone, PositionOnDocument throws until the reader is initialized
			// again.
			_Reader = null;
			_curObj = null;
			_Doc = null;
		}

		public MapObjectDocument ReadObject(Stream s)
		{
			return ReadObject(new StreamReader(s));
		}

		public MapObjectDocument ReadObject(StreamReader sr)
		{
			InitializeSteppedRead(sr);
			ReadObject();
			MapObjectDocument doc = Doc;
			EndSteppedRead();
			return doc;
		}

		IMapObjectDocument ReadObject()
		{
			_Doc = null;
			_hadHeader = false;
			// Every successful step counts, ignored lines included; with a limit of 2, the third
			// step makes numread 3 and ends the read.
			int numread = 0;
			while (ReadStep())
			{
				numread++;
				if ((_maxReadElements != -1) && numread > _maxReadElements)
				{
					return Doc;
				}
			}
			return Doc;
		}

		void InsertElement(MetaItem mi)
		{
			_curObj = new MapObjectElement(mi,null);
			Doc.AppendElement(_curObj);
			LoadFromSegment(_curObj, _lineTokens);
		}
		
		/// <summary>
		/// Returns false at end of stream or when the line starts another document; in the second
		/// case the line is pushed back for the next read.
		/// </summary>
		public bool ReadStep()
		{
			if (!ReadNextElement())
			{
				return false;
			}

			// check if the tag is known
			MetaItem im = Doc.FindMatchingMetaItemByEffectiveName(_recordTag); 
			// An unknown tag ends this document and is kept for the next one.
			if (im == null)
			{
				// see if we shouldn't be reading another document
				PushBackElement();
				return false;
			}
			if (im.IgnoreOnRead)
			{
				return true;
			}
			// The root line is accepted once per document; a second one is returned to the queue
			// and ends this document.
			if (im == Doc.Root.MetaItem)
			{
				if (!_hadHeader)
				{
					_curObj = Doc.Root;
					LoadFromSegment(_curObj, _lineTokens);
					_hadHeader=true;return true;
				}
				else
				{
					PushBackElement();
					return false;
				}
			}
			InsertElement(im);
			// A trigger child of the root also counts as the header, so a later root line ends the
			// document.
			if ((im.Parent == Doc.Root.MetaItem) && im.Trigger)
			{
				_hadHeader=true;
			}
			return true;
		}

		/// <summary>
		/// Simple items take tokens in order from index 1, or from 0 when the tag is suppressed.
		/// Groups and ignored items consume no token. Empty tokens leave the value unset, and
		/// tokens past the last item are dropped. Example: tokens ["H","a","","c"] for three simple
		/// items set "a", leave the second unset, and set "c".
		/// </summary>
		void LoadFromSegment(MapObjectElement e, string[] lineTokens)
		{
			int startIndex=1;
			if (e.MetaItem.SupressRecordTag)
				startIndex=0;
			foreach (MetaItem mi in e.MetaItem.Items)
			{
				if (startIndex >= lineTokens.Length)
					break;
				if (!mi.HasSubItems && !mi.IgnoreOnRead)
				{
					string val = lineTokens[startIndex];
					if (val != null && val != string.Empty)
						e.SetValue(mi,val);
					++startIndex;
				}
			}

		}
		public char Seperator
		{
			get
			{
				return ixneVio.Api.SdfHelper.GetCharFromType(this._seperatorType);
			}
		}
		public SdfSeperator SeperatorType
		{
			get
			{
				return _seperatorType;
			}
			set
			{
				_seperatorType = value;
			}
		}		

	}
}
