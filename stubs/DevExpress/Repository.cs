// Stand-in for DevExpress DevExpress.XtraEditors.Repository (not available from any registry): the settings
// of each editor kind. A RepositoryItem is both the Properties of a standalone editor and the template of
// the in-place editors of grids, trees and vertical grids, which share it and raise its events.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItem : Component, ISupportInitialize {
		string name = "";
		bool autoHeight = true, readOnly, enabled = true;
		string nullText = "";
		readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
		ViewStyle style;
		int initCount;
		/// <summary>
		/// PropertiesChanged, EditValueChanging and KeyDown are internal in this stub, so code
		/// outside it cannot subscribe to them, unlike DevExpress, where all three are public
		/// events of RepositoryItem.
		/// </summary>
		internal event EventHandler PropertiesChanged;
		public event EventHandler EditValueChanged, Enter, Leave;
		internal event ChangingEventHandler EditValueChanging;
		public event ConvertEditValueEventHandler ParseEditValue;
		internal event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;

		public string Name { get { return name; } set { name = value; } }
		public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; } }
		public bool ReadOnly { get { return readOnly; } set { if(readOnly == value) return; readOnly = value; OnPropertiesChanged(); } }
		public bool Enabled { get { return enabled; } set { if(enabled == value) return; enabled = value; OnPropertiesChanged(); } }
		public string NullText { get { return nullText; } set { nullText = value; } }
		public FormatInfo DisplayFormat { get { return displayFormat; } }
		public FormatInfo EditFormat { get { return editFormat; } }
		public ViewStyle Style { get { return style; } set { style = value; OnPropertiesChanged(); } }
		internal bool IsLoading { get { return initCount > 0; } }

		public virtual void BeginInit() { initCount++; }
		public virtual void EndInit() { if(--initCount == 0) OnPropertiesChanged(); }

		/// <summary>Creates an editor of this kind that uses this item as its Properties.</summary>
		internal BaseEdit CreateEditor() {
			BaseEdit edit = CreateEditorInstance();
			edit.SetProperties(this);
			return edit;
		}
		protected virtual BaseEdit CreateEditorInstance() { return new TextEdit(); }

		/// <summary>The text a cell shows for a value.</summary>
		internal virtual string GetDisplayText(object value) { return DisplayFormat.GetDisplayText(value); }

		protected internal void OnPropertiesChanged() { if(!IsLoading && PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty); }
		internal void RaiseEditValueChanged(object sender) { if(EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
		internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { if(EditValueChanging != null) EditValueChanging(sender, e); }
		internal void RaiseParseEditValue(object sender, ConvertEditValueEventArgs e) { if(ParseEditValue != null) ParseEditValue(sender, e); }
		internal void RaiseEnter(object sender) { if(Enter != null) Enter(sender, EventArgs.Empty); }
		internal void RaiseLeave(object sender) { if(Leave != null) Leave(sender, EventArgs.Empty); }
		internal void RaiseKeyDown(object sender, KeyEventArgs e) { if(KeyDown != null) KeyDown(sender, e); }
		internal void RaiseKeyUp(object sender, KeyEventArgs e) { if(KeyUp != null) KeyUp(sender, e); }
	}

	public class RepositoryItemTextEdit : RepositoryItem {
		int maxLength;
		char passwordChar;
		readonly MaskProperties maskData = new MaskProperties();
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
		public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
		public MaskProperties MaskData { get { return maskData; } }
		protected override BaseEdit CreateEditorInstance() { return new TextEdit(); }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit {
		protected override BaseEdit CreateEditorInstance() { return new MemoEdit(); }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		TextEditStyles textEditStyle = TextEditStyles.Standard;
		public event ButtonPressedEventHandler ButtonPressed;
		public RepositoryItemButtonEdit() {
			buttons.AddDefault(new EditorButton(DefaultButtonKind));
			buttons.Changed += delegate { OnPropertiesChanged(); };
		}
		protected virtual ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.Ellipsis; } }
		public EditorButtonCollection Buttons { get { return buttons; } }
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
		protected override BaseEdit CreateEditorInstance() { return new ButtonEdit(); }
		internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { if(ButtonPressed != null) ButtonPressed(sender, e); }
	}

	public class RepositoryItemPopupBase : RepositoryItemButtonEdit {
		KeyShortcut closeUpKey = new KeyShortcut(Keys.F4);
		public event CancelEventHandler QueryPopUp, QueryCloseUp;
		public event CloseUpEventHandler CloseUp;
		internal event EventHandler Popup;
		protected override ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.Combo; } }
		public KeyShortcut CloseUpKey { get { return closeUpKey; } set { closeUpKey = value == null ? KeyShortcut.Empty : value; } }
		public bool ShowPopupCloseButton { get; set; }
		public bool ShowPopupShadow { get; set; }
		public bool PopupSizeable { get; set; }
		public bool CloseOnLostFocus { get; set; } = true;
		public bool CloseOnOuterMouseClick { get; set; } = true;
		internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { if(QueryPopUp != null) QueryPopUp(sender, e); }
		internal void RaiseQueryCloseUp(object sender, CancelEventArgs e) { if(QueryCloseUp != null) QueryCloseUp(sender, e); }
		internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { if(CloseUp != null) CloseUp(sender, e); }
		internal void RaisePopup(object sender) { if(Popup != null) Popup(sender, EventArgs.Empty); }
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase {
		readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
		internal event EventHandler SelectedIndexChanged;
		public RepositoryItemComboBox() { items.Changed += delegate { OnPropertiesChanged(); }; }
		public ComboBoxItemCollection Items { get { return items; } }
		public bool AutoComplete { get; set; } = true;
		public bool CaseSensitiveSearch { get; set; }
		public bool CycleOnDblClick { get; set; } = true;
		public bool ImmediatePopup { get; set; }
		public bool UseCtrlScroll { get; set; }
		public bool HotTrackDropDownItems { get; set; }
		protected override BaseEdit CreateEditorInstance() { return new ComboBoxEdit(); }
		internal void RaiseSelectedIndexChanged(object sender) { if(SelectedIndexChanged != null) SelectedIndexChanged(sender, EventArgs.Empty); }
	}

	/// <summary>Combo box that remembers the entries typed into it (most recently used first).</summary>
	public class RepositoryItemMRUEdit : RepositoryItemComboBox {
		/// <summary>
		/// Gives a plain ComboBoxEdit, and nothing in this stub adds typed text to Items, unlike
		/// DevExpress, whose MRUEdit adds each entered value to its list.
		/// </summary>
		protected override BaseEdit CreateEditorInstance() { return new ComboBoxEdit(); }
	}

	/// <summary>Lookup editor; the stand-in edits it as a combo box of its items.</summary>
	public class RepositoryItemLookUpEdit : RepositoryItemComboBox {
	}

	public class RepositoryItemDateEdit : RepositoryItemPopupBase {
		public RepositoryItemDateEdit() {
			DisplayFormat.FormatType = FormatType.DateTime;
			DisplayFormat.FormatString = "d";
			EditFormat.FormatType = FormatType.DateTime;
			EditFormat.FormatString = "d";
		}
		protected override BaseEdit CreateEditorInstance() { return new DateEdit(); }
	}

	public class RepositoryItemCalcEdit : RepositoryItemPopupBase {
		public RepositoryItemCalcEdit() { DisplayFormat.FormatType = FormatType.Numeric; EditFormat.FormatType = FormatType.Numeric; }
		protected override BaseEdit CreateEditorInstance() { return new CalcEdit(); }
	}

	public class RepositoryItemImageEdit : RepositoryItemPopupBase {
		protected override BaseEdit CreateEditorInstance() { return new ImageEdit(); }
	}

	/// <summary>
	/// Internal in this stub, so code outside it cannot create this item, unlike DevExpress, where
	/// RepositoryItemMemoExEdit is a public class.
	/// </summary>
	internal class RepositoryItemMemoExEdit : RepositoryItemPopupBase {
		protected override BaseEdit CreateEditorInstance() { return new MemoExEdit(); }
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase {
		PopupContainerControl popupControl;
		public PopupContainerControl PopupControl { get { return popupControl; } set { popupControl = value; } }
		protected override BaseEdit CreateEditorInstance() { return new PopupContainerEdit(); }
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
		decimal minValue, maxValue, increment = 1;
		public RepositoryItemSpinEdit() { DisplayFormat.FormatType = FormatType.Numeric; }
		protected override ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.SpinUp; } }
		public decimal MinValue { get { return minValue; } set { minValue = value; } }
		public decimal MaxValue { get { return maxValue; } set { maxValue = value; } }
		/// <summary>
		/// Internal in this stub, unlike DevExpress, where Increment is a public property of
		/// RepositoryItemSpinEdit.
		/// </summary>
		internal decimal Increment { get { return increment; } set { increment = value; } }
		public bool UseCtrlIncrement { get; set; }
		/// <summary>Keeps a value inside MinValue..MaxValue; with both 0 there is no limit.</summary>
		internal decimal Clamp(decimal value) {
			if(minValue == 0 && maxValue == 0) return value;
			if(value < minValue) return minValue;
			if(value > maxValue) return maxValue;
			return value;
		}
		protected override BaseEdit CreateEditorInstance() { return new SpinEdit(); }
	}

	public class RepositoryItemCheckEdit : RepositoryItem {
		string caption = "";
		public string Caption { get { return caption; } set { caption = value; OnPropertiesChanged(); } }
		internal override string GetDisplayText(object value) { return value is bool ? ((bool)value ? "Checked" : "Unchecked") : ""; }
		protected override BaseEdit CreateEditorInstance() { return new CheckEdit(); }
	}

	public class RepositoryItemPictureEdit : RepositoryItem {
		PictureSizeMode sizeMode = PictureSizeMode.Clip;
		public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
		internal override string GetDisplayText(object value) { return value is Image || value is Icon ? "" : base.GetDisplayText(value); }
		protected override BaseEdit CreateEditorInstance() { return new PictureEdit(); }
	}

	/// <summary>The repository items owned by a grid, tree, vertical grid or bar manager.</summary>
	public class RepositoryItemCollection : CollectionBase {
		public int Add(RepositoryItem item) { return List.Add(item); }
		public void AddRange(RepositoryItem[] items) { foreach(RepositoryItem i in items) List.Add(i); }
	}
}
