using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// checks, if the value is taken from a list of possible values
	/// </summary>
	public interface IValueSet : 
		IApplicationBoundObject,
		IReadSet,
		ICloneable,
		ICollection,
		IEnumerable
	{
		/// <summary>
		/// Element type the set's values must have.
		/// </summary>
		Type Type{get;}
	}
}
