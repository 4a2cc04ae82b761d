// Stand-in for DevExpress DevExpress.XtraEditors.Controls, .Mask and .Popup (not available from any registry):
// editor buttons, the editor event arguments and delegates, combo and checked-list items, the mask settings
// with the text box that checks them, and the popup window of the popup editors, on plain WinForms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls {
	/// <summary>
	/// Plain WinForms imitations of editor button kinds and styles, editor buttons and their
	/// collections, combo and checked-list items, editor event arguments, input masks and the popup
	/// window of popup editors; buttons, collections and checked-list items raise Changed or call
	/// their owner when they change, and the popup window passes deactivation and the Escape, Enter
	/// and close-up keys to its editor.
	/// </summary>
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Ellipsis, Delete, Combo, DropDown, SpinUp, SpinDown, SpinLeft, SpinRight }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum PictureSizeMode { Clip, Stretch, Zoom }
	public enum BorderStyles { Default, Office2003 }

	public class EditorButton {
		ButtonPredefines kind = ButtonPredefines.Ellipsis;
		bool enabled = true, visible = true;
		internal bool IsDefault;
		internal event EventHandler Changed;
		public EditorButton() { }
		public EditorButton(ButtonPredefines kind) { this.kind = kind; }
		public ButtonPredefines Kind { get { return kind; } set { if(kind == value) return; kind = value; OnChanged(); } }
		public bool Enabled { get { return enabled; } set { if(enabled == value) return; enabled = value; OnChanged(); } }
		/// <summary>
		/// Visible is internal in this stub, while DevExpress makes it public.
		/// </summary>
		internal bool Visible { get { return visible; } set { if(visible == value) return; visible = value; OnChanged(); } }
		/// <summary>The text shown on the button face.</summary>
		internal string DisplayText {
			get {
				switch(kind) {
					case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: return "v";
					case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "^";
					case ButtonPredefines.Ellipsis: return "...";
					case ButtonPredefines.Delete: case ButtonPredefines.Close: return "x";
					case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
					case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
					case ButtonPredefines.OK: return "OK";
					case ButtonPredefines.Plus: return "+";
					case ButtonPredefines.Minus: return "-";
				}
				return "";
			}
		}
		void OnChanged() { if(Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>The buttons of a button editor. Buttons the editor made by default give way to the first ones added.</summary>
	public class EditorButtonCollection : CollectionBase {
		internal event EventHandler Changed;
		internal EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public void AddRange(EditorButton[] buttons) {
			RemoveDefaults();
			foreach(EditorButton b in buttons) List.Add(b);
		}
		internal void AddDefault(EditorButton button) {
			button.IsDefault = true;
			List.Add(button);
		}
		void RemoveDefaults() {
			for(int i = Count - 1; i >= 0; i--) if(this[i].IsDefault) List.RemoveAt(i);
		}
		void OnButtonChanged(object sender, EventArgs e) { RaiseChanged(); }
		protected override void OnInsertComplete(int index, object value) { ((EditorButton)value).Changed += OnButtonChanged; RaiseChanged(); }
		protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Changed -= OnButtonChanged; RaiseChanged(); }
		protected override void OnClearComplete() { RaiseChanged(); }
		void RaiseChanged() { if(Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>The choices of a combo box editor.</summary>
	public class ComboBoxItemCollection : CollectionBase {
		int updateCount;
		internal event EventHandler Changed;
		internal object this[int index] { get { return List[index]; } set { List[index] = value; } }
		public int Add(object item) { return List.Add(item); }
		public void AddRange(object[] items) {
			BeginUpdate();
			try { foreach(object o in items) List.Add(o); } finally { EndUpdate(); }
		}
		internal int IndexOf(object item) { return List.IndexOf(item); }
		internal void BeginUpdate() { updateCount++; }
		internal void EndUpdate() { if(--updateCount == 0) RaiseChanged(); }
		protected override void OnInsertComplete(int index, object value) { RaiseChanged(); }
		protected override void OnRemoveComplete(int index, object value) { RaiseChanged(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { RaiseChanged(); }
		protected override void OnClearComplete() { RaiseChanged(); }
		void RaiseChanged() { if(updateCount == 0 && Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>An entry of a CheckedListBoxControl.</summary>
	public class CheckedListBoxItem {
		object value;
		CheckState checkState;
		internal DevExpress.XtraEditors.CheckedListBoxControl Owner;
		public CheckedListBoxItem() { }
		public CheckedListBoxItem(object value) { this.value = value; }
		public object Value {
			get { return value; }
			set { this.value = value; if(Owner != null) Owner.RefreshItem(this); }
		}
		public CheckState CheckState {
			get { return checkState; }
			set { if(checkState == value) return; checkState = value; if(Owner != null) Owner.RefreshItem(this); }
		}
		internal void SetCheckStateCore(CheckState state) { checkState = state; }
		public override string ToString() { return Owner != null ? Owner.GetItemText(this) : Convert.ToString(value); }
	}

	public class ButtonPressedEventArgs : EventArgs {
		readonly EditorButton button;
		internal ButtonPressedEventArgs(EditorButton button) { this.button = button; }
		public EditorButton Button { get { return button; } }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ChangingEventArgs : CancelEventArgs {
		readonly object oldValue;
		object newValue;
		internal ChangingEventArgs(object oldValue, object newValue) { this.oldValue = oldValue; this.newValue = newValue; }
		public object OldValue { get { return oldValue; } }
		public object NewValue { get { return newValue; } set { newValue = value; } }
	}
	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public class CloseUpEventArgs : EventArgs {
		object value;
		bool acceptValue;
		internal CloseUpEventArgs(object value, bool acceptValue) { this.value = value; this.acceptValue = acceptValue; }
		internal object Value { get { return value; } set { this.value = value; } }
		internal bool AcceptValue { get { return acceptValue; } set { acceptValue = value; } }
	}
	public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

	public class ConvertEditValueEventArgs : EventArgs {
		object value;
		bool handled;
		internal ConvertEditValueEventArgs(object value) { this.value = value; }
		public object Value { get { return value; } set { this.value = value; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

	public class ItemCheckEventArgs : EventArgs {
		readonly int index;
		readonly CheckState state;
		internal ItemCheckEventArgs(int index, CheckState state) { this.index = index; this.state = state; }
		public int Index { get { return index; } }
		public CheckState State { get { return state; } }
	}
	public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

	public class BaseContainerValidateEditorEventArgs : EventArgs {
		object value;
		bool valid = true;
		string errorText = "";
		internal BaseContainerValidateEditorEventArgs(object value) { this.value = value; }
		public object Value { get { return value; } set { this.value = value; } }
		public bool Valid { get { return valid; } set { valid = value; } }
		public string ErrorText { get { return errorText; } set { errorText = value; } }
	}
	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}

namespace DevExpress.XtraEditors.Mask {
	/// <summary>
	/// This stub has only three mask kinds, while DevExpress also has others, such as Numeric,
	/// RegEx and Simple.
	/// </summary>
	public enum MaskType { None, DateTime, Regular }

	/// <summary>The input mask of a text editor.</summary>
	public class MaskProperties {
		MaskType maskType = MaskType.None;
		string editMask = "";
		public MaskType MaskType { get { return maskType; } set { maskType = value; } }
		public string EditMask { get { return editMask; } set { editMask = value == null ? "" : value; } }
		/// <summary>Whether a complete input fits the mask (empty input always does).</summary>
		internal bool IsMatch(string text) {
			// This stub only tests a whole text against the mask: an invalid pattern counts as a
			// match, and a DateTime mask also accepts anything DateTime.TryParse reads. DevExpress
			// masks instead steer each keystroke as the user types.
			if(text == null || text.Length == 0 || editMask.Length == 0) return true;
			switch(maskType) {
				case MaskType.Regular:
					try { return Regex.IsMatch(text, "^(?:" + editMask + ")$"); } catch(ArgumentException) { return true; }
				case MaskType.DateTime:
					DateTime d;
					return DateTime.TryParseExact(text, editMask, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(text, out d);
			}
			return true;
		}
	}

	/// <summary>The text box inside a text editor.</summary>
	public class MaskBox : TextBox {
		internal MaskBox() { BorderStyle = BorderStyle.None; }
	}
}

namespace DevExpress.XtraEditors.Popup {
	/// <summary>The window a popup editor drops down; it closes when it loses activation.</summary>
	public class PopupBaseForm : Form {
		readonly PopupBaseEdit ownerEdit;
		internal bool Closing;
		internal PopupBaseForm(PopupBaseEdit ownerEdit) {
			this.ownerEdit = ownerEdit;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			KeyPreview = true;
		}
		public PopupBaseEdit OwnerEdit { get { return ownerEdit; } }
		protected override void OnDeactivate(EventArgs e) {
			base.OnDeactivate(e);
			if(!Closing) ownerEdit.OnPopupDeactivated();
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if(e.KeyCode == Keys.Escape) { ownerEdit.CancelPopup(); e.Handled = true; }
			else if(e.KeyCode == Keys.Enter || ownerEdit.IsCloseUpKey(e.KeyData)) { ownerEdit.ClosePopup(); e.Handled = true; }
		}
	}
}

namespace DevExpress.XtraEditors.DXErrorProvider {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}

namespace DevExpress.XtraEditors.Registrator {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}

namespace DevExpress.XtraEditors.ViewInfo {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}
