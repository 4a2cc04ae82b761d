/*
 * Reverse of the GLN lookup: maps a backend reference value to the GLN of a Location of the
 * configured partner type. It checks the MappingContext's cached location before asking the node,
 * and caches any location found.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class LocationGlnFromBackendReference : IXsltContextFunction
	{
		private ixneVio.Api.PartnerType _searchType = ixneVio.Api.PartnerType.Unknown;

		/// <summary>
		/// the partner type to select when performing the lookup
		/// </summary>
		public ixneVio.Api.PartnerType SearchType
		{
			get { return _searchType; }
			set { _searchType = value; }
		}

		public LocationGlnFromBackendReference(ixneVio.Api.PartnerType t)
		{
			_searchType = t;
		}
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get
			{			 
				return new XPathResultType[] { XPathResultType.String, XPathResultType.Boolean };
			}
		}

		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.String;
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
				return 2;
			}
		}

		public object Invoke(XsltContext xsltContext, object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			ixneVio.Data.Location l = null;

			string val = MappingContext.GetStringOf(args[0]);
			// Empty input returns an empty string before any context or lookup work.
			if (val == null || val.Length == 0)
			{
				return string.Empty;
			}

			if (args.Length > 1)
			{
				MappingContext.GetBoolOf(args[1]);
			}

			MappingContext mp = xsltContext as MappingContext;
			if (mp == null)
			{
				throw new InvalidOperationException("MappingFunction.GLNLookup has no MappingContext");
			}

			l = mp.GetCachedLocation(SearchType);

			// The cache answers only when the cached location has a backend reference equal to the
			// value.
			if (l != null && l.BackendReference != null && l.BackendReference.Val == val)
			{
				return l.GLN;
			}

			l = null;

			l = mp.App.Node.FindLocationByBackendReference(SearchType, val);
			if (l == null)
			{
				// When no location is found, the result is an empty string and no issue is logged.
				return string.Empty;
			}

			mp.CacheLocation(l);

			return l.GLN;
		}
		#endregion
	}
}
