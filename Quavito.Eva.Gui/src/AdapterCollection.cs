/*
 * Two adapter lists built on CollectionBase. AdapterCollection only checks that each item is an
 * IAdapter. BindingAdapterCollection, when built with a view, keeps each BindingAdapter's View in
 * step with membership: an inserted adapter is first taken out of any other view's collection,
 * then bound to this view, and activated and refreshed if the view is active. A removed adapter is
 * deactivated and unbound. Both the insert and remove hooks raise AdapterAdded or AdapterRemoved,
 * even when there is no view.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Gui
{
	/// <summary>A list of <see cref="IAdapter"/>s.</summary>
	public class AdapterCollection : CollectionBase
	{
		public IAdapter this[int index]
		{
			get { return (IAdapter)List[index]; }
		}

		public int Add(IAdapter adapter)
		{
			return List.Add(adapter);
		}

		public void Remove(IAdapter adapter)
		{
			List.Remove(adapter);
		}

		public bool Contains(IAdapter adapter)
		{
			return List.Contains(adapter);
		}

		protected override void OnValidate(object value)
		{
			if (!(value is IAdapter))
			{
				throw new ArgumentException("Value must be an IAdapter.", "value");
			}
		}
	}

	/// <summary>
	/// The binding adapters of a view or a container. Adding an adapter to a view's collection takes it
	/// from its former view and activates it when the view is active.
	/// </summary>
	public class BindingAdapterCollection : CollectionBase
	{
		private readonly View _view;

		public BindingAdapterCollection()
		{
		}

		/// <summary>
		/// Only this constructor sets _view; with the public one, the insert and remove hooks skip
		/// all binding and only raise the events.
		/// </summary>
		internal BindingAdapterCollection(View view)
		{
			_view = view;
		}

		public event BindingAdapterCollectionEventHandler AdapterAdded;
		public event BindingAdapterCollectionEventHandler AdapterRemoved;

		public IBindingAdapter this[int index]
		{
			get { return (IBindingAdapter)List[index]; }
		}

		public int Add(IBindingAdapter adapter)
		{
			return List.Add(adapter);
		}

		public void AddRange(IBindingAdapter[] adapters)
		{
			foreach (IBindingAdapter adapter in adapters)
			{
				Add(adapter);
			}
		}

		public void Remove(IBindingAdapter adapter)
		{
			List.Remove(adapter);
		}

		public bool Contains(IBindingAdapter adapter)
		{
			return List.Contains(adapter);
		}

		/// <summary>Returns a collection with the same adapters that is not bound to a view.</summary>
		public BindingAdapterCollection Clone()
		{
			// The clone has no view, so filling it leaves each adapter's View and activation
			// untouched.
			BindingAdapterCollection clone = new BindingAdapterCollection();
			foreach (IBindingAdapter adapter in List)
			{
				clone.List.Add(adapter);
			}
			return clone;
		}

		protected override void OnValidate(object value)
		{
			if (!(value is IBindingAdapter))
			{
				throw new ArgumentException("Value must be an IBindingAdapter.", "value");
			}
		}

		protected override void OnInsert(int index, object value)
		{
			BindingAdapter adapter = value as BindingAdapter;
			// Removing from the former view runs that collection's OnRemoveComplete, which
			// deactivates the adapter and clears its view before InternalSetView binds it here.
			if (_view != null && adapter != null && adapter.View != null && adapter.View != _view)
			{
				adapter.View.Adapters.Remove(adapter);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			BindingAdapter adapter = value as BindingAdapter;
			if (_view != null && adapter != null)
			{
				adapter.InternalSetView(_view);
				if (_view.IsActivated && !adapter.IsActivated)
				{
					// Activation and the first refresh share one read transaction, so the adapter
					// shows data read in a single pass.
					using (_view.Application.ReadTransaction())
					{
						adapter.Activate();
						adapter.InternalRefresh();
					}
				}
			}
			if (AdapterAdded != null)
			{
				AdapterAdded(this, new BindingAdapterCollectionEventArgs((IBindingAdapter)value));
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			BindingAdapter adapter = value as BindingAdapter;
			// The check keeps an adapter that has already moved to another view from being unbound
			// from it.
			if (_view != null && adapter != null && adapter.View == _view)
			{
				if (adapter.IsActivated)
				{
					adapter.Deactivate();
				}
				adapter.InternalSetView(null);
			}
			if (AdapterRemoved != null)
			{
				AdapterRemoved(this, new BindingAdapterCollectionEventArgs((IBindingAdapter)value));
			}
		}

		protected override void OnClear()
		{
			// The list is copied first because each Remove changes it. Removing one by one runs
			// OnRemoveComplete for each adapter, so every one is deactivated and AdapterRemoved is
			// raised for it.
			foreach (object value in InnerList.ToArray())
			{
				List.Remove(value);
			}
		}
	}
}
