using System.Collections;
using System.Resources;

namespace Quavito.Services.Commands {
	/// <summary>
	/// ICommandContexts can be implemented to describe under what condition a command can be executed.
	/// For a example a command to save a file can only be executed if an open file exists. In that case a command context 
	/// would return the file as target and a command to save it.
	/// </summary>
	public interface ICommandContext {
		/// <summary>
		/// The object the command works on as a whole.
		/// </summary>
		object Root {
			get;
		}
		/// <summary>
		/// The individual items the command acts on. A save command, for example, would target the
		/// open file.
		/// </summary>
		IEnumerable Targets {
			get;
		}
	}
}
