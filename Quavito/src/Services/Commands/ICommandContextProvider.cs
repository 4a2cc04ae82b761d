namespace Quavito.Services.Commands {
	/// <summary>
	/// Provides CommandContexts
	/// </summary>
	public interface ICommandContextProvider {
		/// <summary>
		/// Called each time a context is needed, so the result reflects the current state, such as
		/// which file is open.
		/// </summary>
		ICommandContext GetContext();
	}
}
