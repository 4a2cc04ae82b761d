namespace Quavito.Services.Commands {
	/// <summary>
	/// ICommandCollection supports the composition of command containering objects.
	/// </summary>
	public interface ICommandCollection : System.Collections.ICollection {
		/// <summary>
		/// Gets the command that's name is given through commandID.
		/// </summary>
		ICommand this[ string id ] { 
			// Looked up by Id. The setter replaces or adds the command under that id.
			set;
			get;
		}

		/// <summary>
		/// Adds a command.
		/// </summary>
		void Add( ICommand command );
		/// <summary>
		/// Adds a ICommandCollection.
		/// </summary>
		void AddRange( ICommandCollection commands );
		/// <summary>
		/// Removes a command.
		/// </summary>
		void Remove( ICommand command );
		/// <summary>
		/// Removes a command identified by commandId.
		/// </summary>
		void Remove( string commandId );
		/// <summary>
		/// Removes all commands.
		/// </summary>
		void Clear();
	}
}
