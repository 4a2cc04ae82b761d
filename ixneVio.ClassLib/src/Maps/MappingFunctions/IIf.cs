/*
 * Three-argument XPath function that converts the first argument to a boolean and returns the
 * second or third argument as a string.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class IIf : IXsltContextFunction
	{
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get
			{			 
				return new XPathResultType[] { XPathResultType.String, XPathResultType.String };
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
				return 3;
			}
		}

		public int Maxargs
		{
			get
			{
				return 3;
			}
		}

		public object Invoke(XsltContext xsltContext, object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			object result = null;

			// Fewer than three arguments yields null instead of a string.
			if (args.Length < 3)
			{
				return null;
			}

			string condition = MappingContext.GetStringOf(args[0]);
			string trueval   = MappingContext.GetStringOf(args[1]);
			string falseval  = MappingContext.GetStringOf(args[2]);

			// Convert.ToBoolean accepts only "true" or "false" (any case, surrounding whitespace
			// allowed). It treats null as false and throws FormatException for anything else, such
			// as "1".
			result = Convert.ToBoolean(condition) ? trueval : falseval;
			
			return result.ToString();
		}
		#endregion
	}
}
