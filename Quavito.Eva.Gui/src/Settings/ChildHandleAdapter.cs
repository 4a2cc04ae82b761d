using System;

namespace Quavito.Eva.Gui.Settings
{
	/// <summary>
	/// Acts as a parent <see cref="IAdapter" /> for a <see cref="IRepositoryHandle" />.
	/// </summary>
	/// <remarks>This adapter is only used at run-time.</remarks>
	public class ChildHandleAdapter : BaseAdapter
	{
		// Fields
		private IRepositoryHandle _childHandle;

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="childHandle">The <see cref="IRepositoryHandle" />.
		/// being the <see cref="IRepositoryProvider" /> for all of the child adapters.</param>
		public ChildHandleAdapter(IRepositoryHandle childHandle)
		{
			if (childHandle == null)
			{
                throw new ArgumentNullException("childHandle");
			}
			_childHandle = childHandle;
			// lend parent identity
			Identity = _childHandle.Identity;
		}

		/// <override />
		protected override void OnActivate()
		{
			// While active this adapter is the repository provider for the child adapters;
			// deactivation clears it.
			_childHandle.RepositoryProvider = this;
		}

		/// <override />
		protected override void OnDeactivate()
		{
			_childHandle.RepositoryProvider = null;
		}

		/// <override />
		public override void ReadSettings()
		{
			// Settings are only forwarded to the child adapters; this adapter stores none of its
			// own.
			foreach (IAdapter adapter in _childHandle.Adapters)
			{
				adapter.ReadSettings();
			}
		}

		/// <override />
		public override void WriteSettings()
		{
			foreach (IAdapter adapter in _childHandle.Adapters)
			{
				adapter.WriteSettings();
			}
		}		
	}
}
