namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	/// <summary>
	/// Host variables passed with a remote command, read back by index.
	/// </summary>
	public interface IRemoteSQLHostVariableContainer : IHostVariableContainer
	{
		///<summary>
		/// number of HostVariables
		/// </summary>
		int Count{get;}

		/// <summary>
		/// Returns the value of a host variable
		/// </summary>
		object Value(int index);
	}
}
