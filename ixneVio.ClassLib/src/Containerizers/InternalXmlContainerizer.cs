/*
 * Collects documents into one XML file under an Interchange root, one call per document. The first
 * call writes the XML declaration and the opening Interchange element with sender and recipient
 * attributes. Every call then writes a Document element holding the document's tree, followed by
 * the closing Interchange tag. The hint remembers the offset just before that closing tag, so the
 * next call seeks there and overwrites it, and the file ends with a closed root after each append.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers
{
    /// <summary>
    /// Summary description for InternalXmlContainerizer.
    /// </summary>
    public class InternalXmlContainerizer : IEntityContainerizer
    {
        public InternalXmlContainerizer()
        {
            return;
        }

        /// <summary>
        /// first marks the call that opened the interchange; later documents have their interchange
        /// record stripped so header data is not repeated inside each Document.
        /// </summary>
        public IContainerizationHint AppendObject(IContainerizationHint prevHint,
                                                  IEntityInterchange iInterchange, Stream s, IObjectWriter ow, IMapObjectDocument iDoc)
        {

            bool first = false;
            InternalXmlContainerizerHint hint = prevHint as InternalXmlContainerizerHint;

            if (hint == null)
            {
                hint = new InternalXmlContainerizerHint();
                first = true;

                WriteInterchange(s, ow, hint, iInterchange);
            }
            else
            {
                // else start appending and write over the closing tag written after the
                // previous document.
                s.Seek(hint.LastPosition, SeekOrigin.Begin);
            }

            // Taken after the seek, so for later documents it is the offset of the previous
            // closing tag, where this Document begins.
            hint.StartDocOffset = (int) s.Position;

            if (!first)
                ClearInterchangeRecord(iDoc);

            WriteDocument(s, ow, iDoc, hint);

            hint.NumDocsWritten += 1;

            return hint;
        }

        private void WriteDocument(Stream s, IObjectWriter ow, IMapObjectDocument iDoc, InternalXmlContainerizerHint hint)
        {
            // Both writers in this class use Encoding.Default, so appended documents match the
            // encoding named in the declaration.
            Encoding enc = Encoding.Default;

            XmlWriter w = new XmlTextWriter(s, enc);
            XmlTextWriter tw = w as XmlTextWriter;
            if (tw != null)
                tw.Formatting = System.Xml.Formatting.Indented;

            MapObjectDocument iObjDoc = iDoc as MapObjectDocument;

            w.WriteStartElement("Document");
            w.WriteAttributeString("DocNumber", iObjDoc.GetFrameValueString("DocumentNumber"));
            w.WriteAttributeString("DocDate", iObjDoc.GetFrameValueString("DocumentDate"));
            w.WriteAttributeString("DocType", iObjDoc.RootMeta.MetaType.Name);
            w.WriteAttributeString("DocFullType", iObjDoc.RootMeta.MetaType.FullName);
            w.WriteAttributeString("CommunicationId", iObjDoc.GetFrameValueString("DocumentNumber"));
            // Offset is the stream position where this Document starts, because LastPosition still
            // holds the value saved by the previous call or by WriteInterchange.
            w.WriteAttributeString("Offset", hint.LastPosition.ToString());

            // The document tree is exposed as XML through a navigator and copied in with
            // WriteNode; passing false means default attributes are not added.
            MapDocNavigator nav = new MapDocNavigator(iObjDoc);
            XmlReader reader = nav.ReadSubtree();

            w.WriteNode(reader, false);

            w.WriteEndElement();

            // The newline is flushed before LastPosition is taken, so the next Document starts on
            // its own line and overwrites only the closing tag written below.
            w.WriteRaw("\r\n");
            w.Flush();
            hint.LastPosition = (int) (s.Position);

            // This closing tag lies after the saved position, so it stays only until another
            // document is appended over it.
            w.WriteRaw(hint.XmlCloseStatement);
            w.Flush();

            return;
        }

        /// <summary>
        /// Writes the declaration and opening Interchange element, then stores in the hint the
        /// position after the header as the first insertion point, plus the closing-tag text.
        /// </summary>
        private void WriteInterchange(Stream s, IObjectWriter ow, InternalXmlContainerizerHint hint,
                                      IEntityInterchange iInterchange)
        {
            Encoding enc = Encoding.Default;

            XmlWriter w = new XmlTextWriter(s, enc);

            XmlTextWriter tw = w as XmlTextWriter;
            if (tw != null)
                tw.Formatting = System.Xml.Formatting.Indented;

            w.WriteStartDocument(false);
            w.Flush();
            // Position after the declaration, where the Interchange element starts; it is stored
            // as InterchangePosition.
            long lpsn = tw.BaseStream.Position;

            w.WriteStartElement("Interchange");

            w.WriteAttributeString("Id", iInterchange.Reference);
            if (iInterchange.Sender != null)
            {
                w.WriteAttributeString("Sender", iInterchange.Sender.Uri);
                w.WriteAttributeString("SenderAddressType", iInterchange.Sender.Type.ToString());
            }

            if (iInterchange.Recipient != null)
            {
                w.WriteAttributeString("Recipient", iInterchange.Recipient.Uri);
                w.WriteAttributeString("RecipientAddressType", iInterchange.Recipient.Type.ToString());
            }

            // WriteComment forces the Interchange start tag to close, so the position captured
            // after the flush lies past the whole header.
            w.WriteAttributeString("Offset", "0");
            w.WriteComment("Starting Documents Below");

            w.WriteRaw("\r\n");
            w.Flush();

            long cpsn = tw.BaseStream.Position;
            hint.LastPosition = cpsn;
            hint.InterchangePosition = lpsn;
            hint.XmlCloseStatement = "</Interchange>";
        }

        /// <summary>
        /// Does nothing when the root metadata defines no interchange record; otherwise removes all
        /// root elements with that record's name if the record holds a value.
        /// </summary>
        private void ClearInterchangeRecord(IMapObjectDocument iDoc)
        {
            MapObjectDocument mDoc = iDoc as MapObjectDocument;

            if (mDoc.RootMeta.InterchangeRecord == null)
                return;

            object o = mDoc.Root.GetValue(mDoc.RootMeta.InterchangeRecord);
            if (o != null)
            {
                foreach (MapObjectElement ele in mDoc.Root.Elements.FindAll(mDoc.RootMeta.InterchangeRecord.Name))
                {
                    mDoc.Root.Elements.Remove(ele);
                }
            }
        }

    }

    /// <summary>
    /// Summary description for InternalXmlContainerizerHint.
    /// </summary>
    public class InternalXmlContainerizerHint : IContainerizationHint
    {
        public InternalXmlContainerizerHint()
        {
            return;
        }

        /// <summary>
        /// Offset where the next Document is written, just before the closing Interchange tag.
        /// </summary>
        public long LastPosition;
        public long InterchangePosition;
        public string XmlCloseStatement;
        private int _numDocsWritten;
        private int _startDocOffset = -1;

        public int NumDocsWritten
        {
            get { return _numDocsWritten; }
            set { _numDocsWritten = value; }
        }

        public int StartDocOffset
        {
            get { return _startDocOffset; }
            set { _startDocOffset = value; }
        }
    }
}
