using System.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A strongly typed collection of <see cref="IClassValidator"/>s.
	/// </summary>
	public interface IClassValidatorCollection : IEnumerable, IClassBoundObject
	{
		/// <summary>
		/// Gets a value validator by index position.
		/// </summary>
		IClassValidator this[int index] {get;}

		/// <summary>
		/// Gets the number of validators in this collection.
		/// </summary>
		int Count {get;}

		/// <summary>
		/// Gets an array of validators of the specified <see cref="ValidatorType"/>,
		/// returning an empty array if none is found that matches.
		/// </summary>
		/// <param name="type">The type of validator to get.</param>
		/// <returns>An array of validators of the specified type.</returns>
		IClassValidator[] GetValidatorsByType(ValidatorType type);

		/// <summary>
		/// Adds a <see cref="IClassValidator"/> to this instance.
		/// </summary>
		/// <param name="validator">
		/// An object that implements the <see cref="IClassValidator"/>
		/// interface.
		/// </param>
		/// <param name="type">The type of validation that this represents.</param>
		/// <returns>The zero-based index position within this collection of the
		/// specified <paramref name="validator"/>.</returns>
		int Add(IClassValidator validator, ValidatorType type);

		/// <summary>
		/// Removes the specified <paramref name="validator"/> from this instance.
		/// </summary>
		/// <param name="validator">An existing validator.</param>
		void Remove(IClassValidator validator);

		/// <summary>
		/// Removes all <see cref="IClassValidator"/>s from this instance.
		/// </summary>
		void Clear();
	}
}
