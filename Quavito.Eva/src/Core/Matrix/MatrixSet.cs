/*
 * Pairs a read set of matrix elements with the MatrixInfo that describes them, optionally filling
 * the set from supplied values.
 */
namespace Quavito.Eva.Core.Matrix
{
	using System;
	using Quavito.Collections;

	public sealed class MatrixSet : ReadSet, IMatrixSet
	{
		private readonly MatrixInfo _matrixInfo;

		/// <summary>
		/// Chains to the single-argument constructor first, so matrixInfo is checked before values.
		/// </summary>
		public MatrixSet(MatrixInfo matrixInfo, IReadSet values)
			: this(matrixInfo)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			Refresh(values);
		}
		public MatrixSet(MatrixInfo matrixInfo)
		{
			if (matrixInfo == null)
			{
				throw new ArgumentNullException("matrixInfo");
			}
			_matrixInfo = matrixInfo;
		}
		public MatrixInfo MatrixInfo
		{
			get { return _matrixInfo; }
		}
	}
}
