using System.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A strongly typed collection of <see cref="IFieldValidator"/>s.
	/// </summary>
	public interface IFieldValidatorCollection : IEnumerable, IFieldBoundObject
	{
		/// <summary>
		/// Gets a value validator by index position.
		/// </summary>
		IFieldValidator this[int index] {get;}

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
		IFieldValidator[] GetValidatorsByType(ValidatorType type);

		/// <summary>
		/// Adds a <see cref="IFieldValidator"/> to this instance.
		/// </summary>
		/// <param name="validator">
		/// An object that implements the <see cref="IFieldValidator"/>
		/// interface.
		/// </param>
		/// <param name="type">The type of validation that this represents.</param>
		/// <returns>The zero-based index position within this collection of the
		/// specified <paramref name="validator"/>.</returns>
		int Add(IFieldValidator validator, ValidatorType type);

		/// <summary>
		/// Removes the specified <paramref name="validator"/> from this instance.
		/// </summary>
		/// <param name="validator">An existing validator.</param>
		void Remove(IFieldValidator validator);

		/// <summary>
		/// Removes all <see cref="IFieldValidator"/>s from this instance.
		/// </summary>
		void Clear();
	}
}
