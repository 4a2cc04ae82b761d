/*
 * Declares a cloneable, readable set of class instances that also reports its set type.
 */
using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core
{
	public interface IObjectSet : 
		IClassBoundObject,
		IValueSet,
		IApplicationBoundObject,
		IReadSet,
		ICloneable,
		ICollection,
		IEnumerable
	{
		ObjectSetType SetType{get;}
	}
}
