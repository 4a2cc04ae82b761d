/*
 * Fires once the configured schedule's next time has passed. StartListen copies NextTime, HasEvent
 * compares it with the clock, and GetEvent moves the configuration's NextTime forward in a write
 * transaction before it returns an event.
 */
using System;

using ixneVio.Api;
using Quavito.Eva.Core;
using handy = ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Listener for Schedule Events
	/// </summary>
	public class ScheduleListener : IActiveEventListener
	{
		// object variables
	
		private ixneVio.Data.ScheduleEvent _listenerConfig;
		
		private DateTime _nextTime;

		public ScheduleListener(ixneVio.Data.ScheduleEvent listenerConfig)
		{
			_listenerConfig = listenerConfig;
		}

		#region IActiveEventListener member

		public void StartListen()
		{
			_nextTime = _listenerConfig.NextTime;
		}

		public void EndListen()
		{
		}
			
		public bool HasEvent()
		{
			////////////////////////
			// calculate NextEvent//
			////////////////////////
	
			if (_nextTime > DateTime.MinValue)
			{
				if (DateTime.Now > _nextTime)
				{
					return true;
				}				
			}

			return false;
		}

		public bool ValidateEvent()
		{
			// ScheduleEvent are purely timebased, there cannot be a validation

			return true;
		}
		
		public IListenerEvent GetEvent()
		{
			
			using (ITransaction txn = _listenerConfig.Application.WriteTransaction())
			{
				_listenerConfig.UpdateNextTime();
				_nextTime = _listenerConfig.NextTime;

                // If UpdateNextTime leaves a past time, NextTime is set to one second ago and
                // computed again; a second past result throws before Commit.
                if (_nextTime < DateTime.Now) // NextTime was not updated
                {
                    _listenerConfig.NextTime = DateTime.Now.AddSeconds(-1);
                    _listenerConfig.UpdateNextTime();
                    _nextTime = _listenerConfig.NextTime;

                    if (_nextTime < DateTime.Now)
                        throw new Exception("Cannot Update ScheduleEvent NextTime");
                }

				txn.Commit();
            }

			// The event carries the newly computed next time, not the time that triggered it.
			ScheduleListenerEvent sle = new ScheduleListenerEvent(_nextTime);

			return sle;
		}

		public ixneVio.Data.IEventListener ListenerConfig
		{
			get
			{
				return _listenerConfig;
			}
		}

		#endregion
	}
}
