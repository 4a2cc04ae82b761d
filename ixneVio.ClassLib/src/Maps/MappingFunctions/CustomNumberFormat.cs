/*
 * Formats a number with a .NET format string and optional custom decimal and group separators. The
 * number is always parsed with the invariant culture. With only two arguments the result is
 * formatted invariantly. Otherwise a writable invariant NumberFormatInfo takes the given
 * separators, and separators passed as empty strings are stripped from the output text.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using ixneVio.BaseLib;
using System.Globalization;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of CustomNumberFormat.
	/// </summary>
	public class CustomNumberFormat : IXsltContextFunction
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
			get { return 4; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string formated = null;
			string decimalSeperator = null;
			string digitSeperator = null;

			double number = Convert.ToDouble(MappingContext.GetStringOf(args[0]), CultureInfo.InvariantCulture);
			string format = MappingContext.GetStringOf(args[1]);

			// Creating a new culture object gives a writable NumberFormatInfo, so the separators
			// below can be assigned.
			NumberFormatInfo numberFormatInfo = new CultureInfo("", false).NumberFormat;

			if(args.Length > 2)
			{
				if(MappingContext.GetStringOf(args[2]) != string.Empty)
				{
					decimalSeperator =  MappingContext.GetStringOf(args[2]);
					numberFormatInfo.NumberDecimalSeparator = decimalSeperator;						
				}
				else
					decimalSeperator = string.Empty;
					
				if(args.Length > 3)
				{
					if(MappingContext.GetStringOf(args[3]) != string.Empty)
					{
						digitSeperator = MappingContext.GetStringOf(args[3]);
						numberFormatInfo.NumberGroupSeparator = digitSeperator;						
					}
					else
					{
						// Example: 1234.5 with "N2" and empty third and fourth arguments formats
						// as 1234.50, then loses its '.' below, giving 123450.
						digitSeperator = string.Empty;
						numberFormatInfo.NumberGroupSeparator = string.Empty;
					}
				}
					
				formated = number.ToString(format, numberFormatInfo);
				
				// An empty decimal separator leaves the invariant '.' in place, and this line then
				// removes it from the text.
				if(decimalSeperator == string.Empty) formated = formated.Replace(".", string.Empty);
				// Likewise an empty group separator strips every ',' from the result, unless ',' is the decimal separator.
				if(digitSeperator == string.Empty && !decimalSeperator.Contains(",")) formated = formated.Replace(",", string.Empty);
				
			}
			else
				formated = number.ToString(format, CultureInfo.InvariantCulture);

			return formated;
		}
		#endregion
	}
}
