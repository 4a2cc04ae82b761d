/*
 * Returns the first argument unchanged unless it is empty or numerically equal to a comparison
 * value, which defaults to 0; in those cases it returns an empty string, so "0.00" becomes empty
 * while "5" stays "5".
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
    /// <summary>
    /// Checks if the input-string is not empty and can be converted to numeric value. 
    /// </summary>
    public class NotEmptyNumeric : IXsltContextFunction
    {

        //---------------
        public XPathResultType[] ArgTypes
        {
            get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String }; }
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
            get { return 2; }
        }


        //---------------
        public Object Invoke(XsltContext xsltContext, Object[] args,
                             XPathNavigator docContext)
        {
            string checkString = MappingContext.GetStringOf(args[0]);
            if (checkString == null || checkString.Length == 0)
            {
                return string.Empty;
            }

            // Both strings go through TypeConversion.Convert to double and nothing here catches a
            // failed conversion; the original text, not the number, is returned, so formatting
            // such as leading zeros survives.
            double comparisonValue = 0;

            if (args.Length > 1)
            {
                comparisonValue = (double)TypeConversion.Convert(MappingContext.GetStringOf(args[1]), typeof(double));
            }

            double number = (double)TypeConversion.Convert(checkString, typeof(double));

            // Exact double equality: a second argument of "1" suppresses "1.0" as well.
            if (number == comparisonValue)
            {
                return string.Empty;
            }

            return checkString;
        }
    }
}
