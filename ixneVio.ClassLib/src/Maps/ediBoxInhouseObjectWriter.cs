/*
 * Writes a document as key-value lines, starting from the root: each simple, non-ignored item with
 * a non-empty string value becomes one line of its external name followed directly by the value.
 * Group items recurse into their matching sub-elements in meta order. Initialize must run first,
 * and Write flushes once at the end.
 */
using System;
using System.Text;
using System.IO;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class ediBoxInhouseObjectWriter : ixneVio.Api.IObjectWriter
	{
		MapObjectMeta _DocMeta;
		MapObjectDocument _Doc;

		StreamWriter _Writer;

		public ediBoxInhouseObjectWriter()
		{
		}

		public ediBoxInhouseObjectWriter(MapObjectMeta mom)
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
			// Unlike the separator-delimited writer, the root's own fields are written too.
			WriteKey(doc.Root);
			_Writer.Flush();
		}
		public void WriteKey(MapObjectElement e)
		{
			// An ignored element skips its whole subtree.
			if (e.MetaItem.IgnoreOnWrite)
			{
				return;
			}

			string s1;
			string s2;
			string s3;
			foreach(MetaItem mi in e.MetaItem.SubItems)
			{
				s1=String.Empty;
				s2=String.Empty;
				s3=String.Empty;
				if (!mi.HasSubItems)
				{
				if (!mi.IgnoreOnWrite)
				{
					s1=mi.EffectiveExternalName;
					Object o = mi.GetInstanceValue(e.Instance);
					if (o!=null)
					{
						s2=mi.GetInstanceStringValue(e.Instance);
						if (s2!=null && s2!=String.Empty)
						{
							// Name and value are joined without a separator, e.g. name "NAME" with
							// value "abc" writes "NAMEabc".
							s3=String.Format("{0}{1}", s1, s2);
							if ((s3 != null) && (s3 != String.Empty) ) 
							{
								_Writer.WriteLine(s3);
							}

						}
					}

				}
				}
				else
				{
					// Each sub-element belonging to this group item is written recursively in
					// turn.
					foreach (MapObjectElement o in e.FindSubElementsByMetaItem(mi))
					{
						WriteKey(o);
					}
				}

			}
		}
	}
}
