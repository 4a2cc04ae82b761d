using System;

using System.IO;

using System.Collections;

using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// XMLTypeAnalyzer analyzes files containing xmlObjects
	/// and yields all documents found inside of it
	/// </summary>
	public class XMLTypeAnalyzer : ITypedEntityAnalyzer
	{

		/// <summary>
		/// The first type in the collection passed to Initialize; used only to read the very first
		/// element of the input.
		/// </summary>
		private MapObjectMeta _firstType;

		private IObjectReaderEx2 _reader;

		private IEntity _current;

		private IEntity _currentDoc;

		//keep track..
		private SimpleInterchange _currentInterchange;

		private SimpleDocument _currentDocument;

		private MetaItem _currentInterchangeMetaItem;
		/// <summary>
		/// True only when the current document was found inside an interchange element read from
		/// the input, not one inferred from frame values.
		/// </summary>
		private bool _gotPhysicalInterchange;

		/// <summary>
		/// The interchange frame read by ReadInterchange; frame values missing on a document are
		/// looked up here.
		/// </summary>
		private MapObjectDocument _currentInterchangeDocument;

		/// <summary>
		/// Maps an external tag to the MapObjectMeta of the document type it starts.
		/// </summary>
		private Hashtable _documentRecordTags;

		/// <summary>
		/// Maps an external tag to the MetaItem of the interchange record it starts.
		/// </summary>
		private Hashtable _interchangeRecordTags;

		private int _lineCount;

		/// <summary>
		/// Maximum number of document segments appended while scanning for the document end condition
		/// </summary>
		public static int MaxScanSegments = 50;

		#region INITIALIZATION METHODS

		/// <summary>
		/// Initializes the Analyzer object from a stream only
		/// </summary>
		/// <param name="s">The source stream</param>
		public void Initialize(Stream s)
		{
			throw new NotImplementedException("Typed Analyzer does not support plain initialization");
		}

		/// <summary>
		/// Current document being read by the reader
		/// </summary>
		public IEntity Current
		{
			get { return _current; }
		}

		/// <summary>
		/// Read the next entity from the input stream.
		/// </summary>
		/// <returns></returns>
		public bool ReadNext()
		{
			return InternalReadNext();
		}

		/// <summary>
		/// Initializes the ObjectReader to gather its configuration frame from a map of recognized types
		/// and populates a view to read main meta element to fill with entities
		/// </summary>
		/// <param name="reader">An ObjectReader defining schema</param>
		/// <param name="types">An ICollection of types to be identified</param>
		public void Initialize(IObjectReader reader, ICollection types)
		{
			_reader = reader as IObjectReaderEx2;
			if (_reader == null)
				throw new NotSupportedException("The configured reader does not support IObjectReaderEx");
			_lineCount = 0;
			CollectHeaderRecordTags(types);
			//to read the first element
			_reader.ObjectMeta = _firstType;
			if (!_reader.ReadNextElement())
				throw new Exception("Unable to read first CoreElement from Reader");
		}

		#endregion

		/// <summary>
		/// When a document opens a new interchange, the interchange is returned first and the
		/// document is held in _currentDoc, so it comes out on the following call.
		/// </summary>
		private bool InternalReadNext()
		{
			_current = null;
			//parent interchange of a document ..
			if (_currentDoc != null)
			{
				_current = _currentDoc;
				_currentDoc = null;
				return true;
			}
			// Reset per document so a physical interchange from an earlier call does not make a
			// later document reuse its offset.
			_gotPhysicalInterchange = false;
			if (_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null)
				ReadInterchange(_interchangeRecordTags[_reader.CurrentReadElement.Tag] as MetaItem);
			MapObjectMeta documentMeta = _documentRecordTags[_reader.CurrentReadElement.Tag] as MapObjectMeta;
			// Elements that start neither an interchange nor a document are skipped; running out
			// of input ends reading.
			while (documentMeta == null)
			{
				if (!_reader.ReadNextElement())
					return false;
				if (_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null)
					ReadInterchange(_interchangeRecordTags[_reader.CurrentReadElement.Tag] as MetaItem);
				documentMeta = _documentRecordTags[_reader.CurrentReadElement.Tag] as MapObjectMeta;
			}
			ReadDocument(documentMeta);
			return true;
		}

		/// <summary>
		/// Reads the interchange frame up to the first document start and leaves the reader on that
		/// element, so InternalReadNext finds it next. End of input before any document throws.
		/// </summary>
		private void ReadInterchange(MetaItem interchangeMetaItem)
		{
			_reader.ObjectMeta = interchangeMetaItem.MOMeta;
			_reader.Document = null;
			if (!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
				throw new Exception("Cannot interpret interchange content: " + _reader.CurrentReadElement.RawContent);
			_currentInterchangeDocument = null;
			_currentInterchange = new SimpleInterchange();
			_currentInterchange.Offset = (int)_reader.CurrentReadElement.Offset;
			_currentInterchange.NodeTag = _reader.CurrentReadElement.Tag;
			while (_reader.ReadNextElement())
			{
				// An Interchange in an interchange is not allowed !
				if (_interchangeRecordTags[_reader.CurrentReadElement.Tag] != null)
					throw new Exception("Duplicate interchange start without document: " + _reader.CurrentReadElement.Tag);
				if (_documentRecordTags[_reader.CurrentReadElement.Tag] != null)
				{
					MapObjectMeta docMeta = _documentRecordTags[_reader.CurrentReadElement.Tag] as MapObjectMeta;
					// A document inside an interchange must declare that same interchange record
					// as its parent, matched by name.
					if (docMeta.InterchangeRecord == null || docMeta.InterchangeRecord.Name != interchangeMetaItem.Name)
						throw new Exception("wrong document " + docMeta.Name + " contained in interchange " + interchangeMetaItem.Name);
					_gotPhysicalInterchange = true;
					_currentInterchangeMetaItem = interchangeMetaItem;
					_currentInterchangeDocument = _reader.Document as MapObjectDocument;
					return;
				}
				if (!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
					throw new Exception("Unable to read interchange frame: " + _reader.CurrentReadElement.RawContent);
			}
			throw new Exception("Unexpected end of file while reading interchange: " + interchangeMetaItem.Name);
		}

		private void ReadDocument(MapObjectMeta documentMeta)
		{
			_reader.ObjectMeta = documentMeta;
			_reader.Document = null;
			// Cleared so ReadDocumentElement starts on the element that triggered this document.
			XmlObjectReaderEx xmlReader = _reader as XmlObjectReaderEx;
			if (xmlReader != null)
				xmlReader.ResetCurrentElement();
			if (!_reader.ReadDocumentElement() || !_reader.AppendCurrentElement())
				throw new Exception("Cannot interpret document start: " + _reader.CurrentReadElement.RawContent);
			_currentDocument = new SimpleDocument();
			_currentDocument.Offset = (int)_reader.CurrentReadElement.Offset;
			_currentDocument.NodeTag = _reader.CurrentReadElement.Tag;
			int loop = 0;
			while (_reader.ReadNextElement())
			{
				if (_reader.ReadDocumentElement() && _reader.CurrentDocumentElement != null)
				{
					if (_reader.CheckEndCondition())
						break;
					// Once the count reaches MaxScanSegments, further elements are still read for
					// the end condition but no longer appended to the document. For example, with
					// 50, only 49 elements after the start are appended.
					if (++loop < MaxScanSegments && !_reader.AppendCurrentElement())
						throw new Exception("Garbage encountered in document: " + _reader.CurrentReadElement.RawContent);
				}
			}
			EnqueueDocument(_reader.Document as MapObjectDocument);
		}

		/// <summary>
		/// Types with an interchange record register that record's tag, and each triggering item of
		/// their root as a document start. Other types register their root tag. A later type with
		/// the same tag replaces an earlier one.
		/// </summary>
		private void CollectHeaderRecordTags(ICollection types)
		{
			_documentRecordTags = new Hashtable();
			_interchangeRecordTags = new Hashtable();

			foreach (Type t in types)
			{
				MapObjectMeta moMeta = new MapObjectMeta(t);
				if (_firstType == null)
					_firstType = moMeta;
				if (moMeta.InterchangeRecord != null)
				{
					_interchangeRecordTags[moMeta.InterchangeRecord.EffectiveExternalName] = moMeta.InterchangeRecord;
					foreach (MetaItem mi in moMeta.Root.Items)
					{
						if (mi.Trigger)
							_documentRecordTags[mi.EffectiveExternalName] = moMeta;
					}
				}
				else if (moMeta.InterchangeRecord == null)
					_documentRecordTags[moMeta.Root.EffectiveExternalName] = moMeta;
			}
		}

		/// <summary>
		/// Returns true and sets _current to a new interchange when a document needs one: always
		/// after a physical interchange, and otherwise when sender, recipient or reference differ
		/// from the current interchange or none exists yet.
		/// </summary>
		private bool CheckQueueInterchange(SimpleDocument sdoc, MapObjectDocument doc)
		{
			SimpleInterchange si = new SimpleInterchange();
			if (doc.RootMeta.InterchangeRecord != null)
				si.NodeTag = doc.RootMeta.InterchangeRecord.Name;
			else
				si.NodeTag = doc.Root.Name;
			si.Sender = new SimpleInterchangeAddress();
			si.Sender.Uri = GetFrameValueString(doc, "InterchangeSender");
			si.Recipient = new SimpleInterchangeAddress();
			si.Recipient.Uri = GetFrameValueString(doc, "InterchangeRecipient");
			si.Reference = GetFrameValueString(doc, "InterchangeReference");
			// A physical interchange starts where its element was read. An inferred one starts at
			// its first document.
			if( _gotPhysicalInterchange )
				si.Offset = _currentInterchange.Offset;
			else if (_currentInterchange != null)
			{
				// check whether we changed the interchange -> if our addresses differ or if
				// we have a new reference value we need to enqueue a new one
				if (_currentInterchange.Sender.Uri == si.Sender.Uri &&
					_currentInterchange.Recipient.Uri == si.Recipient.Uri &&
					_currentInterchange.Reference == si.Reference)
					return false;

				si.Offset = sdoc.Offset;
			}
			else
				si.Offset = sdoc.Offset;
			_current = si;
			_currentInterchange = si;
			return true;
		}

		private void EnqueueDocument(MapObjectDocument doc)
		{
			SimpleDocument sd = _currentDocument;
			sd.DocNumber = GetFrameValueString(doc, "DocumentNumber");
			object dv = GetFrameValue(doc, "DocumentDate");
			// The date is taken only if the frame already holds a DateTime. Other values leave
			// DocDate unset.
			if (dv != null && dv is DateTime)
				sd.DocDate = (DateTime) dv;
			sd.NodeTag = doc.Root.Name;
			sd.DocType = doc.RootMeta.Name;
			sd.TypeName = doc.RootMeta.MapObjectType.FullName;
			sd.Reference = GetFrameValueString(doc, "DocumentReference");
			// If no new interchange is opened, the document is returned now. Otherwise it waits in
			// _currentDoc behind the interchange.
			if (!CheckQueueInterchange(sd, doc))
			{
				_current = sd;
				return;
			}
			_currentDoc = sd;
		}

		private object GetFrameValue(MapObjectDocument doc, string key)
		{
			object o = doc.GetFrameValue(key);
			//if the value is not set at the document, we look one level above: maybe the interchange frame sets the value
			if ( o == null && _currentInterchangeDocument != null)
				o = _currentInterchangeDocument.GetFrameValue(key);
			return o;
		}

		private string GetFrameValueString(MapObjectDocument doc, string key)
		{
			string v = doc.GetFrameValueString(key);
			// An empty string counts as unset, so the interchange frame is consulted as well.
			if (v == null || v == string.Empty)
			{
				if (_currentInterchangeDocument != null)
					v = _currentInterchangeDocument.GetFrameValueString(key);
			}
			return v;
		}
	}
}
