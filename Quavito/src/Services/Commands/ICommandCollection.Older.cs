#region Using Directives

using System;
using System.Collections;

#endregion

namespace Quavito.Services.Commands {
	/// <summary>
	/// Represents a typed collection of commands, mapped by id.
	/// </summary>
	public interface ICommandCollection : IEnumerable {

		/// <summary>
		/// Gets the number of command elements actually contained in the command collection.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Adds a command to the command collection.
		/// </summary>
		/// <param name="command">The command to add to the command collection.</param>
		/// <exception cref="ArgumentNullException">If command parameter is null.</exception>
		void Add(ICommand command);

		/// <summary>
		/// Adds a range of command objects to the command collection.
		/// </summary>
		/// <param name="commands">The set of commands to add to the command collection.</param>
		/// <exception cref="ArgumentNullException">If commands parameter is null.</exception>
		void AddRange(ICommandCollection commands);

		/// <summary>
		/// Clears the contents of the command collection.
		/// </summary>
		void Clear();

		/// <summary>
		/// Removes the first occurrence of a specific command from the command collection.
		/// </summary>
		/// <param name="command">The command to remove from the command collection.</param>
		/// <exception cref="ArgumentNullException">If command parameter is null.</exception>
		void Remove(ICommand command);

		/// <summary>
		/// Removes the first occurrence of a specific command from the command collection.
		/// </summary>
		/// <param name="commandId">The command ID of the command to remove from the command collection.</param>
		/// <exception cref="ArgumentNullException">If commandId parameter is null.</exception>
		void Remove(string commandId);
	}
}
