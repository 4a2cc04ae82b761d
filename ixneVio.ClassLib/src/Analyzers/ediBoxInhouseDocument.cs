using System;
using System.Xml;

using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// Anbstraction of a Message in an ediBoxInhouse interchange
    /// </summary>
    public class ediBoxInhouseDocument : IEntityDocument
    {
        int _offset;
        /// <summary>
        /// The same Document instance the analyzer keeps filling, so its fields may change after
        /// this object is returned.
        /// </summary>
        private ediBoxInhouseDocumentInfo _document;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">Document fields read from the file</param>
        /// <param name="offset">Offset in File</param>
        public ediBoxInhouseDocument(ediBoxInhouseDocumentInfo document, int offset)
        {
            this._document = document;
            this._offset = offset;
        }

        #region IDocumentStart Member
        /// <summary>
        /// Document date
        /// </summary>
        public System.DateTime DocDate
        {
            get
            {
                System.DateTime date = System.DateTime.MinValue;
                try
                {
                    // Accepts only 8, 12 or 14 digit compact forms; otherwise the result is
                    // DateTime.MinValue.
                    date = System.Xml.XmlConvert.ToDateTime(_document.DocDate,
                        new string[] { "yyyyMMdd",
                        "yyyyMMddHHmm",
                        "yyyyMMddHHmmss" });
                }
                catch { }
                return date;
            }
        }
        /// <summary>
        /// Document unique number(related doctype)
        /// </summary>
        public string DocNumber
        {
            get { return _document.DocNumber; }
        }
        /// <summary>
        /// Document qualifier
        /// </summary>
        public string DocSubType
        {
            get { return _document.DocSubType; }
        }
        /// <summary>
        /// Document reference (unique)
        /// </summary>
        public string Reference
        {
            // There is no separate reference field; the document number serves as the reference.
            get { return this._document.DocNumber; }
        }
        /// <summary>
        /// Document type
        /// </summary>
        public string DocType
        {
            get { return _document.DocType; }
        }
        /// <summary>
        /// Full qualified type name
        /// </summary>
        public string TypeName
        {
            // Built from DocType, e.g. "ORDERS" gives
            // "ixneVio.MappingObjects.ediBoxInhouse.Messages.ORDERS.ORDERS".
            get { return "ixneVio.MappingObjects.ediBoxInhouse.Messages." + _document.DocType + "." + _document.DocType; }
        }
        #endregion
        #region IEntity Member
        /// <summary>
        /// Name of start tag/node
        /// </summary>
        public string NodeTag
        {
            // Same tag as the interchange, although the offset points at the 0300 line.
            get { return "0001"; }
        }
        /// <summary>
        /// Type of entity
        /// </summary>
        public ixneVio.Api.EntityNodeType NodeType
        {
            get { return EntityNodeType.Document; }
        }
        /// <summary>
        /// Offset of first entity node in souce file
        /// </summary>
        public int Offset
        {
            get { return this._offset; }
        }
        #endregion
    }
}
