/*
 * Base for adapters that bind one DevExpress editor to one field of the current data instance.
 * Refresh formats the field value into editor text. Commit reads the value back either through the
 * parser or by converting the edit value to the field's type. While activated, edit-value changes
 * raise data-changing and data-changed notifications and, under automatic commit, write the value
 * at once. Opening and closing a popup toggles a flag that suspends color changes.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public abstract class XtraValueAdapter : ValueAdapter
	{
		/// <summary>
		/// Subclasses supply the concrete editor and may reject unsupported control types in the
		/// setter.
		/// </summary>
		protected abstract BaseEdit Editor
		{
			get;
			set;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Enabling clears read-only and re-enables every button of a button editor; OnDisable
			// reverses both before calling the base.
			if (Editor != null)
			{
				Editor.Properties.ReadOnly = false;
				ButtonEdit editor = Editor as ButtonEdit;
				if (editor != null)
				{
					foreach (EditorButton eb in editor.Properties.Buttons)
					{
						eb.Enabled = true;
					}
				}
			}
		}

		protected override void OnDisable()
		{
			if (Editor != null)
			{
				Editor.Properties.ReadOnly = true;
				ButtonEdit editor = Editor as ButtonEdit;
				if (editor != null)
				{
					foreach (EditorButton eb in editor.Properties.Buttons)
					{
						eb.Enabled = false;
					}
				}
			}
			base.OnDisable();
		}

		protected override void OnBindComponent(IComponent target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			// A target that is not a BaseEdit fails at this cast, and subclass setters may apply
			// narrower checks.
			Editor = (BaseEdit)target;
		}

		protected override void OnUnbindComponent()
		{
			this.Editor = null;
		}
		
		protected override void OnActivate()
		{
			base.OnActivate();
			// The parse handler is attached only when a parser exists, and OnDeactivate detaches
			// it under the same condition.
			if (Parser != null)
			{
				this.Editor.ParseEditValue += new ConvertEditValueEventHandler(OnParseEditValue);
			}
			this.Editor.EditValueChanged += new EventHandler(OnEditValueChanged);

			// An empty NullText makes a null value show as a blank editor.
			Editor.Properties.NullText = "";

			// setup popup editor handling event
			PopupBaseEdit editor = this.Editor as PopupBaseEdit;
			if (editor != null)
			{
				editor.QueryPopUp += new CancelEventHandler(OnQueryPopUp);
				editor.QueryCloseUp += new CancelEventHandler(OnQueryCloseUp);
			}
		}

		protected override void OnDeactivate()
		{
			// unset popup editor handling event
			PopupBaseEdit editor = this.Editor as PopupBaseEdit;
			if (editor != null)
			{
				editor.QueryPopUp -= new CancelEventHandler(OnQueryPopUp);
				editor.QueryCloseUp -= new CancelEventHandler(OnQueryCloseUp);
			}

			if (Parser != null)
			{
				this.Editor.ParseEditValue -= new ConvertEditValueEventHandler(OnParseEditValue);
			}
			this.Editor.EditValueChanged -= new EventHandler(OnEditValueChanged);
			base.OnDeactivate();
		}

		protected override void OnRefresh()
		{
			object v = DataInstance;
			
			// set editor text
			string text = "";
			
			// setup formatting

			UpdateFormatting(v);

			// Formatting is updated for the instance before the text is built; a null instance or
			// a null field value leaves the text empty, and empty text is written as null.
			if (v != null && !MetaField.IsNull(v))
			{
				text = this.Formatter.Format(FormatType.Text, v);
			}
			if (text != null && text.Length > 0)
			{
				this.Editor.Text = text;
			}
			else
			{
				this.Editor.Text = null;
			}

			// Clearing IsModified marks the loaded text as not changed by the user.
			Editor.IsModified = false;
		}

		protected override bool OnCommit()
		{
			object v = null;
			if (Parser != null)
			{
				// With a parser, the editor text is parsed in edit format; otherwise the edit
				// value is converted to the field's type, and a value that is still an empty
				// string after conversion is stored as null.
				v = ParseValue(FormatType.Edit, Editor.Text);
			}
			else
			{
				v = Editor.EditValue;
				if (v != null)
				{
					Quavito.Eva.Core.Converter converter = new Quavito.Eva.Core.Converter();
					v = converter.Convert(MetaField.Type, v);
				}
				if (v is string)
				{
					string text = v as string;
					if (text.Length == 0)
						v = null;
				}
			}
			MetaField.SetValue(DataInstance, v);
			return true;
		}

		protected void UpdateFormatting(object instance)
		{
			if (FormatStringProvider != null)
			{
				// Real fields use numeric formatting and all others custom; the display format
				// comes from the text format string and the edit format from the edit format
				// string, both for the given instance.
				DevExpress.Utils.FormatType editorFormatType = MetaField.IsReal ? DevExpress.Utils.FormatType.Numeric : DevExpress.Utils.FormatType.Custom;
				Editor.Properties.DisplayFormat.FormatType = editorFormatType;
				Editor.Properties.EditFormat.FormatType = editorFormatType;
				Editor.Properties.DisplayFormat.FormatString = FormatStringProvider.GetFormatString(FormatType.Text, instance);
				Editor.Properties.EditFormat.FormatString = FormatStringProvider.GetFormatString(FormatType.Edit, instance);
			}
			if (MaskStringProvider != null)
			{
				TextEdit editor = Editor as TextEdit;
				if (editor != null)
				{
					// The mask type follows the field type: date for DateTime fields, otherwise a
					// regular expression, as GridHelper reads the same mask for grid columns.
					editor.Properties.MaskData.MaskType = (MetaField.Type == typeof(DateTime) || MetaField.Type == typeof(DateTime?))
						? MaskType.DateTime : MaskType.Regular;
					editor.Properties.MaskData.EditMask = MaskStringProvider.GetMaskString(FormatType.Edit, instance);
				}
			}
		}

		private bool _isHandlingPopup = false;

		protected bool IsHandlingPopup
		{
			get { return _isHandlingPopup; }
		}

		protected override void ChangeToActiveColors()
		{
			// Active and original colors stay unchanged while a popup is open, that is, between
			// QueryPopUp and QueryCloseUp.
			if (!this.IsHandlingPopup)
			{
				base.ChangeToActiveColors();
			}
		}

		protected override void ChangeToOriginalColors()
		{
			if (!this.IsHandlingPopup)
			{
				base.ChangeToOriginalColors();
			}
		}

		#region Event handlers

		protected virtual void OnEditValueChanged(object sender, EventArgs e)
		{
			if (this.CanHandleMessages)
			{
				if (IsAssigned)
				{
					// Changes made while refreshing or committing are ignored, since OnRefresh
					// sets the editor text itself and that change would otherwise count as a user
					// edit.
					if (!IsRefreshing && !IsCommitting)
					{
						RaiseDataChanging();
						// Auto commit writes the value between the changing and changed
						// notifications; other commit types only raise the notifications.
						if (CommitType == CommitType.Auto)
						{
							CommitChange();
						}
						RaiseDataChanged();
					}
				}
			}
		}

		private void OnParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				object value = ParseValue(e.Value);
				// The event value is replaced and marked handled only when ParseValue returns a
				// different object.
				if (e.Value != value)
				{
					e.Value = value;
					e.Handled = true;
				}
			}
		}

		private void OnQueryPopUp(object sender, CancelEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				// popup  opened (set flag accordingly)
				_isHandlingPopup = true;
			}
		}

		private void OnQueryCloseUp(object sender, CancelEventArgs e)
		{
			if (this.CanHandleMessages)
			{
				// popup closed (reset flag)
				_isHandlingPopup = false;
			}
		}

		#endregion
	}
}
