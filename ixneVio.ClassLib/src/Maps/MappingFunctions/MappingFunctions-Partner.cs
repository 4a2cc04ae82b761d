/*
 * XSLT extension functions that resolve a trading partner from a GLN string inside mapping
 * expressions. Each looks up Location records on the current application node whose partner type
 * is TradingPartner and whose GLN equals the argument, takes the first hit and reads from its
 * Partner. TradingPartnerName returns null when nothing is found. TradingPartnerTNr returns an
 * empty string instead, and falls back to the current document's own trading partner when no GLN
 * is given. Both read the XsltContext handed in by the XPath engine as a MappingContext.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Eva;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;


namespace  ixneVio.ClassLib.Maps.MappingFunctions
{
	public class TradingPartnerName: IXsltContextFunction
	{
		#region XSLT FUNCTION METHODEN
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}
		public int Minargs
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Returns null, not an empty string, when no location matches or when the matching
		/// location has no Partner. If several locations share the GLN, only the first one the
		/// query returns is used.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			
			string gln = MappingContext.GetStringOf( args[0]);
			
			MappingContext context = xsltContext as MappingContext;

			Location partnerLocation = null;
			Partner tradingPartner = null;
			// -->holen der Location-Objects wo als PartnerTyp das auftraggebende TradingPartner auftritt 
			Query query = context.App.CreateQuery(typeof(Location));
			query.Criterion = query.Field("Node") == context.App.Node;
			query.Criterion &= query.Field("PartnerType") == PartnerType.TradingPartner;
			query.Criterion &= query.Field("GLN") == gln;
			IReadSet locations = query.Execute();
			// <--holen der Location-Objects wo als PartnerTyp das auftraggebende TradingPartner auftritt 
			
			if (locations.Count > 0) partnerLocation = locations[0] as Location;
			
			if (partnerLocation == null) 
			{
				return null;
			}
			
			tradingPartner = partnerLocation.Partner;			
			
			// wenn keine Partnerfirma vorhanden, dann gebe null, (-> gibt das Mapping fälschlicherweise vor) 
			if (tradingPartner == null) 
			{
				return null;
			}
			// sonst den Namen des Partners der location.
			return tradingPartner.Name;
		}
		#endregion //XSLT FUNCTION METHODEN
	}


	public class TradingPartnerTNr: IXsltContextFunction
	{
	
		/// <summary>
		/// Chooses which field of the resolved Partner Invoke returns. The parameterless
		/// constructor picks TNr, and the other constructor or the ReturnField property can switch
		/// it to GLN.
		/// </summary>
		public enum ReturnFieldCode
		{
			TNr,
			GLN
		}
		#region Felder Deklarieren
		private ReturnFieldCode _returnField;
		#endregion
		
		#region contructors
		public TradingPartnerTNr()
		{
			this._returnField = ReturnFieldCode.TNr;
		}

		public TradingPartnerTNr(ReturnFieldCode rfc)
		{
			this._returnField = rfc;
		}
		#endregion

		#region Properties
		public ReturnFieldCode ReturnField
		{
			get { return _returnField; }
			set { _returnField = value; }
		}
		#endregion

		#region XSLT FUNCTION METHODEN
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}
		public int Minargs
		{
			get
			{
				return 0;
			}
		}
		public int Maxargs
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// With one non-blank argument, the partner is looked up by that GLN. With no argument or a
		/// blank one, the current document's TradingPartner is used instead. Each miss (no
		/// MappingContext, no document or no partner) yields an empty string.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			Partner tradingPartner = null;
			string gln = null;
			if (args.Length > 0) 
			{
				gln = MappingContext.GetStringOf( args[0]);	
			}
			
			MappingContext context = xsltContext as MappingContext;
			if (context == null) 
			{
				return string.Empty;
			}
						
			// The GLN is tested in trimmed form but passed to the lookup as given, so surrounding
			// spaces stay part of the query value.
			if (gln != null && gln.Trim() != string.Empty) 
			{
				tradingPartner = this.GetTradingPartnerFromBackend(gln, context);
			}
			else 
			{
				Document doc = context.Doc;
				if (doc == null) return string.Empty;
				tradingPartner = context.Doc.TradingPartner;
			}

			if (tradingPartner == null) return string.Empty;
			
			switch (this.ReturnField)
			{
				case ReturnFieldCode.TNr:
					return tradingPartner.TNr;
				case ReturnFieldCode.GLN:
					return tradingPartner.GLN;
				// Reached only when ReturnField holds a value other than the two named members,
				// for example an integer cast to the enum.
				default :
					return "no TNr or GLN available";
			}
		}
		#endregion //XSLT FUNCTION METHODEN

		/// <summary>
		/// Runs the same location query as TradingPartnerName and returns the first matching
		/// location's Partner, or null when no location matches.
		/// </summary>
		private Partner GetTradingPartnerFromBackend(string gln, MappingContext context) 
		{
			Location tradingPartnerLocation = null;
			// -->holen der Location-Objects wo als PartnerTyp das auftraggebende TradingPartner auftritt 
			Query query = context.App.CreateQuery(typeof(Location));
			query.Criterion = query.Field("Node") == context.App.Node;
			query.Criterion &= query.Field("PartnerType") == PartnerType.TradingPartner;
			query.Criterion &= query.Field("GLN") == gln;
			IReadSet locations = query.Execute();
			// <--holen der Location-Objects wo als PartnerTyp das auftraggebende TradingPartner auftritt 
			
			if (locations.Count > 0) tradingPartnerLocation = locations[0] as Location;
			
			if (tradingPartnerLocation == null) 
			{
				return null;
			}
			
			return tradingPartnerLocation.Partner;
		}
	}
}
