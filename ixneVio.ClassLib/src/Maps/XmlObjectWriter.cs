/*
 * Serializes a MapObjectDocument tree to XML through an XmlTextWriter, which Initialize must
 * create before any write call. WriteObject or Write walks the document from its root element, or
 * from the root's children when WriteRoot is false. WriteNode then picks one of two recursive
 * strategies from XMLBehaviour: properties as attributes, or properties as child elements and text
 * steered by each MetaItem's XmlHandling. In both, the MetaItem tree drives the output: items
 * marked IgnoreOnWrite are skipped, structure items recurse, and leaf items become attributes,
 * elements or text. Boolean flags decide whether the declaration, the root end tag, the document
 * end and a final flush are emitted, so callers can also assemble a document piece by piece with
 * the lower-level Write* methods.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
    public class XmlObjectWriter : IObjectWriter
    {
        /// <summary>
        /// Selects the write strategy; WriteNode acts only on PropertyAsAttribute and
        /// PropertyAsText.
        /// </summary>
        public enum XMLProperty
        {
            PropertyAsAttribute = 1,
            PropertyAsText = 2,
            CDaten = 3
        }

        #region Constructors

        /// <summary>
        /// Leaves MetaInfo null until WriteObject takes the meta data from the document.
        /// </summary>
        public XmlObjectWriter()
        {
        }
        #endregion

        #region PublicProperties

        public bool RespectInterchange
        {
            get { return _respectInterchange; }
            set { _respectInterchange = value; }
        }

        public string RootPath
        {
            get { return _rootPath; }
            set { _rootPath = value; }
        }

        public bool WriteEmptyTag
        {
            get { return _writeEmptyTag; }
            set { _writeEmptyTag = value; }
        }

        /// <summary>
        /// Stores the meta data only; Initialize is still needed before writing.
        /// </summary>
        public XmlObjectWriter(MapObjectMeta mom)
        {
            this._DocMeta = mom;
        }

        public MapObjectMeta MetaInfo
        {
            get { return _DocMeta; }
        }

        public MapObjectDocument Doc
        {
            get { return _Doc; }
        }

        #endregion

        #region ObjectWriterInterface

        protected XmlTextWriter Writer
        {
            get { return _writer; }
            set { _writer = value; }
        }

        /// <summary>
        /// Reads the underlying stream's position, so it counts only what the writer has already
        /// passed to the stream; call WriterFlushing first for an up-to-date figure.
        /// </summary>
        public long StreamPosition
        {
            get
            {
                return Writer.BaseStream.Position;
            }
        }

        public bool WriteDeclaration
        {
            get { return _writeDeclaration; }
            set { _writeDeclaration = value; }
        }

        public bool WriteRoot
        {
            get { return _writeRoot; }
            set { _writeRoot = value; }
        }

        public bool WriteRootEnd
        {
            get { return _writeRootEnd; }
            set { _writeRootEnd = value; }
        }

        public bool WriteEndDoc
        {
            get { return _writeEndDoc; }
            set { _writeEndDoc = value; }
        }

        public bool WriterFlush
        {
            get { return _writerFlush; }
            set { _writerFlush = value; }
        }

        public bool SupressInterchange
        {
            get { return _supressInterchange; }
            set { _supressInterchange = value; }
        }

        public XMLProperty XMLBehaviour
        {
            get { return _xmlBehaviour; }
            set { _xmlBehaviour = value; }
        }

        /// <summary>
        /// Encoding to use while writing
        /// </summary>
        public System.Text.Encoding WriterEncoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        public bool SupressXmlStandAlone
        {
            get { return _supressXmlStandAlone; }
            set { _supressXmlStandAlone = value; }
        }

        /// <summary>
        /// Schreibt einen normalen String in den Tag
        /// </summary>
        /// <param name="s">string</param>
        public void WriteString(string s)
        {
            if (s != null || s != string.Empty)
            {
                Writer.WriteString(s);
            }
        }

        public void WriteElementString(string name, string s)
        {
            if (s != null || s != string.Empty)
            {
                if (name != null || name != string.Empty)
                    Writer.WriteElementString(name, s);
            }
        }

        public void WriteAttributeString(string name, string s)
        {
            if (s != null || s != string.Empty)
            {
                if (name != null || name != string.Empty)
                    Writer.WriteAttributeString(name, s);
            }
        }

        public void WriteStartElement(string name)
        {
            if (name != null || name != string.Empty)
                Writer.WriteStartElement(name);
        }

        public void WriteEndRootTag()
        {
            Writer.WriteEndElement();
        }

        public void WriteLastDocumentTag()
        {
            Writer.WriteEndDocument();
        }

        /// <summary>
        /// With SupressXmlStandAlone false the declaration carries standalone="yes".
        /// </summary>
        public void WriteStartDocumentTag()
        {
            if (_supressXmlStandAlone)
            { Writer.WriteStartDocument(); }
            else
            { Writer.WriteStartDocument(true); }
        }

        /// <summary>
        /// A root name is required here; null or empty throws instead of producing an unnamed
        /// element.
        /// </summary>
        public void WriteStartRootElementTag(string RootName)
        {
            if (RootName == null || RootName == string.Empty)
                throw new Exception("RootElement doesn't exist, can't create XMLDocument's Root Tag. ");

            Writer.WriteStartElement(RootName);
        }

        /// <summary>
        /// Diese Methode erstellt den XmlTextWriter fuer den uebergebenen Stream
        /// </summary>
        public void Initialize(Stream s, Encoding encoding)
        {
            // A null encoding falls back to Encoding.Default, matching the field's initial value.
            if (encoding == null)
                encoding = Encoding.Default;
            
           _encoding = encoding;
            
            // Only the encoding passed here reaches the XmlTextWriter; setting WriterEncoding
            // afterwards changes just the stored value.
            Writer = new XmlTextWriter(s, encoding);
            Writer.Formatting = Formatting.Indented;

        }

        public void WriterFlushing()
        {
            Writer.Flush();
        }

        /// <summary>
        /// The cast assumes a MapObjectDocument; the document's RootMeta replaces any meta data
        /// given to the constructor.
        /// </summary>
        public void WriteObject(IMapObjectDocument o)
        {
            _Doc = o as MapObjectDocument;
            this._DocMeta = _Doc.RootMeta;
            Write(_Doc);
        }

        #endregion

        #region WriteMethods

        /// <summary>
        /// Create the XML file from an MOM-Document
        /// </summary>
        public virtual void Write(MapObjectDocument doc)
        {

            // Same declaration logic as WriteStartDocumentTag, gated by WriteDeclaration so
            // callers appending to an open document can skip it.
            if (this._writeDeclaration)
            {
                if (_supressXmlStandAlone)
                { Writer.WriteStartDocument(); }
                else
                { Writer.WriteStartDocument(true);}
            }

            // Create the Tag-structure for every structure
            if (this._writeRoot == false)
            {
                // Without the root tag, each top-level child is written as its own element, and
                // interchange records are dropped when SupressInterchange is set. This filter
                // applies only at this level, not to deeper elements.
                foreach (MapObjectElement elmt in doc.Root.Elements)
                {
                    if (!(this._supressInterchange && elmt.MetaItem.IsInterchangeRecord))
                    {
                        WriteNode(elmt, doc);
                    }
                }
            }
            else
            {
                WriteNode(doc.Root, doc);
            }

            if (this._writeEndDoc)
                Writer.WriteEndDocument();

            if (this._writerFlush)
                Writer.Flush();

        }

        /// <summary>
        /// Behaviour-Entscheidung
        /// </summary>
        private void WriteNode(MapObjectElement e, MapObjectDocument doc)
        {
            // IgnoreOnWrite prunes the element and its whole subtree.
            if (e.MetaItem.IgnoreOnWrite == true)
                return;
            if (_xmlBehaviour == XMLProperty.PropertyAsText)
            {
                WriteStructureWithPropertyAsText(e, doc);
            }

            if (_xmlBehaviour == XMLProperty.PropertyAsAttribute)
            {
                WriteStructureWithPropertyAsAttribute(e, doc);
            }
        }

        private void WriteStructureWithPropertyAsAttribute(MapObjectElement e, MapObjectDocument doc)
        {
            // Repeated here because the recursive calls below bypass WriteNode.
            if (e.MetaItem.IgnoreOnWrite == true)
                return; 
 
            // The start tag uses EffectiveExternalName, so a name renamed during XSD reading
            // appears as in the schema.
            Writer.WriteStartElement(e.EffectiveExternalName);

            // Write the Properties as Attributes
            WritePropertysAsAttribute(e);

            // Write the subelements
            foreach (MapObjectElement subE in e.Elements)
            {
                // Only structure elements recurse; leaf values were already written as attributes
                // above, so no text or leaf child elements appear in this mode.
                if (subE.MetaItem.HasSubItems)
                {
                    WriteStructureWithPropertyAsAttribute(subE, doc);
                }
            }

            // Wenn das Root Tag nicht geschrieben werden soll dann nur die Tags schreiben deren Parent das ROOT tag ist
            if ((_writeRootEnd && e.EffectiveExternalName == doc.Root.Name) || (e.EffectiveExternalName != doc.Root.Name))
            {
                // Interchange records never get their end tag written here.
                if (e.MetaItem.IsInterchangeRecord == false)
                {
                    Writer.WriteEndElement();
                }
            }
        }

        private void WritePropertysAsAttribute(MapObjectElement e)
        {
            string s = String.Empty;
            object value;

            // Like the text mode, this mode writes attributes under EffectiveExternalName, so a
            // renamed XSD name appears as in the schema.
            foreach (MetaItem subMI in e.MetaItem.SubItems)
            {
                // Every non-ignored leaf becomes an attribute regardless of its XmlHandling, and
                // null values are left out entirely.
                if (!subMI.HasSubItems && !subMI.IgnoreOnWrite)
                {
                    value = subMI.GetInstanceValue(e.Instance);
                    if (value != null)
                    {
                        // ToXmlString turns the value into its XML text form before writing.
                        s = BaseLib.StringTools.ToXmlString(value);
                        Writer.WriteAttributeString(subMI.EffectiveExternalName, s);
                    }
                }
            }
        }

        private void WriteStructureWithPropertyAsText(MapObjectElement e, MapObjectDocument doc)
        {

            object value;
            string s = String.Empty;

            Writer.WriteStartElement(e.EffectiveExternalName);

            // Write out all slave properties (children property tags) as Tag:value elements
            // Write out every property value as a tag in a child tag and so in the end as <tag> value </tag>
            // Write out every subitem as a tag in a child tag
            WriteAttributes(e);

            foreach (MetaItem subMI in e.MetaItem.SubItems)
            {
                if (subMI.IgnoreOnWrite == false)
                {
                    if (!subMI.HasSubItems)
                    {
                        value = subMI.GetInstanceValue(e.Instance);
                        if (value != null)
                        {
                            s = BaseLib.StringTools.ToXmlString(value);
                            // Each case uses continue, which moves on to the next MetaItem and
                            // skips the empty-tag check below; that check therefore runs only for
                            // null values.
                            switch(subMI.XmlHandling)
                            {
                                // Attribute items were already written by WriteAttributes, so they
                                // are skipped here.
                                case MapXmlHandlingAttribute.HandlingType.Attribute:
                                    continue;
                                case MapXmlHandlingAttribute.HandlingType.NoWrite:
                                    continue;
                                // WriteValue places the value as bare text inside the current
                                // element, as with the "Value" item added for simple content with
                                // attributes.
                                case MapXmlHandlingAttribute.HandlingType.WriteValue:
                                    Writer.WriteString(s);
                                    continue;
                                default:
                                    // The default case writes a child element, e.g. a leaf named
                                    // Street with value "Main" becomes <Street>Main</Street>.
                                    Writer.WriteElementString(subMI.EffectiveExternalName, s);
                                    continue;                         
                            }
                        }
                        // With WriteEmptyTag set, a null leaf still yields an empty element such
                        // as <Street />; otherwise it is omitted.
                        if (value == null && WriteEmptyTag)
                        {
                            Writer.WriteStartElement(subMI.EffectiveExternalName);
                            Writer.WriteEndElement();
                        }
                    }
                    else
                    {
                        // Structure children are written in MetaItem order, taking every element
                        // instance that FindSubElementsByMetaItem returns for this item, so list
                        // items repeat the tag.
                        foreach (MapObjectElement subE in e.FindSubElementsByMetaItem(subMI))
                        {
                            WriteStructureWithPropertyAsText(subE, doc);
                        }
                    }
                }
            }

            // Wenn das Root Tag nicht geschrieben werden soll dann nur die Tags schreiben deren Parent das ROOT tag ist
            if (_writeRootEnd && e.EffectiveExternalName == doc.Root.Name)
            {
                if (e.MetaItem.IsInterchangeRecord == false)
                {    Writer.WriteEndElement(); }
            }
            else if (e.EffectiveExternalName != doc.Root.Name)
            {
                if (e.MetaItem.IsInterchangeRecord == false)
                {    Writer.WriteEndElement(); }
            }

        }

        #endregion

        #region HelperMethods

        // Write the Attributes behind a tag start, if the element's meta item has any attribute
        private void WriteAttributes(MapObjectElement e)
        {

            string s = String.Empty;
            object value;

            foreach (MetaItem subMI in e.MetaItem.SubItems)
            {

                if (!subMI.HasSubItems && !subMI.IgnoreOnWrite)
                {
                    value = subMI.GetInstanceValue(e.Instance);
                    if (value != null)
                    {
                        s = BaseLib.StringTools.ToXmlString(value);
                        if (subMI.XmlHandling == MapXmlHandlingAttribute.HandlingType.Attribute)
                        {
                            Writer.WriteAttributeString(subMI.EffectiveExternalName, s);
                        }
                    }
                }
            }
        }

        #endregion

        #region PublicAttributes

        private XmlTextWriter _writer;

        /// <summary>
        /// Declaration, root, root end, document end and flush all default to true, which yields a
        /// complete document from one Write call.
        /// </summary>
        private bool _writeDeclaration = true;

        private bool _writeRoot = true;

        private bool _writeRootEnd = true;

        private bool _writeEndDoc = true;

        private bool _writerFlush = true;

        private bool _supressInterchange;

        private bool _respectInterchange;

        private bool _supressXmlStandAlone;

        /// <summary>
        /// Attribute mode is used unless XMLBehaviour is changed.
        /// </summary>
        private XMLProperty _xmlBehaviour = XMLProperty.PropertyAsAttribute;

        private string _rootPath;

        private bool _writeEmptyTag;

        // Encoding to use in writing the xml document file
        private Encoding _encoding = Encoding.Default;

        // Die verwendete MomMeta-Datenstruktur
        private MapObjectMeta _DocMeta;

        // Das zu schreibende MapObjectDocument
        private MapObjectDocument _Doc;

        #endregion
    }
}
