/*
 * Converts a date string to a DateTime and back to text in a given format, where three numeric
 * codes stand for fixed patterns. Both conversions go through TypeConversion, and any other format
 * string is passed on unchanged.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of FormatDateTime.
	/// </summary>
	public class FormatDateTime  : IXsltContextFunction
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
			string strDateString = MappingContext.GetStringOf(args[0]);
			string format = MappingContext.GetStringOf(args[1]);
			DateTime dt = DateTime.MinValue;

			// Empty or missing input yields an empty string, not an error.
			if(strDateString == null || strDateString.Length == 0)
				return string.Empty;
			
			
			//checking the date format input pattern
			if(format == "102"){ //e.g. 20050331
				// The pattern chosen here is handed to the second conversion, which produces the
				// returned text.
				format = "yyyyMMdd";
			}else if(format == "203"){ //e.g. 20050331101010
				format = "yyyyMMddHHmmss";
			}else if(format == "101"){ //e.g. 050331
				format = "yyMMdd";
			}
			
			dt = (DateTime)TypeConversion.Convert(strDateString, typeof(DateTime));
			formated = TypeConversion.Convert(dt, typeof(string), format) as string;

			return formated;
		}
		#endregion
	}
}
