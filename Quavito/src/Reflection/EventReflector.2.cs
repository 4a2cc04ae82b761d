using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Summary description for EventReflector.
	/// </summary>
	public class EventReflector : Reflector
	{
		private readonly EventInfo _event;

		public EventReflector(EventInfo eventInfo)
		{
			_event = eventInfo;
		}

		public override Attribute[] GetAttributes(Type attributeType) {
			ArrayList list = new ArrayList();
			// Only attributes declared directly on the event are returned.
			foreach(Attribute attrib in _event.GetCustomAttributes(attributeType, false)) {
				list.Add(attrib);
			}
			return (Attribute[])list.ToArray(attributeType);
		}

		public override Attribute[] GetAttributes() {
			return ConvertArray(_event.GetCustomAttributes(false));
		}

		public string GetName() {
			return _event.Name;
		}
		
		/// <summary>
		/// Provides a reference to the meta data for this event.
		/// </summary>
		public EventInfo Event {
			get { return _event; }
		}
	}
}
