#region Using Directives

using System;
using System.Collections;

#endregion

namespace Quavito.Services.Commands {
	/// <summary>
	/// Represents a collection of command objects, mapped by identifier.
	/// </summary>
	public class CommandCollection : CollectionBase, ICommandCollection {

		/// <summary>
		/// Constructs a command collection that contains the commands of the provided collection.
		/// </summary>
		/// <param name="collection">The commands to copy into the new collection</param>
		public CommandCollection(ICommandCollection collection) : this() {
			// Adding through Add replaces commands with repeated IDs, so the copy may hold fewer
			// items.
			if(collection == null) {
				throw new ArgumentNullException("collection");
			}
			foreach(ICommand command in collection) {
				this.Add(command);
			}
		}

		/// <summary>
		/// Constructs an empty command collection.
		/// </summary>
		public CommandCollection() {
			_commands = new Hashtable();
		}


		#region Package Members

		/// <summary>
		/// Provides a reference to the command object in the collection
		/// based on the provided command id.
		/// </summary>
		public ICommand this[string id] {
			get { return GetCommandById(id); }
			set {
				if(value == null) {
					throw new ArgumentNullException("value");
				}
				// The indexer's key is ignored; the command is stored under its own Id.
				Add(value);
			}
		}

		#endregion Package Members

		#region ICommandCollection Members

		/// <summary>
		/// Adds a command to the command collection.  If command with command
		/// ID already exists, the command collection will be updated with the
		/// new command instance.
		/// </summary>
		/// <remarks>
		/// Commands are mapped based on their command ID.
		/// </remarks>
		/// <param name="command">The command to add to the command collection.</param>
		/// <exception cref="ArgumentNullException">If command parameter is null.</exception>
		public void Add(ICommand command) {
			if(command == null) {
				throw new ArgumentNullException("command");
			}
			// Commands are unique by Id; an existing one is removed first so the table add cannot
			// throw on a duplicate key.
			ICommand oldCommand = GetCommandById(command.Id);

			// Remove the old command if it already exists.
			if(oldCommand != null) {
				// The replaced command leaves the list, and the new one goes to the end, so order
				// changes.
				Remove(oldCommand);
			}
			// Add the new command instance.
			_commands.Add(command.Id, command);

			// Add the command to the internal list.
			InnerList.Add(command);
		}

		/// <summary>
		/// Adds a range of command objects to the command collection.
		/// </summary>
		/// <param name="commands">The set of commands to add to the command collection.</param>
		/// <exception cref="ArgumentNullException">If commands parameter is null.</exception>
		public void AddRange(ICommandCollection commands) {
			if(commands == null) {
				throw new ArgumentNullException("commands");
			}
			foreach(ICommand command in commands) {
				Add(command);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific command from the command collection.
		/// </summary>
		/// <param name="command">The command to remove from the command collection.</param>
		/// <exception cref="ArgumentNullException">If command parameter is null.</exception>
		public void Remove(ICommand command) {
			if(command == null) {
				throw new ArgumentNullException("command");
			}
			// Ensure that the proper command object is actually in the collection
			// before removing it.
			ICommand c = GetCommandById(command.Id);
			// Only a command whose Id is present is removed, and the stored instance is the one
			// removed, even if the argument is a different instance.
			if(c != null) {
				command = c;

				// Remove the command from the collection.
				_commands.Remove(command.Id);

				// Remove the item from the internal collection.
				InnerList.Remove(command);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific command from the command collection.
		/// </summary>
		/// <param name="commandId">The command ID of the command to remove from the command collection.</param>
		/// <exception cref="ArgumentNullException">If commandId parameter is null.</exception>
		public void Remove(string commandId) {
			// A null Id makes the table lookup throw.
			ICommand command = GetCommandById(commandId);
			if(command != null) {
				Remove(command);
			}
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// Clears the command lookup along with the internal list.
		/// </summary>
		protected override void OnClearComplete() {
			// CollectionBase clears the list itself; this keeps the Id lookup in step.
			_commands.Clear();
		}

		/// <summary>
		/// Removes the command from the Id lookup after it leaves the internal list.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			_commands.Remove(((ICommand)value).Id);
		}

		#endregion Protected Members

		#region Private Members

		/// <summary>
		/// Retrieves a command instance from the collection by command ID.
		/// </summary>
		/// <param name="id">The command ID to look up</param>
		private ICommand GetCommandById(string id) {
			return (ICommand)_commands[id];
		}

		#endregion Private Members

		// Fields
		private readonly Hashtable _commands;

	}
}
