/*
 * Event data that carries the one map object element an event refers to.
 */
using System;

namespace ixneVio.ClassLib.Maps
{
	public class ElementEventArgs:EventArgs
	{
		public MapObjectElement Element;
		public ElementEventArgs(MapObjectElement e)
		{
			Element = e;
		}
	}
}
