/*
 * Formats any value with its ToString result, returns an empty string for null and ignores the
 * format type.
 */
namespace Quavito.Eva.Core.Formatters
{
	public class StringFormatter : FieldFormatter
	{
		public override string FormatValue(FormatType type, object value)
		{
			string formattedValue = "";

			if (value != null)
			{
				formattedValue = value.ToString();
			}
			return formattedValue;
		}

		public StringFormatter(CreationContext context) : base(context)
		{
		}
	}
}
