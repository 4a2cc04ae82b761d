/*
 * Finds documents and interchanges in a flat file through a typed object reader. Initialize checks
 * that all given types share one root signature, gives the first type's metadata to the reader and
 * reads the first element. Each ReadNext returns a document queued by the previous call or scans
 * to the next document, builds a SimpleDocument from its frame values, and returns a new
 * interchange first when those values differ from the last one.
 */
using System;
using System.IO;
using System.Collections;

using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
  /// <summary>
  /// Summary description for FlatfileParser.
  /// </summary>
  public class FlatFileAnalyzer : ITypedEntityAnalyzer
  {
    /// <summary>
    /// Maximum Segments to scan forward
    /// </summary>
    public static int MaxScanSegments = 50;

    MapObjectMeta _firstType;
    IObjectReaderEx2 _reader;
    IEntity    _current = null;
    IEntityInterchange _currentInterchange = null;
    IEntityDocument _currentDoc = null;

    #region Constructor
    public FlatFileAnalyzer()
    {
    }
    #endregion
    #region IFlatFileAnalyzer Member
    public void Initialize(IObjectReader reader,
      ICollection types)
    {
      // The reader must implement IObjectReaderEx2; any other reader, or null, throws
      // NotSupportedException.
      _reader = reader as IObjectReaderEx2;
      if(_reader == null)
        throw new NotSupportedException("The configured reader does not support IObjectReaderEx");

      CheckEntityTypes(types);
      _reader.ObjectMeta = _firstType;
      if(!_reader.ReadNextElement())
        throw new Exception("Unable to read first CoreElement from Reader");
    }
#pragma warning disable
    /// <summary>
    /// This implementation is disabled for ITypedEntityAnalyzer
    /// </summary>
    void IEntityAnalyzer.Initialize(Stream s)
    {
      throw new NotImplementedException("DataBound Analyzer does not support plain initialization");
    }
#pragma warning restore
    public IEntity Current
    {
      get { return _current; }
    }
    public bool ReadNext()
    {
      return InternalReadNext();
    }
    #endregion

    bool InternalReadNext()
    {
      _current = null;

      // Simple call first: We probably have a document on queue
      if(_currentDoc != null)
      {
        _current = _currentDoc;
        _currentDoc = null;
        return true;
      }

      // Ok - read the next document, push it content to the queue
      if(ReadNextDocument())
        return true;

      return false;
    }

    bool ReadNextDocument()
    {
      int idx = 0;
      int offs = -1;
      ICoreReadElement el;
      IMapObjectElement curDocEl = null;

      if(_reader.CurrentReadElement == null)
        return false;
      _reader.Document = null;

      // A continue in this do-while still runs ReadNextElement in the condition, so each skipped
      // element advances the reader; the loop ends at the end condition, a failed append, or when
      // no element is left.
      do // 1. Loop: Find Document StartIndicator
      {
        // 1.3: take the current element on each loop
        el = _reader.CurrentReadElement;

        // 1.1: seek to document and <continue> if unsuccessful
        if(!_reader.ReadDocumentElement())
          continue;

        // 1.2: Document found: loop through DocumentElements
        //      init some variable after this:
        curDocEl = _reader.CurrentDocumentElement;
        if(curDocEl == null)
          continue;

        if(_reader.CheckEndCondition())
          break;
        // Only the first MaxScanSegments elements are appended, 50 by default; after that the loop
        // keeps reading without appending until the end condition or the end of input.
        if(idx < MaxScanSegments)
        {
          ++idx;
          if(!_reader.AppendCurrentElement())
            break;
        }		  
        // offs keeps the offset of the first element that got this far, which becomes the document
        // offset; -1 means no document element was found.
        if(offs == -1)
          offs = (int)el.Offset;

      }while(_reader.ReadNextElement());

      if(offs == -1)
        return false;

      QueueDocument(offs);
      return true;
    }

    /// <summary>
    /// Returns false when sender URI, recipient URI and reference all equal the last interchange,
    /// so for two documents of one interchange the calls return the interchange, then the first
    /// document, then the second directly.
    /// </summary>
    bool CheckInterchange(MapObjectDocument mdoc,
      SimpleDocument sdoc)
    {
      SimpleInterchange sin = new SimpleInterchange();
      if(mdoc.RootMeta.InterchangeRecord != null)
        sin.NodeTag = mdoc.RootMeta.InterchangeRecord.Name;
      else
        sin.NodeTag = mdoc.Root.Name;

      sin.Sender = new SimpleInterchangeAddress();
      sin.Sender.Uri = mdoc.GetFrameValueString("InterchangeSender");
      sin.Recipient = new SimpleInterchangeAddress();
      sin.Recipient.Uri = mdoc.GetFrameValueString("InterchangeRecipient");
      sin.Reference = mdoc.GetFrameValueString("InterchangeReference");

      // is it equal the current interchange?
      if(_currentInterchange != null &&
        _currentInterchange.Sender.Uri == sin.Sender.Uri &&
        _currentInterchange.Recipient.Uri == sin.Recipient.Uri &&
        _currentInterchange.Reference == sin.Reference)
        return false;

      // A new interchange takes the offset of the document that started it.
      sin.Offset = sdoc.Offset;
      _current = sin;
      _currentInterchange = sin;
      return true;
    }

    void QueueDocument(long docStartOffset)
    {
      SimpleDocument currentDoc = new SimpleDocument();		

      MapObjectDocument mdoc = _reader.Document as MapObjectDocument;
      currentDoc.DocNumber = mdoc.GetFrameValueString("DocumentNumber");
      object dt = mdoc.GetFrameValue("DocumentDate");
      // The date is set only when the frame value is already a DateTime; otherwise it is left
      // unset.
      if(dt != null && dt is DateTime)
        currentDoc.DocDate = (DateTime)dt;
      currentDoc.NodeTag = mdoc.Root.Name;
      currentDoc.DocType = mdoc.RootMeta.Name;
      currentDoc.DocSubType = mdoc.GetFrameValueString("DocumentSubType");
      currentDoc.TypeName = mdoc.RootMeta.MapObjectType.FullName; //Typename on Document level
      currentDoc.Reference = mdoc.GetFrameValueString("DocumentReference");
      currentDoc.Offset = (int)docStartOffset;

      // Check interchange
      if(! CheckInterchange(mdoc,currentDoc))
      {
        _current = currentDoc;
        return;
      }

      // The interchange is now _current, so the document waits in _currentDoc for the next
      // ReadNext.
      _currentDoc = currentDoc;
    }

    void CheckEntityTypes(ICollection types)
    {
      if(types == null || types.Count == 0)
        throw new InvalidOperationException("Analyzer has no types assigned");

      Type one = null;
      foreach(Type t in types)
      {
        // get the first
        if(one == null)
        {
          one = t;
          _firstType = new MapObjectMeta(one);
        }
        else
        {
          // Test the following
          MapObjectMeta ro = new MapObjectMeta(t);
          // Only the name of the first item under each type's root is compared; types whose first
          // items match are accepted.
          if(ro.Root.Items[0].Name != _firstType.Root.Items[0].Name)
            throw new Exception("Assigned types have different signature");
        }
      }
    }
  }
}
