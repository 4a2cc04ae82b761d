// Stand-in for DevExpress DevExpress.Utils, DevExpress.Data and DevExpress.LookAndFeel (not available from any
// registry): formatting, the old ViewStyle/ViewStyleEx styles with their named style collections, the list
// interfaces of the data layer and the look-and-feel holders, on plain .NET. DevExpress.Utils.ErrorInfo is
// the product's own (002) and is not repeated here.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Center }

	[Flags]
	public enum StyleOptions {
		None = 0, StyleEnabled = 1, UseBackColor = 2, UseForeColor = 4, UseFont = 8, UseBorderColor = 16,
		UseDrawFocusRectangle = 32, UseImage = 64, StyleName = 2048
	}

	/// <summary>Display or edit format of a value: the format type and its .NET format string.</summary>
	public class FormatInfo {
		FormatType formatType = FormatType.None;
		string formatString = "";
		public FormatType FormatType { get { return formatType; } set { formatType = value; } }
		public string FormatString { get { return formatString; } set { formatString = value == null ? "" : value; } }
		internal virtual string GetDisplayText(object value) {
			if(value == null || value is DBNull) return "";
			string fs = FormatString;
			if(FormatType == FormatType.None || fs.Length == 0) return Convert.ToString(value, CultureInfo.CurrentCulture);
			if(fs.IndexOf("{0") >= 0) return string.Format(fs, value);
			IFormattable f = value as IFormattable;
			if(FormatType == FormatType.Numeric && !(value is IConvertible && IsNumber(value))) {
				decimal d;
				if(decimal.TryParse(Convert.ToString(value), out d)) f = d;
			}
			return f != null ? f.ToString(fs, CultureInfo.CurrentCulture) : value.ToString();
		}
		static bool IsNumber(object v) {
			switch(Type.GetTypeCode(v.GetType())) {
				case TypeCode.String: case TypeCode.Boolean: case TypeCode.Char: case TypeCode.DateTime: case TypeCode.Object: return false;
			}
			return true;
		}
	}

	/// <summary>A shortcut key of an editor (e.g. the key closing a popup).</summary>
	public class KeyShortcut {
		Keys key;
		public KeyShortcut(Keys key) { this.key = key; }
		internal Keys Key { get { return key; } }
		internal bool IsExist { get { return key != Keys.None; } }
		internal static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
	}

	/// <summary>A named look of cells and panels (old 2004 style API).</summary>
	public class ViewStyle {
		string styleName;
		Font font;
		Color backColor, foreColor;
		HorzAlignment hAlignment;
		internal ViewStyle(string styleName, string parentName) {
			this.styleName = styleName;
			this.backColor = Color.Empty;
			this.foreColor = Color.Empty;
		}
		public ViewStyle(string styleName, string parentName, Font font, string parentStyleName, StyleOptions options, bool enabled, bool wordWrap, bool drawEndEllipsis, HorzAlignment hAlignment, VertAlignment vAlignment, Image image, Color backColor, Color foreColor) : this(styleName, parentName) {
			this.font = font;
			this.hAlignment = hAlignment;
			this.backColor = backColor;
			this.foreColor = foreColor;
		}
		public string StyleName { get { return styleName; } set { styleName = value; } }
		internal Font Font { get { return font; } set { font = value; } }
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
		/// <summary>Copies the colours and font of this style onto a WinForms cell style.</summary>
		internal virtual void ApplyTo(DataGridViewCellStyle style) {
			if(!BackColor.IsEmpty) style.BackColor = BackColor;
			if(!ForeColor.IsEmpty) style.ForeColor = ForeColor;
			if(Font != null) style.Font = Font;
			if(hAlignment == HorzAlignment.Center) style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			else if(hAlignment == HorzAlignment.Far) style.Alignment = DataGridViewContentAlignment.MiddleRight;
			else if(hAlignment == HorzAlignment.Near) style.Alignment = DataGridViewContentAlignment.MiddleLeft;
		}
	}

	/// <summary>A ViewStyle with a gradient background; its cells take the first colour.</summary>
	public class ViewStyleEx : ViewStyle {
		public ViewStyleEx(string styleName, string parentName, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode) : base(styleName, parentName) {
			BackColor = backColor;
			ForeColor = foreColor;
		}
		public ViewStyleEx(string styleName, string parentName, string parentStyleName, bool enabled, bool wordWrap, bool drawEndEllipsis, HorzAlignment hAlignment, VertAlignment vAlignment, Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
			: base(styleName, parentName, null, parentStyleName, StyleOptions.StyleEnabled, enabled, wordWrap, drawEndEllipsis, hAlignment, vAlignment, image, backColor, foreColor) {
		}
	}

	/// <summary>The named styles of a grid, tree or vertical grid. The indexer returns null for an unknown name.</summary>
	public class ViewStyleCollection : IEnumerable {
		readonly Hashtable styles = new Hashtable(StringComparer.Ordinal);
		readonly ArrayList order = new ArrayList();
		readonly string ownerName;
		internal event EventHandler Changed;
		internal ViewStyleCollection(string ownerName, params string[] standardNames) {
			this.ownerName = ownerName;
			foreach(string name in standardNames) AddReplace(name, new ViewStyle(name, ownerName));
		}
		public ViewStyle this[string name] { get { return name == null ? null : (ViewStyle)styles[name]; } }
		public ViewStyle Add(string styleName, string parentName) {
			ViewStyle style = new ViewStyle(styleName, parentName);
			AddReplace(styleName, style);
			return style;
		}
		public void AddReplace(string styleName, ViewStyle style) {
			if(styles.Contains(styleName)) order.Remove(styles[styleName]);
			styles[styleName] = style;
			order.Add(style);
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
		public IEnumerator GetEnumerator() { return order.GetEnumerator(); }
	}
}

namespace DevExpress.Utils.Drawing {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}

namespace DevExpress.LookAndFeel {
	public enum LookAndFeelStyle { Flat, Office2003, WindowsXP }

	/// <summary>Look-and-feel settings of a control; kept as plain settings (the stand-in draws with WinForms).</summary>
	public class UserLookAndFeel {
		LookAndFeelStyle style = LookAndFeelStyle.Flat;
		bool useDefaultLookAndFeel = true, useWindowsXPTheme;
		public LookAndFeelStyle Style {
			get { return style; }
			set { style = value; }
		}
		public bool UseDefaultLookAndFeel { get { return useDefaultLookAndFeel; } set { useDefaultLookAndFeel = value; } }
		public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; } }
		internal static readonly UserLookAndFeel Default = new UserLookAndFeel();
	}

	/// <summary>Component that sets the application-wide default look and feel.</summary>
	public class DefaultLookAndFeel : Component {
		public DefaultLookAndFeel(IContainer container) { if(container != null) container.Add(this); }
		public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
	}
}

namespace DevExpress.Data {
	public enum ColumnSortOrder { None, Ascending, Descending }
	public enum SummaryItemType { Sum, Count, None }

	/// <summary>A list that hands out cell values by row and column index.</summary>
	public interface IXtraList {
	}

	/// <summary>A list that sorts itself on the grid's sort columns.</summary>
	public interface IXtraSortableEx {
		SortColumnInfoCollection SortCollection { get; set; }
		bool CanSortColumn(PropertyDescriptor descriptor);
	}

	public class SortColumnInfo {
		readonly PropertyDescriptor propertyDescriptor;
		readonly ColumnSortOrder order;
		internal SortColumnInfo(PropertyDescriptor propertyDescriptor, ColumnSortOrder order) {
			this.propertyDescriptor = propertyDescriptor;
			this.order = order;
		}
		public PropertyDescriptor PropertyDescriptor { get { return propertyDescriptor; } }
		public ColumnSortOrder Order { get { return order; } }
	}

	public class SortColumnInfoCollection : ReadOnlyCollectionBase {
		public SortColumnInfoCollection(SortColumnInfo[] infos) { InnerList.AddRange(infos); }
	}
}

namespace DevExpress.Data.Filtering {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}
