/*
 * Mapping functions that resolve system-partner and location data from a GLN. SystemPartnerTNr
 * follows the same pattern as the trading-partner TNr lookup, but it queries locations with
 * partner type SystemPartner, trims the GLN first and throws when the context is not a
 * MappingContext. The two classes in the second namespace query Location records by node, partner
 * type and GLN and take the first hit. They return either a display name or a brand flag, and null
 * when no location matches.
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
	public class SystemPartnerTNr: IXsltContextFunction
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
		/// A non-blank argument is used as the GLN lookup key; otherwise the document's
		/// SystemPartner is taken. A missing document or partner gives an empty string, but a
		/// missing MappingContext raises an exception, unlike in TradingPartnerTNr.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			Partner sysPartner = null;
			string gln = null;
			if (args.Length > 0) 
			{
				gln = MappingContext.GetStringOf( args[0]);	
			}
			
			MappingContext context = xsltContext as MappingContext;
			if (context == null) 
			{
				throw new Exception("Could not get the MappingContect Object. MappingFunction: SystemPartnerTNr");
			}
						
			// The GLN is trimmed both for the blank test and for the lookup, so " 123 " queries
			// GLN "123".
			if (gln != null && gln.Trim() != string.Empty) 
			{
				sysPartner = this.GetSystemPartnerFromBackend(gln.Trim(), context);
			}
			else 
			{
				Document doc = context.Doc;
				if (doc == null) return string.Empty;
				sysPartner = context.Doc.SystemPartner;
			}

			if (sysPartner == null) return string.Empty;
			return sysPartner.TNr;
		}
		#endregion //XSLT FUNCTION METHODEN

		/// <summary>
		/// Returns the Partner of the first Location on the current node that has partner type
		/// SystemPartner and this GLN, or null if none matches.
		/// </summary>
		private Partner GetSystemPartnerFromBackend(string gln, MappingContext context) 
		{
			Location sysPartnerLocation = null;
			// -->holen der Location-Objects wo als PartnerTyp der SystemPartner auftritt 
			Query query = context.App.CreateQuery(typeof(Location));
			query.Criterion = query.Field("Node") == context.App.Node;
			query.Criterion &= query.Field("PartnerType") == PartnerType.SystemPartner;
			query.Criterion &= query.Field("GLN") == gln;
			IReadSet locations = query.Execute();
			// <--holen der Location-Objects wo als PartnerTyp der SystemPartner auftritt 
			
			if (locations.Count > 0) sysPartnerLocation = locations[0] as Location;
			
			if (sysPartnerLocation == null) 
			{
				return null;
			}
			
			return sysPartnerLocation.Partner;
		}
	}
}

namespace ixneVio.ClassLib
{
	#region Standard-MappingFunktionen:

	public class TradingPartnerLocationName: IXsltContextFunction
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
		/// Resolves the trading-partner location by GLN and returns the location's own Name when it
		/// is set. Only when that Name is null or empty does it fall back to the owning Partner's
		/// Name. Returns null if no location matches, or if the fallback finds no Partner.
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
			
			//Checken, ob die Location einen eigenen Namen hat 
			if (partnerLocation.Name == null || partnerLocation.Name == string.Empty) 
			{ 
				// wenn nicht, dann Objekt der Partnerfirma holen
				tradingPartner = partnerLocation.Partner;
			}			
			else 
			{
				return partnerLocation.Name;
			}
			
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

	public class IsGlnSystemPartnerLocationBrand: IXsltContextFunction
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
		/// Returns "1" when the system-partner location with the given GLN has LocationType.Brand
		/// and "0" for any other type. It returns null when no such location exists, which keeps
		/// "not a brand" apart from "unknown GLN".
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string gln = MappingContext.GetStringOf( args[0]);
			
			MappingContext context = xsltContext as MappingContext;

			Location partnerLocation = null;
			// -->holen der Location-Objects wo als PartnerTyp der SystemPartner auftritt 
			Query query = context.App.CreateQuery(typeof(Location));
			query.Criterion = query.Field("Node") == context.App.Node;
			query.Criterion &= query.Field("PartnerType") == PartnerType.SystemPartner; //partnerlocation sollte systempartner sein 
			query.Criterion &= query.Field("GLN") == gln;
			IReadSet locations = query.Execute();
			// <--holen der Location-Objects wo als PartnerTyp der SystemPartner auftritt 
			
			if (locations.Count > 0) partnerLocation = locations[0] as Location;
			
			if (partnerLocation == null) 
			{
				return null;
			}
			
			// These are string flags, not booleans: in XPath, both "0" and "1" are non-empty
			// strings, so boolean() on either is true, and tests must compare against '1'.
			if (partnerLocation.Type == LocationType.Brand)
				return "1";
			else return "0";
		}
		#endregion //XSLT FUNCTION METHODEN
	}
	#endregion
}
