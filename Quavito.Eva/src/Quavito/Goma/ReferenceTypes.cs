/*
 * Lists reference kinds: composition, association, aggregation and part.
 */
namespace Quavito.Goma
{
	public enum ReferenceTypes
	{
		Composition,

		Association,

		Aggregation,

		Part
	}
}
