/*
 * Appends mapped documents into one XML stream and wraps them in optional RootPath tags and an
 * interchange element that this class writes itself. The writer is set to leave out its
 * declaration, its root, its end of document and its interchange. The first call writes the
 * document start, the opening RootPath tags and the interchange start tag with its attributes and
 * children, and leaves that element open. Later calls seek to the position saved in the hint and
 * write a root element start tag, which WriteFurtherDocuments then steps back over. Every call
 * writes the object and saves the position after it. It then writes the end root tag, the
 * last-document tag, the interchange closing tag and the RootPath closing tags, all of which the
 * next call overwrites.
 */
using System;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers {
	/// <summary>
	/// Summary description for XMLContainerizerEx.
	/// </summary>
	public class XMLContainerizerEx : IEntityContainerizer {
		
		private string _rootPath;
		private string[] _strRootPath;

		private XmlObjectWriter _w;
		private StringBuilder _sb;
		private StreamWriter _sw;
		
		public XMLContainerizerEx() {
		}
		
		public string RootPath {
			get { return _rootPath; }
			set {
				string rp = value;
				if (rp.StartsWith("/")) rp = rp.Substring(1);
				if (rp.EndsWith("/")) rp = rp.Remove(rp.Length -1,1);
				_rootPath = rp;
				_strRootPath = _rootPath.Split('/');
			}
		}

		/// <summary>
		/// Writes tags with subitems in root path as attributes to XMLInterchange
		/// </summary>
		/// <param name="prevHint">Information from the last write</param>
		/// <param name="iInterchange">Interchange entity of the outpufile</param>
		/// <param name="s">Streamwithin which object shall be written</param>
		/// <param name="ow">The Objectwriter itself NOT the instance of the Object</param>
		/// <param name="iDoc">The Object to write</param>
		/// <returns>Information from this write for further writes</returns>
		public IContainerizationHint AppendObject(
			IContainerizationHint prevHint, IEntityInterchange iInterchange, Stream s
			, IObjectWriter ow , IMapObjectDocument iDoc) {
				
			_w = ow as XmlObjectWriter;
			XMLContainerizerHint hint = prevHint as XMLContainerizerHint;
			
			_w.WriterFlush = false;
			_w.WriteEndDoc = false;
			_w.WriteDeclaration = false;
			_w.WriteRoot = false;
			_w.SupressInterchange = true;
			// Setting RootPath after the writer options are set refreshes the split segments for
			// this call.
			RootPath = _w.RootPath;

			bool isFirst = false;
			
			if (hint == null) {
				isFirst = true;
				hint = new XMLContainerizerHint();
			} else {
				s.Seek(hint.StreamPositionBeforeEndDocument, SeekOrigin.Begin);
			}
			
			_w.WriteStartDocumentTag();

			if (isFirst) {
				_w.WriterFlushing();
				s.Seek(s.Position, SeekOrigin.Begin);
				if (RootPath != null && RootPath != string.Empty) {
					WriteRootTags(s);
				}
				WriteInterchange(iDoc);
			} else {
				WriteFurtherDocuments(ref s,iDoc,hint.StreamPositionBeforeEndDocument);
			}
			
			_w.WriteObject(iDoc);
			hint.NumDocsWritten +=1;
			_w.WriterFlushing();
			hint.StreamPositionBeforeEndDocument=s.Position;
			_w.WriteEndRootTag();
			_w.WriteLastDocumentTag();
			// When RootMeta has no interchange record, null is passed and no interchange closing
			// tag is written.
			WriteInterchangeEndTag(s,(iDoc as Maps.MapObjectDocument).RootMeta.InterchangeRecord == null ? null : (iDoc as Maps.MapObjectDocument).RootMeta.InterchangeRecord.EffectiveExternalName);
			if (RootPath != null && RootPath != string.Empty) {
				WriteRootEndTags(s);
			}

			return hint;
		}
		
		/// <summary>
		/// The seek works out to lastPosition - 1. For example, lastPosition 800 and a position of
		/// 830 after the flush give currLength 31, and the stream goes back to 799. The following
		/// WriteObject then writes over the root start tag that was just flushed.
		/// </summary>
		private void WriteFurtherDocuments(ref Stream s, IMapObjectDocument iDoc, long lastPosition)
		{
			string interchangeRel = (iDoc as Maps.MapObjectDocument).Root.EffectiveExternalName;
			_w.WriteStartRootElementTag(interchangeRel);

			_w.WriterFlushing();
			
			long currLength = s.Position-(lastPosition-1);
			s.Seek (s.Position-currLength, SeekOrigin.Begin);

		}
		
		/// <summary>
		/// Writes nothing when the document has no interchange record or its root has no matching
		/// element. Attributes are written in a first pass because they must follow the start tag
		/// before any child content. Leaf items whose value is null, or converts to an empty
		/// string, are skipped in both passes.
		/// </summary>
		private void WriteInterchange(IMapObjectDocument iDoc) {
			Maps.MapObjectDocument mDoc = iDoc as Maps.MapObjectDocument;
			if (mDoc.RootMeta.InterchangeRecord == null) return; // We don't have an interchange record
			Maps.MapObjectElement iChg = mDoc.Root.Elements.FindElement(mDoc.RootMeta.InterchangeRecord);
			if (iChg == null) return;// We don't have an interchangeelement within our xml
			string sVal = string.Empty;
			// we write this very special and only as attributes
			_w.WriteStartElement(iChg.EffectiveExternalName);			
			foreach ( Maps.MetaItem item in iChg.MetaItem.SubItems ) {
				if ((!item.HasSubItems) && (!item.IgnoreOnWrite)) {
					object val = item.GetInstanceValue(iChg.Instance);
					if (val != null) {
						sVal = StringTools.ToXmlString(val) ;
						if ((sVal != string.Empty) && (sVal != null)) {
							if (item.XmlHandling == MapXmlHandlingAttribute.HandlingType.Attribute)
								_w.WriteAttributeString(item.EffectiveExternalName,sVal);
						}
					}
				}
			}
			// and now any sub element
			foreach ( Maps.MetaItem item in iChg.MetaItem.SubItems ) {
				if (!item.HasSubItems) {
					object val = item.GetInstanceValue(iChg.Instance);
					if (val != null) {
						sVal = StringTools.ToXmlString(val) ;
						if ((sVal != string.Empty) && (sVal != null)) {
							switch (item.XmlHandling) {
								case MapXmlHandlingAttribute.HandlingType.Attribute:
									break; // Already done
								case MapXmlHandlingAttribute.HandlingType.IgnoreOnWrite:
									break; // Nothing to do there
								case MapXmlHandlingAttribute.HandlingType.RawData:
									_w.WriteString(sVal);
									break;
								default:
									_w.WriteElementString(item.EffectiveExternalName,sVal);
									break;
							}
						}
					}
				}
			}
			// We don't write an endelement
		}
		
		/// <summary>
		/// Closes the element that WriteInterchange left open, using the writer's encoding so the
		/// bytes match the rest of the output.
		/// </summary>
		private void WriteInterchangeEndTag(Stream s, string rootElement){
			if (rootElement == null || rootElement == string.Empty) {return;} // we don't have one
			_sb = new StringBuilder();
			_sb.AppendFormat("{1}</{0}>",rootElement,"\r\n");
			_sw = new StreamWriter(s, _w.WriterEncoding);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}

		/// <summary>
		/// This works like the plain containerizer's version, except that it uses the writer's
		/// encoding. Segments are written in order and the loop stops at the first empty one.
		/// </summary>
		private void WriteRootTags(Stream s){
			if (_rootPath == null || _rootPath == string.Empty) {return;}
			_sb = new StringBuilder();
			for (int i = 0; i < _strRootPath.Length; i++) {
				if (_strRootPath[i] == null || _strRootPath[i] == string.Empty){ break; }
				_sb.AppendFormat("{1}<{0}>",_strRootPath[i].Trim(),"\r\n");
			}
			_sw = new StreamWriter(s, _w.WriterEncoding);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}
		
		/// <summary>
		/// Closes the RootPath segments in reverse order, so "a/b" gives
		/// "\r\n&lt;/b&gt;\r\n&lt;/a&gt;".
		/// </summary>
		private void WriteRootEndTags(Stream s){
			if (_rootPath == null || _rootPath == string.Empty) { return; }
			
			_sb = new StringBuilder();
			for (int i = _strRootPath.Length -1; i >= 0; i--) {
				if (_strRootPath[i] == null || _strRootPath[i] == string.Empty){ break; }
				_sb.AppendFormat("{1}</{0}>",_strRootPath[i].Trim(),"\r\n");
			}
			_sw = new StreamWriter(s, _w.WriterEncoding);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}
		
	}
}
