using System;
using System.Text;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;
using ixneVio.BaseLib;
using System.IO;

namespace ixneVio.ClassLib.Maps
{
	public class FixedLengthObjectWriter : IObjectWriter
	{
		private MapObjectMeta _DocMeta;
		private MapObjectDocument _Doc;
		protected StreamWriter _Writer;
		private string _lastLine;
		private int _numLines;

		public FixedLengthObjectWriter()
		{
		}

		public FixedLengthObjectWriter(MapObjectMeta mom)
		{
			_DocMeta = mom;
		}

		public MapObjectMeta MetaInfo {
			get { return _DocMeta; }
		}

		public MapObjectDocument Doc {
			get { return _Doc; }
		}

		public void Initialize(Stream s, Encoding encoding)
		{
			if (encoding == null) {
				encoding = Encoding.Default;
			}
			this._Writer = new StreamWriter(s, encoding);
		}

		public void WriteObject(IMapObjectDocument o)
		{
			_Doc = o as MapObjectDocument;
			_DocMeta = _Doc.RootMeta;
			Write(_Doc);
		}

		public void Write(MapObjectDocument doc)
		{
			_lastLine = null;
			_numLines = 0;
			foreach (MapObjectElement e in doc.Root.Elements)
			{
				WriteNode(e);
			}
			_Writer.Flush();
		}

		/// <summary>
		/// The element's own line is written before its children, so parent records precede child
		/// records.
		/// </summary>
		private void WriteNode(MapObjectElement e)
		{
			// If Signal-Element (!SupressRecordTag) or regular attribute - write the segment
			WriteSegment(e);

			// If object has subobject (cannot occur in root item) - traverse the object
			if (e.MetaItem.IsList || e.MetaItem.HasSubItems)
			{
				foreach(MapObjectElement f in e.Elements)
				{
					WriteNode(f);
				}
			}

			//  else do nothing - regular attribute (no subsegment) - see group-element-processing
		}

		public void WriteSegment(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite) return;
			StringBuilder sb = new StringBuilder();

			// When the tag is suppressed the line holds only the field values.
			if (!e.MetaItem.SupressRecordTag) {
				sb.Append(e.EffectiveExternalName);
			}

			foreach(MetaItem mi in e.MetaItem.SubItems)
			{
				if (mi.HasSubItems || mi.IgnoreOnWrite) continue;

				string formattedString = GetFormattedString(e, mi);   // string
				sb.Append(formattedString);
			}
			++this._numLines;
			_lastLine = sb.ToString();
			_Writer.WriteLine(_lastLine);
		}

		/// <summary>
		/// <para>Puts the value of a MetaItem into a formatted, fixed-length string representation.</para>
		/// <para>If the value fits into the attribute it is just padded with spaces/zeroes - otherwise
		/// overflow-handling suggested in the definition file is applied. If truncation is the strategy 
		/// the values are cut at the head or the tail - controlled by the overflow setting.</para>
		/// </summary>
		/// <param name="mi">The member's metadata information</param>
		/// <returns>The formatted version of the attribute</returns>
		private string GetFormattedString(MapObjectElement e, MetaItem mi)
		{

			object o = mi.GetInstanceValue(e.Instance);
			string s = string.Empty;
			if (o != null) {
				s = StringTools.ToXmlString(o);
			}
			if (s == null) {
				s = string.Empty;
			}
			// s is now NOT NULL
			if (mi.SizeAttribute != null)
			{
				// Values longer than Size are cut per the overflow setting, e.g. "12345" at size 3
				// gives "345" with CropStart and "123" with CropEnd; any other setting leaves the
				// value uncut.
				if (s.Length > mi.SizeAttribute.Size)
				{
					switch (mi.SizeAttribute.Overflow)
					{
						case MapSizeOverflow.CutLeft:
							s = s.Substring(s.Length - mi.SizeAttribute.Size);
							break;
						case MapSizeOverflow.CutRight:
							s = s.Substring(0, mi.SizeAttribute.Size);
							break;
						case MapSizeOverflow.Error:
							throw new FormatException("MapSizeOverflow Error");
					}
				}
				else 
				{
					// Numeric types are zero-padded on the left, after a minus sign, e.g. 42 at size
					// 5 gives "00042" and -3 gives "-0003"; everything else is space-padded on the
					// right. A value already longer than Size is never padded.
					if (mi.DataType.IsValueType 
						&& (mi.DataType==typeof(int) 
						|| mi.DataType==typeof(double) 
						|| mi.DataType==typeof(decimal) 
						|| mi.DataType==typeof(float)
						|| mi.DataType==typeof(short)))
					{
						s = s.StartsWith("-") ? "-" + s.Substring(1).PadLeft(mi.SizeAttribute.Size - 1, '0') : s.PadLeft(mi.SizeAttribute.Size, '0');
					}
					else 
					{
						s = s.PadRight(mi.SizeAttribute.Size, ' ');
					}
				}
			}
			return s;
		}	
	}	
}
