using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Provides the IReflector interface to enum data.
	/// </summary>
	public class EnumReflector : Reflector
	{

		/// <summary>
		/// Enum type whose attributes are reflected. No check is made that it really is an enum.
		/// </summary>
		private readonly Type _enum;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumReflector"/> class.
		/// </summary>
		public EnumReflector( Type type )
		{
			this._enum = type;
		}
		/// <summary>
		/// Gets attributes.
		/// </summary>
		public override Attribute[] GetAttributes( Type attributeType )
		{
			// The result array is typed as attributeType, so callers can cast it to that
			// attribute's array type.
			ArrayList ret = new ArrayList();

			foreach( Attribute attr in this._enum.GetCustomAttributes( attributeType, false ) )
			{
				ret.Add( attr );
			}

			// ToArray throws InvalidCastException if attributeType is not an Attribute type.
			return (Attribute[])ret.ToArray( attributeType );
		}
		/// <summary>
		/// Gets attributes.
		/// </summary>
		public override Attribute[] GetAttributes()
		{
			// Inherited attributes are excluded here, as in the typed overload.
			return ConvertArray( this._enum.GetCustomAttributes( false ) );
		}

		/// <summary>
		/// Gets the name of the enum type.
		/// </summary>
		public string GetName()
		{
			return this._enum.Name;
		}

		/// <summary>
		/// Gets the enum type.
		/// </summary>
		public Type Enum
		{
			get
			{
				return this._enum;
			}
		}

	}
}
