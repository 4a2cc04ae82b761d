/*
 * Divides the first argument by the second, both parsed with the invariant culture, and returns
 * the quotient as text with digit grouping and at most four decimals.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using ixneVio.BaseLib;
using System.Globalization;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of Division.
	/// </summary>
	public class Division : IXsltContextFunction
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
			string formated = null;

			double zaehler = Convert.ToDouble(MappingContext.GetStringOf(args[0]), CultureInfo.InvariantCulture);
			double nenner = Convert.ToDouble(MappingContext.GetStringOf(args[1]), CultureInfo.InvariantCulture);

			// Example: 10000 / 3 gives 3,333.3333 and 10 / 4 gives 2.5. Every digit placeholder is
			// optional, so a zero quotient gives an empty string.
			string format = "#,###.####";
			
			double quotient = 0;
			// A zero divisor returns null instead of dividing.
			if(nenner != 0){
				quotient = zaehler / nenner;
			}else{
				return null;
			}
			formated = quotient.ToString(format, CultureInfo.InvariantCulture.NumberFormat);
	
			return formated;
		}
		#endregion
	}
}
