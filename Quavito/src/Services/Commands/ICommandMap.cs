/*
 * Declares a countable command store that supports adding, clearing, and removal by command or by
 * id.
 */
namespace Quavito.Services.Commands {

	public interface ICommandMap {

		int Count { get; }

		void Add(ICommand command);

		void Clear();

		void Remove(ICommand command);

		void Remove(string commandId);
	}
}
