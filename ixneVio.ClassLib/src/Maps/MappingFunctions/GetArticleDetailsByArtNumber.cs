/*
 * Looks up article details by article number for the current node and returns them to the map as a
 * node-set. Invoke trims the number and runs GetArticleDetail inside a read transaction. It wraps
 * the resulting ArticleRef in a MapObjectDocument and selects the children of its root. A missing
 * argument or no match returns null.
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
	/// Description of GetArticleDetailsByArtNumber.
	/// </summary>
	public class GetArticleDetailsByArtNumber : IXsltContextFunction
	{
		public GetArticleDetailsByArtNumber()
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
			 
			string an = MappingContext.GetStringOf(args[0]);
			if(an == null)
				return null; 
			 
			MappingContext context = xsltContext as MappingContext;
			// The transaction stays open while the document and navigator are built and the
			// selection is made.
			using( context.App.ReadTransaction() ){			
				ArticleRef aR = GetArticleDetail ( an.Trim(), context );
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
		
		
        private ArticleRef GetArticleDetail(string an, MappingContext context)
		{
			Query q = context.App.CreateQuery( typeof(ArticleDetail) );
			q.Criterion = q.Field("Node") == context.App.Node;
			q.Criterion &= q.Field("ArticleNumber") == an;
			
			IReadSet articleRef = q.Execute();
			
   			// Every matching ArticleDetail goes into one ArticleRef, so several rows with the same
   			// number all reach the map.
   			ArticleRef aR = new ArticleRef();
        	aR.Detail = new System.Collections.ArrayList();
        	for(int i=0;i<articleRef.Count;i++){
        		aR.Detail.Add( articleRef[i] as ArticleDetail);
        	}
        	// An empty result gives null, so Invoke returns null rather than an empty node-set.
        	if(aR.Detail.Count > 0)
        		return aR;
        	else
        		return null;
		}
		#endregion
	}
}
