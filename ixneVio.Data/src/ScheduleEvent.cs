using System;

using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma.Attributes;

using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// Auto-generated ixneVio data implementation class.
	/// </summary>
	[ManagedClass(Application=typeof(Application))]
	[Table("ScheduleEvent", typeof(ScheduleEvent))]
	[PersistentClass("ScheduleEvent", typeof(Quavito.Goma.InstanceTable))]
	[Resource("SingleName", ResourceType.String, "ScheduleEventSingleCaption")]
	[Resource("SingleIcon", ResourceType.Image, "ScheduleEventSingleIcon")]
	[Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=Name")]
	public class ScheduleEvent : IEventListener
	{
		#region Field
		[DataField]
		private IData _data;
		
		/// <summary>
		/// Attribute marked field.
		/// This is the instance's primary key.
		/// </summary>
		[ManagedField]
		[Column("Oid", Oid=true, Mandatory=true)]
		[PersistentField("Oid")]
		public System.Guid		Oid
		{
			get {
				System.Guid value =(System.Guid)_data["Oid"];
				return value;
			}
			set { _data["Oid"]=value; }
		}
		/// <summary>
		/// In order to help facilitate an implicit context.
		/// </summary>
		public Application Application {
			get { return (Application)_data.Application; }
		}
		/// <summary>
		/// Attribute marked field.
		/// The schedule times held by this event as parts.
		/// </summary>
		[ManagedField]
		[PersistentField("Times")]
		[Relationship(typeof(ixneVio.Data.ScheduleTime), Container = true, Relation=true, PairField="ScheduleEvent")]
		[Relation("ScheduleTimeTimesScheduleEventScheduleEvent", typeof(ixneVio.Data.ScheduleTime), Aggregation = true)]
		public Quavito.Collections.IReadSet		Times
		{
			get {
				Quavito.Collections.IReadSet value =(Quavito.Collections.IReadSet)_data["Times"];
				return value;
			}
		}
		#endregion

		#region Field Enum
		public class Fields {
			public const string Oid="Oid";
			public const string Times="Times";
			public const string NextTime="NextTime";
			public const string CoreEventListener="CoreEventListener";
			public const string Name="Name";
			public const string Active="Active";
		}
		#endregion

		#region Anchor Methods
		[ManagedMethod(Quavito.Eva.MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}
		[ManagedMethod(Quavito.Eva.MethodType.Create, Property="Times")]
		public ixneVio.Data.ScheduleTime CreateTime()
		{
			// The time is created as a part owned by this event and then added to Times, so both
			// steps are needed for it to show in the set.
			ixneVio.Data.ScheduleTime instance = (ixneVio.Data.ScheduleTime)_data.Application.CreatePart(typeof(ScheduleTime), this);
			_data.Relations["Times"].Add(instance);
			return instance;
		}
		#endregion

		#region Fields
		/// <summary>
		/// Attribute marked field.
		/// Attempts to cache or precalculate the time of event execution by storing next execution date/time in a field.
		/// </summary>
		/// <example>
		/// &lt;field ref="NextTime"
		/// 	caption="NextTimeCaption"
		/// 	hover="NextTimeHover"
		/// 	context="Default(3)"
		/// 	/&gt;
		/// </example>
		[ManagedField]
		[PersistentField("NextTime")]
		[Formatter(typeof(Quavito.Eva.Core.Formatters.DateTimeFormatter), "DisplayFormatString=g")]
		[Column("NextTime")]
		[VisibilityContext("Default", 3)]
		public DateTime NextTime
		{
			// Unboxing throws when NextTime has been cleared to null by OnTimesModified or
			// UpdateNextTime.
			get{ return (DateTime)_data["NextTime"]; }
			set
			{
				_data["NextTime"] = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Attribute marked method.
		/// This method resets the last changed time of parent event listener.
		/// </summary>
		[ManagedMethod(MethodType.OnCommit)]
		public void OnCommit()
		{
			// Throws if no CoreEventListener is linked.
			CoreEventListener.LastChanged = DateTime.Now;
		}
		#endregion
		/// <summary>
		/// Calculates the next time execution date and time of execution. IsException and Active is checked as needed.
		/// </summary>
		/// <returns>Next time of execution.</returns>
		public DateTime CalculateNextTime()
		{
			// if the schedule event is inactive, no next execution date is necessary.
			if(!Active)
				return DateTime.MinValue;

			// exec_time is the next date to attempt to check as a candidate next execution date
			// dt_max is the absolute last possible date
			DateTime exec_time = DateTime.Now;
			// strip off seconds
			exec_time = exec_time.Subtract(TimeSpan.FromSeconds(exec_time.Second));
			// exec_time is now rounded down to the last minute
			exec_time = exec_time.AddMinutes(1);
			// The search window is 400 days from the next whole minute; no execution beyond it is
			// ever found.
			DateTime dt_max = exec_time.AddDays(400);

			// get the next-execution time and day
			exec_time = CalcNextExecutionDate(exec_time, dt_max);			

			// while exec_time has not hit the maximum calc date
			while(exec_time < dt_max)
			{
				// if this time is not an exception
				if(!IsException(exec_time))
				{
					// we have found our next execution date
					return exec_time;
				} 
				else 
				{	// this is an exception
					// check for another calculated time after this one
					exec_time = CalcNextExecutionDate(exec_time.AddMinutes(1), dt_max);	// start on the next minute
				}

			}
			return DateTime.MinValue;	// date calculation has failed by surpassing dt_max
		}

		/// <summary>
		/// Calculates the earliest time of execution given a start date/time and a maximum.
		/// </summary>
		/// <param name="dt_startfrom">Start time, inclusive.</param>
		/// <param name="dt_max">Maximum time allowed for an execution; exclusive.</param>
		/// <returns>Time of first execution found.</returns>
		private DateTime CalcNextExecutionDate(DateTime dt_startfrom, DateTime dt_max)
		{
			// Starting at dt_max means "none found" is reported as dt_max, which the caller's loop
			// treats as the end.
			DateTime dt_called = dt_max;

			// get the next-execution time and day
			foreach (ScheduleTime st in Times)
			{
				// ignore exceptions
				if(st.IsException)
					continue;

				// Only the earliest non-exception candidate across all times is kept; with an
				// empty Times set the result is dt_max.
				DateTime calculated_time = st.CalcNext(
					dt_startfrom,	// start from
					dt_max);		// absolute last possible
				// if a time is found
				if(calculated_time < dt_called)
					dt_called = calculated_time;
			}
			return dt_called;
		}

		/// <summary>
		/// Determines if the given date is designated as an exception.
		/// </summary>
		/// <param name="dt">Date to test.</param>
		/// <returns>True is yes; false otherwise.</returns>
		private bool IsException(DateTime dt)
		{
			// Exception times are tested alone; a minute matched by any one of them is skipped.
			foreach (ScheduleTime st in Times)
			{
				if(!st.IsException)
					continue;
				if(st.Match(dt))
					return true;
			}
			return false;
		}

		#region Events
		/// <event ref="ScheduleEvent.OnTimesModified" />
		public void OnTimesModified()
		{        
			// Clearing rather than recalculating leaves NextTime unset until UpdateNextTime runs,
			// so the getter throws meanwhile.
			this._data["NextTime"] = null;
		}
		#endregion
		/// <summary>
		/// Updates next execution data
		/// </summary>
		public void UpdateNextTime()
		{
			// next-execution time
			DateTime dt_nx = CalculateNextTime();

			// if there is no next-execution
			if(dt_nx == DateTime.MinValue)
			{
				// No time within the window, or an inactive event, stores null instead of
				// DateTime.MinValue.
				_data["NextTime"] = null;
				return;
			}
			NextTime = dt_nx;
		}

		#region Fields
		/// <example>
		/// &lt;field ref="CoreEventListener"
		/// 	caption="CoreEventListenerCaption"
		/// 	hover="CoreEventListenerHover"
		/// 	/&gt;
		/// </example>
		[ManagedField]
		[PersistentField("CoreEventListener")]
		[Column("CoreEventListener_oid")]
		[Relationship(typeof(ixneVio.Data.CoreEventListener), Reference = true)]
		[Reference("ScheduleEventScheduleEventCoreEventListenerCoreEventListener", typeof(ixneVio.Data.CoreEventListener), First = true, Bidirectional = false, Association = true)]
		public ixneVio.Data.CoreEventListener		CoreEventListener
		{
			get {
				ixneVio.Data.CoreEventListener value =(ixneVio.Data.CoreEventListener)_data["CoreEventListener"];
				return value;
			}
			set { _data["CoreEventListener"]=value; }
		}
		/// <example>
		/// &lt;field ref="Name"
		/// 	caption="NameCaption"
		/// 	hover="NameHover"
		/// 	context="Default(2)"
		/// 	/&gt;
		/// </example>
		[ManagedField(ViewedField="Name", ReferenceField="CoreEventListener")]
		[VisibilityContext("Default", 2)]
		public string		Name
		{
			get {
				string value =(string)_data["Name"];
				return value;
			}
			set { _data["Name"]=value; }
		}
		#endregion
		/// <example>
		/// &lt;field ref="Active"
		/// 	caption="ActiveCaption"
		/// 	hover="ActiveHover"
		/// 	context="Default(1)"
		/// 	/&gt;
		/// </example>
		[ManagedField(ViewedField="Active", ReferenceField="CoreEventListener")]
		[VisibilityContext("Default", 1)]
		public bool		Active
		{
			get {
				// Active mirrors the linked CoreEventListener; unboxing throws if the value is
				// null.
				bool value =(bool)_data["Active"];
				return value;
			}
			set { _data["Active"]=value; }
		}
	}
}
