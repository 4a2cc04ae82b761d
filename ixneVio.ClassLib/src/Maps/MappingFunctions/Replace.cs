/*
 * Replaces every occurrence of a search string in a text with an optional replacement, and deletes
 * the occurrences when no replacement is given, e.g. ("a-b-c", "-") gives "abc".
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for Replace.
	/// </summary>
	public class Replace:IXsltContextFunction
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
			get{return 2;}
		}

		public int Maxargs
		{
			get{return 3;}
		}
		#endregion

		#region . . . . . Public methods . . .
		public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string text=MappingContext.GetStringOf(args[0]);
			// An empty text or an empty search string returns null, not the original text;
			// string.Replace would throw on an empty search string.
			if(text==null || text==string.Empty)
			{
				return null;
			}
			string stringToReplace=MappingContext.GetStringOf(args[1]);
			if(stringToReplace==null || stringToReplace==string.Empty)
			{
				return null;
			}
			string replacingString=null;
			if(args.Length>2)
			{
				replacingString=MappingContext.GetStringOf(args[2]);
			}
			if(replacingString==null)
			{
				replacingString=string.Empty;
			}
			// Matching is ordinal and case-sensitive.
			text=text.Replace(stringToReplace,replacingString);
			return text;
		}

		#endregion


	}
}
