using System;
using System.ComponentModel;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Base class of the adapters that bind a component to a <see cref="View"/>.
	/// </summary>
	public abstract class BindingAdapter : BaseAdapter, IBindingAdapter
	{
		private IComponent _component = null;
		private View _view = null;
		private bool _isAggregating = false;

		/// <summary>Gets/sets the component bound to this adapter.</summary>
		[Category(Constants.EvaCategory), DefaultValue(null), Browsable(true)]
		[Description("Determines the component bound to this adapter.")]
		public IComponent Component
		{
			get { return _component; }
			set
			{
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				if (_component != null)
				{
					OnUnbindComponent();
				}
				_component = value;
				if (_component != null)
				{
					OnBindComponent(_component);
				}
			}
		}

		/// <summary>Gets/sets the view of the adapter; setting it adds the adapter to the view's adapters.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View View
		{
			get { return _view; }
			set
			{
				if (_view == value)
				{
					return;
				}
				if (value != null)
				{
					value.Adapters.Add(this);
				}
				else
				{
					_view.Adapters.Remove(this);
				}
			}
		}

		/// <summary>Gets the application of the view.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Application Application
		{
			get { return _view == null ? null : _view.Application; }
		}

		/// <summary>Gets the role of the view.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewRole ViewRole
		{
			get { return _view == null ? ViewRole.Master : _view.ViewRole; }
		}

		/// <summary>Gets whether this adapter brings the adapters of another view into its view.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAggregatingAdapter
		{
			get { return _isAggregating; }
		}

		protected void SetAggregatingAdapter(bool aggregating)
		{
			_isAggregating = aggregating;
		}

		/// <summary>Gets whether control events are to be handled: the adapter is active and not designed.</summary>
		protected bool CanHandleMessages
		{
			get { return IsActivated && _view != null && !IsDesignMode; }
		}

		/// <summary>Called by the view's adapter collection.</summary>
		internal void InternalSetView(View view)
		{
			if (_view != null)
			{
				OnUnbindView();
			}
			_view = view;
			if (_view != null)
			{
				OnBindView(_view);
			}
		}

		protected virtual void OnBindComponent(IComponent target)
		{
		}

		protected virtual void OnUnbindComponent()
		{
		}

		protected virtual void OnBindView(View view)
		{
		}

		protected virtual void OnUnbindView()
		{
		}

		/// <summary>Shows the current data of the view; called after activation and when the instance changes.</summary>
		internal virtual void InternalRefresh()
		{
		}

		/// <summary>Commits pending changes; returns false if they could not be committed.</summary>
		internal virtual bool InternalCommit()
		{
			return true;
		}
	}
}
