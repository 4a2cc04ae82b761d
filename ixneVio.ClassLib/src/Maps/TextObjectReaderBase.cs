using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Specialized;

using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
    /// Enhanced classes replace ixneVio.ClassLib.Maps.ObjectReader
	/// Used to read MapObjectDocuments from Text Files in different formats:
    /// SDF, Fixed Length Files, ...
    /// </summary>
	public abstract class TextObjectReaderBase : IObjectReaderEx2
	{
		/// <summary>
		/// Counts only lines taken from the stream, so pushed-back lines do not advance the number
		/// reported by LineNumber.
		/// </summary>
		private int _lineCount;
		private string _readLine;
		private string _recordTag;

		/// <summary>
		/// Chooses partial rather than exact name matching when a record tag is looked up; derived
		/// readers set it in ParseLine for each line.
		/// </summary>
		private Boolean _searchPartial;
		private bool _hadHeader;
        private MapObjectMeta _objectMeta;
        private MapObjectDocument _document;
        private StreamReaderEx _reader;

		private MapObjectElement _curElement;
		private ixneVio.ClassLib.Maps.ObjectReader.CoreReadElement _curReadElement;

        // Provides a push back buffer for lines that
        // need special processing
        private StringCollection   _pushBackLines = new StringCollection();

		protected TextObjectReaderBase() { }

        protected TextObjectReaderBase(MapObjectMeta mom)
        {
            _objectMeta = mom;
        }

        public MapObjectMeta ObjectMeta
        {
            get { return _objectMeta; }
            set 
            {
                // Assigning meta of the same MapObjectType is ignored, so the document being built
                // survives; any other assignment, including null, discards it.
                if (value != null && _objectMeta != null && _objectMeta.MapObjectType == value.MapObjectType)
                    return;
                _objectMeta = value;
                _document = null;   // Meta has changed - delete current document
            }
        }
        
        public System.Type ObjectMetaType
        {
            get { if (_objectMeta != null) return _objectMeta.MapObjectType; return null; }
            set
            {
                // Setting the same type again must not rebuild the meta, because the ObjectMeta
                // setter would then drop the current document.
                if (value == ObjectMetaType)
                    return;
                ObjectMeta = new MapObjectMeta(value);
            }
        }

        public MapObjectDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        #region IObjectReaderEx2 Members

        // implementation of IObjectReader

        public void Initialize(System.IO.Stream s, System.Text.Encoding encoding)
        {
            if (encoding == null)
                encoding = System.Text.Encoding.Default;
            // Initialize must run before any read, since every line comes from this reader.
            _reader = new StreamReaderEx(s, encoding);
        }

        /// <summary>
        /// Not available anymore, interface has changed
        /// </summary>
        public bool PositionOnDocument(string doc_ref)
        {
            // Always throws; callers cannot position on a document by reference.
            throw new NotImplementedException("Obsolete PositionOnDocument");
        }

        public IMapObjectDocument ReadNextObject()
        {
            return InternalReadNextObject();
        }

        public IMapObjectDocument ReadNextObject(Type t)
        {
            // Changing the type replaces the meta and clears the current document before reading
            // starts.
            ObjectMetaType = t;
            return InternalReadNextObject();
        }

        public bool ReadNextElement()
        {
            return InternalReadNextElement();
        }

        public ICoreReadElement CurrentReadElement
        {
            get { return _curReadElement; }
        }

        public bool ReadDocumentElement()
        {
            return InternalReadDocumentElement();
        }

        public IMapObjectElement CurrentDocumentElement
        {
            get { return _curElement; }
        }

        public bool AppendCurrentElement()
        {
            return InternalAppendCurrentElement();
        }

        public bool AppendElement(IMapObjectElement element)
        {
            return InternalAppendElement(element as MapObjectElement);
        }

        public bool CheckEndCondition()
        {
            return InternalCheckEndCondition();
        }

        IMapObjectMeta IObjectReaderEx2.ObjectMeta
        {
            get { return ObjectMeta; }
            set { ObjectMeta = value as MapObjectMeta; }
        }

        IMapObjectDocument IObjectReaderEx2.Document
        {
            get { return Document; }
            set { Document = value as MapObjectDocument; }
        }

        #endregion  // IObjectReaderEx2 Members

        // Read implementation

        private bool InternalReadNextElement()
        {
            _readLine = null;
            _recordTag = null;
            // Replacement for ReadLine that allows for records to be read in
            // that need additional processing. This is done by using
            // a memory backed "push back" buffer.
            if (_pushBackLines.Count > 0)
            {
                // Read from push back buffer
                _readLine = _pushBackLines[0];
                // Lines are returned in the order they were pushed, first in first out.
                _pushBackLines.RemoveAt(0);
            }
            else
            {
                // Normal read, then trim trailing blanks/CR/LF if there is at least one char read (not null)
                _readLine = _reader.ReadLine();
                // End of input clears the read element so callers cannot see the previous line's
                // data.
                if (_readLine == null)
                {
                    _curReadElement = null;
                    return false;
                }
                _lineCount++;
                // Only trailing blanks are removed, so fixed-length positions counted from the
                // start of the line stay valid.
                _readLine = _readLine.TrimEnd();
            }

            // Parse the Line as "tagged" or as "fixed" and process element based on configuration
            // Some lines can obly have special processing by the sub implementation
            return ParseLine() || ReadNextElement();
        }

        private bool InternalAppendCurrentElement()
        {
            if (_curElement == null)
                throw new System.Exception("Cannot insert null Element from: " + _readLine);
            return InternalAppendElement(_curElement);
        }

        private bool InternalAppendElement(MapObjectElement element)
        {
            // A document is created here if none exists yet, so appending can start without a
            // prior read.
            CheckDocument();

            // check if a root Element is implicitly required even if not present
            if (element.MetaItem.Trigger
                && element.MetaItem.Parent != _objectMeta.Root
                && !element.MetaItem.IsList)
            {
                MapObjectElement newImplicitElement =
                        new MapObjectElement(element.MetaItem.Parent, null);

                Document.AppendElement(newImplicitElement, AppendElementOptions.None);
            }
            
            Document.AppendElement(element);
            return true;
        }

        private MapObjectDocument InternalReadNextObject()
        {
            // Create new document
            _document = new MapObjectDocument(_objectMeta);

            // The loop stops at end of input, at the start of the next document, or when an append
            // fails.
            while (InternalReadNextElement())
            {
                // The record that meets the end condition is not appended here; it is pushed back so
                // the next call to ReadNextObject starts its document with it.
                if (InternalReadDocumentElement())
                {
                    if (_curElement != null)
                    {
                        if (InternalCheckEndCondition())
                        {
                            _pushBackLines.Add(_readLine);
                            break;
                        }
                        if (!InternalAppendCurrentElement())
                            break;
                    }
                }
            }
            return _document;
        }

        private bool InternalCheckEndCondition()
        {
            // The Read operation for the next MapObjectDocument should be stopped if:

            // The current Element is the same as the Document Root
            if (Document.Root != null &&
                _curElement != null &&
                _curElement.MetaItem == Document.RootMeta.Root)
                return true;

            // or the the Trigger Flag is set and the current Element is a direct child of the document root
            if (_curElement.MetaItem.Trigger &&
                _curElement.MetaItem.Parent == Document.RootMeta.Root &&
                Document.Trigger != null)
                return true;

            // or there is a frame value change
            if (HasFrameChanges(_curElement, Document.LinkedFrameValues))
                return true;

            return false;
        }

        // find a record within defined records
        // setting the Read Pointer accordingly
 		private bool InternalReadDocumentElement()
		{
            // Cleared first so that an unrecognised or ignored record leaves no element to append.
            _curElement = null;

            //record tag found - search for a element by name
            CheckDocument();

            // The document's own lookup is tried first; the root search only covers items one
            // level below the root.
            MetaItem matchingMetaItem = Document.FindMatchingMetaItemByNameWithTrigger(_recordTag, SearchPartial);
            if (matchingMetaItem == null)
            {
                if (!SearchPartial)
                    matchingMetaItem = _objectMeta.Root.FindSubMetaItemByName(_recordTag, 1 , true);
                else
                    matchingMetaItem = _objectMeta.Root.FindSubMetaItemByPartialName(_recordTag, 1, true);
                if (matchingMetaItem == null)
                    return false;   // non recognized Element
            }
            // The tag is replaced with the meta item's external name, so a partial match continues
            // under the full name.
            _recordTag = matchingMetaItem.EffectiveExternalName;

            // Ignored records count as read but produce no element, so nothing is appended.
            if (matchingMetaItem.IgnoreOnRead)
                return true;
            
            _curElement = new MapObjectElement(matchingMetaItem, null);

            LoadParsedLine(_curElement);
            
            return true;
  		}

        private void CheckDocument()
        {
            if (Document != null)
                return;

            if (ObjectMeta == null)
                throw new System.InvalidOperationException("Read without valid MetaInfo");
            Document = new MapObjectDocument(ObjectMeta);
        }

		/// <summary>
		/// Returns true as soon as one frame value of the element differs from the value linked in
		/// the document, which marks a new document boundary.
		/// </summary>
		private bool HasFrameChanges(MapObjectElement element, System.Collections.Hashtable currentFrame)
		{
			foreach (DictionaryEntry entry in element.GetFrameValues()) 
			{
				object o = currentFrame[entry.Key];
				// Keys with no linked value in the document are not compared, so an empty frame
				// never reports a change.
				if (o != null)
				{
					MapObjectDocument.FrameValueLink v = o as MapObjectDocument.FrameValueLink;
					if (v != null)
					{
						string newVal = element.GetStringValue(entry.Value as MetaItem);
						if (newVal != v.GetStringValue())
							return true;
					}
				}
			}
			return false;
		}

		#region support functions for implementing classes

		protected string ReadLine
		{
			get { return _readLine; }
			
		}

		protected string RecordTag
		{
			get { return _recordTag; }
			set { _recordTag = value; }
		}

		protected StreamReaderEx Reader
		{
			get { return _reader; }
		}

		protected ixneVio.ClassLib.Maps.ObjectReader.CoreReadElement CurReadElement
		{
			get { return _curReadElement;}
			set {_curReadElement = value;}
		}

		protected bool SearchPartial
		{
			get { return _searchPartial; }
			set { _searchPartial = value; }
		}
		#endregion

		/// <summary>
		/// Return false to skip the current line; return true once RecordTag and CurReadElement are
		/// set.
		/// </summary>
		protected abstract bool ParseLine();

		/// <summary>
		/// Called only after a meta item matched the tag and that item is not IgnoreOnRead.
		/// </summary>
		protected abstract void LoadParsedLine(MapObjectElement e);

		// property for error messages
		public int LineNumber
		{
			get { return _lineCount; }
		}
	}
}
