/*
 * Drives a second View from the master view of an adapter. DetailAdapter makes a bound View or
 * ViewControl the detail view of a field. Activation registers a ViewRelationship, creates a
 * synchronizer and activates the detail view. For a relation field it also follows the selection
 * of the CollectionAdapter bound to the same field. Refresh then sets the detail view's instance
 * to that selection or to the field's value, and deactivation undoes these steps in reverse.
 * AspectViewAdapter shows the master's own instance in the second view, but only when the instance
 * fits that view's DataType.
 */
using System;
using System.ComponentModel;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Binds a detail <see cref="View"/> to a reference field: the detail view shows the referenced
	/// instance of the master view's instance.
	/// </summary>
	public class DetailAdapter : FieldAdapter
	{
		private View _detailView = null;
		private ViewRelationship _relationship = null;
		private ViewControllerSynchronizer _synchronizer = null;
		private CollectionAdapter _selectionAdapter = null;

		public DetailAdapter()
		{
		}

		protected override void OnBindComponent(IComponent target)
		{
			// BoundView throws ArgumentException for anything but a View or ViewControl. The
			// master view may not be bound yet, so it is set here only when present; OnBindView
			// covers the other order.
			_detailView = BoundView(target);
			if (View != null)
			{
				_detailView.InternalSetMasterView(View, ViewRole.Detail);
			}
		}

		protected override void OnUnbindComponent()
		{
			// Returns the detail view to the master role with no master view.
			_detailView.InternalSetMasterView(null, ViewRole.Master);
			_detailView = null;
		}

		protected override void OnBindView(View view)
		{
			base.OnBindView(view);
			if (_detailView != null)
			{
				_detailView.InternalSetMasterView(view, ViewRole.Detail);
			}
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			// Kept in a field so OnDeactivate removes the same object it added.
			_relationship = new ViewRelationship(_detailView, ViewRole.Detail, MetaField);
			View.ViewRelationships.Add(_relationship);
			_synchronizer = new ViewControllerSynchronizer(_detailView);
			// Activates only when needed, so a detail view already active is not activated twice.
			if (!_detailView.IsActivated)
			{
				_detailView.Activate();
			}
			if (MetaField.Relation != null)
			{
				// A relation holds a set: the detail view shows the element selected in the
				// collection adapter of the same field.
				foreach (object adapter in View.Adapters)
				{
					CollectionAdapter collection = adapter as CollectionAdapter;
					// The first CollectionAdapter with an equal Field is used; when none matches,
					// _selectionAdapter stays null and OnRefresh gives the detail view null.
					if (collection != null && collection.Field == Field)
					{
						_selectionAdapter = collection;
						_selectionAdapter.SelectionChanged += new SelectionEventHandler(OnSelectionChanged);
						break;
					}
				}
			}
		}

		private void OnSelectionChanged(object sender, SelectionEventArgs e)
		{
			// A selection change sets the detail instance at once, without waiting for a refresh.
			_detailView.DataInstance = e.SelectedElement;
		}

		protected override void OnDeactivate()
		{
			if (_selectionAdapter != null)
			{
				// A new delegate instance still unsubscribes, because delegates compare equal by
				// target and method.
				_selectionAdapter.SelectionChanged -= new SelectionEventHandler(OnSelectionChanged);
				_selectionAdapter = null;
			}
			_synchronizer.Detach();
			_synchronizer = null;
			View.ViewRelationships.Remove(_relationship);
			_relationship = null;
			if (_detailView.IsActivated)
			{
				_detailView.Deactivate();
			}
			base.OnDeactivate();
		}

		protected override void OnRefresh()
		{
			if (MetaField.Relation != null)
			{
				// With a relation, the detail shows the current selection only when assigned and a
				// collection adapter was found, otherwise null.
				_detailView.DataInstance = IsAssigned && _selectionAdapter != null ? _selectionAdapter.CurrentSelection : null;
				return;
			}
			// Otherwise the detail shows the field's value read from the master instance, or null
			// when unassigned.
			_detailView.DataInstance = IsAssigned ? MetaField.GetValue(DataInstance) : null;
		}

		/// <summary>Returns the view of a View or ViewControl component.</summary>
		internal static View BoundView(IComponent target)
		{
			View view = target as View;
			ViewControl control = target as ViewControl;
			if (control != null)
			{
				// For a ViewControl the view it holds is used.
				view = control.view;
			}
			if (view == null)
			{
				throw new ArgumentException("Component to bind must be of type View or ViewControl.", "target");
			}
			return view;
		}
	}

	/// <summary>Shows the instance of the view in a second view (an aspect of it).</summary>
	public class AspectViewAdapter : DataAdapter
	{
		private View _aspectView = null;

		public AspectViewAdapter()
		{
		}

		protected override void OnBindComponent(IComponent target)
		{
			_aspectView = DetailAdapter.BoundView(target);
		}

		protected override void OnUnbindComponent()
		{
			_aspectView = null;
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			// Unlike DetailAdapter, the aspect role is set on activation, not on binding.
			_aspectView.InternalSetMasterView(View, ViewRole.Aspect);
			if (!_aspectView.IsActivated)
			{
				_aspectView.Activate();
			}
		}

		protected override void OnDeactivate()
		{
			if (_aspectView.IsActivated)
			{
				_aspectView.Deactivate();
			}
			// The aspect view is deactivated before its master view is cleared.
			_aspectView.InternalSetMasterView(null, ViewRole.Master);
			base.OnDeactivate();
		}

		protected override void OnRefresh()
		{
			object instance = DataInstance;
			// A subclass instance fits a base-class DataType through IsInstanceOfType. A null
			// DataType or a null instance leaves the aspect view empty.
			bool fits = instance != null && _aspectView.DataType != null && _aspectView.DataType.IsInstanceOfType(instance);
			_aspectView.DataInstance = fits ? instance : null;
		}
	}
}
