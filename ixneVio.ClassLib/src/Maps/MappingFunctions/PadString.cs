using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
    /// <summary>
    /// Summary description for PadString.
    /// An instance of this class provides left and right pad functionality.
    /// </summary>
    public class PadString : IXsltContextFunction
    {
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
            get { return 2; }
        }

        public int Maxargs
        {
            get { return 4; }
        }

        public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
        {
            string padedString = null;
            //Standard parameters.
            string stringToPad = MappingContext.GetStringOf(args[0]);
            // The second argument is the target length; longer input is cut to this length from
            // the left.
            int padUntilLength = MappingContext.GetIntOf(args[1]);
            string typeOfPad = "l";
            string padSymbol = " ";
            //Optional parameters.
            if (args.Length > 2)
            {
                typeOfPad = MappingContext.GetStringOf(args[2]);
                if (args.Length > 3)
                {
                    padSymbol = MappingContext.GetStringOf(args[3]);
                }
            }
            //Check if stringToPad is filled - if not string.Empty is padUntilLength 
            if (stringToPad == null || stringToPad.Length == 0)
            {
                stringToPad = string.Empty;
                //Check if the needed length is exceeded - if so chop it.
            }
            else if (stringToPad.Length > padUntilLength)
            {
                return stringToPad.Substring(0, padUntilLength);
            }
            //Check the type of pad and execute it
            if (typeOfPad != "l" && typeOfPad != "L")
            {
                padedString = stringToPad.PadRight(padUntilLength, padSymbol[0]);
            }
            else
            {
                //To pad left is the default
                padedString = stringToPad.PadLeft(padUntilLength, padSymbol[0]);
            }
            return padedString;
        }
    }
}
