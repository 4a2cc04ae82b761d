/*
 * Maps a GLN to the backend reference value of a Location of the configured partner type. It
 * returns an empty string when the GLN is empty, no location matches, or the location has no
 * reference. The location cached in the MappingContext for that partner type is tried first.
 * Otherwise Location is queried by node, partner type and GLN, and a hit is cached for the next
 * call.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class LocationBackendReference : IXsltContextFunction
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

		public LocationBackendReference(ixneVio.Api.PartnerType t)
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
			string gln = MappingContext.GetStringOf(args[0]);
			bool addOnErrorIfMissing = true;

			// An empty GLN returns before the context is checked or any lookup is done.
			if (gln == null || gln.Length == 0)
			{
				return string.Empty;
			}

			if (args.Length > 1)
			{
				addOnErrorIfMissing = MappingContext.GetBoolOf(args[1]);
			}
			
			MappingContext mp = xsltContext as MappingContext;
			if (mp == null)
			{
				throw new InvalidOperationException("MappingFunction.TradingPartnerLookup has no MappingContext");
			}

			l = mp.GetCachedLocation(SearchType);

		
			// The cache answers only when it holds a location with exactly this GLN.
			if (l != null && l.GLN == gln)
			{
				if (l.BackendReference == null)
				{
					return string.Empty;
				}
				else
				{
					return l.BackendReference.Val;
				}
			}

			Quavito.Goma.Query q = mp.App.CreateQuery(typeof(ixneVio.Data.Location));
			q.Criterion = q.Field("Node") == mp.App.Node;
			q.Criterion &= q.Field("PartnerType") == SearchType;
			q.Criterion &= q.Field("GLN") == gln;

			Quavito.Collections.IReadSet set = q.Execute();
			if (set.Count > 0)
			{
				// With several matches, the first row of the set is used.
				l = set[0] as ixneVio.Data.Location;
			}
			else
			{
				l = null;
			}

			if (l != null)
			{
				// Caching the found location lets a following call with the same GLN skip the
				// query.
				mp.CacheLocation(l);

				if (l.BackendReference != null)
				{
					return l.BackendReference.Val;
				}
			} 
			else 
			{
				// A missing location is only logged at Info level, and the mapping continues with
				// an empty result.
				mp.AddIssue(IssueLevel.Info, "unable to locate location with GLN " + gln, null);
			}

			return string.Empty;
		}

		#endregion
	} // LocationBackendReference
}
