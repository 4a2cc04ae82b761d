using System;
using System.Text;

using ixneVio.Api;
using ixneVio.BaseLib;
using System.IO;
using System.Collections;

namespace ixneVio.ClassLib.Maps
{
  /// <summary>
  /// read Messages in Key-Value Pairs (ediBoxInhouse format)
  /// </summary>
  public class ediBoxInhouseObjectReader : IObjectReader
  {
    private MapObjectMeta _DocMeta;
    private MapObjectDocument _Doc;

    private StreamReaderEx _Reader;
    private MapObjectElement _curElement;
    private Hashtable _htTriggers;

    private int _lineCounter;
    private string _pushBackLine;

    public ediBoxInhouseObjectReader()
    {
    }

    public ediBoxInhouseObjectReader( MapObjectMeta mom )
    {
      _DocMeta = mom;
    }

    /// <summary>
    /// The document description for the document being read
    /// </summary>
    public MapObjectMeta MetaInfo
    {
      get { return _DocMeta; }
    }

    /// <summary>
    /// Returns the document being constructed
    /// </summary>
    public MapObjectDocument Doc
    {
      get 
      {
        if (_Doc == null)
          _Doc = new MapObjectDocument(_DocMeta);

        return _Doc; 
      }
    }

    #region IObjectReader Member

    public void Initialize(Stream s, Encoding encoding)
    {
      if(encoding == null)
        encoding = Encoding.Default;
      // Encoding.Default is the system ANSI code page, not UTF-8.
      InitializeSteppedRead(new StreamReaderEx(s, encoding));
    }

    public bool PositionOnDocument(string doc_ref)
    {
      // Positioning by document reference is not supported for this format.
      throw new NotImplementedException("Obsolete PositionOnDocument");
    }

    public ixneVio.Api.IMapObjectDocument ReadNextObject()
    {
      _Doc = null;
      _curElement = null;
      do
      { } while (this.Read());
      return Doc;
    }

    public ixneVio.Api.IMapObjectDocument ReadNextObject(Type t)
    {
      _DocMeta = new MapObjectMeta(t);
      return ReadNextObject();
    }

    #endregion

    public MapObjectElement CurrentElement
    {
      get { return _curElement; }
      set { _curElement = value; }
    }

    public void InitializeSteppedRead( StreamReaderEx sr )
    {
      _Reader = sr;
      _htTriggers = new Hashtable();
      _lineCounter = 0;
      _pushBackLine = null;
    }

    public void EndSteppedRead()
    {
      _Reader.Close();
      _Reader = null;
      _curElement = null;
      _htTriggers = null;
      _Doc = null;
    }

    public MapObjectDocument ReadObject( Stream s )
    {
      return ReadObject(new StreamReaderEx(s));
    }
    public MapObjectDocument ReadObject(StreamReaderEx sr)
    {
      InitializeSteppedRead(sr);

      do
      { 
      } while (Read());

      MapObjectDocument od = Doc;
      EndSteppedRead();
      return od; 
    }

    private void CollectTriggers(MetaItem parent)
    {
      foreach(MetaItem mi in parent.Items)
      {
        if(mi.Trigger && !_htTriggers.ContainsKey(mi.EffectiveExternalName))
          _htTriggers.Add(mi.EffectiveExternalName, mi);
        if(mi.HasSubItems)
          CollectTriggers(mi);
      }
    }

    public bool Read()
    {
      string strKey = null;
      string strValue = null;

      // The 0001 line that ended the previous message starts this one.
      string line = _pushBackLine != null ? _pushBackLine : _Reader.ReadLine();
      _pushBackLine = null;
      // Triggers are indexed by external name; where names repeat, the first found in depth-first
      // order is kept.
      CollectTriggers(_DocMeta.Root);

      while (line != null)
      {
        // A blank line, such as a trailing one, carries no field and is skipped.
        if (line.Trim().Length == 0)
        {
          line = _Reader.ReadLine();
          continue;
        }

        // Each line has a 4-character key and then the value, e.g. "0001ABC" gives key "0001" and
        // value "ABC". Other lines shorter than 4 characters throw.
        strKey = line.Substring(0, 4).Trim();
        strValue = line.Substring(4).Trim();
        if(!ReadStep(strKey, strValue))
        {
          _pushBackLine = line;
          return false;
        }

        line = _Reader.ReadLine();
      }

      return false;
    }

    public bool ReadStep(string key, string val)
    {
      // Key 0001 starts a message. When lines have already been read it ends the current message,
      // and Read keeps that line for the next document.
      if(key=="0001" && _lineCounter>0 ) // Trigger "BOF" starts a new messe
      {
        _lineCounter = 0;
        return false;
      }

      CreateSetItemValue(key, val);

      _lineCounter++;
      return true;
    }

    protected void CreateSetItemValue(string key, string val)
    {
      if(_curElement==null && this.Doc.Current==null )
      {
        _curElement = new MapObjectElement(Doc.RootMeta.Root, null);
        Doc.AppendElement(_curElement);
      }

      // first check, ob der Wert schon im aktuellen Satz gefunden wird
      MetaItem miTemp = _curElement.FindSubMetaItemByEffectiveName(key, false);
      // A non-trigger field that exists in the current record is set there directly.
      if(_curElement!=null && miTemp!=null && !miTemp.Trigger)
        _curElement.SetValue(miTemp, val);

      else if(_htTriggers.ContainsKey(key))
      {
        // A trigger key starts a new instance of the trigger's parent record, with the trigger
        // value as its first field.
        _curElement =  new MapObjectElement((_htTriggers[key] as MetaItem).Parent, null);
        Doc.AppendElement(_curElement);

        miTemp = _curElement.FindSubMetaItemByEffectiveName(key, false);
        _curElement.SetValue(miTemp, val);
      }
      else if(_curElement.Level>0)
      {
        // An unknown key climbs to the parent record and tries again, so the top level is reached
        // before the error is raised.
        _curElement = _curElement.Parent;
        CreateSetItemValue(key, val);
      }

      else
        throw new Exception("Couldn 't find Trigger for key: '"+key+"' in ediBoxInhouseObjectReader.CreateSetItemValue. ");
    }
  }
}
