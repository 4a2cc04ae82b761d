/*
 * Appends TexWeave documents into one XML stream. On the first call it fills missing interchange
 * fields from the interchange entity and stores the resulting ID in the hint. Both the first and
 * later calls write a root element start tag, named by Root.Name, and then step back one byte
 * before where that tag started, so the object is written over it. After the object, the position
 * is saved in the hint before the closing tags are written. Those tags are the end root tag, the
 * interchange record's closing tag and the last-document tag, in that order. The next call seeks
 * to the saved position and overwrites them.
 */
using System;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.Api.TextWeave.Segments;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers {
	/// <summary>
	/// Summary description for XMLTexWeaveContainerizer.
	/// </summary>
	public class XMLTexWeaveContainerizer : IEntityContainerizer {
		private XmlObjectWriter _w;
		private System.Text.StringBuilder _sb;
		private StreamWriter _sw;
		
		public XMLTexWeaveContainerizer() {
		}

		/// <summary>
		/// Writes tags with subitems in root path as attributes to XMLTexWeaveInterchange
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
			bool isFirst = false;
			
			if (hint == null)
			{
				isFirst = true;
				hint = new XMLContainerizerHint();
				// FillupInterchange runs only on the first call, so the interchange record is
				// completed once per stream.
				hint.InterchangeRef = FillupInterchange(iInterchange,iDoc,hint);
			}
			else {
				s.Seek(hint.StreamPositionBeforeEndDocument, SeekOrigin.Begin);
			}			
			_w.WriteStartDocumentTag();

			if (isFirst) {
				_w.WriterFlushing();
				s.Seek(s.Position, SeekOrigin.Begin);
				long p = s.Position;
				_w.WriteStartRootElementTag((iDoc as Maps.MapObjectDocument).Root.Name);
				_w.WriterFlushing();
				// q works out so that the seek lands at p - 1. For example, p = 100 and a position
				// of 130 after the flush give q = 31, and the stream goes back to 99.
				long q = s.Position-(p-1);
				s.Seek(s.Position-q, SeekOrigin.Begin);
				_w.WriteObject(iDoc);
			}
			else {
				WriteFurtherDocuments(ref s,iDoc,hint.StreamPositionBeforeEndDocument);
			}
			hint.NumDocsWritten +=1;
			_w.WriterFlushing();
			hint.StreamPositionBeforeEndDocument=s.Position;
			_w.WriteEndRootTag();
			WriteRootEndTag(s,iDoc);
			_w.WriteLastDocumentTag();
			return hint;

		}
		
		private void WriteFurtherDocuments(ref Stream s, IMapObjectDocument iDoc, long lastPosition)
		{						
			// Only later documents turn on SupressInterchange; the first call leaves this setting
			// as the writer had it.
			_w.SupressInterchange = true;			
			_w.WriteStartRootElementTag((iDoc as Maps.MapObjectDocument).Root.Name);

			_w.WriterFlushing();

			// As on the first call, the seek lands at lastPosition - 1. For example, lastPosition
			// 800 and a position of 830 give currLength 31, and the stream goes back to 799.
			long currLength = s.Position-(lastPosition-1);
			s.Seek (s.Position-currLength, SeekOrigin.Begin);

			_w.WriteObject(iDoc);
		}
		
		/// <summary>
		/// Closes the interchange record element by its external name. The name is always taken
		/// from RootMeta here, with no null check.
		/// </summary>
		private void WriteRootEndTag(Stream s, IMapObjectDocument iDoc){

			_sb = new StringBuilder();
			_sb.AppendFormat("{1}</{0}>",(iDoc as Maps.MapObjectDocument).RootMeta.InterchangeRecord.EffectiveExternalName,"\r\n");
			_sw = new StreamWriter(s, _w.WriterEncoding);
			_sw.WriteLine(_sb.ToString());
			_sw.Flush();
		}
		
		/// <summary>
		/// Looks up the interchange record value as the simple, then the full, then the mixed
		/// TexWeave type, and throws if it is none of these. Fields that are already set are kept;
		/// only missing ones are filled.
		/// </summary>
		private string FillupInterchange(IEntityInterchange iInterchange, IMapObjectDocument iDoc
			, XMLContainerizerHint hint) {

			TexWeaveINTERCHANGE interchange =null;
			Maps.MapObjectDocument iObjDoc = iDoc as Maps.MapObjectDocument;
			interchange = iObjDoc.Root.GetValue( iObjDoc.RootMeta.InterchangeRecord) as TexWeaveSimpleINTERCHANGE;
			if (interchange ==null) {
				interchange= iObjDoc.Root.GetValue(iObjDoc.RootMeta.InterchangeRecord) as TexWeaveFullINTERCHANGE;
			}
			if (interchange == null) {
				interchange= iObjDoc.Root.GetValue(iObjDoc.RootMeta.InterchangeRecord) as TexWeaveMixedINTERCHANGE;
			}
			if (interchange == null) {
				throw new Exception("Can't create TextWeaveInterchange in TexWeaveContainerizer.FillupInterchange");
			}
			if (interchange.SenderGLN == null) {
				// The GLN is the part of the URI before the first ':', or else before the first
				// '*', trimmed. For example, "ABC:x" and "ABC*x" both give "ABC".
				if (iInterchange.Sender.Uri.Contains(":")){
					interchange.SenderGLN = iInterchange.Sender.Uri.Substring(0,iInterchange.Sender.Uri.IndexOf(':')).Trim();
				}else if (iInterchange.Sender.Uri.Contains("*")) {
					interchange.SenderGLN = iInterchange.Sender.Uri.Substring(0,iInterchange.Sender.Uri.IndexOf('*')).Trim();
				}else {
					interchange.SenderGLN = iInterchange.Sender.Uri.Trim();
				}
			}
			if (interchange.RecipientGLN == null) {
				if (iInterchange.Recipient.Uri.Contains(":")){
					interchange.RecipientGLN = iInterchange.Recipient.Uri.Substring(0,iInterchange.Recipient.Uri.IndexOf(':'));
				}else if (iInterchange.Recipient.Uri.Contains("*")) {
					interchange.RecipientGLN = iInterchange.Recipient.Uri.Substring(0,iInterchange.Recipient.Uri.IndexOf('*')).Trim();
				} else {
					interchange.RecipientGLN = iInterchange.Recipient.Uri.Trim();
				}
			}
			string interchangeID = iInterchange.Reference;
			// An ID already on the record wins. Otherwise iInterchange.Reference is used, or "0"
			// if it is empty, for both the returned ID and the record's ID.
			if (interchange.InterchangeID!=null && interchange.InterchangeID != string.Empty){
				interchangeID=interchange.InterchangeID;
			} else if (interchangeID != null && interchangeID != string.Empty) {
				interchange.InterchangeID = interchangeID;
			} else {
				interchangeID=interchange.InterchangeID="0";
			}
			if (interchange.InterchangeTimeStamp==null) {
				// The local time is read twice and formatted as yyyy-MM-ddTHH:mm:ss with no
				// offset.
				interchange.InterchangeTimeStamp = DateTime.Now.ToString("yyyy-MM-dd") + "T" + DateTime.Now.ToString("HH:mm:ss");
			}
			if (interchange.InterchangeTA == null) {
				interchange.InterchangeTA = "NO";
			}
			if (interchange.NumberOfDocuments.Value == 0) {
				interchange.NumberOfDocuments.Value = hint.NumDocsWritten;
			}
			if (interchange.DocumentType == null){
				// Defaults to the full name of the document's runtime type.
				interchange.DocumentType =iDoc.GetType().ToString();
			}
			
			// The caller stores this ID as hint.InterchangeRef.
			return interchangeID;
		}
		
	}
}
