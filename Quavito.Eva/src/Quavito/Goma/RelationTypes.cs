/*
 * Lists relation kinds; Aggregation is 0 here but 2 in ReferenceTypes, so the numeric values don't
 * map across.
 */
namespace Quavito.Goma
{
	public enum RelationTypes
	{
		Aggregation,

		Association,

		Composition
	}
}
