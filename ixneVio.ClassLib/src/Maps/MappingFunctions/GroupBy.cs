/*
 * Keeps one node per distinct attribute value from a path, sorted by that value, and hands the
 * result to XmlDocumentCreator; the iterator it returns goes back to the map.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GroupBy.
	/// </summary>
	public class GroupBy : IXsltContextFunction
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
			get { return 2; }
		}

		public int Maxargs
		{
			get { return 2; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string select = MappingContext.GetStringOf(args[0]);
			string by = MappingContext.GetStringOf(args[1]);
			// The last step of the path names the node; a path without '/' is used whole.
			string nodeName = select.Substring(select.LastIndexOf("/",(select.Length -1) )+1);
			
			// Example: select Order/Line with by art gives Order/Line[not(preceding::Line/@art =
			// @art)], which keeps the first Line in document order for each art value.
			string selectStatement = select+"[not(preceding::"+nodeName+"/@"+by+" = @"+by+")]";
			
			XPathExpression xExpr = docContext.Compile(selectStatement);
			// Groups come out in ascending text order of the attribute.
			xExpr.AddSort("@"+by,XmlSortOrder.Ascending,XmlCaseOrder.None,"",XmlDataType.Text);
			XPathNodeIterator xNIter = docContext.Select(xExpr);
			
			XmlDocumentCreator myDocCreator = new XmlDocumentCreator(by,select,docContext,xNIter);
			
			return(myDocCreator.ReturnIterator());
		}
		#endregion
	}
}
