/*
 * Formats decimal fractions as percentages and parses user text back into decimals. It reuses the
 * decimal formatter's display and edit format strings, and it divides by 100 only when the parser
 * context is in edit mode.
 */
using System;

namespace Quavito.Eva.Core.Formatters
{
	public class PercentFormatter : DecimalFormatter, IFieldParser
	{
		public override string FormatValue(FormatType type, object value)
		{
			string formattedValue = "";
			
			if (value != null)
			{
				decimal fraction = Convert.ToDecimal(value);
				// Stored values are fractions: 0.125 becomes 12.5 and, with the quoted literal
				// sign, displays as "12.50 %".
				fraction *= 100;
				formattedValue = fraction.ToString(DisplayFormatString);
			}
			return formattedValue;
		}

		public PercentFormatter(CreationContext context) : base(context)
		{
			DisplayFormatString = "#,##0.00 '%'";
			EditFormatString = "#,##0.00";
		}

		public object Parse(ParserContext context, string value)
		{
			// Null, empty or unparseable text returns zero instead of throwing.
			decimal parsedValue = new decimal(0);
			if ((value != null) && (value.Length > 0))
			{
				try
				{
					value = value.Replace("%", "").Trim();
					parsedValue = decimal.Parse(value);
					// if in edit mode, then convert from percentage
					if (context.FormatType == FormatType.Edit)
					{
						parsedValue /= new decimal(100);
					}
				}
				catch (FormatException) {}
			}
			return parsedValue;

		}
	}
}
