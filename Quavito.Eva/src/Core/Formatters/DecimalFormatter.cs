/*
 * Formats numeric values as decimals with a display or edit pattern, both defaulting to
 * "#,##0.00". The format provider starts as a number-format snapshot shared by all instances and
 * can be replaced by giving a type name.
 */
using System;
using System.Globalization;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Formatters
{
	public class DecimalFormatter : FieldFormatter, IFormatStringProvider
	{
		private string _displayFormat = "#,##0.00";
		private string _editFormat = "#,##0.00";
		/// <summary>
		/// Cloned once, from the culture current when the class is first initialized, so later
		/// culture changes do not affect it.
		/// </summary>
		private static IFormatProvider _standardProvider = 
			(NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
		private IFormatProvider _formatProvider = null;
		public DecimalFormatter(CreationContext context) : base(context)
		{
			_formatProvider = _standardProvider;
		}
		public string FormatProvider
		{
			get { return _formatProvider.GetType().Name; }
			// The setter resolves the name with Type.GetType and needs a parameterless
			// constructor; the getter returns only the short type name.
			set { _formatProvider = (IFormatProvider)Activator.CreateInstance(
					  Type.GetType(value)); }
		}
		#region IFormatter Members

		public string GetFormatString(FormatType type, object instance)
		{
			string result = "";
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

		public override string FormatValue(FormatType formatType, object value)
		{
			string result = "";
			string format = formatType == FormatType.Edit ? _editFormat : _displayFormat;
			if (value != null) {
				// Conversion and formatting both use the same provider; for example, 1234.5 with
				// an en-US style provider gives "1,234.50".
				result = Convert.ToDecimal(value,
					_formatProvider).ToString(format, _formatProvider);
			}
			return result;
		}
		#endregion

		#region Internal Methods

		internal IFormatProvider InternalFormatProvider
		{
			get { return _formatProvider; }
		}
		#endregion
	}
}
