/*
 * Describes a delete. Setting a container marks it as a cascade from that container, and
 * IsContainerDelete follows from that field.
 */
namespace Quavito.Eva.Core
{
	public class DeleteArgs
	{
		private object _container;

		public DeleteArgs() 
		{
		}

		public bool IsContainerDelete
		{
			get 
			{
				return (_container != null);
			}
		}

		public object DeletingContainer
		{
			get
			{
				return this._container;
			}
		}

		internal void SetCascadingContainer(object container)
		{
			this._container = container;
		}
	}
}
