using System;
using System.Collections;
using System.ComponentModel;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>A list of views; additions and removals are reported.</summary>
	public class ViewCollection : CollectionBase
	{
		public event ViewEventHandler ViewAdded;
		public event ViewEventHandler ViewRemoved;

		public View this[int index]
		{
			get { return (View)List[index]; }
		}

		public int Add(View view)
		{
			return List.Add(view);
		}

		public void Remove(View view)
		{
			List.Remove(view);
		}

		public bool Contains(View view)
		{
			return List.Contains(view);
		}

		protected override void OnValidate(object value)
		{
			if (!(value is View))
			{
				throw new ArgumentException("Value must be a View.", "value");
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (ViewAdded != null)
			{
				ViewAdded(this, new ViewEventArgs((View)value));
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (ViewRemoved != null)
			{
				ViewRemoved(this, new ViewEventArgs((View)value));
			}
		}
	}

	/// <summary>
	/// Drives the action adapters (save, cancel) of the views it controls: save commits the pending
	/// edits and the application's change set, cancel rolls the change set back.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class ViewController : Component, ISupportInitialize
	{
		private string _name = "";
		private bool _isActivated = false;
		private View _activeView = null;
		private readonly AdapterCollection _adapters = new AdapterCollection();
		private readonly ViewCollection _controlledViews = new ViewCollection();
		private DataAdapter _failedAdapter = null;
		private IMessage _failure = null;

		public ViewController()
		{
			_controlledViews.ViewAdded += new ViewEventHandler(OnViewAdded);
			_controlledViews.ViewRemoved += new ViewEventHandler(OnViewRemoved);
		}

		public ViewController(IContainer container) : this()
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			container.Add(this);
		}

		/// <summary>Occurs when an action fails.</summary>
		public event AdapterExceptionEventHandler UnhandledException;

		[DefaultValue("")]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>Gets the action adapters of the controller.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AdapterCollection Adapters
		{
			get { return _adapters; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewCollection ControlledViews
		{
			get { return _controlledViews; }
		}

		/// <summary>Gets the view the user works in.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View ActiveView
		{
			get { return _activeView; }
		}

		[Browsable(false)]
		public bool IsActivated
		{
			get { return _isActivated; }
		}

		public void Activate()
		{
			if (_isActivated)
			{
				throw new InvalidOperationException("Controller is already activated.");
			}
			foreach (IAdapter adapter in _adapters)
			{
				ActionAdapter action = adapter as ActionAdapter;
				if (action != null)
				{
					action.Clicked += new EventHandler(OnActionClicked);
				}
				adapter.Activate();
			}
			_isActivated = true;
			UpdateActions();
		}

		public void Deactivate()
		{
			if (!_isActivated)
			{
				return;
			}
			foreach (IAdapter adapter in _adapters)
			{
				ActionAdapter action = adapter as ActionAdapter;
				if (action != null)
				{
					action.Clicked -= new EventHandler(OnActionClicked);
				}
				adapter.Deactivate();
			}
			_isActivated = false;
		}

		/// <summary>Shows the data of the controlled views again.</summary>
		public void Refresh()
		{
			foreach (View view in new ArrayList(_controlledViews))
			{
				view.Refresh();
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			if (!_isActivated && !DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				Activate();
			}
		}

		internal void InternalSetActiveView(View view)
		{
			_activeView = view;
			UpdateActions();
		}

		private void OnViewAdded(object sender, ViewEventArgs e)
		{
			if (!e.View.ViewControllers.Contains(this))
			{
				e.View.ViewControllers.Add(this);
			}
			if (_activeView == null)
			{
				InternalSetActiveView(e.View);
			}
			// A controller works while it controls views.
			if (!_isActivated && !DesignMode)
			{
				Activate();
			}
		}

		private void OnViewRemoved(object sender, ViewEventArgs e)
		{
			ClearFailure();
			e.View.ViewControllers.Remove(this);
			if (_activeView == e.View)
			{
				InternalSetActiveView(_controlledViews.Count > 0 ? _controlledViews[0] : null);
			}
		}

		/// <summary>The actions are enabled while a view is controlled.</summary>
		private void UpdateActions()
		{
			if (!_isActivated)
			{
				return;
			}
			foreach (IAdapter adapter in _adapters)
			{
				ActionAdapter action = adapter as ActionAdapter;
				if (action != null)
				{
					action.Enabled = _activeView != null;
				}
			}
		}

		private void OnActionClicked(object sender, EventArgs e)
		{
			ActionAdapter action = (ActionAdapter)sender;
			ClearFailure();
			try
			{
				switch (action.ActionType)
				{
					case ActionType.Save:
						Save();
						break;
					case ActionType.Cancel:
						Cancel();
						break;
				}
			}
			catch (Exception ex)
			{
				if (UnhandledException == null)
				{
					if (ShowFailure(_controlledViews, ex))
					{
						return;
					}
					throw;
				}
				UnhandledException(this, new AdapterExceptionEventArgs(action, ex));
			}
		}

		/// <summary>
		/// Shows a failed action as an error message of the first control adapter of the views or
		/// their detail views, in its error box as a failed edit is shown; the next action removes it.
		/// False if the views have no control adapter.
		/// </summary>
		private bool ShowFailure(IEnumerable views, Exception ex)
		{
			foreach (View view in views)
			{
				foreach (IBindingAdapter adapter in view.Adapters)
				{
					ControlAdapter controlAdapter = adapter as ControlAdapter;
					if (controlAdapter != null && controlAdapter.IsActivated)
					{
						_failedAdapter = controlAdapter;
						_failure = new Message(MessageType.Error, ex.Message);
						_failedAdapter.Messages.Add(_failure);
						return true;
					}
				}
				ArrayList details = new ArrayList();
				foreach (ViewRelationship relationship in view.ViewRelationships)
				{
					details.Add(relationship.View);
				}
				if (ShowFailure(details, ex))
				{
					return true;
				}
			}
			return false;
		}

		private void ClearFailure()
		{
			if (_failedAdapter != null)
			{
				_failedAdapter.Messages.Remove(_failure);
				_failedAdapter = null;
			}
		}

		/// <summary>Commits the pending edits; only when all succeed the change set is committed and the views refreshed.</summary>
		private void Save()
		{
			bool committed = true;
			foreach (View view in _controlledViews)
			{
				if (view.IsActivated)
				{
					committed &= view.CommitAdapters();
				}
			}
			// A failed edit stays in its control with its message, so nothing is refreshed then.
			if (!committed)
			{
				return;
			}
			Application application = GetApplication();
			if (application != null && application.IsChangeSetActive)
			{
				application.CommitChangeSet();
			}
			Refresh();
		}

		private void Cancel()
		{
			Application application = GetApplication();
			if (application != null && application.IsChangeSetActive)
			{
				application.RollbackChangeSet();
			}
			Refresh();
		}

		private Application GetApplication()
		{
			foreach (View view in _controlledViews)
			{
				if (view.Application != null)
				{
					return view.Application;
				}
			}
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Deactivate();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>Lets a view be controlled by the controllers of another view until detached.</summary>
	public class ViewControllerSynchronizer
	{
		private readonly View _baseView;
		private readonly View _view;
		private readonly ArrayList _controllers = new ArrayList();

		/// <summary>Synchronizes a view with the controllers of its master view.</summary>
		public ViewControllerSynchronizer(View view) : this(view.MasterView, view)
		{
		}

		public ViewControllerSynchronizer(View baseView, View view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}
			_baseView = baseView;
			_view = view;
			if (_baseView != null)
			{
				foreach (ViewController controller in _baseView.ViewControllers)
				{
					if (!controller.ControlledViews.Contains(_view))
					{
						controller.ControlledViews.Add(_view);
						_controllers.Add(controller);
					}
				}
			}
		}

		/// <summary>Removes the view from the controllers it was added to.</summary>
		public void Detach()
		{
			foreach (ViewController controller in _controllers)
			{
				controller.ControlledViews.Remove(_view);
			}
			_controllers.Clear();
		}
	}
}
