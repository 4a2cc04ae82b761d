/*
 * Converts one XSLT string argument to a decimal, accepting a trailing minus sign, and returns
 * null instead of failing when the text cannot be converted.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Makes a numeric value out of a input parameter string.If the value is not numeric nothing will happen.
	/// </summary>
	public class MakeNumeric : IXsltContextFunction
	{
        public MakeNumeric() { }

        //---------------
        public XPathResultType[] ArgTypes 
        {
            get {return new XPathResultType[]{XPathResultType.String, XPathResultType.String};}
        }

        public XPathResultType ReturnType 
        {
            get {return XPathResultType.Any;}
        }

        public int Minargs 
        {
            get {return 1;}
        }

        public int Maxargs 
        {
            get {return 1;}
        }


        //---------------
        public Object Invoke(XsltContext xsltContext, Object[] args, 
                             XPathNavigator docContext) 
        {
            string inString = null;
            decimal inVal;
            try
            {
                // A trailing minus is moved to the front, e.g. "12.50-" becomes "-12.50", before
                // StringTools.FromXmlString converts the text.
                inString = MappingContext.GetStringOf(args[0]);
                if (inString.EndsWith("-"))
                {
                    inString = inString.Remove(inString.Length - 1);
                    inString = inString.Insert(0, "-");
                }
                inVal = (decimal)StringTools.FromXmlString(inString, typeof(decimal));
            }
            catch
            {
                // Any exception, including the one a null string raises at EndsWith, turns into a
                // null result.
                return null;
            }
            return inVal;
        }
    }
}
