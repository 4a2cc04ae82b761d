/*
 * String helper functions that mapping XPath expressions can call. They translate values through
 * paired lists, trim whitespace, cut to a fixed length and convert to upper case. Each reads its
 * arguments through MappingContext.GetStringOf and uses nothing else from the context.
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
	#region Funktionen, welche Strings manipulieren.
	/// <summary>
	/// Translation/mapping of value f to t
	/// </summary>
	public class TranslateFunction: IXsltContextFunction
	{
		#region XSLT FUNCTION METHODEN
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[4];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				types[2] = XPathResultType.String;
				types[3] = XPathResultType.String;
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.String;
			}
		}
		public int Minargs
		{
			get
			{
				return 3;
			}
		}
		public int Maxargs
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Compares val exactly (case-sensitive) with each ';'-separated entry of from and returns
		/// the entry at the same index in to. Example: val "B", from "A;B;C", to "1;2" gives index
		/// 1 and returns "2". Val "C" gives index 2, which to lacks, so the default is returned.
		/// Without a fourth argument the default is null.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string val  = MappingContext.GetStringOf( args[0]); // the value to test
			string from = MappingContext.GetStringOf( args[1]); // the 'from' list
			string to   = MappingContext.GetStringOf( args[2]); // the 'to' list
			string dflt  = args.Length>3 ? MappingContext.GetStringOf( args[3]) : null; // the default value

			string[] fromArray = from.Split(';');
			for(int x=0; x< fromArray.Length; x++)
			{
				// Only the first matching position counts, so a later duplicate in from is never
				// reached. Empty entries also match, so an empty val matches the middle entry of
				// "A;;C".
				if( fromArray[x]==val )
				{
					string[] toArray = to.Split(';');
					if(x>=toArray.Length) break; // fall through to return default.
					return toArray[x];
				}
			}
			return dflt;
		}
		#endregion //XSLT FUNCTION METHODEN
	}
	public class Trim: IXsltContextFunction
	{
		#region XSLT FUNCTION METHODEN
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}
		public int Minargs
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Null or empty input returns null. Otherwise the optional second argument picks the side:
		/// "l" trims leading whitespace and "r" trims trailing whitespace. "b", any other value or
		/// no argument trims both ends.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string val = MappingContext.GetStringOf(args[0]);
			string lrb = null;
			if( val==null || val==string.Empty) return null;

			if( args.Length>1 ) lrb = MappingContext.GetStringOf( args[1]);

			switch(lrb)
			{
				case "l" :
					// Given an empty char array, TrimStart and TrimEnd remove whitespace, the same
					// set that Trim removes.
					return val.TrimStart(new char [] {});
				case "r":
					return val.TrimEnd(new char [] {});
				case "b":
					return val.Trim();
				default:
					return val.Trim();
			}
		}
		#endregion //XSLT FUNCTION METHODEN
	}
	public class FixString: IXsltContextFunction
	{
		#region XSLT FUNCTION METHODEN
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
			}
		}
		public int Minargs
		{
			get
			{
				return 2;
			}
		}
		public int Maxargs
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Cuts a string to at most len characters, keeping the right end unless the third argument
		/// is "l". Example: "ABCDEF" with 3 gives "DEF", and with 3 and "l" gives "ABC". "AB" with
		/// 3 is returned unchanged.
		/// </summary>
		public object Invoke( XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string val = MappingContext.GetStringOf(args[0]);
			if (args.Length<2)  throw new Exception("Not enough parameters, MappingFunction: 'FixString()' ");
			string lenStr = MappingContext.GetStringOf( args[1]);
			string lrb = "r";
			int len = 0;

			// Each of these returns null rather than the input: an empty value, an empty length, a
			// length that does not parse as an integer, a zero length, or an explicitly empty
			// third argument.
			if( val==null || val==string.Empty || lenStr ==null  || lenStr ==string.Empty) return null;

			try
			{
				len = Convert.ToInt32(lenStr);
			}
			catch
			{
				return null;
			}

			if( len==0) return null;

			if( args.Length>2 ) lrb = MappingContext.GetStringOf( args[2]);
			if( lrb ==null || lrb ==string.Empty ) return null;

			if (val.Length <= len) 
			{
				return val;
			}

			switch(lrb)
			{
				case "l" :
					return val.Substring(0,len);
				default:
					return val.Substring(val.Length-len,len);
			}
		}
		#endregion //XSLT FUNCTION METHODEN
	}
	public class Ucase: IXsltContextFunction
	{
		//------------------------------------------------------<<ArgTypes>>
		public	XPathResultType[] ArgTypes{
			get{
				XPathResultType[] types=new XPathResultType[2];
				types[0] = XPathResultType.String;
				types[1] = XPathResultType.String;
				return types;
			}
		}
		//------------------------------------------------------<<ReturnType>>
		public	XPathResultType ReturnType{
			get{
				return XPathResultType.Any;
			}
		}
		//------------------------------------------------------<<Minargs>>
		public	int Minargs{
			get{
				return 1;
			}
		}
		//------------------------------------------------------<<Maxargs>>
		public	int Maxargs{
			get{
				return 1;
			}
		}

		//------------------------------------------------------<<invoke>>
		public	object Invoke(XsltContext xsltContext,object[] args,XPathNavigator docContext){
			// Null or empty input yields an empty string, not null. ToUpper uses the current
			// culture.
			string str=MappingContext.GetStringOf(args[0]);
			if( str==null || str.Length==0 )
				return string.Empty;

			return str.ToUpper();
		}
	}
	#endregion
}
