/*
 * Looks up the SystemPartner location with a given GLN on the current application node and returns
 * its name, or falls back to the name of its partner when the location name is empty.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Summary description for LocationName.
	/// </summary>
	public class OwnLocationName:IXsltContextFunction
	{
		#region . . . . . Properties . . . . .
		public XPathResultType[] ArgTypes
		{
			get{return new XPathResultType[]{XPathResultType.String,XPathResultType.String};}
		}

		public XPathResultType ReturnType
		{
			get{return XPathResultType.Any;}
		}

		public int Minargs
		{
			get{return 1;}
		}

		public int Maxargs
		{
			get{return 1;}
		}
		#endregion

		#region . . . . . Public methods . . . . .
		public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string gln=MappingContext.GetStringOf(args[0]);
			// The XSLT context must be a MappingContext; otherwise context is null and the query
			// setup throws.
			MappingContext context=xsltContext as MappingContext;
			Location foundLocation=null;
			Partner foundPartner=null;
			Quavito.Goma.Query qLocation=context.App.CreateQuery(typeof(Location));
			// Restricts the query to this node, SystemPartner type and a GLN equal to the
			// argument; when several locations match, only the first returned is used.
			qLocation.Criterion=qLocation.Field("Node") == context.App.Node;
			qLocation.Criterion &= qLocation.Field("PartnerType") == PartnerType.SystemPartner;
			qLocation.Criterion &=qLocation.Field("GLN") == gln;
			Quavito.Collections.IReadSet locations=qLocation.Execute();
			if(locations.Count>0)
			{
				foundLocation=locations[0] as Location;
			}
			// No match, or an empty name with no partner, returns null.
			if(foundLocation== null)
			{
				return null;
			}
			if(foundLocation.Name==null || foundLocation.Name==string.Empty)
			{
				foundPartner=foundLocation.Partner;
				if(foundPartner==null)
				{
					return null;
				}
			}
			else
			{
				return foundLocation.Name;
			}
			return foundPartner.Name;
		}
		#endregion
	}
}
