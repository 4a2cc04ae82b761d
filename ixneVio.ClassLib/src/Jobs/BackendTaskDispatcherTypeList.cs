/*
 * Type list converter offering the types that PluginManager.GetTypesByInterface returns for
 * "IBackendTaskDispatcher".
 */
using ixneVio.BaseLib; 
using System.ComponentModel;


namespace ixneVio.ClassLib.Jobs
{
	public class BackendTaskDispatcherTypeList : TypeListConverter
	{
		public BackendTaskDispatcherTypeList() : base(PluginManager.GetTypesByInterface("IBackendTaskDispatcher"))
		{
		}
	}
}
