using System;
using System.ComponentModel;
using Quavito.Eva.Gui.Settings;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Base class of all adapters: activation and settings kept in a repository.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class BaseAdapter : Component, IAdapter, IRepositoryProvider, IIdentityProvider
	{
		private bool _isActivated = false;
		private string _identity = null;
		private IRepositoryProvider _repositoryProvider = null;

		/// <summary>Gets whether the adapter is activated.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsActivated
		{
			get { return _isActivated; }
		}

		/// <summary>Gets/sets the name the settings of this adapter are stored under.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Identity
		{
			get { return _identity; }
			set { _identity = value; }
		}

		/// <summary>Gets/sets the provider of the parent repository.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRepositoryProvider RepositoryProvider
		{
			get { return _repositoryProvider; }
			set { _repositoryProvider = value; }
		}

		/// <summary>Gets the repository of this adapter: the child named <see cref="Identity"/> of the provider's one.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRepository Repository
		{
			get
			{
				IRepository parent = _repositoryProvider == null ? null : _repositoryProvider.Repository;
				if (parent == null || _identity == null || _identity.Length == 0)
				{
					return parent;
				}
				IRepository child = parent.GetChild(_identity);
				return child != null ? child : parent.CreateChild(_identity);
			}
		}

		public void Activate()
		{
			if (_isActivated)
			{
				throw new InvalidOperationException("Adapter is already activated.");
			}
			// The flag is set after OnActivate, so events raised while activating are not handled yet.
			OnActivate();
			_isActivated = true;
		}

		public void Deactivate()
		{
			if (!_isActivated)
			{
				throw new InvalidOperationException("Adapter is not activated.");
			}
			try
			{
				OnDeactivate();
			}
			finally
			{
				_isActivated = false;
			}
		}

		/// <summary>Reads the settings of the adapter from its repository.</summary>
		public virtual void ReadSettings()
		{
			if (Repository != null)
			{
				OnReadSettings();
			}
		}

		/// <summary>Writes the settings of the adapter to its repository.</summary>
		public virtual void WriteSettings()
		{
			if (Repository != null)
			{
				OnWriteSettings();
			}
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		protected virtual void OnReadSettings()
		{
		}

		protected virtual void OnWriteSettings()
		{
		}

		/// <summary>Gets whether the adapter is used by a designer.</summary>
		protected bool IsDesignMode
		{
			get
			{
				if (Site != null)
				{
					return Site.DesignMode;
				}
				return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			}
		}
	}
}
