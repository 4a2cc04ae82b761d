/*
 * Strips every leading '0' from one string argument, e.g. "000120" becomes "120"; null or empty
 * input returns null.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for RemoveZero.
	/// </summary>
	public class RemoveZero:IXsltContextFunction 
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
			string removedZero=MappingContext.GetStringOf(args[0]);
			if(removedZero == null || removedZero == string.Empty)
			{
				return null;
			}
			// An all-zero input such as "000" ends as an empty string rather than null, and zeros
			// after the first non-zero character stay.
			while(removedZero.StartsWith("0"))
			{
				removedZero=removedZero.Remove(0,1);
			}
			return removedZero;
		}
		#endregion
	}
}
