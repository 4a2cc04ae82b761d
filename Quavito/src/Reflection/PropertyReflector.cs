using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	public class PropertyReflector: Reflector
	{
		private readonly PropertyInfo _property;

		public PropertyReflector( PropertyInfo propertyInfo )
		{
			this._property = propertyInfo;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// Inheritance is off, so attributes on an overridden base property are not included.
			foreach( object o in this._property.GetCustomAttributes( attributeType, false ) )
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
			return this.ConvertArray( _property.GetCustomAttributes( false  ) );
		}	
		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		public string GetName()
		{
			return this._property.Name;
		}
		public bool IsAbstract
		{
			get
			{
				// A property with neither accessor counts as abstract by default.
				bool isAbstract = true;

				if( this._property.CanRead )
				{
					// Passing true finds non-public accessors too, so a private getter still
					// decides the result. Only the getter is checked when one exists.
					isAbstract = this._property.GetGetMethod( true ).IsAbstract;
				}
				else if( this._property.CanWrite )
				{
					isAbstract = this._property.GetSetMethod( true ).IsAbstract;
				}

				return isAbstract;
			}
		}
		public PropertyInfo Property
		{
			get
			{
				return this._property;
			}
		}
	}
}
