using System;

namespace Quavito.Reflection
{
	/// <summary>
	/// The IReflector interface provides access to attribute information.
	/// </summary>
	public interface IReflector {
		/// <summary>
		/// A single attribute of the given type, or null when there is none.
		/// </summary>
		object GetAttribute( Type attributeType );
		Attribute[] GetAttributes( Type attributeType );
		Attribute[] GetAttributes( );
	}
}
