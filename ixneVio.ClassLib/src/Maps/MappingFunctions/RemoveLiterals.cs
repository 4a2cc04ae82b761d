/*
 * Returns a string made of each character of the argument that double.Parse accepts as a number by
 * itself, so digits are kept and letters dropped, e.g. "AB12" becomes "12".
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for RemoveLiterals.
	/// </summary>
	public class RemoveLiterals:IXsltContextFunction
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
			string valueToConvert=null;
			string value=MappingContext.GetStringOf(args[0]);
            System.Text.StringBuilder stringBuilder=new System.Text.StringBuilder();
			// A null argument makes this loop throw; text without any accepted character returns
			// an empty string, not null.
			foreach(char c in value)
			{
					if(IsNumeric(c.ToString()))
					{
						stringBuilder.Append(c);
					}
			}
			valueToConvert=stringBuilder.ToString();
			return valueToConvert;
		}
		#endregion

		#region . . . . . Private methods . . . . .
		/// <summary>
		/// Tests one character at a time by catching the parse exception, using NumberStyles.Any
		/// and the current culture.
		/// </summary>
		private static bool IsNumeric(string s)
		{
			try 
			{
				double.Parse(s, System.Globalization.NumberStyles.Any); 
				return true; 
			} 
			catch 
			{
				return false ; 
			} 
		}
		#endregion

	}
}
