/*
 * Formats DateTime values for display or editing and supplies format and input-mask strings. Both
 * formats default to the standard short date pattern "d". When formatting a value, any FormatType
 * other than Edit uses the display format.
 */
using System;
using System.Globalization;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Formatters
{
	public class DateTimeFormatter : FieldFormatter, IFormatStringProvider, 
		IMaskStringProvider
	{
		private string _displayFormat = "d";
		private string _editFormat = "d";
		private string _maskString = "";
		public DateTimeFormatter(CreationContext context) : base(context)
		{

		}
		public override string FormatValue(FormatType formatType, object value)
		{
			string s = "";
			string format = formatType == FormatType.Edit ? _editFormat : _displayFormat;
			if (value != null) {
				// Convert.ChangeType accepts a DateTime or a convertible value such as a date
				// string; values it cannot convert throw.
				DateTime dt = (DateTime)Convert.ChangeType(value, typeof(DateTime));
				// A null format, possible through the setters, falls back to the culture's default
				// DateTime text.
				if (format != null) {
					s = dt.ToString(format);
				}
				else {
					s = dt.ToString();
				}
			}
			return s;
		}
		#region IFormatStringProvider Members

		public string GetFormatString(FormatType type, object instance)
		{
			string result = "";
			// Unlike FormatValue, any type other than Display and Edit yields an empty string
			// here.
			switch (type) {
				case FormatType.Display:
					result = _displayFormat;
					break;
				case FormatType.Edit:
					result = _editFormat;
					break;
			}
			return result;
		}
		public string DisplayFormatString
		{
			get { return _displayFormat; }
			set { _displayFormat = value; }
		}
		public string EditFormatString
		{
			get { return _editFormat; }
			set { _editFormat = value; }
		}
		#endregion

		#region IMaskStringProvider Members

		public string MaskString
		{
			get { return _maskString; }
			set { _maskString = value; }
		}

		string IMaskStringProvider.GetMaskString(FormatType formatType, object instance)
		{
			string maskString = _maskString;
			// When no mask is set, one is built from the current culture's date separator; for
			// example, "/" gives 00/00/0000.
			if (maskString == null || maskString.Length == 0) {
				CultureInfo culture = CultureInfo.CurrentCulture;
				string delimeter = culture.DateTimeFormat.DateSeparator;
				maskString = "00" + delimeter + "00" + delimeter + "0000";
			}
			return maskString;
		}
		#endregion
	}
}
