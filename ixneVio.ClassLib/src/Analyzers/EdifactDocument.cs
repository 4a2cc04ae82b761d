/*
 * Describes one EDIFACT message starting at a UNH segment; EdifactEntityAnalyzer fills BGM and DTM
 * while scanning the segments that follow, and the properties read their values from these three
 * segments.
 */
using System;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Anbstraction of a Message in an edifact Interchange
	/// </summary>
	public class EdifactDocument : IEntityDocument
	{
		int _offset;
		public EdiSegment UNH;
		public EdiSegment BGM;
		/// <summary>
		/// Set only for a DTM with qualifier 137, and left null when none is found before UNT or
		/// the scan limit.
		/// </summary>
		public EdiSegment DTM;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="unh">Message start Segment</param>
		/// <param name="offset">Offset in File</param>
		public EdifactDocument (EdiSegment unh, int offset)
		{
			this.UNH = unh;
			this._offset = offset;
		}
	
		#region IDocumentStart Member
		public System.DateTime DocDate
		{
			get
			{
                System.DateTime date = System.DateTime.MinValue;
                try
                {
                    // A null DTM throws here and is caught, as is any date not in one of the three
                    // formats, so both cases give DateTime.MinValue.
                    date = System.Xml.XmlConvert.ToDateTime(DTM[0, 1],
                        new string[] { "yyyyMMdd",
                        "yyyyMMddHHmm",
                        "yyyyMMddHHmmss" });
                }
                catch
                {
                }
                return date;
			}
		}
		public string DocNumber
		{
            // Without a BGM segment the number falls back to "0", while DocSubType falls back to
            // an empty string.
            get { if (BGM == null) return ("0"); return BGM[1, 0]; }
		}
		public string DocSubType
		{
            get { if (BGM == null) return string.Empty; return BGM[0, 0]; }
		}
		public string Reference
		{
			get {return UNH[0,0];}
		}
		public string DocType
		{
			get { return UNH[1,0]; }
		}
		public string TypeName
		{
			get {
                // Version and release are joined directly, e.g. ORDERS D 96A gives
                // "ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS".
                return "ixneVio.MappingObjects.Edifact." + UNH[1, 1] + UNH[1, 2] + ".Messages." + UNH[1, 0] + "." + UNH[1, 0];
			}
		}
		#endregion
		#region IEntity Member
		public string NodeTag
		{
			get	{ return "UNH";	}
		}
		public ixneVio.Api.EntityNodeType NodeType
		{
			get	{ return EntityNodeType.Document; }
		}
		public int Offset
		{
			get	{ return _offset;}
		}
		#endregion
	}
}
