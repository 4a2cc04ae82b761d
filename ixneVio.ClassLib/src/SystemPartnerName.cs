/*
 * Runs one query for a Location and turns its first result into the referenced partner's name;
 * unlike OwnLocationName, the location's own name is never used, even when it is set.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib
{
    //Mapping-Function that takes a GLN and returns the name of the partnername, which is referenced by the location, which has the GLN. Only own locations are considered.
    // Used in CONTRL node definition.
    public class SystemPartnerName : IXsltContextFunction
    {

        public XPathResultType[] ArgTypes
        {
            get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String }; }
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

        public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
        {
            string gln = MappingContext.GetStringOf(args[0]);
            // Requires a MappingContext; any other XSLT context leaves context null and the query
            // setup throws.
            MappingContext context = xsltContext as MappingContext;
            Location foundLocation = null;
            Partner foundPartner = null;
            Quavito.Goma.Query qLocation = context.App.CreateQuery(typeof(Location));
            // Three criteria are joined with &=: same node as the application, SystemPartner type
            // and GLN equal to the argument.
            qLocation.Criterion = qLocation.Field("Node") == context.App.Node;
            qLocation.Criterion &= qLocation.Field("PartnerType") == PartnerType.SystemPartner;
            qLocation.Criterion &= qLocation.Field("GLN") == gln;
            Quavito.Collections.IReadSet locations = qLocation.Execute();
            if (locations.Count > 0)
            {
                // Only the first match is used when several locations share the GLN, in the order
                // the query returns them.
                foundLocation = locations[0] as Location;
            }
            if (foundLocation == null)
            {
                return null;
            }
            // A missing location and a location without a partner both give null.
            foundPartner = foundLocation.Partner;
            if (foundPartner == null)
            {
                return null;
            }
            return foundPartner.Name;
        }

    }
}
