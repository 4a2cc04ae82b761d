/*
 * Stores one schedule time pattern as a persistent part of an owning ScheduleEvent and works out
 * when that pattern fires. Month, day of month, weekday, hour and minute are each either a
 * wildcard or a required value. Match tests a DateTime against all of these fields, while CalcNext
 * searches forward for a matching moment. The search moves the candidate field by field from
 * coarsest to finest, clearing the finer parts on each jump, and restarts at the month check after
 * every jump. All values live in the shared IData record, and committing a time runs
 * ScheduleValidator, which refreshes the owning event's next time.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// A commit of this record runs ScheduleValidator, which recomputes the next time of the owning
	/// event.
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	[Quavito.Goma.Attributes.Table("ScheduleTime", typeof(ScheduleTime))]
	[Quavito.Goma.Attributes.PersistentClass("ScheduleTime", typeof(global::Quavito.Goma.InstanceTable))]
	[Validator(typeof(ScheduleValidator), ValidatorType.Commit)]
	public class ScheduleTime
	{
		#region Data

		/// <summary>
		/// Backing record for every property; each accessor indexes it with the same string as its
		/// persistent field name, so a key changed in one place must change in both.
		/// </summary>
		[Quavito.Goma.Attributes.DataField()]
		IData _data;

		/// <summary>
		/// Key names equal to the strings used with _data; Oid is internal while the others are
		/// public.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string ScheduleEvent = "ScheduleEvent";
			public const string IsException = "IsException";
			public const string Month = "Month";
			public const string DayOfMonth = "DayOfMonth";
			public const string DayOfWeek = "DayOfWeek";
			public const string Hour = "Hour";
			public const string Minute = "Minute";
		}

		/// <summary>
		/// Primary identity column (Oid = true), private and reached only through _data.
		/// </summary>
		[ManagedField]
		[Quavito.Goma.Attributes.PersistentField("Oid")]
		[Quavito.Goma.Attributes.Column("Oid", Oid = true, Mandatory = true)]
		Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}
		/// <summary>
		/// There is no setter, so the reference is only read here. The relationship pairs it with
		/// the event's Times field and marks this time as a part of the event.
		/// </summary>
		[Relationship(typeof(ScheduleEvent), Reference = true, Part = true, PairField = "Times")]
		[ManagedField(Mandatory = true)]
		[Quavito.Goma.Attributes.PersistentField("ScheduleEvent")]
		[Quavito.Goma.Attributes.Column("ScheduleEvent_oid", Mandatory = true)]
		[Quavito.Goma.Attributes.Reference("ScheduleTimeTimesScheduleEventScheduleEvent", typeof(ScheduleEvent), Part=true)]
		public ScheduleEvent ScheduleEvent
		{
			get { return (ScheduleEvent)_data["ScheduleEvent"]; }
		}
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}
		[ManagedField]
		[VisibilityContext("Default", 1)]
		[Quavito.Goma.Attributes.PersistentField("IsException")]
		[Quavito.Goma.Attributes.Column("IsException")]
		public bool IsException
		{
			get { return (bool)_data["IsException"]; }
			set { _data["IsException"] = value; }
		}

		/// <summary>
		/// The wildcards are All here, -1 for the int fields and Every for the weekday.
		/// </summary>
		[ManagedField(Default=SchedulerMonth.All)]
		[VisibilityContext("Default", 2)]
		[Quavito.Goma.Attributes.PersistentField("Month")]
		[Quavito.Goma.Attributes.Column("Month")]
		public SchedulerMonth Month
		{
			get { return (SchedulerMonth)_data["Month"]; }
			set { _data["Month"] = value; }
		}

		/// <summary>
		/// Days 1 to 31, or -1 for any day; a value past the end of a given month never matches
		/// that month in Match.
		/// </summary>
		[ManagedField(Default=-1)]
		[VisibilityContext("Default", 3)]
		[Quavito.Goma.Attributes.PersistentField("DayOfMonth")]
		[Quavito.Goma.Attributes.Column("DayOfMonth")]
		[ValueRange(LowerBound = -1, UpperBound = 31)]
		public int DayOfMonth
		{
			get { return (int)_data["DayOfMonth"]; }
			set { _data["DayOfMonth"] = value; }
		}

		/// <summary>
		/// Compared by integer value with System.DayOfWeek, where Sunday is 0 and Saturday 6, so
		/// SchedulerDay values are read in that numbering.
		/// </summary>
		[ManagedField(Default = SchedulerDay.Every)]
		[VisibilityContext("Default", 4)]
		[Quavito.Goma.Attributes.PersistentField("DayOfWeek")]
		[Quavito.Goma.Attributes.Column("DayOfWeek")]
		public SchedulerDay DayOfWeek
		{
			get { return (SchedulerDay)_data["DayOfWeek"]; }
			set { _data["DayOfWeek"] = value; }
		}

		[ManagedField(Default = -1)]
		[VisibilityContext("Default", 5)]
		[Quavito.Goma.Attributes.PersistentField("Hour")]
		[Quavito.Goma.Attributes.Column("Hour")]
		[ValueRange(LowerBound = -1, UpperBound = 23)]
		public int Hour
		{
			get { return (int)_data["Hour"]; }
			set { _data["Hour"] = value; }
		}

		/// <summary>
		/// Unlike the other numeric fields, this defaults to 0 rather than the -1 wildcard, so a
		/// new time fires at the top of the hour unless set to -1.
		/// </summary>
		[ManagedField(Default = 0)]
		[VisibilityContext("Default", 6)]
		[Quavito.Goma.Attributes.PersistentField("Minute")]
		[Quavito.Goma.Attributes.Column("Minute")]
		[ValueRange(LowerBound = -1, UpperBound = 59)]
		public int Minute
		{
			get { return (int)_data["Minute"]; }
			set { _data["Minute"] = value; }
		}

		#endregion

		/// <summary>
		/// Searches forward from from_dt for a moment matching the pattern and stops at max_dt. It
		/// returns from_dt itself when from_dt already matches.
		/// </summary>
		public DateTime CalcNext(DateTime from_dt, DateTime max_dt)
		{
			return CalcNextDateTime(from_dt, max_dt);
		}

		/// <summary>
		/// Passes only if every non-wildcard field equals the matching part of dt, and seconds are
		/// ignored. Example: Hour 9 and Minute 30 with the rest as wildcards match 09:30 on any
		/// day, but not 09:31.
		/// </summary>
		public bool Match(DateTime dt)
		{
			if ((int)Month != (int)SchedulerMonth.All)
			{
				if ((int)Month != dt.Month)
				{
					return false;
				}
			}
			if (DayOfMonth != -1)
			{
				if (DayOfMonth != dt.Day)
				{
					return false;
				}
			}
			if ((int)DayOfWeek != (int)SchedulerDay.Every)
			{
				if ((int)DayOfWeek != (int)dt.DayOfWeek)
				{
					return false;
				}
			}
			if (Hour != -1)
			{
				if (Hour != dt.Hour)
				{
					return false;
				}
			}
			if (Minute != -1)
			{
				if (Minute != dt.Minute)
				{
					return false;
				}
			}
			return true;
		}

		private DateTime CalcNextDateTime(DateTime from_dt, DateTime max_dt)
		{
			// Every Check step only moves the candidate forward, so repeated jumps stop here at
			// max_dt if no match comes first.
			if (from_dt >= max_dt)
				return max_dt;

			// Each step either returns dt unchanged, because the field is a wildcard or already
			// matches, or jumps ahead to where that field matches. After any jump the search
			// restarts at the month check, since a later day or hour can roll into a month or day
			// that no longer fits.
			DateTime next_dt = CheckAddMonth(from_dt);
			if (next_dt != from_dt)
				return CalcNextDateTime(next_dt, max_dt);

			next_dt = CheckAddDayOfMonth(from_dt);
			if (next_dt != from_dt)
				return CalcNextDateTime(next_dt, max_dt);

			next_dt = CheckAddDayOfWeek(from_dt);
			if (next_dt != from_dt)
				return CalcNextDateTime(next_dt, max_dt);

			next_dt = CheckAddHour(from_dt);
			if (next_dt != from_dt)
				return CalcNextDateTime(next_dt, max_dt);

			next_dt = CheckAddMinute(from_dt);
			if (next_dt != from_dt)
				return CalcNextDateTime(next_dt, max_dt);
			// Reached only when all five checks left from_dt unchanged, meaning from_dt matches
			// every field.
			return next_dt;
		}

		private DateTime CheckAddMonth(DateTime dt)
		{
			if ((int)Month != (int)SchedulerMonth.All)
			{
				if ((int)Month != dt.Month)
				{
					// When the current month is already past the target, the target month of the
					// following year is used. Example: Month 3 from month 5 gives the 1st of month
					// 3 next year at 00:00, while from month 1 it gives the 1st of month 3 this
					// year.
					int year = dt.Year;
					if (dt.Month > (int)Month)
						year += 1;

					return new DateTime(year, (int)Month, 1, 0, 0, 0);
				}
			}
			return dt;

		}
		private DateTime CheckAddDayOfMonth(DateTime dt)
		{
			if (DayOfMonth != -1)
			{
				if (DayOfMonth != dt.Day)
				{
					// Both branches subtract the time of day so the result lands at midnight.
					// Example: target 15 from day 10 adds 5 days; from day 20 in a 30-day month it
					// adds 30 - 20 + 15 = 25 days, reaching day 15 of the next month.
					if (dt.Day < DayOfMonth)
						return dt.AddDays(DayOfMonth - dt.Day) - new TimeSpan(dt.Hour, dt.Minute, dt.Second);
					else
						return dt.AddDays(DateTime.DaysInMonth(dt.Year, dt.Month) - dt.Day + DayOfMonth) - new TimeSpan(dt.Hour, dt.Minute, dt.Second); 

				}
			}
			return dt;
		}
		private DateTime CheckAddDayOfWeek(DateTime dt)
		{
			if ((int)DayOfWeek != (int)SchedulerDay.Every)
			{
				if ((int)DayOfWeek != (int)dt.DayOfWeek)
				{
					// Moves by the signed weekday difference and adds a week when that difference
					// is negative, giving 1 to 6 days ahead. Example: target 1 from weekday 3
					// gives -2 + 7 = 5 days, and then the time of day is removed.
					DateTime next_dt = dt.AddDays((int)DayOfWeek - (int)dt.DayOfWeek);
					if ((int)DayOfWeek < (int)dt.DayOfWeek)
					{
						next_dt = next_dt.AddDays(7);
					}
					return next_dt - new TimeSpan(dt.Hour, dt.Minute, dt.Second); 
				}
			}
			return dt;
		}

		private DateTime CheckAddHour(DateTime dt)
		{
			if (Hour != -1)
			{
				if (Hour != dt.Hour)
				{
					// The result is on the hour. Example: target 9 from 14:40 adds 24 - 14 + 9 =
					// 19 hours to reach 09:40 the next day, and removing 40 minutes gives 09:00.
					if (dt.Hour < Hour)
						return dt.AddHours(Hour - dt.Hour) - new TimeSpan(0, dt.Minute, dt.Second);
					else
						return dt.AddHours(24 - dt.Hour + Hour) - new TimeSpan(0, dt.Minute, dt.Second);
				}
			}
			return dt;			
		}

		private DateTime CheckAddMinute(DateTime dt)
		{
			if (Minute != -1)
			{
				if (Minute != dt.Minute)
				{
					// Seconds are kept here. Example: target 15 from minute 45 adds 60 - 45 + 15 =
					// 30 minutes, reaching minute 15 of the next hour.
					if (dt.Minute < Minute)
						return dt.AddMinutes(Minute - dt.Minute);
					else
						return dt.AddMinutes(60 - dt.Minute + Minute);
				}
			}
			return dt;
		}

		public void UpdateEvent()
		{
		}
	}
}
