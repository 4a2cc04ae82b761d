/*
 * Groups what is needed to route one event: the router, the event's type and its arguments, all
 * set by the constructor.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Runtime.Remoting;


using Quavito.Eva;
using Quavito.Eva.Core;

using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	public class EventRouteInfo
	{
		// from EventRouterInbox
		public Type EventType;
		public EventArgs Args;
		// from factory
		public EventRouter Router;

		public EventRouteInfo(EventRouter router, Type t, EventArgs e)
		{
			Router =  router;
			Args = e;
			EventType = t;
		}

	}
}
