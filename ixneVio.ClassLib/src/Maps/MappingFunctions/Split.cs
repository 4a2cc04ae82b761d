/*
 * Splits a string at a single separator character and returns the part at a zero-based index, by
 * default the first; e.g. ("A;B;C", ";", "1") gives "B".
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for Split.
	/// </summary>
	public class Split:IXsltContextFunction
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
		#region . . . . . Public methods . . . . .
		public Object Invoke(XsltContext xsltContext, Object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string splitted=null;
			string input=MappingContext.GetStringOf(args[0]);
			// Empty input returns null before the separator is checked.
			if(input==null || input==string.Empty)
			{
				return splitted;
			}
			string splitingCharacter=MappingContext.GetStringOf(args[1]);
			if(splitingCharacter==null || splitingCharacter==string.Empty)
			{
				throw new Exception("Split function can't be executed without a seperating character. MappingFunction: Split");
			}
			string outputInt="0";
			if(args.Length>2)
			{
				outputInt=MappingContext.GetStringOf(args[2]);
			}
			// The index arrives as text, and Convert.ToInt32 throws on non-integer values.
			int output=System.Convert.ToInt32(outputInt);
			// Convert.ToChar throws unless the separator string is exactly one character long.
			string[] splitResult=input.Split(System.Convert.ToChar(splitingCharacter));
			if(splitResult!=null && splitResult.Length>0)
			{
				// An index past the last part returns null instead of throwing.
				if(output>=splitResult.Length)
				{
					return splitted;
				}
				splitted=splitResult[output];
			}
			return splitted;
		}
		#endregion
	}
}
