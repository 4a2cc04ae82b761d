/*
 * Provides built-in XPath extension functions that MappingContext hands out by name during a
 * mapping transformation. Each class reports its argument counts and types to the XPath engine,
 * and its Invoke reduces the raw arguments to strings or dates through MappingContext's static
 * converters before computing the result. The functions cover the current timestamp, date
 * arithmetic, raising error issues on the mapping, per-character numeric checks, a mod-10 check
 * digit, date comparison and EDIFACT date parsing. AddErrorIssue is the one that needs the context
 * to be a MappingContext, because it records its issue there.
 */
using System;
using System.Data.SqlClient;
using System.Resources;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	//
	// ActualDateTime()
	//
	public class ActualDateTime : IXsltContextFunction
	{
		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 0;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// The current local time is formatted through TypeConversion with the pattern
		/// yyyyMMddHHmmss, so the result is always 14 digits.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			string s = null;
			DateTime dt = DateTime.Now;

			s = TypeConversion.Convert(dt, typeof(string), "yyyyMMddHHmmss") as string;
			return s;
		}
	}

	// AddDatesTimes(date, amount[, d|m|y])
	public class AddDatesTimes : IXsltContextFunction
	{	
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 2;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 3;
			}
		}
		/// <summary>
		/// The date is parsed with Convert.ToDateTime under the current culture. The amount is
		/// parsed as a double, so days may be fractional, while months and years are rounded by
		/// Convert.ToInt32, which rounds 2.5 to 2.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			DateTime initDT		= DateTime.MinValue;
			DateTime curDT		= Convert.ToDateTime(MappingContext.GetStringOf(args[0]));
			double addInt		= Convert.ToDouble(MappingContext.GetStringOf(args[1]));
			string dateOption	= null;

			DateTimeAdd dta		= new DateTimeAdd();
			
			if (args.Length > 2)
				dateOption = MappingContext.GetStringOf(args[2]);

			// A missing option means days; any option other than d, m or y leaves initDT at
			// DateTime.MinValue, and that date's short string is returned.
			if ((dateOption == null)||(dateOption == "d"))
			{
				initDT = dta.AddDaysToDate(curDT, addInt);
			}
			else if (dateOption == "m")
			{
				initDT = dta.AddMonthsToDate(curDT, Convert.ToInt32(addInt));
			}
			else if (dateOption == "y")
			{
				initDT = dta.AddYearsToDate(curDT, Convert.ToInt32(addInt));
			}
			// The result is a culture-dependent short date without time, so a time of day in the
			// input is not carried into the output.
			return initDT.ToShortDateString();

		}
	}

	// AddErrorIssue(issueText[, issueObject])
	public class AddErrorIssue : IXsltContextFunction
	{
		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[1];
				x[0] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// The optional second argument is a key into RefVariables, and a key with no entry
		/// attaches null. The issue is always recorded at Error level and the call returns true.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			MappingContext ctx = (xsltContext as MappingContext);
			string issueText = MappingContext.GetStringOf(args[0]);
			Object resolveObject = null;
			if (args.Length > 1)
				resolveObject = ctx.RefVariables[MappingContext.GetStringOf(args[1])];
			ctx.AddIssue(IssueLevel.Error, issueText, resolveObject);
			return true;
		}
	}
	
	//
	// CheckNumeric(value)
	// check if the value passed is numeric: will throw an exception if it's not
	//
	public class CheckNumeric : IXsltContextFunction
	{
		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Each character is parsed on its own, so the result equals the input when every character
		/// passes. The first failing character throws, naming the whole value. Null or empty input
		/// gives an empty string.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			string s = MappingContext.GetStringOf(args[0]);
			StringBuilder sb = new StringBuilder();
			
			if (s == null || s == string.Empty) 
				return string.Empty;

			foreach (char c in s)
			{
				if (IsNumeric(c.ToString(), s) == true)
					sb.Append(c);
			}
            return sb.ToString();
			
		}

		/// <summary>
		/// StringIsNumeric 
		/// judges the c is not number generate exection
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		static private bool IsNumeric(string c,string s)
		{
			try
			{
				double value = double.Parse(c, System.Globalization.NumberStyles.Any);
				return true;
			}
			catch
			{
				throw new Exception( c + " is not a numeric Value in " + s + ".");
			}
			
		}
	}
	
	//CheckSumM10((string)curNode);
	public class CheckSumM10 : IXsltContextFunction
	{
		public CheckSumM10()
		{
		}

		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// Null or empty input gives null.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			string modulo = null;
			string s = MappingContext.GetStringOf(args[0]);

			if (s == null || s == string.Empty) 
				return null;

			modulo = Modulo10(s);
			return modulo;
		}
          
		/// <summary>
		/// Lengths 8, 13 and 18 already carry a check digit, which is dropped before recomputing
		/// it; lengths 7, 12 and 17 are taken as the body alone, and any other length yields null.
		/// A non-digit character makes Convert.ToInt32 throw.
		/// </summary>
		private string Modulo10(string sEan)
		{
			int iHalten, iSumme;
			int iEanLaenge = sEan.Length;

			switch (iEanLaenge)
			{
				case 8:
				case 13:
				case 18:
					sEan = sEan.Substring(0, sEan.Length - 1);
					break;
				case 7:
				case 12:
				case 17:
					break;
				default:
					return null;
			}

			switch (iEanLaenge)
			{
				case 8:
				case 13:
				case 18:
				case 7:
				case 12:
				case 17:
					// The starting weight is chosen from the body's length parity so that the
					// rightmost body digit always gets weight 3.
					iHalten = (sEan.Length % 2 == 0) ? 1 : 3;
					iSumme = 0;
					foreach (char b in sEan)
					{
						// Weights alternate 3,1,3,... from the right, e.g. body 400638133393 sums
						// to 89, so the check digit is 1.
						iSumme = iSumme + Convert.ToInt32(b.ToString()) * iHalten;
						if (iHalten == 1) iHalten = 3; else iHalten = 1;
					}
					// The outer modulo maps a sum that is already a multiple of 10 to check digit
					// 0, e.g. a sum of 90 gives (10 - 0) % 10 = 0.
					iSumme = (10 - (iSumme % 10))%10;
					return iSumme.ToString();
				default:
					return null;
			}
		}
	}

	//
	// CompareDateTime(a,b)
	// compare a dateTime vs another: will retrieve 0 if both date and time is the same
	//
	public class CompareDateTime : IXsltContextFunction
	{
		public CompareDateTime()
		{
		}
		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Number;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 2;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 2;
			}
		}
		/// <summary>
		/// Returns a negative number, zero or a positive number. Empty or unparsable arguments
		/// become DateTime(0), so two such arguments compare as equal.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			DateTime dat1 = MappingContext.GetDateTimeOf(args[0]);
			DateTime dat2 = MappingContext.GetDateTimeOf(args[1]);
			return DateTime.Compare(dat1, dat2);
		}
	}

	// 
	// ConvertEdifactDate(value[,format])
	// format can be 102 to convert only the date (8 digits yyyyMMdd to DateTime)
	// or 203 to convert date when formatted yyyyMMddHHmm
	// or 204 to convert date when formatted yyyyMMddHHmmss
	// or without format: match when formatted either yyyyMMdd or yyyyMMddHHmmss
	//
	public class ConvertEdifactDate : IXsltContextFunction
	{
		public XPathResultType[] ArgTypes          // [de]
		{
			get 
			{
				XPathResultType[] x = new XPathResultType[2];
				x[0] = XPathResultType.String;
				x[1] = XPathResultType.String;
				return x;
			}
		}
		public XPathResultType ReturnType        // [de]
		{ 
			get
			{
				return XPathResultType.Any;
			}
		} // [de]
		
		public int Minargs  // [de]
		{
			get
			{
				return 1;
			}
		}
		public int Maxargs  // [de]
		{
			get
			{
				return 2;
			}
		}
		/// <summary>
		/// Empty input gives an empty string. A format code other than 102, 203 or 204 leaves tgtdt
		/// at DateTime.MinValue, and that value is serialized. Text that does not match the chosen
		/// pattern makes XmlConvert.ToDateTime throw a FormatException.
		/// </summary>
		public object Invoke(XsltContext xsltContext, object[] args,XPathNavigator docContext) //[de]
		{
			DateTime tgtdt = System.DateTime.MinValue;
			///are already xml values so just an XMLNode to string convert needed..
			///
			string s1 = MappingContext.GetStringOf(args[0]);
			if (s1 == null || s1.Length == 0) 
				return string.Empty;
			
			if (args.Length > 1) 
			{
				string fmt = MappingContext.GetStringOf(args[1]);
				if (fmt == "102") 
				{
					tgtdt = XmlConvert.ToDateTime(s1, "yyyyMMdd");
				}
				else if (fmt=="203") 
				{
					tgtdt = XmlConvert.ToDateTime(s1, "yyyyMMddHHmm");
				}	
				else if (fmt=="204") 
				{
					tgtdt = XmlConvert.ToDateTime(s1, "yyyyMMddHHmmss");
				}
			}
			else
			{
				tgtdt = XmlConvert.ToDateTime(s1, new string[] { "yyyyMMdd", "yyyyMMddHHmmss" } );
			}
			// The parsed value is returned as XML date-time text, not as a DateTime object.
			return XmlConvert.ToString(tgtdt);
		}
	}
}
