/*
 * A value set typed to string, so Insert and Remove accept only non-null strings.
 */
namespace Quavito.Eva.Core
{
	public sealed class StringValueSet: ValueSet
	{
		public StringValueSet(Application application)
			: base(application, typeof(string))
		{
		}
	}
}
