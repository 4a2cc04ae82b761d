/*
 * Binds a DevExpress CheckEdit to a meta field of the adapter's data instance. Refresh maps true,
 * false and null to Checked, Unchecked and Indeterminate, and commit maps them back. The Editor
 * setter accepts only CheckEdit controls, and the commit type defaults to Immediate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// CheckEdit adapter.
	/// </summary>
	public class CheckEditAdapter : XtraValueAdapter
	{
		#region Protected Editor Property

		private DevExpress.XtraEditors.CheckEdit _editor = null;

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		protected override DevExpress.XtraEditors.BaseEdit Editor
		{
			get
			{
				return _editor;
			}
			set 
			{ 
				if (value == null) throw new ArgumentNullException("value");
				// A derived CheckEdit passes this check, but any other BaseEdit throws before
				// _editor changes.
				if (!(value is DevExpress.XtraEditors.CheckEdit)) 
					throw new ArgumentException("Adapter can only be bound to " + typeof(DevExpress.XtraEditors.CheckEdit).Name + " and derived controls.");
				_editor = (DevExpress.XtraEditors.CheckEdit) value;
				// The bound check box becomes the adapter's label only when no label has been set.
				if (Label == null ) Label = _editor;
			}
		}
		#endregion
		#region Public CommitType Property
		[
		Category("Behavior"),
		Description("Determines when data is committed to assinged field."),
		DefaultValue(CommitType.Immediate),
		Browsable(true)
		]
		public new CommitType CommitType
		{
			get
			{
				return base.CommitType;
			}
			set
			{
				// Changing the commit type while the adapter is activated throws, so callers must
				// deactivate it first.
				if (IsActivated) throw new InvalidOperationException("Adapter must be deactivated first.");
				base.CommitType = value;
			}
		}
		#endregion

		public CheckEditAdapter()
		{
			base.CommitType = CommitType.Immediate;
		}

		protected override void OnRefresh()
		{
			object instance = DataInstance;
			// With no data instance the check box keeps whatever state it already shows.
			if (instance != null)
			{
				object value = MetaField.GetValue(instance);
				if (value != null)
				{
					// A non-Boolean value is converted first, e.g. an int 1 gives true and 0 gives
					// false; a value that cannot be converted throws.
					Boolean b = (Boolean) Convert.ChangeType(value, typeof (Boolean));
					_editor.CheckState = b ? CheckState.Checked : CheckState.Unchecked;
				}
				else
				{
					_editor.CheckState = CheckState.Indeterminate;
				}
			}
		}

		protected override bool OnCommit()
		{
			// An Indeterminate box matches neither test below, so it writes null to the field; the
			// commit always reports success.
			object value = null;
			if (_editor.CheckState == CheckState.Checked)
			{
				value = true;
			}
			if (_editor.CheckState == CheckState.Unchecked)
			{
				value = false;
			}
			MetaField.SetValue(DataInstance, value);
			return true;
		}
	}
}
