using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	public class FieldReflector: Reflector
	{
		private readonly FieldInfo _field;

		public FieldReflector( FieldInfo fieldInfo )
		{
			this._field = fieldInfo;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// Inheritance is off, so attributes declared only on a base field's declaration are
			// not seen.
			foreach( object o in this._field.GetCustomAttributes( attributeType, false ) )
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
			return this.ConvertArray( _field.GetCustomAttributes( false  ) );
		}
		public string GetName()
		{
			// Name is the declared field name as it appears in metadata.
			return this._field.Name;	
		}
		public FieldInfo Field
		{
			get
			{
				return this._field;
			}
		}
	}
}
