/*
 * Binds a GroupBox and, when EnableDisableField names a field of the meta-class, ties the box's
 * enabled state to that field on each refresh. A boolean field enables the box by its value, and
 * while the adapter is activated its changes trigger a refresh. A non-boolean field enables the
 * box according to whether it can be changed on the current instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using Quavito.Eva.Core;


namespace Quavito.Eva.Gui.Adapters {
	/// <summary>
	/// A <see cref="FieldNameAdapter"/> implementation for the control <see cref="System.Windows.Forms.GroupBox"/>.
	/// </summary>
	public class GroupBoxAdapter : FieldNameAdapter {
		GroupBox	_groupBox			= null;
		string		_enableDisableField = null;

		/// <summary>
		/// Initializes a new instance of <see cref="GroupBoxAdapter"/>
		/// </summary>
		public GroupBoxAdapter() {
		}

		protected override void OnActivate() {
			// Subscribes only for boolean fields, matching the check in OnDeactivate so the
			// handler removed is the one added.
			if (_enableDisableField != null && _enableDisableField.Length > 0) {
				IMetaField metaField = View.MetaClass.MetaFields[_enableDisableField];
				if (metaField != null && metaField.Type == typeof(bool))
					metaField.FieldChanged += new FieldChangedEventHandler(OnEnableDisableFieldChanged);
			}
			base.OnActivate();
		}

		protected override void OnDeactivate() {
			if (_enableDisableField != null && _enableDisableField.Length > 0) {
				IMetaField metaField = View.MetaClass.MetaFields[_enableDisableField];
				if (metaField != null && metaField.Type == typeof(bool))
					metaField.FieldChanged -= new FieldChangedEventHandler(OnEnableDisableFieldChanged);
			}
			base.OnDeactivate();
		}

		protected override void OnBindComponent(IComponent target) {
			if (target == null) throw new ArgumentNullException("target");
			_groupBox = (GroupBox)target;
			base.OnBindComponent(target);
		}

		protected override void OnUnbindComponent() {
			_groupBox = null;
			base.OnUnbindComponent();
		}

		/// <summary>
		/// Example: a bool field whose value is false disables the box; with no data instance the
		/// enabled state is left as it was before the base sets the caption.
		/// </summary>
		protected override void OnRefresh() {
			if (_enableDisableField != null && _enableDisableField.Length > 0) {
				IMetaField metaField = MetaClass.MetaFields[_enableDisableField];
				if (metaField != null && DataInstance != null) {
					if (metaField.Type == typeof(bool))
						_groupBox.Enabled = (bool)metaField.GetValue(DataInstance);
					else
						_groupBox.Enabled = metaField.CanChange(DataInstance);
				}
			}
			base.OnRefresh();
		}

		/// <summary>
		/// Name of the field which enables or disables the group box.
		/// </summary>
		[
		Category("Data"), Browsable(true), DefaultValue(""),
		Description(" to enable/disable."),
		Editor("Quavito.Eva.Gui.Design.FieldDropDownTypeEditor, Quavito.Eva.Gui.Design", typeof(UITypeEditor))
		]
		public string EnableDisableField {
			get { return _enableDisableField; }
			set {
				// The name is locked while activated because OnDeactivate looks it up again to
				// unsubscribe; renaming in between would leave the old handler attached.
				if (IsActivated) throw new InvalidOperationException("Adapter must be deactivated first.");
				_enableDisableField = value;
			}
		}

		/// <summary>
		/// Any change to the watched field refreshes the whole adapter, including the caption.
		/// </summary>
		void OnEnableDisableFieldChanged(object sender, FieldChangedEventArgs e) {
			OnRefresh();
		}
	}
}
