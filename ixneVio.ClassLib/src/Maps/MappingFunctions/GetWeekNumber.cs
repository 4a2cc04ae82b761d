/*
 * Returns the calendar week of a date as text, using the calendar, week rule and first weekday of
 * the current culture.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Globalization;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GetWeekNumber.
	/// </summary>
	public class GetWeekNumber : IXsltContextFunction
	{
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String}; }
		}

		public XPathResultType ReturnType
		{
			get { return XPathResultType.Any; }
		}

		public int Minargs
		{
			get { return 1; }
		}

		public int Maxargs
		{
			get { return 1; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			DateTime dDatum = DateTime.MinValue;	
			string dateString = MappingContext.GetStringOf(args[0]);
			
			if(dateString == null || dateString.Length == 0)
				return string.Empty;
				
			// The string is parsed with the current culture's date format, so the same text can
			// give different dates under different cultures.
			dDatum = System.Convert.ToDateTime(dateString);
			
			int kw = 0;
			kw = CalculateWeekNumber(dDatum);
			if(kw == 0)
				throw new Exception(" Could not calculate Number of week. ");
			else
				return( System.Xml.XmlConvert.ToString(kw) );

		}
		
		private int CalculateWeekNumber(DateTime d){
			Calendar c = CultureInfo.CurrentCulture.Calendar;
			int illogicalWeek = c.GetWeekOfYear ( d.Date, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule , CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
		    
			// Example: if the date counts as week 53 and the date seven days later is week 2, the
			// date lies in the week the next year numbers 1, so 1 is returned. Otherwise 53 stays.
			if( illogicalWeek > 52 )// logical week number is 1
			{
				d = d.AddDays( 7 );
				int logicalWeek = c.GetWeekOfYear( d, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule , CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
				if( logicalWeek == 2 )
					illogicalWeek = 1;
			}
			return illogicalWeek;
		}
		#endregion
	}
}
