/*
 * Looks up article details by EAN for the current node and returns them to the map as a node-set.
 * GetArticleDetail first queries ArticleDetail by its Ean field. When that finds nothing,
 * GetArticleDetailByAdditionalEan searches ArticleEAN records and adds the detail of the first one
 * that belongs to the current node. Invoke trims the input, runs the lookup in a read transaction
 * and wraps the result as the article-number lookup does.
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
	/// Looks up article details by EAN. If none is found, the additional EANs are searched.
	/// </summary>
	public class GetArticleDetailsByEAN : IXsltContextFunction
	{
		public GetArticleDetailsByEAN()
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
			 
			string ean = MappingContext.GetStringOf(args[0]);
			if(ean == null)
				return null; 
			 
			MappingContext context = xsltContext as MappingContext;
			using( context.App.ReadTransaction() ){			
				ArticleRef aR = GetArticleDetail ( ean.Trim(), context );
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
		
		
        private ArticleRef GetArticleDetail(string ean, MappingContext context)
		{
			Query q = context.App.CreateQuery( typeof(ArticleDetail) );
			q.Criterion = q.Field("Node") == context.App.Node;
			q.Criterion &= q.Field("Ean") == ean;

        	IReadSet articleRef = q.Execute();
			
   			ArticleRef aR = new ArticleRef();
        	aR.Detail = new System.Collections.ArrayList();
        	for(int i=0;i<articleRef.Count;i++){
        		aR.Detail.Add( articleRef[i] as ArticleDetail);
        	}
        	if(aR.Detail.Count > 0)
        		return aR;
        	else{//suche über die abweichende EAN
        		// The empty ArticleRef is passed on for the fallback to fill, so a fallback hit
        		// carries exactly one detail.
        		return GetArticleDetailByAdditionalEan(context, ean, aR);
        	}
		}
		
		/// <summary>
		/// Suchen per Zusatz-EAN 
		/// </summary>
		private ArticleRef GetArticleDetailByAdditionalEan(MappingContext context, string ean, ArticleRef ar){
			Query qC = context.App.CreateQuery( typeof(ArticleEAN) );
			// Matches are restricted to article details of the current node below.
			qC.Criterion &= qC.Field("EAN") == ean ;
			IReadSet results = qC.Execute();
			ArticleEAN aCd = null;
			for(int i=0;i<results.Count;i++){
				ArticleEAN cand = results[i] as ArticleEAN;
				// The node is checked for each candidate here, because the query itself filters
				// only on the EAN.
				if(cand != null && cand.ArticleDetail != null && object.Equals(cand.ArticleDetail.Node, context.App.Node)){
					aCd = cand;
					break;
				}
			}
			if(aCd != null){
				// Only the first match of the current node is used when several additional EANs are equal.
				ar.Detail.Add( aCd.ArticleDetail);
				if(ar.Detail.Count > 0)
	        		return ar ;
	        	else
	        		return null ; 
			}else{
				// Null when no additional EAN of the current node matches.
				return null ; 
			}
		}	
		#endregion
	}
	
	/// <summary>
	/// Root object for the map document. Its Detail list holds ArticleDetail items, as the
	/// attribute declares, and the article-number lookup uses it too.
	/// </summary>
	public class ArticleRef : IMapObjectRoot, IMapObjectItem
	{
		[MapListType(typeof(ArticleDetail))]
		public System.Collections.ArrayList Detail;
	}	
}
