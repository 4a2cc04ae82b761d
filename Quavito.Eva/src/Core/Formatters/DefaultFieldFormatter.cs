/*
 * Picks a concrete field formatter once, at construction, from the meta-field's kind and type, and
 * hands formatting of non-null values to it.
 */
using System;

namespace Quavito.Eva.Core.Formatters
{
	public class DefaultFieldFormatter : FieldFormatter
	{
		private readonly IFieldFormatter _formatter;
		public DefaultFieldFormatter(CreationContext context) : base(context)
		{
			Type type = MetaField.Type;
			// Reference fields are checked first, then enums. Single, Double and Decimal go to
			// DecimalFormatter, DateTime to DateTimeFormatter, and everything else, integers
			// included, to StringFormatter.
			if (MetaField.IsReference) {
				_formatter = new ReferenceFormatter(context);
			}
			else if (type.IsEnum) {
				_formatter = new EnumFormatter(context);
			}
			else {			
				switch (Type.GetTypeCode(type)) {
					case TypeCode.Single:
					case TypeCode.Double:
					case TypeCode.Decimal:
						_formatter = new DecimalFormatter(context);
						break;
					case TypeCode.DateTime:
						_formatter = new DateTimeFormatter(context);
						break;
					default:
						_formatter = new StringFormatter(context);
						break;
				}
			}
		}
		public override string FormatValue(FormatType type, object value)
		{
			string result = "";
			if (value != null) {
				result = _formatter.FormatValue(type, value); }
			return result;
		}
	}
}
