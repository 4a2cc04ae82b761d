/*
 * Writes a MapObjectDocument as EDIFACT segments, with Initialize required first to create the
 * StreamWriter. Write walks the root elements depth first. Elements named SG_… are expanded as
 * groups, and every other element becomes one segment built from its metadata sub-items. Segments
 * other than UNB are counted, and if the last segment written is not UNT, CheckWriteUNT appends
 * one carrying that count and the UNH reference.
 */
using System;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Maps
{
	public class EdifactObjectWriter : IObjectWriter
	{
		private MapObjectMeta _DocMeta;
		private MapObjectDocument _Doc;
		private StreamWriter _writer;
		private string _useUnhRef;
		private string _unhRef;
		private EdiSegment _lastSegment;
		/// <summary>
		/// Reset by each Write call. WriteSegmentString adds to it only when countSegment is true.
		/// </summary>
		private int _numSegments;
		private UNA _unaDefinition;
		private bool _suppressUNA = false;
		private bool _writeLinebreak = true;

		public EdifactObjectWriter()
		{
			_unaDefinition = UNA.UNADefault;
		}

		public EdifactObjectWriter(MapObjectMeta mom) : this()
		{
			_DocMeta = mom;
		}

		public MapObjectMeta MetaInfo {
			get { return _DocMeta; }
		}

		public MapObjectDocument Doc {
			get { return _Doc; }
		}

		public bool SuppressUNA {
			get { return _suppressUNA; }
			set { _suppressUNA = value; }
		}

		public UNA UNADefinition {
			get { return _unaDefinition; }
			set { _unaDefinition = value; }
		}

		public void Initialize(Stream s, Encoding encoding)
		{
			if (encoding == null) {
				encoding = Encoding.Default;
			}
			this._writer = new StreamWriter(s, encoding);
		}

		public void WriteObject(IMapObjectDocument o)
		{
			_Doc = o as MapObjectDocument;
			_DocMeta = _Doc.RootMeta;
			Write(_Doc);
		}

		// Indicate a referenced-id to replace the reference of outgoing 
		// UNH segments. Necessary when the messages has to be enveloped 
		// into a batch
		public string UseUnhRef {
			get { return _useUnhRef; }
			set { _useUnhRef = value; }
		}

		public bool WriteLinebreak {
			get { return this._writeLinebreak; }
			set { this._writeLinebreak = value; }
		}

		public void Write(MapObjectDocument doc)
		{
			_unhRef = string.Empty;
			_lastSegment = null;
			_numSegments = 0;
			foreach(MapObjectElement e in doc.Root.Elements)
			{
				WriteNode(e);
			}
			CheckWriteUNT();
			_writer.Flush();
		}

		public void Flush()
		{
			_writer.Flush();
		}

		public void WriteSegmentString(string seg, bool countSegment)
		{
			if (WriteLinebreak) {
				_writer.WriteLine(seg);
			} else {
				_writer.Write(seg);
			}

			if (countSegment) {
				_numSegments++;
			}
		}

		private void CheckWriteUNT()
		{
			// Example: UNH plus 10 data segments gives 11. The increment makes it 12, which counts
			// the UNT itself, and 12 is written into the UNT.
			if (_lastSegment != null && _lastSegment.Name != "UNT")
			{
				EdiSegment es = new EdiSegment("UNT");
				if (_unhRef == null || _unhRef == string.Empty) {
					_unhRef = "DummyUNHref";
				}
				_numSegments++;
				es[0,0] = _numSegments.ToString();
				es[1,0] = _unhRef;
				WriteEdiSegment(es);
			}
		}

		private void WriteNode(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite) return;
			if (e.Name.StartsWith("SG_"))
			{
				foreach(MapObjectElement f in e.Elements)
				{
					WriteNode(f);
				}
			}
			else
			{
				WriteSegment(e);
			}
		}

		public void WriteSegment(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite) return;
			EdiSegment es = new EdiSegment(e.MetaItem.EffectiveExternalName);
			// i is the data element position and ii the component within it; a scalar uses
			// component 0. i advances for every sub-item, including null ones, so empty positions
			// keep their place.
			int i = -1; int ii = 0;
			foreach(MetaItem mi in e.MetaItem.SubItems)
			{
				i++; ii = 0;
				object o = mi.GetInstanceValue(e.Instance);
				if (o != null) {
					if (mi.HasSubItems) {   // Complex object
						ii = -1;
						foreach(MetaItem xmi in mi.SubItems) {
							ii++;
							string val = xmi.GetInstanceStringValue(o);
							if (val != null) {
								SetVal(ref es, i, ii, val);
							}
						}
					} else {           // Simple scalar
						SetVal(ref es, i, ii, mi.GetInstanceStringValue(e.Instance));
					}
				}
			}
			if (e.Name == "UNH") {
				// The message's own reference is remembered for UNT. A non-empty UseUnhRef
				// replaces it in both the UNH and the UNT.
				_unhRef = es[0,0];
				if (_useUnhRef != null && _useUnhRef.Length > 0) {
					es[0,0] = _useUnhRef;
					_unhRef = _useUnhRef;
				}
			}
			else if (e.Name == "UNT") {
				es[1,0] = _unhRef;
			}
			WriteEdiSegment(es);
		}

		private void WriteEdiSegment(EdiSegment es)
		{
			string line = es.ToString(_unaDefinition);
			if (WriteLinebreak) {
				_writer.WriteLine(line);
			} else {
				_writer.Write(line);
			}

            if (es.Name != "UNB") {     // Doesn't count for UNT-counting
                ++_numSegments;
            }
			_lastSegment = es;
		}

		private void SetVal(ref EdiSegment es, int grp_idx, int de_idx, string val)
		{
			// Null or empty values leave that position unset in the segment.
			if (val == null || val.Length == 0) return;
			es[grp_idx, de_idx] = val;
		}
	}
}
