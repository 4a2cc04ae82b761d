/*
 * Turns a stream of tagged records, read through an IObjectReaderEx2, into a sequence of
 * interchange and document entities for the given repository types. Initialize builds two tag
 * tables from the types and positions the reader on the first element. Each ReadNext may first
 * consume a physical interchange header, then requires a document trigger tag and reads that
 * document until the next trigger or header tag. When a document starts a new interchange, whether
 * physical or detected from a changed sender, recipient or reference, the interchange entity is
 * returned first and the document is held back for the following call. The reader is shared state:
 * every step leaves it positioned on the element the next step starts from.
 */
using System;
using System.Collections;

using System.IO;

using ixneVio.Api;
using ixneVio.ClassLib.Maps;



namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// IEntityAnalyzer implementation that is interpreting 
	/// the input based upon the repository types passed to initialize
	/// </summary>
	public class RepositoryTypeAnalyzer : ITypedEntityAnalyzer
	{
		#region Fields

		/// <summary>
		/// Shared by all instances. ReadDocument appends only the first MaxScanSegments - 1
		/// segments after a document's start record; it still reads the later ones but does not
		/// append them.
		/// </summary>
		public static int MaxScanSegments = 50;
		MapObjectMeta _firstType;		// readers always need a type, the first serves the appropriate reader initializing
		/// <summary>
		/// Set only by Initialize, and the other members use it without a null check, so Initialize
		/// must run before ReadNext.
		/// </summary>
		IObjectReaderEx2 _reader;
		/// <summary>
		/// The entity exposed through Current; it is reset to null at the start of each read.
		/// </summary>
		IEntity _current;
		/// <summary>
		/// Document held back while its interchange entity is returned first; the next ReadNext
		/// hands it out without touching the reader.
		/// </summary>
		IEntity _currentDoc;
		/// <summary>
		/// Last interchange emitted or opened. Each new document's sender, recipient and reference
		/// are compared with it to detect an implicit interchange change.
		/// </summary>
		SimpleInterchange _currentInterchange;
		SimpleDocument _currentDocument;

		MetaItem _currentInterchangeMetaItem;
		/// <summary>
		/// True only during a ReadNext that consumed a physical interchange header, so the
		/// interchange offset is taken from that header.
		/// </summary>
		bool _gotPhysicalInterchange;

		/// <summary>
		/// Reader document holding the physical interchange header frame; frame value lookups fall
		/// back to it when a document lacks a value.
		/// </summary>
		MapObjectDocument _currentInterchangeDocument;

		/// <summary>
		/// Map of trigger records we are waiting for
		/// </summary>
		Hashtable _documentRecordTags;

		/// <summary>
		/// Map of interchange header records we are waiting for 
		/// </summary>
		Hashtable _interchangeRecordTags;

		int _lineCount = 0;

		#endregion

		public RepositoryTypeAnalyzer()
		{
		}


		/// <summary>
		/// Typed analyzers need a reader and types. Utils.GetInitializedAnalyzer calls the other
		/// overload for ITypedEntityAnalyzer implementations.
		/// </summary>
		public void Initialize(Stream s)
		{
			throw new NotImplementedException("Typed Analyzer does not support plain initialization");
		}

		public IEntity Current
		{
			get { return _current; }
		}
      		/// <summary>
      		/// Returns false once the reader has no current element and no document is queued.
      		/// </summary>
      		public bool ReadNext()
		{
			return InternalReadNext();
		}

		/// <summary>
		/// Throws NotSupportedException for a reader that does not implement IObjectReaderEx2, and
		/// for a null reader. The first type's meta is set before the first read because the reader
		/// needs a type to start. After that, each element is matched by tag against the tables
		/// built here. Throws if the input has no element at all.
		/// </summary>
		public void Initialize(IObjectReader reader, ICollection types)
		{
			_reader = reader as IObjectReaderEx2;
			if(_reader == null)
			{
				throw new NotSupportedException("The configured reader does not support IObjectReaderEx");
			}

			_lineCount = 0;

			CollectHeaderRecordTags(types);
			_reader.ObjectMeta = _firstType;
			if(!_reader.ReadNextElement())
			{
				throw new Exception("Unable to read first CoreElement from Reader");
			}
		}

		private bool InternalReadNext()
		{
			_current = null;
			// A queued document is returned before the reader is consulted again, so an
			// interchange and its first document come out in that order.
			if(_currentDoc != null)
			{
				//return the queued document
				_current = _currentDoc;
				_currentDoc = null;
				return true;
			}


			if(_reader.CurrentReadElement == null)
			{
				return false;
			}


			// Cleared on each call so the offset rule in CheckQueueInterchange applies only to an
			// interchange read during this call.
			_gotPhysicalInterchange = false;
			if(_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null)
			{

				//found a physical interchange header
				MetaItem imi = _interchangeRecordTags[_reader.CurrentReadElement.Tag] as MetaItem;

				ReadInterchange(imi);
			}


			// After ReadInterchange, the reader sits on the first document trigger, so this lookup
			// sees it. Any other tag here is an error.
			MapObjectMeta documentMeta = _documentRecordTags[_reader.CurrentReadElement.Tag] as MapObjectMeta;
			if(documentMeta == null)
			{
				throw new Exception("Expecting Document Trigger Tag but " + _reader.CurrentReadElement.Tag + " cannot be found in the list of Triggers");
			}


			ReadDocument(documentMeta);


			return true;
		}

		void ReadInterchange(MetaItem interchangeMetaItem)
		{
			// The header is read with the interchange record's own meta into a fresh reader
			// document.
			_reader.ObjectMeta = interchangeMetaItem.MOMeta;
			_reader.Document = null;

			if(!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
			{
				throw new Exception("Cannot interpret interchange content: " + _reader.CurrentReadElement.RawContent);
			}

			_currentInterchangeDocument = null;

			_currentInterchange = new SimpleInterchange();
			_currentInterchange.Offset = (int)_reader.CurrentReadElement.Offset;
			_currentInterchange.NodeTag = _reader.CurrentReadElement.Tag;

			// Records after the header are appended to the interchange frame until a document
			// trigger appears. A second header, or the end of input, before that point is an
			// error.
			while(_reader.ReadNextElement())
			{
				if(_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null)
					throw new Exception("Duplicate interchange start without document: " + _reader.CurrentReadElement.Tag);

				if(_documentRecordTags[_reader.CurrentReadElement.Tag] != null)
				{
					MapObjectMeta momDocument = _documentRecordTags[_reader.CurrentReadElement.Tag] as MapObjectMeta;

					// The document type must declare this same interchange record by name.
					if(momDocument.InterchangeRecord == null || momDocument.InterchangeRecord.Name != interchangeMetaItem.Name)
						throw new Exception("wrong document " + momDocument.Name + " contained in interchange " + interchangeMetaItem.Name);

					_gotPhysicalInterchange = true;
					_currentInterchangeMetaItem = interchangeMetaItem;
					// Returns with the reader on the trigger element, which InternalReadNext then
					// reads as the document start.
					_currentInterchangeDocument = _reader.Document as MapObjectDocument;

					return;
				}

				if(!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
				{
					// read content into frame -- MO root frame contains content
					throw new Exception("Unable to read interchange frame: " + _reader.CurrentReadElement.RawContent);
                }
			}

			throw new Exception("Unexpected end of file while reading interchange: " + interchangeMetaItem.Name);
		}

		void ReadDocument(MapObjectMeta documentMeta)
		{
			_reader.ObjectMeta = documentMeta;
			_reader.Document = null;

			// Checked before reading, so a document whose interchange data type differs from the
			// open physical interchange is rejected.
			CheckInterchange(documentMeta);

			if(!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
			{
				throw new Exception("Cannot interpret document start: " + _reader.CurrentReadElement.RawContent);
			}

			_currentDocument = new SimpleDocument();
			_currentDocument.Offset = (int)_reader.CurrentReadElement.Offset;
			_currentDocument.NodeTag = _reader.CurrentReadElement.Tag;

			int i = 0;
			// read document name/date -- unknown until we encounter name and date segments
			while(_reader.ReadNextElement())
			{
				// The loop leaves the reader on the next trigger or header element, which becomes
				// the start of the next ReadNext.
				if(_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null ||
					_documentRecordTags[_reader.CurrentReadElement.Tag] != null)
				{
					break;
				}

				// Elements the reader cannot map, or that yield no document element, are skipped
				// without error.
				if(_reader.ReadDocumentElement() && _reader.CurrentDocumentElement != null)
				{
					if(_reader.CheckEndCondition()) break;

					// With MaxScanSegments at 50, ++i runs from 1 to 49 while appending, so the 49
					// segments after the start record are kept. From the 50th on, segments are
					// still read, so end conditions and the next trigger are found, but they are
					// not appended.
					if(++i < MaxScanSegments && !_reader.AppendCurrentElement())
					{
						throw new Exception("Garbage encountered in document: " + _reader.CurrentReadElement.RawContent);
					}
				}
			}

			EnqueueDocument(_reader.Document as MapObjectDocument);
		}

		void CheckInterchange(MapObjectMeta documentMeta)
		{
			// _currentInterchangeMetaItem persists across documents, so a later document is
			// checked against the last physical header seen.
			if(_currentInterchange != null && _currentInterchangeMetaItem != null && documentMeta.InterchangeRecord != null && 
				_currentInterchangeMetaItem.DataType != documentMeta.InterchangeRecord.DataType)
			{
				throw new Exception("Wrong current interchange: " + _currentInterchangeMetaItem.Name + " for Document " + documentMeta.Name);
			}
		}

		/// <summary>
		/// Keys are tag names: interchange records by Name, and document triggers by the trigger
		/// item's EffectiveExternalName. A tag shared by several types maps to the last type in the
		/// collection. The first type in the collection becomes _firstType.
		/// </summary>
		void CollectHeaderRecordTags(ICollection types)
		{
			_documentRecordTags = new Hashtable();
			_interchangeRecordTags = new Hashtable();

			foreach(Type documentType in types)
			{
				MapObjectMeta mom = new MapObjectMeta(documentType);

				if(_firstType == null)
				{
					_firstType = mom;
				}

				if(mom.InterchangeRecord != null)
				{
					_interchangeRecordTags[mom.InterchangeRecord.Name] = mom.InterchangeRecord;
				}

				foreach(MetaItem mi in mom.Root.Items)
				{
					if(mi.Trigger)
					{
						_documentRecordTags[mi.EffectiveExternalName] = mom;
					}
				}
			}
		}

		/// <summary>
		/// Builds a candidate interchange from the document's frame values. Returns true, with the
		/// candidate set as _current, when it must be emitted before the document.
		/// </summary>
		bool CheckQueueInterchange(SimpleDocument sdoc, MapObjectDocument doc)
		{
			SimpleInterchange sic = new SimpleInterchange();

			
			if(doc.RootMeta.InterchangeRecord != null)
				sic.NodeTag = doc.RootMeta.InterchangeRecord.Name;
			else
				sic.NodeTag = doc.Root.Name;

			sic.Sender = new SimpleInterchangeAddress();
			sic.Sender.Uri = GetFrameValueString(doc, "InterchangeSender");
			sic.Recipient = new SimpleInterchangeAddress();
			sic.Recipient.Uri = GetFrameValueString(doc, "InterchangeRecipient");
			sic.Reference = GetFrameValueString(doc, "InterchangeReference");

			if(_gotPhysicalInterchange)
			{
				// override offset if interchange present to represent start of physical interchange
				sic.Offset = _currentInterchange.Offset;
			}
			else if(_currentInterchange != null)
			{
				// check implicit interchange wrappers for change in components
				// queue if change is detected, otherwise just 
				// return next document

				if(_currentInterchange.Sender.Uri == sic.Sender.Uri && 
					_currentInterchange.Recipient.Uri == sic.Recipient.Uri &&
					_currentInterchange.Reference == sic.Reference)
				{
					// same virtual interchange -> return next document
					return false;
				}
				else
				{
					// new virtual interchange detected
					// used document offset
					sic.Offset = sdoc.Offset;
				}

			}
			else
			{
				// the first implicit interchange wrapper
				// used document offset
				sic.Offset = sdoc.Offset;
			}

			_current = sic;
			// The new interchange becomes the comparison base for later documents and replaces the
			// one created while reading a physical header.
			_currentInterchange = sic;

			return true;
		}

		void EnqueueDocument(MapObjectDocument doc)
		{
			// Completes the SimpleDocument created in ReadDocument with values from the document's
			// frame, or from the interchange frame as a fallback.
			SimpleDocument sdoc = _currentDocument;
			
			sdoc.DocNumber = GetFrameValueString(doc, "DocumentNumber");
			object dObj = GetFrameValue(doc, "DocumentDate");
			// DocDate keeps its default when the frame value is missing or is not a DateTime.
			if(dObj != null && dObj is DateTime)
				sdoc.DocDate = (DateTime)dObj;
			
			sdoc.NodeTag = doc.Root.Name;
			sdoc.DocType = doc.RootMeta.Name;

			sdoc.TypeName = doc.RootMeta.MapObjectType.FullName;
			sdoc.Reference = GetFrameValueString(doc, "DocumentReference");

			if(!CheckQueueInterchange(sdoc, doc))
			{
				_current = sdoc;
				return;
			}

			// The interchange is already in _current, so the document waits for the next ReadNext.
			_currentDoc = sdoc;
		}

		/// <summary>
		/// Falls back to the physical interchange frame only when the document's frame value is
		/// null.
		/// </summary>
		object GetFrameValue(MapObjectDocument doc, string key)
		{
			object val = doc.GetFrameValue(key);
			if (val == null && _currentInterchangeDocument != null)
			{
				val = _currentInterchangeDocument.GetFrameValue(key);
			}

			return val;
		}

		string GetFrameValueString(MapObjectDocument doc, string key)
		{
			// Unlike GetFrameValue, an empty string also triggers the fallback; the result may
			// still be null.
			string val = doc.GetFrameValueString(key);
			if(val == null || val == string.Empty)
			{
				if(_currentInterchangeDocument != null)
				{
					val = _currentInterchangeDocument.GetFrameValueString(key);
				}
			}

			return val;

		}

	}
}
