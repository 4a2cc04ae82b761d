/*
 * Binds an adapter to one meta field of the view's meta class, named by Field and resolved only
 * when the adapter is activated. Activation looks up the field and subscribes to field or instance
 * change events according to RefreshType. Those events clear warnings and errors and refresh the
 * adapter. Deactivation removes the same handlers and drops the resolved field. The name can only
 * be changed while the adapter is deactivated.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Represents the abstract base class for the adapters of the Eva framework.
	/// </summary>
	public abstract class FieldAdapter : DataAdapter, IFieldAdapter
	{
		/// <summary>
		/// Resolved on activation; stays null while deactivated or when no name is set, which also
		/// makes MetaClass return null.
		/// </summary>
		private IMetaField _metaField = null;
		/// <summary>
		/// An empty or null name leaves the adapter unbound: activation resolves no field and
		/// subscribes to nothing.
		/// </summary>
		private string _metaFieldName = "";

		/// <summary>
		/// Initializes a new instance of the <b>FieldAdapter</b> class.
		/// </summary>
		protected FieldAdapter()
		: base()
	{
	}

		#region Public Properties

		/// <summary>
		/// Gets/sets meta field to use.
		/// </summary>
		[Category(Constants.DataCategory), DefaultValue(""), Editor("Quavito.Eva.Gui.Design.FieldDropDownTypeEditor, Quavito.Eva.Gui.Design", typeof(UITypeEditor)), Browsable(true)]
		[Description("Determines which field is bound to this adapter.")]
		public string Field
		{
			get
			{
				return _metaFieldName;
			}
			set
			{
				// The resolved field and its event subscriptions come from the name at activation,
				// so renaming while active would leave them out of step.
				if (IsActivated)
				{
                    throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				_metaFieldName = value;
				// In the designer the bound control displays the field name as its text.
				if (IsDesignMode)
				{
					Control control = Component as Control;
					if (control != null)
					{
						control.Text = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets the meta class.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMetaClass MetaClass
		{
			get
			{
				if (_metaField == null)
				{
					return null;
				}
				else
				{
					return _metaField.MetaClass;
				}
			}
		}

		/// <summary>
		/// Gets the meta field.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMetaField MetaField
		{
			get
			{
				return _metaField;
			}
		}

		#endregion Public Properties

		#region Protected Methods

		/// <override />
		protected override void OnActivate()
		{
			base.OnActivate();
			// An unknown name throws from InternalGetMetaField, while an empty name yields null
			// and returns before any subscription.
			_metaField = InternalGetMetaField();
			if (_metaField == null)
			{
				return;
			}
			switch (RefreshType)
			{
                case Quavito.Eva.Gui.RefreshType.FieldChange:
					MetaField.FieldChanged += new FieldChangedEventHandler(OnFieldChanged);
					// Instance events are watched here too, so that OnInstanceChanged can rerun
					// OnRefreshProperties for fields with a can-change method.
					if (MetaField.HasCanChangeMethod)
					{
						// metaField.CanChangeMethod mag waarde van klasse(e.g. dataInstance) weergeven
						MetaClass.InstanceChanged += new InstanceChangedEventHandler(OnInstanceChanged);
					}
					break;
				case Quavito.Eva.Gui.RefreshType.ClassChange:
					MetaClass.InstanceChanged += new InstanceChangedEventHandler(OnInstanceChanged);
					break;
				default:
					// nothing
					break;
			}
		}

		/// <override />
		protected override void OnDeactivate()
		{
			// Nothing was subscribed when no field was resolved, so only the base teardown runs.
			if (_metaField == null)
			{
				base.OnDeactivate();
				return;
			}
			// Mirrors the OnActivate switch and removes the same handlers, as long as RefreshType
			// is unchanged since activation.
			switch (RefreshType)
			{
                case Quavito.Eva.Gui.RefreshType.FieldChange:
					MetaField.FieldChanged -= new FieldChangedEventHandler(OnFieldChanged);
					if (MetaField.HasCanChangeMethod)
					{
						// metaField.CanChangeMethod mag waarde van klasse(e.g. dataInstance) weergeven
						MetaClass.InstanceChanged -= new InstanceChangedEventHandler(OnInstanceChanged);
					}
					break;
				case Quavito.Eva.Gui.RefreshType.ClassChange:
					MetaClass.InstanceChanged -= new InstanceChangedEventHandler(OnInstanceChanged);
					break;
				default:
					// nothing
					break;
			}
			_metaField = null;
			base.OnDeactivate();
		}

	#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Retrieves the virtual field of the view's meta class bound to this view.
		/// </summary>
		protected virtual IMetaField InternalGetMetaField()
		{
			IMetaField metaField = null;
			// Returns null without touching View when the name is empty.
			if ((_metaFieldName != null) && (_metaFieldName.Length > 0))
			{
				// A name missing from the meta class throws here instead of leaving the adapter
				// silently unbound.
				metaField = View.MetaClass.MetaFields[_metaFieldName];
				if (metaField == null)
				{
                    string s = "Metafield '"+_metaFieldName+"' could not be found in meta-class '"+View.MetaClass.Name+"'. Please verify binding.";
                    throw new ArgumentException(s);
				}
			}
			return metaField;
		}

		private void OnFieldChanged(object sender, FieldChangedEventArgs e)
		{
			if (!IsActivated)
			{
				return;
			}
			// Handlers are attached only to the resolved field, so an event from another field is
			// rejected.
			if (e.MetaField != MetaField)
			{
				throw new ArgumentException("Adapter called from invalid meta-field.", "e");
			}
            // Refreshes only for this adapter's own data instance, and not while it is committing
            // or refreshing, so its own writes do not trigger another refresh.
            if (RefreshType == Quavito.Eva.Gui.RefreshType.FieldChange && e.Instance == DataInstance && !IsCommitting && !IsRefreshing)
			{
				Messages.Clear(MessageType.Warning);
				Messages.Clear(MessageType.Error);
				Refresh(e.ChangeType, e.Value);
			}
		}

		private void OnInstanceChanged(object sender, InstanceChangedEventArgs e)
		{
			if (!IsActivated)
			{
				return;
			}
			if (e.Instance != DataInstance)
			{
				return;
			}
			// Tracks whether the full refresh ran, because that refresh already covers the
			// property update done below.
			bool refreshed = false;
            if (RefreshType == Quavito.Eva.Gui.RefreshType.ClassChange && !IsCommitting && !IsRefreshing)
            {
                Messages.Clear(MessageType.Warning);
                Messages.Clear(MessageType.Error);
                Refresh();
                refreshed = true;
            }

			if (!refreshed)
			{
				// Under FieldChange, instance events arrive only for fields with a can-change
				// method, so this path re-evaluates whether the field may still be edited.
				if ((MetaField.HasCanChangeMethod))
				{
					OnRefreshProperties();
				}
			}
		}
		#endregion Private Methods
	}
}
