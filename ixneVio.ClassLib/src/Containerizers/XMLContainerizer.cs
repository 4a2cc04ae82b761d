/*
 * Appends mapped documents one after another into one XML stream, driving the XmlObjectWriter
 * passed in on each call. The first call, with no hint, writes the document start and then opening
 * wrapper tags built from the writer's slash-separated RootPath. Each later call seeks back to the
 * position saved in the hint, so new output starts where the previous call's closing wrapper tags
 * began. Every call saves the position reached after its object, then writes the closing wrapper
 * tags again. The returned hint must be passed to the next call on the same stream.
 */
using System;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers {
	/// <summary>
	/// Summary description for XMLContainerizer.
	/// </summary>
	public class XMLContainerizer : IEntityContainerizer {
		
		private string _rootPath;
		private string[] _strRootPath;

		private StringBuilder _sb;
		private StreamWriter _sw;
		private XmlObjectWriter _w;

		
		public XMLContainerizer() {
		}
		
		public string RootPath {
			get { return _rootPath; }
			set {
				string rp = value;
				// Strips one leading and one trailing slash before splitting, so "/a/b/" becomes
				// "a/b" and then ["a","b"].
				if (rp.StartsWith("/")) rp = rp.Substring(1);
				if (rp.EndsWith("/")) rp = rp.Remove(rp.Length -1,1);
				_rootPath = rp;
				_strRootPath = _rootPath.Split('/');
			}
		}
		public IContainerizationHint AppendObject(
			IContainerizationHint prevHint, IEntityInterchange iInterchange, Stream s
			, IObjectWriter ow , IMapObjectDocument iDoc) {
				
			bool isFirst = false;

			XMLContainerizerHint hint = prevHint as XMLContainerizerHint;
			_w = ow as XmlObjectWriter;
			// RootPath is read again from the writer on every call, so the split segments always
			// match the writer's current value.
			RootPath = _w.RootPath;
			// This method calls WriterFlushing itself before it reads s.Position, so the saved
			// positions cover the writer's output.
			_w.WriterFlush = false;
			_w.WriteDeclaration = false;
			

			if (hint == null)
			{
				hint = new XMLContainerizerHint();
				isFirst = true;
				_w.WriteStartDocumentTag();
				_w.WriterFlushing();
				if (RootPath != null && RootPath != string.Empty) {
					WriteRootTags(s);
				}
			} 
			else {
				s.Seek(hint.StreamPositionBeforeEndDocument, SeekOrigin.Begin);
			}
			
			if (!isFirst) {
				_w.WriteRoot = false;
				_w.WriteStartDocumentTag();
				

				_w.WriterFlushing();
				// Counts the bytes written since the saved position. For example, a saved position
				// of 500 and a position of 520 after the flush give 20.
				long currLength = s.Position-hint.StreamPositionBeforeEndDocument;
				
				
				_w.WriteStartRootElementTag((iDoc as Maps.MapObjectDocument).Root.EffectiveExternalName);
				// Moves back by the count from wherever the root start tag left the stream. With a
				// count of 20 and a position of 560, the stream goes back to 540.
				s.Seek (s.Position-currLength, SeekOrigin.Begin);
			}
			_w.WriteObject(iDoc);
			hint.NumDocsWritten +=1;

			_w.WriterFlushing();
			// The position is saved before the closing wrapper tags are written, so the next call
			// overwrites those tags.
			hint.StreamPositionBeforeEndDocument=s.Position;
			
			if (RootPath != null && RootPath != string.Empty) {
				WriteRootEndTags(s);
			}
			

			return hint;
		}
		
		/// <summary>
		/// Each segment becomes "\r\n&lt;segment&gt;" in path order, and the loop stops at the
		/// first empty segment, so "a//b" writes only &lt;a&gt;. The StreamWriter is flushed but
		/// not disposed, which leaves s open.
		/// </summary>
		private void WriteRootTags(Stream s){
			if (_rootPath == null || _rootPath == string.Empty) {return;}
			_sb = new StringBuilder();
			for (int i = 0; i < _strRootPath.Length; i++) {
				if (_strRootPath[i] == null || _strRootPath[i] == string.Empty){ break; }
				_sb.AppendFormat("{1}<{0}>",_strRootPath[i].Trim(),"\r\n");
			}
			_sw = new StreamWriter(s);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}
		
		/// <summary>
		/// Writes the closing tags in reverse order, so "a/b" gives "\r\n&lt;/b&gt;\r\n&lt;/a&gt;".
		/// </summary>
		private void WriteRootEndTags(Stream s){
			if (_rootPath == null || _rootPath == string.Empty) { return; }
			
			_sb = new StringBuilder();
			for (int i = _strRootPath.Length -1; i >= 0; i--) {
				if (_strRootPath[i] == null || _strRootPath[i] == string.Empty){ break; }
				_sb.AppendFormat("{1}</{0}>",_strRootPath[i].Trim(),"\r\n");
			}
			_sw = new StreamWriter(s);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}
	}
}
