using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
    /// <summary>
    /// Checks if the DateTime-value of a string is not empty. Through the second optional parameter
    /// the comparation DateTime can be set. If this DateTime equals to the DateTime-value of the firstparameter the functions
    /// returns string.Empty. You can make calculations with the second parameter when you
    /// Format it with "xsl:value-of"-element. For Example Format the second parameters with the DateTime 1753-01-01 to supress
    /// that the given first parameter gets the (SQL_)MinDateTime-Value.
    /// </summary>
    public class NotEmptyDateTime : IXsltContextFunction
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
            // Empty or whitespace-only input returns an empty string without parsing.
            if (checkString == null || checkString.Length == 0 || checkString.Trim() == string.Empty)
            {
                return string.Empty;
            }

            // With no second argument, only DateTime.MinValue counts as empty.
            DateTime comparisonDateTime = DateTime.MinValue;

            if (args.Length > 1)
            {
                comparisonDateTime = (DateTime)TypeConversion.Convert(MappingContext.GetStringOf(args[1]), typeof(DateTime));
            }

            // The date must convert; only the comparison decides emptiness, and the original
            // string is returned unchanged.
            DateTime dateTime = (DateTime)TypeConversion.Convert(checkString, typeof(DateTime));

            if (dateTime == comparisonDateTime)
            {
                return string.Empty;
            }

            return checkString;
        }
    }
}
