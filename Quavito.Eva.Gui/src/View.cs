using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Core;
using Application = Quavito.Eva.Core.Application;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// The binding context of one data object: its adapters show the fields of
	/// <see cref="DataInstance"/>, a master view drives its detail views.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class View : Component, ISupportInitialize, IApplicationBoundObject
	{
		private Type _dataType = null;
		private Type _applicationType = null;
		private object _dataInstance = null;
		private string _description = "";
		private Control _hostingControl = null;
		private Form _hostingForm = null;
		private View _masterView = null;
		// A view on its own has the Default role; a master view gives its detail and aspect views theirs.
		private ViewRole _viewRole = ViewRole.Default;
		private Application _application = null;
		private bool _allowCreate = true;
		private bool _allowDelete = true;
		private bool _readOnly = false;
		private bool _autoChangeSet = true;
		private bool _isActivated = false;
		private bool _isInitializing = false;
		private bool _activateOnAssign = false;
		private DataAdapter _focusAdapter = null;
		private IBindingAdapter _activeAdapter = null;
		private ICreateStrategy _createStrategy = null;
		private readonly BindingAdapterCollection _adapters;
		private readonly ArrayList _viewRelationships = new ArrayList();
		private readonly ArrayList _viewControllers = new ArrayList();

		#region Construction

		public View()
		{
			_adapters = new BindingAdapterCollection(this);
			_createStrategy = new DefaultCreateStrategy();
		}

		public View(IContainer container) : this()
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			container.Add(this);
		}

		/// <summary>Initializes a view in a role below the master view.</summary>
		public View(View masterView, ViewRole viewRole) : this()
		{
			InternalSetMasterView(masterView, viewRole);
		}

		#endregion

		#region Events

		/// <summary>Occurs when another instance was assigned.</summary>
		public event ViewEventHandler Assigned;
		/// <summary>Occurs when another instance was assigned or an adapter changed the data of the instance.</summary>
		public event ViewEventHandler Changed;
		/// <summary>Occurs when the view created a new instance.</summary>
		public event ViewEventHandler Created;
		/// <summary>Occurs when an adapter of the view receives the focus.</summary>
		public event ViewEventHandler Enter;
		public event BindingAdapterEventHandler ActiveAdapterChanged;
		/// <summary>Occurs when an adapter fails with an exception that is not a validation error.</summary>
		public event AdapterExceptionEventHandler UnhandledException;

		#endregion

		#region Properties

		[Category(Constants.EvaCategory), DefaultValue(null)]
		public Type DataType
		{
			get { return _dataType; }
			set { _dataType = value; }
		}

		[Category(Constants.EvaCategory), DefaultValue(null)]
		public Type ApplicationType
		{
			get { return _applicationType; }
			set { _applicationType = value; }
		}

		[Category(Constants.MiscCategory), DefaultValue("")]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[Category(Constants.MiscCategory), DefaultValue(null)]
		public Control HostingControl
		{
			get { return _hostingControl; }
			set { _hostingControl = value; }
		}

		[Category(Constants.MiscCategory), DefaultValue(null)]
		public Form HostingForm
		{
			get { return _hostingForm != null ? _hostingForm : (_hostingControl == null ? null : _hostingControl.FindForm()); }
			set { _hostingForm = value; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(true)]
		public bool AllowCreate
		{
			get { return _allowCreate; }
			set { _allowCreate = value; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(true)]
		public bool AllowDelete
		{
			get { return _allowDelete; }
			set { _allowDelete = value; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _readOnly || (_masterView != null && _masterView.ReadOnly); }
			set { _readOnly = value; }
		}

		/// <summary>Gets/sets whether edits start a change set of the application, committed by the controller's save action.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(true)]
		public bool AutoChangeSet
		{
			get { return _autoChangeSet; }
			set { _autoChangeSet = value; }
		}

		[Category(Constants.FocusCategory), DefaultValue(null)]
		public DataAdapter FocusAdapter
		{
			get { return _focusAdapter; }
			set { _focusAdapter = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BindingAdapterCollection Adapters
		{
			get { return _adapters; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICreateStrategy CreateStrategy
		{
			get { return _createStrategy; }
			set { _createStrategy = value == null ? new DefaultCreateStrategy() : value; }
		}

		/// <summary>Gets the application: that of the instance, of the master view, or of <see cref="ApplicationType"/> in the default application space.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Application Application
		{
			get
			{
				if (_application == null)
				{
					if (_dataInstance != null)
					{
						_application = Application.GetApplication(_dataInstance);
					}
					else if (_masterView != null)
					{
						_application = _masterView.Application;
					}
					else if (_applicationType != null && ApplicationSpace.DefaultApplicationSpace != null)
					{
						_application = ApplicationSpace.DefaultApplicationSpace.GetApplication(_applicationType);
					}
				}
				return _application;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMetaClass MetaClass
		{
			get { return Application == null || _dataType == null ? null : Application[_dataType]; }
		}

		/// <summary>Gets/sets the shown instance; the adapters are refreshed and <see cref="Assigned"/> is raised.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataInstance
		{
			get { return _dataInstance; }
			set
			{
				if (value != null && _dataType != null && !_dataType.IsInstanceOfType(value))
				{
					throw new ArgumentException("Instance of type '" + value.GetType().FullName + "' can not be shown by a view of type '" + _dataType.FullName + "'.", "value");
				}
				_dataInstance = value;
				if (!_isActivated && _activateOnAssign && value != null)
				{
					Activate();
				}
				else if (_isActivated)
				{
					RefreshAdapters();
				}
				if (Assigned != null)
				{
					Assigned(this, new ViewEventArgs(this));
				}
				// The shown data changed too: views that rebuild from their instance on Changed
				// (map editor, report viewer) load it here.
				RaiseChanged();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View MasterView
		{
			get { return _masterView; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewRole ViewRole
		{
			get { return _viewRole; }
		}

		/// <summary>Gets the <see cref="ViewRelationship"/>s of the views related to this one.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList ViewRelationships
		{
			get { return _viewRelationships; }
		}

		/// <summary>Gets the controllers that control this view.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList ViewControllers
		{
			get { return _viewControllers; }
		}

		[Browsable(false)]
		public bool IsActivated
		{
			get { return _isActivated; }
		}

		[Browsable(false)]
		public bool IsDeactivated
		{
			get { return !_isActivated; }
		}

		#endregion

		#region Activation

		/// <summary>Activates the adapters; without an application activation waits for the first instance.</summary>
		public void Activate()
		{
			if (_isActivated)
			{
				throw new InvalidOperationException("View is already activated.");
			}
			if (Application == null)
			{
				_activateOnAssign = true;
				return;
			}
			_activateOnAssign = false;
			_isActivated = true;
			using (Application.ReadTransaction())
			{
				foreach (IBindingAdapter adapter in _adapters.Clone())
				{
					if (!adapter.IsActivated)
					{
						adapter.Activate();
					}
				}
			}
			RefreshAdapters();
		}

		public void Deactivate()
		{
			_activateOnAssign = false;
			if (!_isActivated)
			{
				return;
			}
			foreach (IBindingAdapter adapter in _adapters.Clone())
			{
				if (adapter.IsActivated)
				{
					adapter.Deactivate();
				}
			}
			_isActivated = false;
		}

		void ISupportInitialize.BeginInit()
		{
			_isInitializing = true;
		}

		/// <summary>Activates the view at run time once the designer code set it up.</summary>
		void ISupportInitialize.EndInit()
		{
			_isInitializing = false;
			if (!_isActivated && !DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				Activate();
			}
		}

		internal bool IsInitializing
		{
			get { return _isInitializing; }
		}

		/// <summary>Sets the master view and the role of this view below it.</summary>
		public void InternalSetMasterView(View masterView, ViewRole viewRole)
		{
			_masterView = masterView;
			_viewRole = viewRole;
			if (masterView != null && _dataInstance == null)
			{
				_application = null;
			}
		}

		#endregion

		#region Operations

		/// <summary>Shows the data of the instance again in all adapters.</summary>
		public void Refresh()
		{
			if (_isActivated)
			{
				RefreshAdapters();
			}
		}

		/// <summary>Moves the focus to the focus adapter or the first adapter that can take it.</summary>
		public void Focus()
		{
			if (!_isActivated)
			{
				return;
			}
			SetActive();
			if (_focusAdapter != null && _focusAdapter.CanFocus())
			{
				_focusAdapter.Focus();
				return;
			}
			foreach (IBindingAdapter adapter in _adapters)
			{
				DataAdapter dataAdapter = adapter as DataAdapter;
				if (dataAdapter != null && dataAdapter.IsActivated && dataAdapter.CanFocus())
				{
					dataAdapter.Focus();
					return;
				}
			}
		}

		/// <summary>Makes this view the active view of its controllers.</summary>
		public void SetActive()
		{
			foreach (ViewController controller in _viewControllers)
			{
				controller.InternalSetActiveView(this);
			}
		}

		public bool CanCreate()
		{
			if (!_isActivated || !_allowCreate || ReadOnly)
			{
				return false;
			}
			using (Application.ReadTransaction())
			{
				return _createStrategy.CanCreate(this);
			}
		}

		/// <summary>Creates an instance through the <see cref="CreateStrategy"/> and shows it.</summary>
		public void Create()
		{
			if (!CanCreate())
			{
				throw new InvalidOperationException("View '" + _description + "' can not create an instance.");
			}
			BeginChangeSet();
			object instance;
			using (ITransaction transaction = Application.WriteTransaction())
			{
				instance = _createStrategy.Create(this);
				transaction.Commit();
			}
			DataInstance = instance;
			if (Created != null)
			{
				Created(this, new ViewEventArgs(this));
			}
		}

		public bool CanDelete()
		{
			if (!_isActivated || !_allowDelete || ReadOnly || _dataInstance == null)
			{
				return false;
			}
			using (Application.ReadTransaction())
			{
				return MetaClass.CanDelete(_dataInstance);
			}
		}

		/// <summary>Deletes the shown instance.</summary>
		public void Delete()
		{
			if (!CanDelete())
			{
				throw new InvalidOperationException("View '" + _description + "' can not delete its instance.");
			}
			BeginChangeSet();
			using (ITransaction transaction = Application.WriteTransaction())
			{
				Application.DeleteInstance(_dataInstance);
				transaction.Commit();
			}
			DataInstance = null;
			RaiseChanged();
		}

		internal void BeginChangeSet()
		{
			if (_autoChangeSet && Application.IsConnected && !Application.IsChangeSetActive)
			{
				Application.BeginChangeSet();
			}
		}

		#endregion

		#region Internal

		private void RefreshAdapters()
		{
			using (Application.ReadTransaction())
			{
				foreach (IBindingAdapter adapter in _adapters.Clone())
				{
					BindingAdapter bindingAdapter = adapter as BindingAdapter;
					if (bindingAdapter != null && bindingAdapter.IsActivated)
					{
						bindingAdapter.InternalRefresh();
					}
				}
			}
		}

		/// <summary>Commits the pending edits of the adapters; false if one of them failed.</summary>
		internal bool CommitAdapters()
		{
			bool committed = true;
			foreach (IBindingAdapter adapter in _adapters.Clone())
			{
				BindingAdapter bindingAdapter = adapter as BindingAdapter;
				if (bindingAdapter != null && bindingAdapter.IsActivated)
				{
					committed &= bindingAdapter.InternalCommit();
				}
			}
			return committed;
		}

		internal void InternalEnter(IBindingAdapter adapter)
		{
			SetActive();
			if (_activeAdapter != adapter)
			{
				_activeAdapter = adapter;
				if (ActiveAdapterChanged != null)
				{
					ActiveAdapterChanged(this, new BindingAdapterEventArgs(adapter));
				}
			}
			if (Enter != null)
			{
				Enter(this, new ViewEventArgs(this));
			}
		}

		internal void InternalLeave(IBindingAdapter adapter)
		{
			if (_activeAdapter == adapter)
			{
				_activeAdapter = null;
			}
		}

		internal void RaiseChanged()
		{
			if (Changed != null)
			{
				Changed(this, new ViewEventArgs(this));
			}
		}

		/// <summary>Passes an exception of an adapter to the handlers; without handlers it is kept as the adapter's message only.</summary>
		internal void RaiseUnhandledException(IAdapter adapter, Exception ex)
		{
			if (UnhandledException != null)
			{
				UnhandledException(this, new AdapterExceptionEventArgs(adapter, ex));
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && _isActivated)
			{
				Deactivate();
			}
			base.Dispose(disposing);
		}
	}
}
