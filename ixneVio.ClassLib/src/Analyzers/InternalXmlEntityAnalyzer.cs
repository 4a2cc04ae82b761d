/*
 * Reads entities from the internal XML format: each Interchange element becomes a
 * SimpleInterchange and each Document element a SimpleDocument, with values taken from their
 * attributes. When both are found in one call the interchange is returned first and the document
 * is queued for the next call.
 */
using System;
using System.IO;
using System.Xml;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Analyzers
{
  /// <summary>
  /// Summary description for InternalXmlEntityAnalyzer.
  /// </summary>
  public class InternalXmlEntityAnalyzer : IEntityAnalyzer
  {
    Stream _stream;
    XmlStreamReader _reader;
    IEntity _current;
    IEntity _currentDoc;

    public void Initialize(Stream s)
    {
      _stream = s;
      _reader = new XmlStreamReader(s);
    }

    public IEntity Current
    {
      get { return _current; }
    }

    public bool ReadNext()
    {
      return InternalReadNext();
    }

    // Worker
    bool InternalReadNext()
    {
      // Simple call first: We probably have a document on queue
      if(_currentDoc != null)
      {
        _current = _currentDoc;
        _currentDoc = null;
        return true;
      }

      _current = null;
      // An Interchange element only sets _current and reading goes on; only a Document element
      // ends the call with true.
      while(_reader.Read())
      {
        if(_reader.NodeType == XmlNodeType.Element)
        {
          switch(_reader.Name)
          {
            case "Interchange":
              LoadInterchange();
              break;
            case "Document" :
              LoadDocument();
              return true;
          }
        }
      }
      return false;
    }

    void LoadInterchange()
    {
      SimpleInterchange sin = new SimpleInterchange();
      sin.NodeTag = _reader.Name;

      sin.Sender = new SimpleInterchangeAddress();
      sin.Sender.Uri = _reader.GetAttribute("Sender");
      string tmpAddrTyp = _reader.GetAttribute("SenderAddressType");
      // Enum.Parse ignores case here, and a name that is not an AddressType member throws
      // ArgumentException.
      if(tmpAddrTyp != null)
        ((SimpleInterchangeAddress)sin.Sender).Type = (AddressType)Enum.Parse(typeof(AddressType),
          tmpAddrTyp,
          true);

      sin.Recipient = new SimpleInterchangeAddress();
      sin.Recipient.Uri = _reader.GetAttribute("Recipient");
      tmpAddrTyp = _reader.GetAttribute("RecipientAddressType");
      if(tmpAddrTyp != null)
        ((SimpleInterchangeAddress)sin.Recipient).Type = (AddressType)Enum.Parse(typeof(AddressType),
          tmpAddrTyp,
          true);

      // Offset of the Interchange node, replaced by the document's offset once its Document
      // element is read.
      sin.Offset = (int)_reader.CurrentNode.Offset;

      _current = sin;
    }

    void LoadDocument()
    {
      SimpleDocument sin = new SimpleDocument();

      sin.DocNumber = _reader.GetAttribute("DocNumber");
      object dt = StringTools.FromXmlString(_reader.GetAttribute("DocDate"),typeof(DateTime));
      // DocDate is set only when the attribute converts to a DateTime.
      if(dt is DateTime)
        sin.DocDate = (DateTime)dt;
      sin.NodeTag = _reader.Name;
      sin.DocType = _reader.GetAttribute("DocType");
      sin.DocSubType = _reader.GetAttribute("DocSubType");
      sin.TypeName = _reader.GetAttribute("DocFullType");	
      sin.Reference = _reader.GetAttribute("CommunicationId");
      sin.Offset = (int)_reader.EffectiveReadPosition;

      // _current is non-null here only if an Interchange was read earlier in this call, since
      // InternalReadNext clears it first; the interchange then takes the document's offset.
      if(_current != null)
      {
        _currentDoc = sin;
        ((SimpleInterchange)_current).Offset = sin.Offset;
      }
      else
        _current = sin;
    }
  }
}
