/*
 * XPath function with no arguments that returns true once the MappingContext's issue level has
 * reached Error or higher. The context passed in must be a MappingContext.
 */
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class HasError : IXsltContextFunction
	{
		public XPathResultType[] ArgTypes
		{
			get
			{			 
				return new XPathResultType[0];
			}
		}

		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}

		public int Minargs
		{
			get
			{
				return 0;
			}
		}

		public int Maxargs
		{
			get
			{
				return 0;
			}
		}

		public object Invoke(XsltContext xsltContext, object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			MappingContext context = xsltContext as MappingContext;
			return context.IssueLevel >= IssueLevel.Error;
		}
	}
}
