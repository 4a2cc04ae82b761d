using System;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Date arithmetic behind AddDatesTimes: adds days, months or years to a date.
	/// </summary>
	public class DateTimeAdd
	{
		public DateTime AddDaysToDate(DateTime date, double days)
		{
			return date.AddDays(days);
		}

		public DateTime AddMonthsToDate(DateTime date, int months)
		{
			return date.AddMonths(months);
		}

		public DateTime AddYearsToDate(DateTime date, int years)
		{
			return date.AddYears(years);
		}
	}
}
