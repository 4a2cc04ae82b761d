/*
 * Looks up trading-partner locations by GLN for the current node and returns them to the map as a
 * node-set. Invoke trims the GLN and runs GetLocationDetail inside a read transaction. It wraps
 * the LocationRef in a MapObjectDocument and selects the children of its root. A missing argument
 * or no match yields null.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

using ixneVio.Data;
using ixneVio.Api;

using Quavito.Goma;
using Quavito.Eva.Core;
using Quavito.Collections;


namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GetLocationDetailsByGLN.
	/// </summary>
	public class GetLocationDetailsByGLN : IXsltContextFunction
	{
		public GetLocationDetailsByGLN()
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
				LocationRef aR = GetLocationDetail ( gln.Trim(), context );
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
		
		
		private LocationRef GetLocationDetail(string gln, MappingContext context)
		{
			Query q = context.App.CreateQuery( typeof(ixneVio.Data.Location) );
			q.Criterion = q.Field("Node") == context.App.Node;
			// Locations of system partners with the same GLN are not returned.
			q.Criterion &= q.Field("PartnerType") == PartnerType.TradingPartner;
			q.Criterion &= q.Field("GLN") == gln;
			IReadSet artLocRef = q.Execute();

   			// All matches are kept, so duplicate GLNs appear as several Detail entries.
   			LocationRef aR = new LocationRef();
        	aR.Detail = new System.Collections.ArrayList();
        	for(int i=0;i<artLocRef.Count;i++){
        		aR.Detail.Add( artLocRef[i] as ixneVio.Data.Location);
        	}
        	if(aR.Detail.Count > 0)
        		return aR;
        	else
        		return null;
		}
		#endregion
	}
	
	/// <summary>
	/// Root object whose Detail list holds Location items for the map document.
	/// </summary>
	public class LocationRef : IMapObjectRoot, IMapObjectItem
	{
		[MapListType(typeof(ixneVio.Data.Location))]
		public System.Collections.ArrayList Detail;
	}	
}
