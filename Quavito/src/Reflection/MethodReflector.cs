using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	public class MethodReflector: Reflector
	{
		private readonly MethodInfo _method;

		public MethodReflector( MethodInfo methodInfo )
		{
			// The method is stored as given. A null MethodInfo fails only when first used.
			this._method = methodInfo;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array = new ArrayList();

			// Only attributes declared directly on this method are returned, not those on the
			// overridden base method.
			foreach( object o in this._method.GetCustomAttributes( attributeType, false ) )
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
			return this.ConvertArray( _method.GetCustomAttributes( false  ) );
		}
		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		/// <returns>The name of the method.</returns>
		public String GetName()
		{
			// The name has no parameter list, so overloads share the same name.
			return this._method.Name;
		}
		public MethodInfo Method
		{
			get
			{
				return this._method;
			}
		}
	}
}
