using System;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class FixedLengthObjectReader : IObjectReader
	{
		private MapObjectMeta _DocMeta;
		private MapObjectDocument _Doc;
		private StreamReader _Reader;
		private MapObjectElement _curObj;
		private string _readLine;
		private string _recordTag;
		/// <summary>
		/// Counts lines read from the stream only; pushed-back lines are not counted again.
		/// </summary>
		private int _lineCount;
		private int _recordTagLength = -1;
		private int _maxReadElements = -1;

		private bool _hadHeader = false;

		StringCollection _pushBackLines = new StringCollection();

		public FixedLengthObjectReader()
		{
		}

		public FixedLengthObjectReader(MapObjectMeta mom)
		{
			_DocMeta = mom;
		}

		//*************************
		//*** Properties        ***
		//*************************


		public MapObjectMeta MetaInfo {
			get { return _DocMeta; }
		}

		public MapObjectDocument Doc {
			get {
				if (_Doc == null) {
					_Doc = new MapObjectDocument(_DocMeta);
				}
				return _Doc;
			}
		}

		//******************
		//*** IObjectReader
		//*******************


		/// <summary>
		/// Intialize the reader from a stream. Overwrite the previous info.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="encoding"></param>
		public void Initialize(Stream s, Encoding encoding)
		{
			if (encoding == null) {
				// Defaults to ASCII; the StreamReader still detects a byte order mark if present.
				encoding = Encoding.ASCII;
			}
			InitializeSteppedRead(new StreamReader(s, encoding, true));
		}

		public bool PositionOnDocument(string doc_ref) 
		{
			if (_Reader == null) {
				throw new InvalidOperationException("StreamReader is not initialized");
			}

			// Always returns true once initialized; positioning is not supported.
			return doc_ref != null && doc_ref != "" || true;
		}

		public IMapObjectDocument ReadNextObject() 
		{
			return ReadNextObject(_DocMeta.MapObjectType, -1);
		}

		public IMapObjectDocument ReadNextObject(Type t)
		{
			return ReadNextObject(t, -1);
		}

		/// <summary>
		/// Read the next object.
		/// </summary>
		/// <param name="t"></param>
		/// <param name="numElements"></param>
		/// <returns></returns>
		public IMapObjectDocument ReadNextObject(Type t, int numElements)
		{
			if (t != null && (_DocMeta == null || _DocMeta.MapObjectType != t)) {
				_DocMeta = new MapObjectMeta(t);
			}
			_maxReadElements = numElements;
			_Doc =  null;

			return ReadObject();
		}

		/// <summary>
		/// The current (last read by ReadNextElement) element tag.
		/// </summary>
		public string CurrentElementTag 
		{
			get { return _recordTag; }
		}

		/// <summary>
		/// The current element as raw data.
		/// </summary>
		public string CurrentElementString 
		{
			// The line break lets PushBackElements split the string back into lines.
			get { return _readLine + '\n'; }
		}

		/// <returns>False if there is no more data; True otherwise.</returns>
		public bool ReadNextElement()
		{
			_recordTag = null;
			if (_pushBackLines.Count > 0) {
				_readLine = _pushBackLines[0];
				_pushBackLines.RemoveAt(0);
			} else {
				_readLine = _Reader.ReadLine();
				if (_readLine == null) {
					return false;
				}
				_lineCount++;
			}

			// Blank lines are skipped by reading the next line.
			if (_readLine.Length == 0) {
				return ReadNextElement();
			}
			// With no tag length set, up to 30 characters are taken as tag and matched by partial
			// name instead.
			if (RecordTagLength == -1) {
				_recordTag = _readLine.Substring(0, Math.Min(_readLine.Length, 30));  // max length 30....
			} else {
				_recordTag = _readLine.Substring(0, Math.Min(_readLine.Length, RecordTagLength));
			}
			return true;
		}

		public void PushBackElement()
		{
			PushBackElements(CurrentElementString);
		}

		// Use default implementation of StreamReader positioning: Keep a counter of
		// lines; PushBack does not reduce the counter - so the document ref internally
		// counts lines read instead of lines returned......:
		public string GetDocumentRef()
		{
			return _lineCount.ToString();
		}

		public void PushBackElements(string elements)
		{
			// Empty pieces are dropped, so blank lines and the trailing line break are never
			// pushed back.
			foreach(string s in elements.Split('\n'))
			{
				if (s != null && s != "") {
					_pushBackLines.Add(s);
				}
			}
		}

		private MapObjectDocument ReadObject()
		{
			_Doc = null;
			_hadHeader = false;
			int read = 0;
			while(ReadStep()) {
				++read;
				// With a limit n, reading stops after n+1 elements have been read; -1 means no
				// limit.
				if (_maxReadElements != -1 && read > _maxReadElements) return Doc;
			}
			return Doc;
		}

		public void InitializeSteppedRead(StreamReader xmr)
		{
			_Reader = xmr;
			_curObj = null;          // Akt. Element zurücksetzen
		}

		public void EndSteppedRead()
		{
			_Reader.Close();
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
			while(ReadStep());
			MapObjectDocument doc = Doc;
			EndSteppedRead();
			return doc;
		}

		public bool ReadStep() 
		{
			if (!ReadNextElement()) return false;
			bool firstRecord = _Doc == null;
			MetaItem mim;
			if (RecordTagLength == -1) {
				mim = Doc.FindMatchingMetaItemByPartialName(_recordTag,1);  // max level 1
			}
			else {
				mim = Doc.FindMatchingMetaItemByName(_recordTag, 1); // max level 1
			}
			// A record not known at level 1 ends the current object and is pushed back for the
			// next read; at the start of an object it is skipped.
			if (mim == null) {
				if (firstRecord) return true;
				PushBackElement();
				return false;
			} else if (mim.IgnoreOnRead) {
				return true;
			} else {
				// The tag is replaced by the item's own external name, whose length sets where
				// field data starts.
				_recordTag = mim.EffectiveExternalName;
			}

			// A header record after a header or top-level trigger marks the start of the next
			// object, so it is pushed back.
			if (mim == Doc.Root.MetaItem) {
				if (!_hadHeader) {  // Read "Header" fields
					_curObj = Doc.Root;
					LoadFromSegment(_curObj, _readLine); 
					_hadHeader = true;
					return true;
				} else {
					// Read another "Header"-Element: Means that the file contains more than one object
					// Push back this element and signal "Current object finished"
					PushBackElement();
					return false;
				}
			} else {
				_curObj = new MapObjectElement(mim, null);  // create a new object if there is no other assumption
			}

			Doc.AppendElement(_curObj);
			LoadFromSegment(_curObj, _readLine);

			if (mim.Parent == Doc.Root.MetaItem && mim.Trigger) {
				_hadHeader = true;
			}
			return true;
		}

		private void LoadFromSegment(MapObjectElement e, string line)
		{
			// Fields follow the tag consecutively, each taking its Size; a field without a size
			// attribute takes zero characters.
			int offset = _recordTag.Length;

			foreach(MetaItem mi in e.MetaItem.Items)
			{
				// A short line leaves the remaining fields unset instead of failing.
				if (offset >= _readLine.Length) break;
				if (mi.HasSubItems || mi.IgnoreOnRead) continue;

				int fieldLength = 0;
				if (mi.SizeAttribute != null) {
					fieldLength = mi.SizeAttribute.Size;
				}
				fieldLength = Math.Min(fieldLength, _readLine.Length - offset);

				// Trailing spaces are padding; fields that are all blanks are not set.
				string field = _readLine.Substring(offset, fieldLength).TrimEnd(' ');
				if (field != null && field != "")
					e.SetValue(mi, field);  

				offset += fieldLength;
			}
		}

		public int RecordTagLength {
			get {
				return _recordTagLength;
			}
			set {
				_recordTagLength = value;
			}
		}
	}
}
