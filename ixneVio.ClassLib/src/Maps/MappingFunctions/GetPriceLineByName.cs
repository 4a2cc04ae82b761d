/*
 * Finds a price line of the current node by its name and returns it to the map as a node-set,
 * together with its parent's name. Invoke trims the name and calls the lookup inside a read
 * transaction. The PriceLineRef becomes a MapObjectDocument, and the children of its root are
 * selected. No argument, no match, or a result that is not a Preislinien yields null.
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
	/// Description of GetPriceLineByName.
	/// </summary>
	public class GetPriceLineByName : IXsltContextFunction
	{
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
			 
			string plName = MappingContext.GetStringOf(args[0]);
			if(plName == null)
				return null; 
			 
			MappingContext context = xsltContext as MappingContext;
			using( context.App.ReadTransaction() ){			
				PriceLineRef aR = GetTadingPartnerPriceLineDetail ( plName.Trim(), context );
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
		
		
        private PriceLineRef GetTadingPartnerPriceLineDetail(string plName, MappingContext context)
		{
			Query q = context.App.CreateQuery( typeof(ixneVio.Data.Preislinien) );
			q.Criterion = q.Field("Node") == context.App.Node;
			q.Criterion &= q.Field("Bezeichnung") == plName;
			
        	IReadSet priceLineRef = q.Execute();

        	// The first price line with this name is taken; an empty result set yields null.
        	if(priceLineRef.Count == 0) {
        		return null;
        	}
        	Preislinien p = priceLineRef[0] as Preislinien;
        	if(p == null) {
        		return null;
        	}
        	
        	PriceLineRef plR = new PriceLineRef();
        	plR.Detail = new System.Collections.ArrayList();
        	// The parent price line is read here, inside the read transaction, and its name is
        	// copied as plain text into the root object.
        	plR.ParentPriceLineName = p.ParentPreislinie.Bezeichnung;
        	plR.Detail.Add(p);
        	if(plR.Detail.Count > 0)
        		return plR;
        	else
        		return null;
		}
		#endregion
	}
	
	/// <summary>
	/// Root object for price-line lookups. Detail holds Preislinien items. ParentPriceLineName is
	/// set only by the lookup by name; the lookup by GLN leaves it null.
	/// </summary>
	public class PriceLineRef : IMapObjectRoot, IMapObjectItem
	{
		[MapListType(typeof(Preislinien))]
		public System.Collections.ArrayList Detail;
		public string ParentPriceLineName;
	}	
}
