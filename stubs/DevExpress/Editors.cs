// Stand-in for DevExpress DevExpress.XtraEditors (not available from any registry): the editors over the
// WinForms controls they resemble. BaseEdit keeps EditValue and turns text into values through the
// ParseEditValue event; its settings and events live in its Properties (a RepositoryItem), which in-place
// editors share with their grid column, tree column or vertical grid row.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public abstract class BaseEdit : Control {
		RepositoryItem properties;
		object editValue;
		bool isModified;
		protected int LockText;

		protected BaseEdit() {
			properties = CreateRepositoryItem();
			properties.PropertiesChanged += OnPropertiesChangedHandler;
			BackColor = SystemColors.Window;
			SetStyle(ControlStyles.Selectable, true);
		}
		protected override Size DefaultSize { get { return new Size(100, 20); } }
		protected abstract RepositoryItem CreateRepositoryItem();
		public RepositoryItem Properties { get { return properties; } }
		internal void SetProperties(RepositoryItem item) {
			properties.PropertiesChanged -= OnPropertiesChangedHandler;
			properties = item;
			properties.PropertiesChanged += OnPropertiesChangedHandler;
			OnPropertiesChanged();
		}
		void OnPropertiesChangedHandler(object sender, EventArgs e) { OnPropertiesChanged(); }
		bool itemEnabled = true;
		/// <summary>Follows changes of Properties.Enabled (the editor's own Enabled stays as set otherwise).</summary>
		protected void ApplyItemEnabled() {
			if(properties.Enabled == itemEnabled) return;
			itemEnabled = properties.Enabled;
			Enabled = itemEnabled;
		}
		protected virtual void OnPropertiesChanged() { }

		public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
		public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }
		public event ConvertEditValueEventHandler ParseEditValue { add { properties.ParseEditValue += value; } remove { properties.ParseEditValue -= value; } }

		public bool IsModified { get { return isModified; } set { isModified = value; } }

		public virtual object EditValue {
			get { return editValue; }
			set { SetEditValue(value, false); }
		}

		/// <summary>Sets the value; EditValueChanging may cancel or change it, EditValueChanged follows a change.</summary>
		protected bool SetEditValue(object value, bool fromText) {
			if(object.Equals(editValue, value)) {
				if(!fromText) UpdateDisplayText();
				return true;
			}
			ChangingEventArgs e = new ChangingEventArgs(editValue, value);
			properties.RaiseEditValueChanging(this, e);
			if(e.Cancel) {
				UpdateDisplayText();
				return false;
			}
			editValue = e.NewValue;
			isModified = true;
			if(!fromText || !object.Equals(value, e.NewValue)) UpdateDisplayText();
			OnEditValueChanged();
			properties.RaiseEditValueChanged(this);
			return true;
		}
		protected virtual void OnEditValueChanged() { }

		/// <summary>Turns entered text into a value: ParseEditValue first, else the editor's own conversion.</summary>
		protected object ParseText(string text, out bool ok) {
			ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(text);
			properties.RaiseParseEditValue(this, e);
			if(e.Handled) { ok = true; return e.Value; }
			return ConvertText(text, out ok);
		}
		protected virtual object ConvertText(string text, out bool ok) { ok = true; return text; }

		/// <summary>The text shown for the current value (edit format while focused).</summary>
		protected string GetValueText() {
			FormatInfo format = ContainsFocus && properties.EditFormat.FormatString.Length > 0 ? properties.EditFormat : properties.DisplayFormat;
			return EditValue == null ? "" : format.GetDisplayText(EditValue);
		}
		protected virtual void UpdateDisplayText() { }

		public override string Text {
			get { return GetValueText(); }
			set {
				bool ok;
				object v = ParseText(value == null ? "" : value, out ok);
				if(ok) SetEditValue(v, false);
			}
		}

		public virtual void SelectAll() { }

		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
			properties.RaiseEnter(this);
		}
		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			properties.RaiseLeave(this);
		}
		/// <summary>Hands keys of the inner control to this editor's and its Properties' key events.</summary>
		internal void ForwardKeyDown(KeyEventArgs e) { OnKeyDown(e); if(!e.Handled) properties.RaiseKeyDown(this, e); if(!e.Handled) OnEditorKeyDown(e); }
		internal void ForwardKeyUp(KeyEventArgs e) { OnKeyUp(e); if(!e.Handled) properties.RaiseKeyUp(this, e); }
		protected virtual void OnEditorKeyDown(KeyEventArgs e) { }
		protected void HookInner(Control inner) {
			inner.KeyDown += delegate(object s, KeyEventArgs e) { ForwardKeyDown(e); };
			inner.KeyUp += delegate(object s, KeyEventArgs e) { ForwardKeyUp(e); };
			inner.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
			inner.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
			inner.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
			// The editor loses the focus when its inner control does (as the grid in Container.cs).
			inner.LostFocus += delegate { OnLostFocus(EventArgs.Empty); };
		}
	}

	public class TextEdit : BaseEdit {
		readonly MaskBox box;
		string lastValidText = "";
		public TextEdit() {
			box = new MaskBox();
			box.Dock = DockStyle.Fill;
			Padding = new Padding(2);
			Controls.Add(box);
			HookInner(box);
			box.TextChanged += OnBoxTextChanged;
			box.Leave += delegate { OnBoxLeave(); };
			OnPropertiesChanged();
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
		public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
		protected MaskBox Box { get { return box; } }

		protected override void OnPropertiesChanged() {
			if(box == null) return;
			// A MaxLength of 0 or less falls back to the text box's limit of 32767 characters,
			// whereas in DevExpress 0 means no limit.
			box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
			box.PasswordChar = Properties.PasswordChar;
			box.ReadOnly = Properties.ReadOnly || IsTextReadOnly;
			box.Visible = !IsTextHidden;
			ApplyItemEnabled();
		}
		protected virtual bool IsTextReadOnly { get { return false; } }
		protected virtual bool IsTextHidden { get { return false; } }

		public override string Text {
			get { return box.Text; }
			set {
				string text = value == null ? "" : value;
				bool ok;
				object v = ParseText(text, out ok);
				if(ok) SetEditValue(v, false); else SetBoxText(text);
			}
		}
		protected override void UpdateDisplayText() { SetBoxText(GetValueText()); }
		protected void SetBoxText(string text) {
			LockText++;
			try { box.Text = text == null ? "" : text; lastValidText = box.Text; } finally { LockText--; }
		}
		void OnBoxTextChanged(object sender, EventArgs e) {
			if(LockText > 0) return;
			IsModified = true;
			if(!Properties.MaskData.IsMatch(box.Text)) return;
			bool ok;
			object v = ParseText(box.Text, out ok);
			if(ok) {
				lastValidText = box.Text;
				SetEditValue(v, true);
			}
		}
		void OnBoxLeave() {
			// text that fits neither the mask nor the value type goes back to the last value
			if(box.Text != lastValidText) SetBoxText(lastValidText);
			else if(!IsModified) UpdateDisplayText();
		}
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
			if(!IsModified && Properties.EditFormat.FormatString.Length > 0) UpdateDisplayText();
		}
		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); box.Focus(); }
		protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); if(box != null) box.BackColor = BackColor; }
		protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); if(box != null) box.ForeColor = ForeColor; }

		public void Select(int start, int length) { box.Select(start, length); }
		public override void SelectAll() { box.SelectAll(); }
		public void ScrollToCaret() { box.ScrollToCaret(); }
		public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
		public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
		public new bool Focus() { return box.Focus(); }
	}

	public class MemoEdit : TextEdit {
		public MemoEdit() {
			Box.Multiline = true;
			Box.AcceptsReturn = true;
			Box.ScrollBars = ScrollBars.Vertical;
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
	}

	public class ButtonEdit : TextEdit {
		readonly Panel buttonPanel;
		public ButtonEdit() {
			buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Right;
			buttonPanel.Width = 0;
			Controls.Add(buttonPanel);
			RefreshButtons();
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
		public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

		protected override bool IsTextReadOnly { get { return Properties.TextEditStyle == TextEditStyles.DisableTextEditor; } }
		protected override bool IsTextHidden { get { return Properties.TextEditStyle == TextEditStyles.HideTextEditor; } }
		protected override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			RefreshButtons();
		}
		/// <summary>Lays out one face button per visible editor button, right of the text.</summary>
		protected virtual void RefreshButtons() {
			if(buttonPanel == null) return;
			buttonPanel.Controls.Clear();
			int x = 0;
			foreach(EditorButton eb in FaceButtons) {
				if(!eb.Visible) continue;
				Button b = new Button();
				b.Text = eb.DisplayText;
				b.Tag = eb;
				b.FlatStyle = FlatStyle.Flat;
				b.Font = new Font(FontFamily.GenericSansSerif, 6.5f);
				b.TabStop = false;
				b.Enabled = eb.Enabled && Properties.Enabled;
				b.SetBounds(x, 0, 18, Math.Max(buttonPanel.Height, 16));
				b.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
				b.Click += OnFaceButtonClick;
				buttonPanel.Controls.Add(b);
				x += 18;
			}
			buttonPanel.Width = x;
		}
		/// <summary>The buttons shown on the editor's face.</summary>
		protected virtual IEnumerable FaceButtons { get { return Properties.Buttons; } }
		void OnFaceButtonClick(object sender, EventArgs e) { PerformClick((EditorButton)((Button)sender).Tag); }
		/// <summary>Presses an editor button: raises ButtonPressed.</summary>
		internal virtual void PerformClick(EditorButton button) {
			if(button == null || !button.Enabled) return;
			Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(button));
		}
	}

	/// <summary>A ButtonEdit that drops down a popup window under itself.</summary>
	public class PopupBaseEdit : ButtonEdit {
		PopupBaseForm popupForm;
		Control popupContent;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
		internal new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
		public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
		public event CancelEventHandler QueryCloseUp { add { Properties.QueryCloseUp += value; } remove { Properties.QueryCloseUp -= value; } }
		public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }

		public bool IsPopupOpen { get { return popupForm != null; } }

		internal override void PerformClick(EditorButton button) {
			base.PerformClick(button);
			if(button != null && button.Enabled && (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)) {
				if(IsPopupOpen) ClosePopup(); else ShowPopup();
			}
		}
		public virtual void ShowPopup() {
			if(IsPopupOpen || Properties.ReadOnly || !Enabled) return;
			CancelEventArgs e = new CancelEventArgs();
			Properties.RaiseQueryPopUp(this, e);
			if(e.Cancel) return;
			Control content = CreatePopupContent();
			if(content == null) return;
			popupContent = content;
			popupForm = new PopupBaseForm(this);
			Size size = content.Size;
			popupForm.ClientSize = new Size(Math.Max(Width, size.Width), Math.Max(size.Height, 20));
			content.Dock = DockStyle.Fill;
			content.Visible = true;
			popupForm.Controls.Add(content);
			popupForm.Location = PointToScreen(new Point(0, Height));
			Form owner = FindForm();
			if(owner != null) popupForm.Show(owner); else popupForm.Show();
			Properties.RaisePopup(this);
		}
		/// <summary>Closes the popup and takes its value.</summary>
		public void ClosePopup() { ClosePopupCore(true); }
		/// <summary>Closes the popup and keeps the previous value.</summary>
		public void CancelPopup() { ClosePopupCore(false); }
		protected virtual void ClosePopupCore(bool accept) {
			if(!IsPopupOpen) return;
			CancelEventArgs q = new CancelEventArgs();
			Properties.RaiseQueryCloseUp(this, q);
			if(q.Cancel && accept) return;
			object value = accept ? GetPopupValue() : EditValue;
			PopupBaseForm form = popupForm;
			popupForm = null;
			form.Closing = true;
			form.Controls.Remove(popupContent);
			ReleasePopupContent(popupContent);
			popupContent = null;
			form.Close();
			form.Dispose();
			CloseUpEventArgs e = new CloseUpEventArgs(value, accept);
			Properties.RaiseCloseUp(this, e);
			if(e.AcceptValue) EditValue = e.Value;
			if(CanFocus) Focus();
		}
		internal virtual void OnPopupDeactivated() {
			if(Properties.CloseOnOuterMouseClick || Properties.CloseOnLostFocus) CancelPopup();
		}
		internal bool IsCloseUpKey(Keys keys) { return Properties.CloseUpKey.IsExist && Properties.CloseUpKey.Key == keys; }
		protected virtual Control CreatePopupContent() { return null; }
		protected virtual object GetPopupValue() { return EditValue; }
		protected virtual void ReleasePopupContent(Control content) { content.Dispose(); }

		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(IsCloseUpKey(e.KeyData) || e.KeyData == (Keys.Alt | Keys.Down)) {
				if(IsPopupOpen) ClosePopup(); else ShowPopup();
				e.Handled = true;
			}
			else if(e.KeyCode == Keys.Escape && IsPopupOpen) { CancelPopup(); e.Handled = true; }
		}
		protected override void Dispose(bool disposing) {
			if(disposing && popupForm != null) CancelPopup();
			base.Dispose(disposing);
		}
	}

	public class ComboBoxEdit : PopupBaseEdit {
		int lastIndex = -1;
		ListBox list;
		public ComboBoxEdit() {
			Box.MouseDown += delegate { if(IsTextReadOnly && !IsPopupOpen) ShowPopup(); };
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
		public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }

		public int SelectedIndex {
			get { return Properties.Items.IndexOf(EditValue); }
			set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
		}
		protected override void OnEditValueChanged() {
			int index = SelectedIndex;
			if(index != lastIndex) {
				lastIndex = index;
				Properties.RaiseSelectedIndexChanged(this);
			}
		}
		protected override object ConvertText(string text, out bool ok) {
			ok = true;
			foreach(object item in Properties.Items) {
				if(string.Compare(Convert.ToString(item), text, !Properties.CaseSensitiveSearch) == 0) return item;
			}
			return text;
		}
		protected override Control CreatePopupContent() {
			list = new ListBox();
			list.IntegralHeight = false;
			foreach(object item in Properties.Items) list.Items.Add(item);
			list.SelectedIndex = SelectedIndex;
			// The drop-down shows at most ten rows here, a fixed count; DevExpress sizes it by the
			// item's DropDownRows setting.
			list.Height = Math.Min(Math.Max(Properties.Items.Count, 1), 10) * list.ItemHeight + 4;
			list.MouseClick += delegate { if(list.SelectedIndex >= 0) ClosePopup(); };
			list.KeyDown += delegate(object s, KeyEventArgs e) { if(e.KeyCode == Keys.Enter) { ClosePopup(); e.Handled = true; } };
			return list;
		}
		protected override object GetPopupValue() { return list != null && list.SelectedIndex >= 0 ? list.SelectedItem : EditValue; }
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			if(e.Handled || IsPopupOpen || Properties.ReadOnly || Properties.Items.Count == 0) return;
			if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
				int i = SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
				SelectedIndex = Math.Max(0, Math.Min(Properties.Items.Count - 1, i));
				e.Handled = true;
			}
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			if(Properties.CycleOnDblClick && !Properties.ReadOnly && Properties.Items.Count > 0) SelectedIndex = (SelectedIndex + 1) % Properties.Items.Count;
		}
	}

	public class DateEdit : PopupBaseEdit {
		MonthCalendar calendar;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
		public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
		protected override object ConvertText(string text, out bool ok) {
			ok = true;
			if(text.Trim().Length == 0) return null;
			DateTime d;
			ok = DateTime.TryParseExact(text, Properties.EditFormat.FormatString, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(text, out d);
			return ok ? (object)d : null;
		}
		/// <summary>
		/// The popup is a plain MonthCalendar, without the Today and Clear buttons of the
		/// DevExpress date popup.
		/// </summary>
		protected override Control CreatePopupContent() {
			calendar = new MonthCalendar();
			calendar.MaxSelectionCount = 1;
			if(EditValue is DateTime) calendar.SetDate((DateTime)EditValue);
			calendar.Size = calendar.PreferredSize.IsEmpty ? new Size(230, 160) : calendar.PreferredSize;
			calendar.DateSelected += delegate { ClosePopup(); };
			return calendar;
		}
		protected override object GetPopupValue() { return calendar != null ? (object)calendar.SelectionStart.Date : EditValue; }
	}

	/// <summary>Numeric editor whose popup offers a spinner for the value.</summary>
	public class CalcEdit : PopupBaseEdit {
		NumericUpDown spinner;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCalcEdit(); }
		public new RepositoryItemCalcEdit Properties { get { return (RepositoryItemCalcEdit)base.Properties; } }
		internal decimal Value { get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue); } set { EditValue = value; } }
		protected override object ConvertText(string text, out bool ok) { return ParseDecimal(text, out ok); }
		/// <summary>The number in the text, or null for an empty text or (with ok false) one that is no number.</summary>
		internal static object ParseDecimal(string text, out bool ok) {
			ok = true;
			if(text.Trim().Length == 0) return null;
			decimal d;
			ok = decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
			return ok ? (object)d : null;
		}
		/// <summary>
		/// The popup is a numeric spinner showing two decimal places, where DevExpress drops down a
		/// calculator.
		/// </summary>
		protected override Control CreatePopupContent() {
			spinner = new NumericUpDown();
			spinner.Minimum = decimal.MinValue;
			spinner.Maximum = decimal.MaxValue;
			spinner.DecimalPlaces = 2;
			spinner.Value = Value;
			spinner.KeyDown += delegate(object s, KeyEventArgs e) { if(e.KeyCode == Keys.Enter) { ClosePopup(); e.Handled = true; } };
			return spinner;
		}
		protected override object GetPopupValue() { return spinner != null ? (object)spinner.Value : EditValue; }
	}

	/// <summary>Image editor: the popup shows the image and loads or clears it.</summary>
	public class ImageEdit : PopupBaseEdit {
		Image pending;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageEdit(); }
		public new RepositoryItemImageEdit Properties { get { return (RepositoryItemImageEdit)base.Properties; } }
		public Image Image { get { return EditValue as Image; } set { EditValue = value; } }
		protected override bool IsTextReadOnly { get { return true; } }
		protected override Control CreatePopupContent() {
			pending = Image;
			Panel panel = new Panel();
			panel.Size = new Size(Math.Max(Width, 200), 160);
			PictureBox picture = new PictureBox();
			picture.Dock = DockStyle.Fill;
			picture.SizeMode = PictureBoxSizeMode.Zoom;
			picture.Image = pending;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 28;
			Button load = new Button(), clear = new Button(), ok = new Button();
			load.Text = "Load...";
			clear.Text = "Clear";
			ok.Text = "OK";
			load.Click += delegate {
				using(OpenFileDialog dlg = new OpenFileDialog()) {
					dlg.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|All files|*.*";
					if(dlg.ShowDialog() == DialogResult.OK) { pending = Image.FromFile(dlg.FileName); picture.Image = pending; }
				}
			};
			clear.Click += delegate { pending = null; picture.Image = null; };
			ok.Click += delegate { ClosePopup(); };
			buttons.Controls.AddRange(new Control[] { load, clear, ok });
			panel.Controls.Add(picture);
			panel.Controls.Add(buttons);
			return panel;
		}
		protected override object GetPopupValue() { return pending; }
		protected override void UpdateDisplayText() { SetBoxText(Image != null ? "(Image)" : ""); }
	}

	/// <summary>Memo editor whose multi-line text is edited in a popup.</summary>
	public class MemoExEdit : PopupBaseEdit {
		TextBox memo;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoExEdit(); }
		protected override Control CreatePopupContent() {
			memo = new TextBox();
			memo.Multiline = true;
			memo.AcceptsReturn = true;
			memo.ScrollBars = ScrollBars.Vertical;
			memo.Size = new Size(Math.Max(Width, 200), 120);
			memo.Text = Convert.ToString(EditValue);
			return memo;
		}
		protected override object GetPopupValue() { return memo != null ? memo.Text : EditValue; }
	}

	/// <summary>Drops down a PopupContainerControl; the value is set by the CloseUp handlers.</summary>
	public class PopupContainerEdit : PopupBaseEdit {
		Control oldParent;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
		public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
		protected override Control CreatePopupContent() {
			PopupContainerControl c = Properties.PopupControl;
			if(c == null) return null;
			oldParent = c.Parent;
			if(oldParent != null) oldParent.Controls.Remove(c);
			return c;
		}
		protected override void ReleasePopupContent(Control content) {
			content.Visible = false;
			content.Dock = DockStyle.None;
			if(oldParent != null && !oldParent.IsDisposed) oldParent.Controls.Add(content);
			oldParent = null;
		}
		internal override void OnPopupDeactivated() {
			if(Properties.CloseOnOuterMouseClick || Properties.CloseOnLostFocus) ClosePopup();
		}
	}

	/// <summary>The panel a PopupContainerEdit drops down; hidden until then.</summary>
	public class PopupContainerControl : Panel {
		public PopupContainerControl() {
			Visible = false;
			BorderStyle = BorderStyle.FixedSingle;
		}
	}

	public class SpinEdit : ButtonEdit {
		public SpinEdit() { EditValue = 0m; IsModified = false; }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
		public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
		internal decimal Value { get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue); } set { EditValue = value; } }
		protected override object ConvertText(string text, out bool ok) {
			object d = CalcEdit.ParseDecimal(text, out ok);
			return d == null ? null : (object)Properties.Clamp((decimal)d);
		}
		/// <summary>A spin editor shows an up and a down button, enabled like its first button.</summary>
		protected override IEnumerable FaceButtons {
			get {
				bool enabled = Properties.Buttons.Count == 0 || Properties.Buttons[0].Enabled;
				EditorButton up = new EditorButton(ButtonPredefines.SpinUp), down = new EditorButton(ButtonPredefines.SpinDown);
				up.Enabled = down.Enabled = enabled;
				return new EditorButton[] { up, down };
			}
		}
		internal override void PerformClick(EditorButton button) {
			base.PerformClick(button);
			if(button != null && button.Enabled) Spin(button.Kind != ButtonPredefines.SpinDown);
		}
		/// <summary>Steps the value by Increment within MinValue..MaxValue.</summary>
		internal void Spin(bool up) {
			if(Properties.ReadOnly) return;
			EditValue = Properties.Clamp(Value + (up ? Properties.Increment : -Properties.Increment));
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			if(e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) return;
			if(Properties.UseCtrlIncrement && !e.Control) return;
			Spin(e.KeyCode == Keys.Up);
			e.Handled = true;
		}
	}

	public class CheckEdit : BaseEdit {
		readonly CheckBox check;
		public CheckEdit() {
			check = new CheckBox();
			check.Dock = DockStyle.Fill;
			Controls.Add(check);
			HookInner(check);
			check.CheckStateChanged += delegate {
				if(LockText > 0) return;
				IsModified = true;
				SetEditValue(StateToValue(check.CheckState), true);
			};
			BackColor = SystemColors.Control;
			EditValue = false;
			IsModified = false;
			OnPropertiesChanged();
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
		public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
		protected override void OnPropertiesChanged() {
			if(check == null) return;
			check.Text = Properties.Caption;
			check.AutoCheck = !Properties.ReadOnly;
			ApplyItemEnabled();
			ViewStyle s = Properties.Style;
			if(s != null) {
				if(!s.BackColor.IsEmpty) BackColor = s.BackColor;
				if(!s.ForeColor.IsEmpty) ForeColor = s.ForeColor;
				if(s.Font != null) Font = s.Font;
			}
		}
		static object StateToValue(CheckState state) { return state == CheckState.Indeterminate ? null : (object)(state == CheckState.Checked); }
		public CheckState CheckState {
			get { return EditValue is bool ? ((bool)EditValue ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate; }
			set { EditValue = StateToValue(value); }
		}
		protected override object ConvertText(string text, out bool ok) {
			bool b;
			ok = true;
			if(bool.TryParse(text, out b)) return b;
			return text.Length == 0 ? null : (object)(text == "1");
		}
		protected override void UpdateDisplayText() {
			LockText++;
			try { check.CheckState = CheckState; } finally { LockText--; }
		}
		/// <summary>
		/// Reading Text gives the caption, but setting it parses the text into EditValue; in
		/// DevExpress, setting Text changes the caption.
		/// </summary>
		public override string Text { get { return check.Text; } set { base.Text = value; } }
		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); check.Focus(); }
	}

	public class PictureEdit : BaseEdit {
		readonly PictureBox picture;
		/// <summary>
		/// The picture here has no context menu; a DevExpress PictureEdit offers one for cutting,
		/// copying, pasting, loading and saving the image.
		/// </summary>
		public PictureEdit() {
			picture = new PictureBox();
			picture.Dock = DockStyle.Fill;
			Controls.Add(picture);
			HookInner(picture);
			OnPropertiesChanged();
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
		public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
		public Image Image { get { return EditValue as Image; } set { EditValue = value; } }
		protected override void OnPropertiesChanged() {
			if(picture == null) return;
			PictureSizeMode m = Properties.SizeMode;
			picture.SizeMode = m == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : m == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
		}
		protected override object ConvertText(string text, out bool ok) { ok = text.Length == 0; return null; }
		protected override void UpdateDisplayText() {
			Image image = EditValue as Image;
			if(image == null && EditValue is Icon) image = ((Icon)EditValue).ToBitmap();
			picture.Image = image;
		}
	}

	public class BaseButton : Button {
	}

	public class SimpleButton : BaseButton {
	}

	/// <summary>A checked list of CheckedListBoxItem entries over the WinForms CheckedListBox.</summary>
	public class CheckedListBoxControl : Control, ISupportInitialize {
		readonly CheckedListBox list;
		readonly CheckedListBoxItemCollection items;
		string displayMember = "";
		SortOrder sortOrder = SortOrder.None;
		int lockEvents;
		public event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
		public event EventHandler SelectedIndexChanged;
		public CheckedListBoxControl() {
			items = new CheckedListBoxItemCollection(this);
			list = new CheckedListBox();
			list.Dock = DockStyle.Fill;
			list.IntegralHeight = false;
			Controls.Add(list);
			list.ItemCheck += OnListItemCheck;
			list.SelectedIndexChanged += delegate { if(lockEvents == 0 && SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); };
		}
		public CheckedListBoxItemCollection Items { get { return items; } }
		public bool CheckOnClick { get { return list.CheckOnClick; } set { list.CheckOnClick = value; } }
		public string DisplayMember { get { return displayMember; } set { displayMember = value == null ? "" : value; Rebuild(); } }
		public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; Rebuild(); } }
		public int SelectedIndex { get { return list.SelectedIndex; } set { list.SelectedIndex = value; } }
		public object SelectedItem { get { return list.SelectedIndex >= 0 ? items[list.SelectedIndex] : null; } }
		public void BeginInit() { }
		public void EndInit() { Rebuild(); }

		/// <summary>The text of an item: its value's DisplayMember property, else the value itself.</summary>
		internal string GetItemText(CheckedListBoxItem item) {
			object v = item.Value;
			if(v != null && displayMember.Length > 0) {
				PropertyDescriptor p = TypeDescriptor.GetProperties(v)[displayMember];
				if(p != null) v = p.GetValue(item.Value);
			}
			return Convert.ToString(v);
		}
		internal void RefreshItem(CheckedListBoxItem item) {
			int i = items.IndexOf(item);
			if(i < 0 || items.UpdateCount > 0 || i >= list.Items.Count) return;
			lockEvents++;
			try {
				list.Items[i] = item;
				list.SetItemCheckState(i, item.CheckState);
			} finally { lockEvents--; }
		}
		/// <summary>Rebuilds the shown list from Items (sorted by text when SortOrder asks for it).</summary>
		internal void Rebuild() {
			if(items.UpdateCount > 0) return;
			items.Sort(sortOrder);
			lockEvents++;
			try {
				object selected = SelectedItem;
				list.BeginUpdate();
				list.Items.Clear();
				foreach(CheckedListBoxItem item in items) list.Items.Add(item, item.CheckState);
				list.EndUpdate();
				if(selected != null) list.SelectedIndex = items.IndexOf((CheckedListBoxItem)selected);
			} finally { lockEvents--; }
		}
		void OnListItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
			if(lockEvents > 0 || e.Index < 0 || e.Index >= items.Count) return;
			items[e.Index].SetCheckStateCore(e.NewValue);
			if(ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue));
		}
	}

	public class CheckedListBoxItemCollection : CollectionBase {
		readonly CheckedListBoxControl owner;
		internal int UpdateCount;
		internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
		public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)List[index]; } }
		public int Add(CheckedListBoxItem item) { List.Add(item); return IndexOf(item); }
		public void Remove(CheckedListBoxItem item) { List.Remove(item); }
		internal int IndexOf(CheckedListBoxItem item) { return List.IndexOf(item); }
		public void BeginUpdate() { UpdateCount++; }
		public void EndUpdate() { if(--UpdateCount == 0) owner.Rebuild(); }
		internal void Sort(SortOrder order) {
			if(order == SortOrder.None) return;
			ArrayList sorted = new ArrayList(InnerList);
			sorted.Sort(new TextComparer(owner, order == SortOrder.Descending));
			InnerList.Clear();
			InnerList.AddRange(sorted);
		}
		protected override void OnInsertComplete(int index, object value) { ((CheckedListBoxItem)value).Owner = owner; owner.Rebuild(); }
		protected override void OnRemoveComplete(int index, object value) { ((CheckedListBoxItem)value).Owner = null; owner.Rebuild(); }
		protected override void OnClear() { foreach(CheckedListBoxItem i in InnerList) i.Owner = null; }
		protected override void OnClearComplete() { owner.Rebuild(); }
		class TextComparer : IComparer {
			readonly CheckedListBoxControl owner;
			readonly bool descending;
			public TextComparer(CheckedListBoxControl owner, bool descending) { this.owner = owner; this.descending = descending; }
			public int Compare(object x, object y) {
				int r = string.Compare(owner.GetItemText((CheckedListBoxItem)x), owner.GetItemText((CheckedListBoxItem)y), StringComparison.CurrentCultureIgnoreCase);
				return descending ? -r : r;
			}
		}
	}
}
