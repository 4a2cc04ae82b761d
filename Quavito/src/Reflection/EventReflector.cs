using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	public class EventReflector: Reflector
	{
		private readonly EventInfo _event;

		public EventReflector( EventInfo eventInfo )
		{
			// The event is stored as given and may be null, as when GetEvent finds no match, so
			// any later call then fails.
			this._event = eventInfo;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// Inheritance is off, so only attributes declared on this event declaration are
			// returned.
			foreach( object o in this._event.GetCustomAttributes( attributeType, false ) )
			{
				array.Add( o );
			}

			return (Attribute[])array.ToArray( attributeType );
		}
		/// <summary>
		/// Gets all the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes(  )
		{
			return this.ConvertArray( _event.GetCustomAttributes( false  ) );
		}
		/// <summary>
		/// Gets the name of the Event.
		/// </summary>
		/// <returns>The name of the event.</returns>
		public String GetName()
		{
			// Throws NullReferenceException when the wrapped event is null.
			return this._event.Name;
		}
		public EventInfo Event
		{
			get
			{
				return this._event;
			}
		}
	}
}
