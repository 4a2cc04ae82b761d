/*
 * Converts one string argument to a double wrapped in NullableNumeric, returning null for an empty
 * or null argument.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for Number.
	/// </summary>
	public class Number:IXsltContextFunction
	{
		public Number()
		{
		}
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
			string value=MappingContext.GetStringOf(args[0]);
			if(value==string.Empty|| value==null)
			{
				return null;
			}
			return (NullableNumeric)System.Convert.ToDouble(value);
		}
		#endregion

	}
}
