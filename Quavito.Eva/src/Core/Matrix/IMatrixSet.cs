/*
 * Declares a cloneable, readable collection that carries matrix information.
 */
using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core.Matrix
{
	public interface IMatrixSet : 
		IReadSet,
		ICloneable,
		ICollection,
		IEnumerable
	{
		MatrixInfo MatrixInfo{get;}
	}
}
