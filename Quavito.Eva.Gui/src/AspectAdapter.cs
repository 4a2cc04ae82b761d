/*
 * Attaches a second view, the aspect view (given as a View or a ViewControl), to this adapter's
 * master view, so that while activated the aspect view's non-aggregating adapters also work on the
 * master. Binding either side links the two through InternalSetMasterView with the Aspect role,
 * and unbinding resets the aspect view to the Master role with no master. Activation checks data
 * types, snapshots the aspect adapters, registers a ViewRelationship, shares the focus adapter and
 * activates the aspect view. Deactivation undoes these steps. While active, collection events from
 * the aspect view keep the snapshot and the master's adapter list in step.
 */
using System; 
using System.ComponentModel;
using System.Windows.Forms; 
using Quavito.Eva.Core; 
using Quavito.Eva.Gui; 
using Quavito.Reflection;
using System.ComponentModel.Design.Serialization; 
using Quavito.Collections;


namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Apply aspect to an processed view (e.g. an ExplorerView).
	/// </summary>
	public class AspectAdapter: BindingAdapter, IVisibilityHostee
	{
		#region Construction
		public AspectAdapter()
		{
			// OnActivate copies only adapters whose IsAggregatingAdapter is false.
			SetAggregatingAdapter(true);
		}
		#endregion


		#region Properties
		/// <summary>
		/// Sets/gets the control providing visibility state. Will be used to optimize refresh operations.
		/// </summary>
		[Category("Behavior"), Description("Defines control providing visibility state. Will be used to optimize refresh operations."), DefaultValue(null), Browsable(true)]
		public Control VisibilityHost
		{
			get { return _visibilityHost; }
			set
			{
				// OnActivate hands this host out to hostee adapters, so the host may change only
				// while the adapter is inactive.
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				_visibilityHost = value;
			}
		}
		#endregion

		#region Override for BindingAdapter
		protected override void OnBindComponent(System.ComponentModel.IComponent target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			if (typeof(View).IsAssignableFrom(target.GetType()))
			{
				_aspectView = (View)target;
			}
			if (typeof(ViewControl).IsAssignableFrom(target.GetType()))
			{
				_aspectView = ((ViewControl)target).view;
			}
			if (_aspectView == null)
			{
				throw new ArgumentException("Component to bind must be of type View or ViewControl.", "target");
			}

			// The aspect view is linked here if the master view is already bound, and otherwise in
			// OnBindView, so either binding order works.
			if (this.View != null)
			{
				_aspectView.InternalSetMasterView(this.View, ViewRole.Aspect);
			}

			_aspectView.Adapters.AdapterAdded += new BindingAdapterCollectionEventHandler(OnAspectAdapterAdded);
			_aspectView.Adapters.AdapterRemoved += new BindingAdapterCollectionEventHandler(OnAspectAdapterRemoved);
		}

		protected override void OnUnbindComponent()
		{
			_aspectView.Adapters.AdapterAdded -= new BindingAdapterCollectionEventHandler(OnAspectAdapterAdded);
			_aspectView.Adapters.AdapterRemoved -= new BindingAdapterCollectionEventHandler(OnAspectAdapterRemoved);

			if (_aspectView != null)
			{
				_aspectView.InternalSetMasterView(null, ViewRole.Master);
			}
			_aspectView = null;
		}


		protected override void OnBindView(View view)
		{
			base.OnBindView(view);
			if (_aspectView != null)
			{
				_aspectView.InternalSetMasterView(view, ViewRole.Aspect);
			}
		}

		protected override void OnUnbindView()
		{
			base.OnUnbindView();
			if (_aspectView != null)
			{
				_aspectView.InternalSetMasterView(null, ViewRole.Master);
			}
		}


		protected override void OnActivate()
		{
			// The aspect type must equal or be a base of the master type, so an aspect over a base
			// type can serve a master over a derived type.
			if (!_aspectView.DataType.IsAssignableFrom(this.View.DataType))
			{
				throw new InvalidOperationException("Can not bind aspect view to master view of different type.");
			}

			base.OnActivate();

			// OnDeactivate walks this snapshot to hand the copied adapters back to the aspect
			// view.
			_aspectAdapters = _aspectView.Adapters.Clone();

			_aspectRelationship = new ViewRelationship(_aspectView, ViewRole.Aspect);
			this.View.ViewRelationships.Add(_aspectRelationship);

			foreach (IBindingAdapter adapter in _aspectAdapters)
			{
				if (!adapter.IsAggregatingAdapter)
				{
					if (this.VisibilityHost != null)
					{
						IVisibilityHostee i = adapter as IVisibilityHostee;
						if (i != null)
						{
							if (i.VisibilityHost == null)
							{
								// The adapter is deactivated before its host is set, because
								// hostees like this class reject host changes while active. Only
								// hostees without a host of their own receive this one.
								if (adapter.IsActivated)
								{
									adapter.Deactivate();
								}
								i.VisibilityHost = this.VisibilityHost;
							}
						}
					}
					this.View.Adapters.Add(adapter);
				}
			}

			// An existing focus adapter on the master is kept; OnDeactivate clears it only if it
			// is still the aspect's.
			if (this.View.FocusAdapter == null)
			{
				this.View.FocusAdapter = _aspectView.FocusAdapter;
			}

			if (!_aspectView.IsActivated)
			{
				_aspectView.Activate();
			}

			_synchronizer = new ViewControllerSynchronizer(_aspectView);
		}

		protected override void OnDeactivate()
		{
			// This flag stops OnAspectAdapterAdded from mirroring the re-adds in the loop below
			// back onto the master view.
			_isDeactivating = true;
			try
			{
				_synchronizer.Detach();
				_synchronizer = null;

				if (_aspectView.IsActivated)
				{
					_aspectView.Deactivate();
				}
				this.View.ViewRelationships.Remove(_aspectRelationship);

				foreach (IBindingAdapter adapter in _aspectAdapters)
				{
					if (!adapter.IsAggregatingAdapter)
					{
						_aspectView.Adapters.Add(adapter);
					}
				}

				_aspectRelationship = null;
				_aspectAdapters = null;

				if (this.View.FocusAdapter == _aspectView.FocusAdapter)
				{
					this.View.FocusAdapter = null;
				}

				base.OnDeactivate();
			}
			finally
			{
				_isDeactivating = false;
			}
		}
		#endregion


		#region Private
		private ViewControllerSynchronizer _synchronizer;
		private BindingAdapterCollection _aspectAdapters;
		private ViewRelationship _aspectRelationship;
		private View _aspectView;
		private bool _isDeactivating = false;
		private Control _visibilityHost;
		/// <summary>
		/// This field holds the adapter being mirrored, so a removal event for that same adapter
		/// raised during mirroring is ignored.
		/// </summary>
		private IBindingAdapter _adapterBeingAdded = null;


		private void OnAspectAdapterAdded(Object sender, BindingAdapterCollectionEventArgs e)
		{
			if (IsActivated && !_isDeactivating)
			{
				try
				{
					_adapterBeingAdded = e.Adapter;
					_aspectAdapters.Add(e.Adapter);
					this.View.Adapters.Add(e.Adapter);
				}
				finally
				{
					_adapterBeingAdded = null;
				}
			}
		}

		private void OnAspectAdapterRemoved(Object sender, BindingAdapterCollectionEventArgs e)
		{
			// The Contains checks let removals of adapters that were never mirrored, such as
			// aggregating ones, pass without touching either list.
			if (IsActivated && (_adapterBeingAdded != e.Adapter))
			{
				if (_aspectAdapters.Contains(e.Adapter))
				{
					_aspectAdapters.Remove(e.Adapter);
				}
				if (this.View.Adapters.Contains(e.Adapter))
				{
					this.View.Adapters.Remove(e.Adapter);
				}
			}
		}
		#endregion
	}
}
