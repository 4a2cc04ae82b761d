using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Goma;
using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;


namespace ixneVio.ClassLib.Maps
{
	[Serializable,LazySerializeAttribute]
	public class MapSelector
	{		

		#region Datamembers
		[LazyReadAlternative("Selection")] private string _Query = string.Empty;
		public string Query 
		{
			get {return _Query;}
			set {_Query = value;}
		}

		/// <summary>CompiledQuery is the compiled XPath query (no property)</summary>
		[NonSerialized] private XPathExpression _CompiledQuery;
	
		/// <summary>user data</summary>
		[NonSerialized,UnSaved] public object Tag;

		#endregion

		#region Miscellaneous Routines
		/// <summary>
		/// Clear the ExpressionCache for later re-sort etc.
		/// </summary>
		public void ClearExpressionCache() 
		{
			this._CompiledQuery = null;
		}

		/// <summary>
		/// GetCompiledQuery is the compile wrapper. It caches the compiled result unless the query contains a variable.
		/// </summary>
		/// <param name="xn">The XPathNavigator to use for Compiling if needed.</param>
		/// <param name="ctx">Related Context for XSLT functions</param>
		public XPathExpression GetCompiledQuery(XPathNavigator xn,XsltContext ctx) 
		{
			if (this._CompiledQuery==null)
			{
				XPathExpression xexpr = xn.Compile(this._Query);
				// The context must be an XmlNamespaceManager-based XsltContext, otherwise the cast
				// throws; the context supplies the custom functions and variables.
				xexpr.SetContext(ctx);
				if ( Query.IndexOf('$') != -1) // check for variable in query 
				{	
					// don't save compiled query
					return xexpr;
				}
				_CompiledQuery=xexpr;
			}
			return _CompiledQuery;
		}
		#endregion



	}
}
