/*
 * Makes mapping variables readable from XPath, so that a where expression can test a variable's
 * current value by name through the MappingContext.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Eva;
using ixneVio.Api;
using ixneVio.Data;


namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	#region XVar
	/// <summary>
	/// retieves a mappingvariables value -NOTE: only use this function in a where expression to test varialbe values.
	/// </summary>
	public class XVar: IXsltContextFunction
	{
		//------------------------------------------------------<<ArgTypes>>
		public	XPathResultType[] ArgTypes
		{
			get
			{
				XPathResultType[] types = new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		//------------------------------------------------------<<ReturnType>>
		public	XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}
		//------------------------------------------------------<<Minargs>>
		public	int Minargs
		{
			get
			{
				return 1;
			}
		}
		//------------------------------------------------------<<Maxargs>>
		public	int Maxargs
		{
			get
			{
				return 1;
			}
		}
		//------------------------------------------------------<<invoke>>
		public	object Invoke(XsltContext xsltContext,object[] args,XPathNavigator docContext)
		{
			// Looks up the variable named by the argument via SaveGetVar and returns its Value. An
			// empty name or an unknown variable yields null, so a comparison against it in a where
			// expression does not match.
			string str = MappingContext.GetStringOf( args[0]);
			if( str==null || str==string.Empty)  return null;
			MappingContext ctx = xsltContext as MappingContext;	
			MapVar var = ctx.SaveGetVar(str);
			if( var!=null ) return var.Value;
			return null;
		}
	}
	#endregion

}
