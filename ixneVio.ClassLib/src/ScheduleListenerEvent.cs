/*
 * Holds the plan time that ScheduleListener.GetEvent stamps on each event.
 */
using System;

using ixneVio.Api;

namespace ixneVio.ClassLib
{
	public class ScheduleListenerEvent : IListenerEvent
	{
		private DateTime _planTime;

		public ScheduleListenerEvent(DateTime planTime)
		{
			_planTime = planTime;
		}

		public DateTime PlanTime
		{
			get
			{
				return _planTime;
			}
		}
	}
}
