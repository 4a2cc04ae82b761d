/*
 * Writes a MapObjectDocument as separator-delimited lines, one per element, walking depth first
 * from the root's children with each parent before its children. Initialize must run first to open
 * the writer; Write flushes after the whole document.
 */
using System;
using System.Text;
using System.IO;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class SDFObjectWriter : ixneVio.Api.IObjectWriter
	{
		MapObjectMeta _DocMeta;
		MapObjectDocument _Doc;

		SdfSeperator _seperatorType  = SdfSeperator.Tab;


		StreamWriter _Writer;

		string _lastLine;
		int _numLines;
		public SDFObjectWriter()
		{
		}

		public SDFObjectWriter(MapObjectMeta mom)
		{
			_DocMeta = mom;

		}
		#region IObjectWriter Members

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
				return _Doc;
			}
		}

		public  void Initialize(Stream s, Encoding encoding)
		{
			if (encoding == null)
			{
				// Encoding.Default is the platform's default code page.
				encoding = Encoding.Default;
			}
			_Writer = new StreamWriter(s,encoding);
		}
		public void WriteObject(IMapObjectDocument o)
		{
			_Doc = o as MapObjectDocument;
			_DocMeta = _Doc.RootMeta;
			Write(_Doc);
		}
		#endregion

		public void Write(MapObjectDocument doc)		
		{
			_lastLine = null;
			_numLines = 0;
			// The root element itself is not written, only its descendants.
			foreach (MapObjectElement r in doc.Root.Elements)
			{
				WriteNode(r);
			}
			_Writer.Flush();
		}
		void WriteNode(MapObjectElement e)
		{
			WriteSegment(e);
			// Children are written only for list or group items.
			if (e.MetaItem.IsList || e.MetaItem.HasSubItems)
			{
				foreach (MapObjectElement e1 in e.Elements)
				{
					WriteNode(e1);
				}
			}

		}
		
		/// <summary>
		/// Each line is the tag (unless suppressed) followed by one field per simple, non-ignored
		/// item; a null value still adds its separator so field positions match what the reader's
		/// LoadFromSegment expects. Example: tag "H" with values "a", null, "c" gives H, a, empty,
		/// c separated, and the trailing separator is removed.
		/// </summary>
		public void WriteSegment(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite)
			{
				return;
			}

			StringBuilder sb = new StringBuilder();
			string instanceValue = String.Empty;
			if (!e.MetaItem.SupressRecordTag)
			{
				sb.Append(e.MetaItem.EffectiveExternalName);
				sb.Append(Seperator);
			}
			foreach(MetaItem mi in e.MetaItem.SubItems)
			{
				if (!mi.HasSubItems && !mi.IgnoreOnWrite)
				{
					object o = mi.GetInstanceValue(e.Instance);
					if (o!=null)
					{
						instanceValue = mi.GetInstanceStringValue(e.Instance);
						sb.Append(instanceValue);
					}
					sb.Append(Seperator);
				}
			}
			// final seperator
			if (sb.Length > 0 && 
				sb[sb.Length-1] == Seperator)
				sb.Remove(sb.Length-1,1);
			string line = sb.ToString();
			// A line can end up empty when the tag is suppressed and every field is empty; such
			// lines are not written or counted.
			if (line != null && line != string.Empty)
			{
				++this._numLines;
				_Writer.WriteLine(line);
				_lastLine = line;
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
