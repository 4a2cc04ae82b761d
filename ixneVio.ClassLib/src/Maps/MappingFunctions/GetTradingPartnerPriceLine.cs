/*
 * Finds the price line of a trading partner, given by GLN, within the current node and returns it
 * to the map as a node-set. Invoke trims the GLN and runs the lookup inside a read transaction.
 * The partner's Preislinien goes into a PriceLineRef, which is wrapped in a MapObjectDocument
 * whose root children are selected.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

using ixneVio.Api;
using ixneVio.Data;
using Quavito.Goma;
using Quavito.Eva.Core;
using Quavito.Collections;


namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GetTradingPartnerPriceLine.
	/// </summary>
	public class GetTradingPartnerPriceLine : IXsltContextFunction
	{
		public GetTradingPartnerPriceLine()
		{
		}

		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String}; }
		}

		public XPathResultType ReturnType
		{
			get { return XPathResultType.Any; }
		}

		public int Minargs
		{
			get { return 1; }
		}

		public int Maxargs
		{
			get { return 1; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			 
			string gln = MappingContext.GetStringOf(args[0]);
			if(gln == null)
				return null; 
			 
			MappingContext context = xsltContext as MappingContext;
			using( context.App.ReadTransaction() ){			
				PriceLineRef aR = GetTadingPartnerPriceLineDetail ( gln.Trim(), context );
				if(aR == null){
					return null;
				}
				
				MapObjectDocument document = new MapObjectDocument(aR);
				if(document == null)
				{
					return null;
				}
				MapDocNavigator doc = new MapDocNavigator(document);
				if(doc == null)
				{
					return null;
				}
				return doc.Select("*");
			}
        }
		
		
        private PriceLineRef GetTadingPartnerPriceLineDetail(string gln, MappingContext context)
		{
			Query q = context.App.CreateQuery( typeof(ixneVio.Data.Partner) );
			q.Criterion = q.Field("Node") == context.App.Node;
			// Only trading partners match, so a system partner with the same GLN gives null.
			q.Criterion &= q.Field("Type") == PartnerType.TradingPartner;
			q.Criterion &= q.Field("GLN") == gln;
			
        	IReadSet priceLineRef = q.Execute();

        	// Only the first partner is used; an empty set yields null.
        	if(priceLineRef.Count == 0) {
        		return null;
        	}
        	Partner p = priceLineRef[0] as Partner;
        	if(p == null) {
        		return null;
        	}
        	
        	PriceLineRef plR = new PriceLineRef();
        	plR.Detail = new System.Collections.ArrayList();
        	// The partner's price line is added as it is, and ParentPriceLineName stays unset on
        	// this path.
        	plR.Detail.Add( p.Preislinien );
        	if(plR.Detail.Count > 0)
        		return plR;
        	else
        		return null;
		}
		#endregion
	}
}
