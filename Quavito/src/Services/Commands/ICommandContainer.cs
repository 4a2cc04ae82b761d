namespace Quavito.Services.Commands {
	/// <summary>
	/// ICommandContainer declares a reference to a ICommandCollection.
	/// </summary>
	/// <remarks>
	/// Observe how this works with Menues and Submenues. Each menu holds it own CommandCollection and so far
	/// returns only the Commands defined in this collection.
	/// </remarks>
	public interface ICommandContainer {
		/// <summary>
		/// Holds some commands. May hold submenu entries located in commands property
		/// </summary>
		ICommandCollection Commands {
			// Holds only this level's commands. Submenu commands live in their own containers.
			get; 
		}
	}
}
