using System;

using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// Anbstraction of a Message in an AnsiX12-Interchange
    /// </summary>
    public class AnsiX12Document : IEntityDocument
    {
        int _offset;
        /// <summary>
        /// The functional group header. It is null if no GS came before the ST.
        /// </summary>
        public AnsiX12Segment GS;
        public AnsiX12Segment ST;
        /// <summary>
        /// The analyzer sets this before calling InitMessageType, which reads it without a null
        /// check.
        /// </summary>
        public AnsiX12Segment Begin;

        string _messageType;
        string _docNr;
        string _docSubType;
        string _docDate;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gs">Reference to Functional Group Start Segment</param>
        /// <param name="st">Message start Segment</param>
        /// <param name="offset">Offset in File</param>
        public AnsiX12Document (AnsiX12Segment st, int offset, AnsiX12Segment gs)
        {
            this.ST = st;
            this._offset = offset;
            this.GS = gs;
        }

        /// <summary>
        /// Helper to calculate the message type
        /// </summary>
        public void InitMessageType()
        {
            // The group code decides which Begin elements hold number, subtype and date. An
            // unknown code leaves all four fields null, so TypeName then ends in "Messages..".
            switch (GS != null ? GS[0, 0] : null)
            {
                case "PO":
                    _messageType = "ORDERS";
                    _docNr = Begin[2, 0];
                    _docSubType = Begin[1, 0];
                    _docDate = Begin[4, 0];
                    break;
                case "SH":
                    _messageType = "ASN";
                    _docNr = Begin[1, 0];
                    _docSubType = "No DocumentSubType";
                    _docDate = Begin[2, 0];
                    break;
                case "IN":
                    _messageType = "INVOIC";
                    _docNr = Begin[1, 0];
                    _docSubType = "No DocumentSubType";
                    _docDate = Begin[0, 0];
                    break;
                default:
                    break;
            }
            return;
        }
        #region IDocumentStart Member
        /// <summary>
        /// Document date
        /// </summary>
        public System.DateTime DocDate
        {
            get { 
                System.DateTime date = System.DateTime.MinValue;
                try
                {
                    // Accepts only 8, 12 or 14 digit compact forms. Any other value, or a null
                    // one, falls back to DateTime.MinValue.
                    date = System.Xml.XmlConvert.ToDateTime(_docDate,
                        new string[] { "yyyyMMdd",
                        "yyyyMMddHHmm",
                        "yyyyMMddHHmmss" });							
                }
                catch{}
                return date;
            }
        }
        /// <summary>
        /// Document unique number(related doctype)
        /// </summary>
        public string DocNumber
        {
            get { return _docNr; }
        }
        /// <summary>
        /// Document qualifier
        /// </summary>
        public string DocSubType
        {
            get { return _docSubType; }
        }
        /// <summary>
        /// Document reference (unique)
        /// </summary>
        public string Reference
        {
            // Reference and DocType come from GS rather than ST, so every document in one group
            // shares them.
            get { return this.GS != null ? this.GS[5,0] : null; }
        }
        /// <summary>
        /// Document type
        /// </summary>
        public string DocType
        {
            get { return this.GS != null ? this.GS[0,0] : null; }
        }
        /// <summary>
        /// Full qualified type name
        /// </summary>
        public string TypeName
        {
            // For example, group code PO gives
            // "ixneVio.MappingObjects.AnsiX12.Messages.ORDERS.ORDERS".
            get { return "ixneVio.MappingObjects.AnsiX12.Messages." + _messageType + "." + _messageType; }
        }
        #endregion
        #region IEntity Member
        /// <summary>
        /// Name of start tag/node
        /// </summary>
        public string NodeTag
        {
            get { return "ST";}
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
            get	{ return _offset; }
        }
        #endregion
    }
}
