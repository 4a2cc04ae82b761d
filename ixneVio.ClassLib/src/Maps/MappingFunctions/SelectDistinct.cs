/*
 * Returns the nodes selected by an XPath that carry the first occurrence of each value of an
 * attribute, sorted ascending as numbers by that attribute or by an optional sort attribute.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for SelectDistinct.
	/// </summary>
	public class SelectDistinct:IXsltContextFunction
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
			get{return 2;}
		}

		public int Maxargs
		{
			get{return 3;}
		}
		#endregion
		#region . . . . . Public methods . . . . .
		public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string xpath=MappingContext.GetStringOf(args[0]);
			// The last path step names the element used in the preceding:: test; a path without
			// '/' is used whole.
			string tail=xpath.Substring(xpath.LastIndexOf("/",xpath.Length-1)+1);
			string attribute=MappingContext.GetStringOf(args[1]);
			string sortAttribute=null;
			if(args.Length>2)
			{
				sortAttribute=MappingContext.GetStringOf(args[2]);
			}
			// E.g. "/Order/Line" and "id" give "/Order/Line[not(preceding::Line/@id = @id)]",
			// which drops each Line whose id already appeared earlier in the document.
			string xpathPredicate=xpath+"[not(preceding::"+tail+"/@"+attribute+" = @"+attribute+")]";
			XPathExpression xpe=docContext.Compile(xpathPredicate);
			if(sortAttribute!=null)
			{
                // XmlDataType.Number sorts numerically, so "10" follows "9"; the case order only
                // matters for text sorts.
                xpe.AddSort("@" + sortAttribute, XmlSortOrder.Ascending, XmlCaseOrder.LowerFirst, "", XmlDataType.Number);
			}
			else
			{
                xpe.AddSort("@" + attribute, XmlSortOrder.Ascending, XmlCaseOrder.LowerFirst, "", XmlDataType.Number);
			}
			// Evaluated from docContext, so relative paths start at the current node.
			return docContext.Select(xpe);
		}
		#endregion
	}
}
