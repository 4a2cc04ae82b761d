using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva;
using Quavito.Eva.Core.Matrix;
using Quavito.Eva.Gui.Adapters;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Provides event data for RequestRepositoryItem event.
	/// </summary>
	public class RequestRepositoryItemEventArgs : EventArgs
	{
#region Private Fields

		private readonly IMetaField _metaField;
		private readonly object _requester;
		private readonly Type _type;
		private DevExpress.XtraEditors.Repository.RepositoryItem _repositoryItem;

#endregion

#region Ctors

		/// <summary>
		/// Initializes an instance of the RequestRepositoryItemEventArgs class using the supplied parameters.
		/// </summary>
		/// <param name="requester">The object requesting the enumerator.</param>
		/// <param name="metaField">The field associated with the request.</param>
		public RequestRepositoryItemEventArgs(object requester, IMetaField metaField)
		{
            if (requester == null) throw new ArgumentNullException("requester");
            if (metaField == null) throw new ArgumentNullException("metaField");

			_requester = requester;
			_metaField = metaField;
			_type = metaField.Type;
		}

		/// <summary>
		/// Initializes an instance of the RequestRepositoryItemEventArgs class using the supplied parameters.
		/// </summary>
		/// <param name="requester">The object requesting the enumerator.</param>
		/// <param name="type">The type associated with the request.</param>
		public RequestRepositoryItemEventArgs(object requester, Type type)
		{
            if (requester == null) throw new ArgumentNullException("requester");
            if (type == null) throw new ArgumentNullException("type");

			_requester = requester;
			_type = type;
		}

#endregion

		/// <summary>
		/// Returns the meta field associated with the event if it exists.
		/// </summary>
		public IMetaField MetaField
		{
			get { return _metaField; }
		}

		/// <summary>
		/// Returns the object requesting the enumerator.
		/// </summary>
		public object Requester
		{
			get { return _requester; }
		}
		
		/// <summary>
		/// Returns the type associated with the request.
		/// </summary>
		public Type Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Returns or sets a value indicating the repository item to use.
		/// </summary>
		public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem
		{
			get { return _repositoryItem; }
			set { _repositoryItem = value; }
		}
	}

	/// <summary>
	/// Provides an abstract data adapter for GridControl derived adapters.
	/// </summary>
	public abstract class GridAdapter : CollectionAdapter
	{
#region Events

		/// <summary>
		/// Occurs when managed field is about to edited.
		/// </summary>
		[Description("Occurs when managed field is about to edited."), Category("Behavior")]
		public event EditEventHandler EditingField;

#endregion

#region Private Fields

		private bool _enableDynamicStyles = true;
		private bool _enableInternalView = true;
		private bool _dynamicTypes = false;
		private bool _allowCreate = true;
		private bool _allowDelete = true;
		private BindingList _internalData;
		private RefreshHandler _refreshHandler;
		private ViewControllerSynchronizer _synchronizer;
		private DefaultValueProvider _defaultValueProvider;
		private View _internalView;
		private bool _layouted = false;
		private GridCommandCreationStrategy _commandStrategy;

#endregion

#region Ctors

		/// <summary>
		/// Creates a new instance of the GridAdpater class.
		/// </summary>
		protected GridAdapter()
		{
			base.AutoFocus = false;
			_commandStrategy = new GridCommandCreationStrategyAdapter(this);
		}

#endregion

#region Activation/Detivation

		/// <summary>
		/// Called by Activate() when it is safe to activate adapter.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();
			SetDataSource(null);
		}

		/// <summary>
		/// Called by Deactivate() when it is safe to deactivate adapter.
		/// </summary>
		protected override void OnDeactivate()
		{
			if (InternalView != null)
				CleanupInternalView();

			SetDataSource(null);
			_layouted = false;

			if (_internalData != null)
			{
				_internalData.Dispose();
				_internalData = null;
			}

			base.OnDeactivate();
		}

#endregion

#region Refreshing

		/// <summary>
		/// Called by Refresh() when the adapter should refresh its contents.
		/// </summary>
		protected override void OnRefresh(ChangeType changeType, object value)
		{
			// Layout updates are batched for the whole refresh; the finally block ensures
			// EndUpdateGridLayout runs even when the value handler or a refresh handler throws, so
			// the grid is never left in update mode.
			BeginUpdateGridLayout();

			try
			{
				object prev = CurrentSelection;
				object curr = null;

				// With dynamic typing an empty list carries no element type, so any change is
				// treated as a full internal replace and the columns are rebuilt from the data
				// that arrives next.
				if (DynamicTypes == true && InternalData != null && InternalData.Count == 0)
					changeType = ChangeType.InternalReplace;

				RefreshArgs refreshArgs = new RefreshArgs(changeType, value);

				// A refresh handler that returns true has handled the refresh itself and the
				// built-in switch is skipped. One that returns false may still rewrite ChangeType
				// and Value in the args, and those rewritten values are what the switch uses.
				if (RefreshHandler == null || RefreshHandler(this, refreshArgs) == false)
				{
					changeType = refreshArgs.ChangeType;
					value = refreshArgs.Value;

					switch (changeType)
					{
						case ChangeType.InternalAdd:
							// Incremental add and delete only apply to an existing list; without
							// one, the full reload builds the list from the relation instead.
							if (InternalData != null)
							{
								InternalData.Add(value);
								SetCurrentSelection(value);
							}
							else
								RefreshGridValues();
							break;
						case ChangeType.InternalDelete:
							if (InternalData != null)
								InternalData.Remove(value);
							else
								RefreshGridValues();
							break;
						default:
							RefreshGridValues();
							break;
					}
				}

                // CurrentSelection is read again after the data changes because an add, delete or
                // reload can move the grid's focused row.
                curr = CurrentSelection;

				if (prev != curr)
					RaiseSelectionChanged(prev, curr);

				// Layout initialization is retried on each refresh until
				// UpdateInitializeGridLayout reports success.
				if (_layouted == false)
					_layouted = UpdateInitializeGridLayout();
			}
			finally
			{
				EndUpdateGridLayout();
			}
		}

        /// <summary>
        /// Rebuilds the bound list from the relation value. When DataInstance is null, the list
        /// ends up empty but still bound to the relationship's target class.
        /// </summary>
        private void RefreshGridValues()
        {
            IReadSet values = null;
            bool reset = false;
            IMetaClass targetClass = this.MetaField.Relationship.TargetClass;
            Quavito.Eva.Core.BindingList bindingList = this.InternalData;
            object dataInstance = this.DataInstance;

            if (dataInstance != null)
            {
                // The value handler must return a set for the relation; an empty relation has to
                // be returned as an empty set, never as null.
                values = (IReadSet)this.ValueHandler(this);

                if (values == null)
                    throw new InvalidOperationException("The relation property '" + this.Field + "' of class '" + this.MetaClass.Name + "' should never return null. Use an empty set instead.");

                values = PreparePrefetch(values);

                // Under dynamic typing the columns follow the runtime class of the first element
                // (Head), not the declared target class. Every other element is assumed to share
                // that class.
                if (_dynamicTypes == true && values.Count > 0)
                {
                    Type elementType = values.Head.GetType();
                    Quavito.Eva.Core.IMetaClass elementClass = Application[elementType];

                    // A change of element class sets reset, which makes the rebuilt list compare
                    // items with Equals rather than by the default rule.
                    if (targetClass != elementClass)
                    {
                        reset = true;
                        targetClass = elementClass;
                    }
                }
            }

            // A matrix set always gets a freshly built MatrixList. Because it is a new reference,
            // SetData then tears down and rebuilds the view and layout.
            if (values is Quavito.Eva.Core.Matrix.IMatrixSet)
            {
                Quavito.Eva.Core.Matrix.IMatrixSet matrixSet = (Quavito.Eva.Core.Matrix.IMatrixSet)values;
                bindingList = CreateMatrixList(matrixSet);
            }
            else
            {
                // The old list is cleared before it is reused or replaced. What the two false
                // arguments suppress is decided inside BindingList.
                if (bindingList != null)
                    bindingList.Clear(false, false);

                // Dynamic typing always builds a new list, because the element class may have
                // changed; otherwise the cleared list is reused and SetData below does nothing.
                if (_dynamicTypes == true || bindingList == null)
                    bindingList = CreateStandardList(targetClass);

                bindingList.UseEqualsForCompare = reset;

                if (values != null)
                    bindingList.AddRange(values);
            }

            SetData(targetClass, bindingList);
        }

		/// <summary>
		/// Only a new list instance triggers the rebinding; passing the same instance is a no-op.
		/// The old list is unhooked and disposed here, so this adapter owns every list it binds.
		/// </summary>
		private void SetData(IMetaClass targetClass, Quavito.Eva.Core.BindingList newData)
		{
            Quavito.Eva.Core.BindingList oldData = InternalData;

			if (object.ReferenceEquals(oldData, newData) == false)
			{
				if (oldData != null)
				{
					oldData.ListChanged -= new ListChangedEventHandler(this.OnListChanged);
					oldData.Dispose();
				}

				if (newData != null)
					newData.ListChanged += new ListChangedEventHandler(this.OnListChanged);

				// The detail view is typed to the element class, so it is recreated whenever the
				// list changes. Item adapter events are unsubscribed before the old view goes away
				// so no handlers are left on its adapters.
				if (EnableInternalView == true)
				{
					if (_internalView != null)
					{
						UnsubscribeFromXtraItemAdapterEvents();
						CleanupInternalView();
					}

					SetupInternalView(targetClass);
				}

				// _internalData must be assigned before SetDataSource, because code reached from
				// the data source change may read InternalData.
				_internalData = newData;

                SetDataSource(newData);
				_layouted = UpdateInitializeGridLayout();

				// The subscription runs after the new view exists, so it attaches to the item
				// adapters of that view.
				SubscribeToXtraItemAdapterEvents();
			}
		}

		/// <summary>
		/// Allows derived classes to prefetch FlatSet data.
		/// </summary>
		/// <param name="values">The IReadSet containing data objects to be prefetch.</param>
		/// <returns>The prefetched data objects.</returns>
		protected virtual IReadSet PreparePrefetch(IReadSet values)
		{
			if (values == null) throw new ArgumentNullException("values");
			PrefetchService service = new PrefetchService(Application);

			return service.PrepareSet(values, Visibility);
		}

		/// <summary>
		/// Called by RefreshProperties() when the data adapter must refresh its properties.
		/// </summary>
		protected override void OnRefreshProperties()
		{
			base.OnRefreshProperties ();

			bool enabled = false;

			// The grid stays disabled until both data and an owning instance exist; after that,
			// the field's CanChange rule for that instance decides.
			if (InternalData != null && DataInstance != null)
				enabled = this.MetaField.CanChange(DataInstance);

			Control.Enabled = enabled;
			Control.Refresh();
		}

#endregion

#region Properties

		/// <summary>
		/// The type of CommitType.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(CommitType.OnChange)]
        [Description("Determines when data is committed to assinged field.")]
		[Category("Behavior")]
		public new CommitType CommitType
		{
			get { return base.CommitType; }
		}
        
		/// <summary>
		/// Gets or sets a value indicating whether dependent views should be focused on selection changed events.
		/// </summary>
		[Browsable(true), DefaultValue(false), Category("Behavior"), Description("Defines whether dependent views should be focused on selection changed.")]
		public new bool AutoFocus
		{
			get { return base.AutoFocus; }
			set { base.AutoFocus = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether cells should be rendered using dynamically calculated styles.
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Defines whether grid cells should display dynamically calculated styles.")]
		public bool EnableDynamicStyles
		{
			get { return _enableDynamicStyles; }
			set { _enableDynamicStyles = value; }
		}

        /// <summary>
        /// Gets or sets a value indicating whether dynamic typing behavior should be used.  This overrides the settings of the managed field object. 
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Data"), Description("Defines whether columns will be evaluated dynamically from runtime data.")]
        public bool DynamicTypes
        {
            get { return _dynamicTypes; }
            set { _dynamicTypes = value; }
        }

        /// <summary>
        /// Determines if the grid view allows create operations. May be overwritten by external configurations or business logic.
        /// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Determines if the grid view allows create operations. May be overwritten by external configurations or business logic.")]
		public bool AllowCreate
		{
			get { return _allowCreate; }
			set { _allowCreate = value; }
		}

        /// <summary>
        /// Determines if the grid view allows delete operations.  May be overwritten by external configurations or business logic.
        /// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Determines if the grid view allows delete operations.  May be overwritten by external configurations or business logic.")]
		public bool AllowDelete
		{
			get { return _allowDelete; }
			set { _allowDelete = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether an internal detail view will be associated.
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Defines whether an internal detail view will be associated.")]
		public bool EnableInternalView
		{
			get { return _enableInternalView; }
			set { _enableInternalView = value; }
		}

		/// <summary>
		/// Gets or sets the refresh callback.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RefreshHandler RefreshHandler
		{
			get { return _refreshHandler; }
			set { _refreshHandler = value; }
		}

		/// <summary>
		/// Gets the instance of the selected object.
		/// </summary>
		/// <returns>The collection of instances.</returns>
		public virtual IReadSet GetSelectedInstances()
		{
			// Returns a one-element set holding the current selection, even when that selection is
			// null. Derived grids that allow multi-select are expected to override this.
			Set selectedData = new Set();
			selectedData.Insert(CurrentSelection);
			return selectedData;
		}

		/// <summary>
		/// Gets the adapter's internal detail view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public View InternalView
		{
			get { return _internalView; }
		}

        /// <summary>
        /// Gets the data used as the underlying data source for the grid.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public BindingList Data
        {
            get { return _internalData; }
        }

        /// <summary>
        /// Gets the data used as the underlying data source for the grid.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        protected BindingList InternalData
        {
            get { return _internalData; }
        }

		/// <summary>
		/// Gets or sets the DefaultValueProvider.
		/// </summary>
		[Browsable(true), DefaultValue(null), Category("Data"), Description("Defines DefaultValueProvider.")]
		public DefaultValueProvider DefaultValueProvider
		{
			get { return _defaultValueProvider; }
			set
			{
				// Moves registration of the internal view from the old provider to the new one, so
				// at most one provider holds the view at any time.
				if (_defaultValueProvider != null && InternalView != null)
					_defaultValueProvider.Views.Remove(InternalView);

				_defaultValueProvider = value;

				if (_defaultValueProvider != null && InternalView != null)
					_defaultValueProvider.Views.Add(InternalView);
			}
		}

		/// <summary>
		/// Gets or sets the command strategy.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridCommandCreationStrategy CommandCreationStrategy
		{
			get { return _commandStrategy; }
			set { _commandStrategy = value; }
		}

#endregion

#region Locating Functions

		/// <summary>
		/// Changes the current selection.
		/// </summary>
		/// <param name="value">The value to set as the current selection.</param>
		public virtual void SetCurrentSelection(object value)
		{
			SetCurrentSelection(value, false);
		}

		/// <summary>
		/// Locates the supplied item/value.
		/// </summary>
		/// <param name="value">The value to set as the current selection.</param>
		/// <param name="activateEditor">True to activate the editor; otherwise False.</param>
		public abstract void SetCurrentSelection(object value, bool activateEditor);

		/// <summary>
		/// Attempts to activate an editor for the current item.
		/// </summary>
		public abstract void ActivateEditor();
#endregion

#region Protected [Abstract & Virtual] Methods

		/// <summary>
		/// Creates a list of matrix objects from a given <see cref="IMatrixSet"/>.
		/// </summary>
		/// <param name="matrixSet">The set to being made into a matrix list.</param>
		/// <returns>The newly created matrix list.</returns>
		protected virtual BindingList CreateMatrixList(IMatrixSet matrixSet)
		{
			return new MatrixList(matrixSet, Visibility);
		}
		
		/// <summary>
		/// Creates a list of objects from a given <see cref="IMetaClass"/>.
		/// </summary>
		/// <param name="elementClass">The element class.</param>
		/// <returns>The newly created list.</returns>
		protected virtual BindingList CreateStandardList(IMetaClass elementClass)
		{
			return new BindingList(elementClass, Visibility);
		}

		/// <summary>
		/// Sets the grids underlying datasource.
		/// </summary>
		/// <param name="data">The data to use as the underlying data source.</param>
		protected abstract void SetDataSource(BindingList data);
		
		/// <summary>
		/// Update initialization of the grid layout.
		/// </summary>
		protected abstract bool UpdateInitializeGridLayout();
		
		/// <summary>
		/// Called when the grid layout should be updated.
		/// </summary>
		protected abstract void BeginUpdateGridLayout();
		
		/// <summary>
		/// Called when the grid layout should be updated.
		/// </summary>
		protected abstract void EndUpdateGridLayout();
		
		/// <summary>
		/// Called when an External commit event occurs.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The event data.</param>
		protected abstract void OnExternalCommit(object sender, XtraItemAdapterEventArgs e);

#endregion

#region Protected Methods

		/// <summary>
		/// The cell edits are written to the rows as they are made, so a commit only posts the
		/// open editor.
		/// </summary>
		protected override bool OnCommit()
		{
			OnExternalCommit(this, null);
			return true;
		}

		/// <summary>
		/// Subscribes GridAdapter to XtraItemAdapter events.
		/// </summary>
		protected void SubscribeToXtraItemAdapterEvents()
		{
			if (InternalView != null)
			{
				foreach (IBindingAdapter adapter in this.InternalView.Adapters)
				{
					XtraItemAdapter itemAdapter = adapter as XtraItemAdapter;
					if (itemAdapter != null)
						itemAdapter.ExternalCommit += new XtraItemAdapterEventHandler(this.OnExternalCommit);
				}
			}
		}

		/// <summary>
		/// Unsubscribes GridAdapter from XtraItemAdapter events.
		/// </summary>
		protected void UnsubscribeFromXtraItemAdapterEvents()
		{
			if (InternalView != null)
			{
				foreach (IBindingAdapter adapter in this.InternalView.Adapters)
				{
					XtraItemAdapter itemAdapter = adapter as XtraItemAdapter;
					if (itemAdapter != null)
						itemAdapter.ExternalCommit -= new XtraItemAdapterEventHandler(this.OnExternalCommit);
				}
			}
		}

		private void SetupInternalView(IMetaClass targetClass)
		{
			// The detail view is a child of the adapter's view and inherits its hosting control,
			// form and read-only state along with the create and delete permissions.
			_internalView = new View(View, ViewRole.Default);
			_internalView.Description = "Internal view of " + Control.Name;
			_internalView.AllowCreate = _allowCreate;
			_internalView.AllowDelete = _allowDelete;
			_internalView.ReadOnly = ReadOnly;
			_internalView.DataType = targetClass.Type;
			_internalView.HostingControl = View.HostingControl;
			_internalView.HostingForm = View.HostingForm;
			_internalView.CreateStrategy = new DetailCreateStrategy(View, _internalView, MetaField);
			_internalView.Created += new ViewEventHandler(this.OnDetailCreated);
			_internalView.Activate();

			DependentViews.Add(_internalView);

			if (_defaultValueProvider != null)
				_defaultValueProvider.Views.Add(_internalView);

			View view = View;

			// The synchronizer is attached to the nearest ancestor view with the Default role.
			// This assumes such an ancestor always exists; otherwise MasterView eventually becomes
			// null.
			while (view.ViewRole != ViewRole.Default)
				view = view.MasterView;

			_synchronizer = new ViewControllerSynchronizer(view, _internalView);

			// If the grid already has focus, the new detail view is made active right away instead
			// of waiting for the next focus event.
			if (Control.Focused)
				_internalView.SetActive();
		}

		/// <summary>
		/// Cleans up and detaches from the internal view.
		/// </summary>
		protected void CleanupInternalView()
		{
			// Must only be called while an internal view exists, since _synchronizer and
			// _internalView are dereferenced without checks. Steps run in reverse order of
			// SetupInternalView.
			_synchronizer.Detach();
			_synchronizer = null;

			_internalView.Created -= new ViewEventHandler(this.OnDetailCreated);
			DependentViews.Remove(_internalView);

			if (_defaultValueProvider != null)
				_defaultValueProvider.Views.Remove(_internalView);

			_internalView.Deactivate();
			_internalView = null;
		}

		/// <summary>
		/// Raises the managed field is changing event INTERNAL to the adapter.
		/// </summary>
		protected bool RaiseEditingField(IMetaClass metaClass, object instance)
		{
			return RaiseEditingField(metaClass, instance, null);
		}

		/// <summary>
		/// Raises the managed field is changing event INTERNAL to the adapter.
		/// </summary>
		protected bool RaiseEditingField(IMetaClass metaClass, object instance, IMetaField metaField)
		{
			if (metaClass == null) throw new ArgumentNullException("metaClass");
			if (instance == null) throw new ArgumentNullException("instance");

			bool allowEdit = true;

			if (EditingField != null)
			{
				EditEventArgs eventArgs = new EditEventArgs(metaClass, instance, metaField);
				// Any handler can veto the edit by clearing CanEdit. Only the value left after all
				// handlers have run counts, and with no subscribers the edit is always allowed.
				EditingField(this, eventArgs);
				allowEdit = eventArgs.CanEdit;
			}

			return allowEdit;
		}

		/// <summary>
		/// Overridable. Called when adapter has been deemed to be the focused control.
		/// </summary>
		/// <param name="sender">The object which raised the event.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnGotFocus(object sender, EventArgs e)
		{
			if (CanHandleMessages)
			{
				IMetaClass targetClass = this.MetaField.Relationship.TargetClass;
				// base.CurrentSelection holds the last selection this adapter recorded, while
				// this.CurrentSelection reads the grid's live row. When they differ, the selection
				// moved without notification.
				object priorSelection = base.CurrentSelection;
                object currentSelection = this.CurrentSelection;
                View activeView = null;
				
				if (DynamicTypes && currentSelection != null)
					targetClass = Application[currentSelection.GetType()];

				// A dependent view registered for the row's class takes precedence over the
				// internal detail view. Re-activation happens only when the selection moved or the
				// view is not active in every controller.
				activeView = GetDependentView(targetClass);

				if (activeView == null)
					activeView = this.InternalView;

				if (activeView != null)
				{
					if (priorSelection != currentSelection || IsActiveView(activeView) == false)
						activeView.SetActive();
				}
				else
				{
					base.OnGotFocus(sender, e);
				}
			}
		}

		/// <summary>
		/// Determines if the supplied view is the active view of all associated view controllers.
		/// </summary>
		/// <param name="view">The view to be determined if it is the active view for all associates view controllers.</param>
		/// <returns>True if the the supplied view is associated with all view controller, and has all of them as the actives; otherwise False.</returns>
		private bool IsActiveView(View view)
		{
			// A view with no controllers counts as active, because the loop then finds no
			// mismatch.
			bool activeview = false;

			if (view != null)
			{
				activeview = true;

				foreach (ViewController viewController in view.ViewControllers)
				{
					if (viewController.ActiveView != view)
					{
						activeview = false;
						break;
					}
				}
			}

			return activeview;
		}

		/// <summary>
		/// Raises the selection changed event.
		/// </summary>
		/// <param name="prevSelection">The value of the prior selection.</param>
		/// <param name="currSelection">The value of the current selection.</param>
		protected void RaiseSelectionChanged(object prevSelection, object currSelection)
		{
			IMetaClass prevClass = MetaField.Relationship.TargetClass;
			IMetaClass currClass = MetaField.Relationship.TargetClass;

			if (DynamicTypes)
			{
				currClass = currSelection != null ? Application[currSelection.GetType()] : currClass;
				prevClass = prevSelection != null ? Application[prevSelection.GetType()] : prevClass;
			}

			// Notification is suppressed when the newly selected object is already deleted, so the
			// detail view is never bound to a deleted instance.
			if (currSelection == null || currClass.IsDeleted(currSelection) == false)
			{
				RaiseSelectionChanging(prevClass, prevSelection, currClass, currSelection);
				RaiseSelectionChanged(currClass, currSelection, Control.Focused, false);

				if (InternalView != null)
					InternalView.DataInstance = currSelection;
			}
		}

#endregion

#region Private Methods

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemDeleted)
			{
				// Deleting the selected row moves the grid's focus without a selection event, so
				// the change is detected here and reported.
				object prevSelection = base.CurrentSelection;
                object currSelection = this.CurrentSelection;

				if (prevSelection != currSelection)
                    this.RaiseSelectionChanged(prevSelection, currSelection);
			}
		}

		private void OnDetailCreated(object sender, ViewEventArgs e)
		{
			// On a read-only grid, a newly created detail gives focus to the last dependent view
			// other than the internal one. On an editable grid, the editor for the new row is
			// opened instead.
			if (this.ReadOnly == true)
			{
				View view = null;

				foreach (View dependentView in this.DependentViews)
				{
					if (dependentView != this._internalView)
						view = dependentView;
				}

				if (view != null)
					view.Focus();
			}
			else
			{
				this.ActivateEditor();
			}
		}

#endregion
	}
}
