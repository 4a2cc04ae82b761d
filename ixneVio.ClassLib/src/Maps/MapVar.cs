/*
 * Holds one named string variable that XPath expressions evaluated under a MappingContext can
 * read. Assigned values are reduced to strings first, and evaluating the variable before any value
 * is stored yields an empty string.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace ixneVio.ClassLib.Maps
{
	public class MapVar : IXsltContextVariable
	{
		public MapVar(string name)
		{
			_Name = name;
			_Value = null;
		}
		string _Name;
		string _Value;
		public string Value
		{
			get 
			{
				return _Value; 
			}
			set
			{
				// A node-set keeps only its first node's text, and an empty node-set stores null.
				_Value = MappingContext.GetStringOf(value);
			}
		}
		#region IXsltContextVariable Members

		public bool IsLocal
		{
			get
			{
				return true;
			}
		}

		public XPathResultType VariableType
		{
			get
			{
				return XPathResultType.String;
			}
		}

		public bool IsParam
		{
			get
			{
				return false;
			}
		}

		public object Evaluate(XsltContext xsltContext)
		{
			if (_Value == null)
				return string.Empty;
			else
				return _Value; 
		}

		#endregion
	}
}
