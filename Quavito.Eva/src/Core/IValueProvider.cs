/*
 * Declares reading a value, and its raw form, for a given parameter.
 */
namespace Quavito.Eva.Core
{
	public interface IValueProvider
	{
		object GetValue(object parameter);

		object GetRawValue(object parameter);
	}
}
