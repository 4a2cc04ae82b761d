using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Wraps one ConstructorInfo. A null ConstructorInfo is not rejected here and fails on first
	/// use.
	/// </summary>
	public class ConstructorReflector: Reflector
	{
		private readonly ConstructorInfo _constructor;

		public ConstructorReflector( ConstructorInfo constructorInfo )
		{
			_constructor = constructorInfo;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// Only attributes declared directly on the constructor are returned, because
			// inheritance is off.
			foreach( object o in _constructor.GetCustomAttributes( attributeType, false ) )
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
			return this.ConvertArray( _constructor.GetCustomAttributes( false  ) );
		}
		/// <summary>
		/// Gets the name of the constructor.
		/// </summary>
		/// <returns>The name of the constructor.</returns>
		public string GetName()
		{
			// Name is always ".ctor" for instance constructors or ".cctor" for static ones, not
			// the class name.
			return this._constructor.Name;
		}
		/// <summary>
		/// Gets the constructor that the Constructor reflects.
		/// </summary>
		public ConstructorInfo Constructor
		{
			get
			{
				return this._constructor;
			}
		}
	}
}
