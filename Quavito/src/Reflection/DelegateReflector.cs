using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Holds any Type. The type is not checked to be a delegate.
	/// </summary>
	public class DelegateReflector: Reflector
	{
		private readonly Type _delegate;

		public DelegateReflector( Type type )
		{
			this._delegate = type;
		}
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			ArrayList array		= new ArrayList();

			// Only attributes declared directly on this type are read, because inheritance is off.
			foreach( object o in this._delegate.GetCustomAttributes( attributeType, false ) )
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
			return this.ConvertArray( this._delegate.GetCustomAttributes( false  ) );
		}
		public string GetName()
		{
			// Name is the simple type name, without namespace or enclosing types.
			return _delegate.Name;
		}
		/// <summary>
		/// Gets the type that the delegate reflects.
		/// </summary>
		public Type Delegate
		{
			get
			{
				return this._delegate;
			}
		}
	}
}
