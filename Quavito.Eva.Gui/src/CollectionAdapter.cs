using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.DragDrop;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Base class of the adapters that show the values of a relationship field (grids, trees, lists):
	/// selection, dependent views showing the selected value, drag and drop.
	/// </summary>
	public abstract class CollectionAdapter : ControlAdapter, IDragDropAdapter, IVisibilityHostee
	{
		private object _currentSelection = null;
		private bool _autoFocus = true;
		private bool _allowDrag = false;
		private bool _allowDrop = false;
		private int _maxFetch = 0;
		private string _visibility = "Default";
		private ValueHandler _valueHandler;
		private DragDropHelper _dragDropHelper = null;
		private Control _visibilityHost = null;
		private readonly ViewCollection _dependentViews = new ViewCollection();

		protected CollectionAdapter()
		{
			_valueHandler = new ValueHandler(GetFieldValue);
		}

		#region Events

		[Category(Constants.CustomCategory), Description("Occurs after the selection changed.")]
		public event SelectionEventHandler SelectionChanged;

		[Category(Constants.CustomCategory), Description("Occurs before the selection changes.")]
		public event SelectionChangingEventHandler SelectionChanging;

		[Category(Constants.CustomCategory), Description("Occurs when a view is needed to show or edit a value.")]
		public event AdapterRequestViewEventHandler RequestView;

		#endregion

		#region Properties

		/// <summary>Gets the selected value; subclasses read it from their control.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object CurrentSelection
		{
			get { return _currentSelection; }
		}

		/// <summary>Gets the values next to the selection.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IReadSet CurrentSelectionSiblings
		{
			get
			{
				Set set = new Set();
				if (CurrentSelection != null)
				{
					set.Insert(CurrentSelection);
				}
				return set;
			}
		}

		/// <summary>Gets the values dragged from this adapter.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IReadSet DragDropValues
		{
			get { return CurrentSelectionSiblings; }
		}

		/// <summary>Gets the views that show the selected value.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewCollection DependentViews
		{
			get { return _dependentViews; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(true), Browsable(true)]
		[Description("Defines whether dependent views are focused on selection changed.")]
		public bool AutoFocus
		{
			get { return _autoFocus; }
			set { _autoFocus = value; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(false), Browsable(true)]
		[Description("Determines whether values can be dragged from the control.")]
		public bool AllowDrag
		{
			get { return _allowDrag; }
			set { _allowDrag = value; }
		}

		[Category(Constants.BehaviorCategory), DefaultValue(false), Browsable(true)]
		[Description("Determines whether values can be dropped on the control.")]
		public bool AllowDrop
		{
			get { return _allowDrop; }
			set { _allowDrop = value; }
		}

		/// <summary>Gets/sets the maximum number of values fetched; 0 for no limit.</summary>
		[Category(Constants.DataCategory), DefaultValue(0), Browsable(true)]
		public int MaxFetch
		{
			get { return _maxFetch; }
			set { _maxFetch = value; }
		}

		/// <summary>Gets/sets the visibility context of the fields shown for the values.</summary>
		[Category(Constants.AppearanceCategory), DefaultValue("Default"), Browsable(true)]
		public string Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}

		/// <summary>Gets/sets the function that returns the shown values; by default the field's value.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueHandler ValueHandler
		{
			get { return _valueHandler; }
			set { _valueHandler = value; }
		}

		/// <summary>Gets/sets the control whose visibility decides whether refreshes are done now or when it is shown.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(null), Browsable(true)]
		public Control VisibilityHost
		{
			get { return _visibilityHost; }
			set
			{
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				_visibilityHost = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DragDropHelper DragDropHelper
		{
			get { return _dragDropHelper; }
		}

		#endregion

		#region Activation

		protected override void OnActivate()
		{
			base.OnActivate();
			_dragDropHelper = new DragDropHelper(this);
			if (_allowDrag || _allowDrop)
			{
				_dragDropHelper.RegisterEvents();
			}
			if (_visibilityHost != null)
			{
				_visibilityHost.VisibleChanged += new EventHandler(OnHostVisibleChanged);
			}
		}

		protected override void OnDeactivate()
		{
			if (_allowDrag || _allowDrop)
			{
				_dragDropHelper.UnregisterEvents();
			}
			if (_visibilityHost != null)
			{
				_visibilityHost.VisibleChanged -= new EventHandler(OnHostVisibleChanged);
			}
			_dragDropHelper = null;
			_currentSelection = null;
			base.OnDeactivate();
		}

		#endregion

		#region Selection and dependent views

		protected void RaiseSelectionChanging(IMetaClass currentClass, object current, IMetaClass newClass, object newValue)
		{
			if (SelectionChanging != null)
			{
				SelectionChanging(this, new SelectionChangingEventArgs(this, currentClass, current, newClass, newValue));
			}
		}

		protected void RaiseSelectionChanged(IMetaClass metaClass, object value)
		{
			RaiseSelectionChanged(metaClass, value, false, false);
		}

		/// <summary>Records the selection, shows it in the dependent views and raises <see cref="SelectionChanged"/>.</summary>
		/// <param name="setActive">makes the view showing the value the active view of its controllers.</param>
		/// <param name="focus">moves the focus to that view.</param>
		protected void RaiseSelectionChanged(IMetaClass metaClass, object value, bool setActive, bool focus)
		{
			_currentSelection = value;
			UpdateDependentViews(metaClass, value, setActive, focus);
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new SelectionEventArgs(this, metaClass, value));
			}
		}

		/// <summary>Shows the value in the dependent views of its class; the others are cleared.</summary>
		protected void UpdateDependentViews(IMetaClass metaClass, object value, bool setActive, bool focus)
		{
			View shown = metaClass == null ? null : GetDependentView(metaClass);
			foreach (View view in _dependentViews)
			{
				if (view != shown && view.DataInstance != null)
				{
					view.DataInstance = null;
				}
			}
			if (shown != null)
			{
				shown.DataInstance = value;
				if (setActive)
				{
					shown.SetActive();
				}
				if (focus || (setActive && _autoFocus && value != null))
				{
					shown.Focus();
				}
			}
		}

		/// <summary>Returns the first dependent view whose data type takes instances of the class.</summary>
		protected View GetDependentView(IMetaClass metaClass)
		{
			foreach (View view in _dependentViews)
			{
				if (view.DataType != null && view.DataType.IsAssignableFrom(metaClass.Type))
				{
					return view;
				}
			}
			return null;
		}

		/// <summary>Returns the view to edit instances of the type, asking the host through <see cref="RequestView"/>.</summary>
		public View RequestEditView(Type type)
		{
			View view = GetDependentView(Application[type]);
			if (RequestView != null)
			{
				AdapterRequestViewEventArgs e = new AdapterRequestViewEventArgs(this, view);
				RequestView(this, e);
				view = e.View;
			}
			return view;
		}

		private void OnHostVisibleChanged(object sender, EventArgs e)
		{
			if (_visibilityHost.Visible)
			{
				RefreshIfPending();
			}
		}

		private object GetFieldValue(CollectionAdapter adapter)
		{
			return IsAssigned ? MetaField.GetValue(DataInstance) : null;
		}

		#endregion

		#region Drag and drop

		public virtual IMetaField GetMetaField(int posX, int posY, bool asTarget, Type[] sourceTypes)
		{
			return MetaField;
		}

		public virtual object GetDataInstance(int posX, int posY, bool asTarget)
		{
			return DataInstance;
		}

		void IDragDropAdapter.RaiseDataChanging()
		{
			RaiseDataChanging();
		}

		void IDragDropAdapter.RaiseDataChanged()
		{
			RaiseDataChanged();
		}

		#endregion
	}
}
