/*
 * Converts values to a target type. Convert first raises the static Converting event so a handler
 * can supply the result. Otherwise InternalConvert applies its own rules: an empty string becomes
 * null for non-string targets, and a value already assignable to the target passes through. A
 * string becomes a Guid, an enum is converted by name or number, and a date is parsed, including
 * TODAY or NOW tokens. Strings come from ToString, and everything else goes through
 * Convert.ChangeType. GetNullValue supplies the default "empty" value for a type.
 */
using System;
using System.Globalization;

namespace Quavito.Eva.Core
{
	public struct Converter
	{
		/// <summary>
		/// Static, so one set of handlers applies to every Converter instance in the process.
		/// </summary>
		private static ConverterEventHandler _converting;
		private CultureInfo _culture;

		public Converter(CultureInfo culture)
		{
			if (culture == null)
			{
				throw new ArgumentNullException("culture");
			}
			
			_culture = culture;
		}

		/// <summary>
		/// Enums give the int 0 when 0 is a defined member, otherwise the first value from
		/// Enum.GetValues. Strings, other objects and arrays give null, and DateTime gives
		/// MinValue. Other primitives give 0 passed through Convert, for example 0.0 for Double or
		/// false for Boolean, and Converting handlers can replace that result.
		/// </summary>
		public object GetNullValue(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			object value = null;

			if (type.IsEnum)
			{
				if (Enum.IsDefined(type, 0))
				{
					return 0;
				}
				else
				{
					Array list = Enum.GetValues(type);
					if (list.Length > 0)
					{
						value = list.GetValue(0);
					}

					// Reached only when the enum declares no members at all.
					if (value == null)
					{
						throw new InvalidOperationException("Could not find null value for enum.");
					}
				}
			}
			else if (!type.IsArray)
			{
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Object:
					case TypeCode.String:
						break;

					case TypeCode.DateTime:
						value = DateTime.MinValue;
						break;

					default:
						value = Convert(type, 0);
						break;
				}				
			}

			return value;
		}

		public static event ConverterEventHandler Converting 
		{
			add
			{
				_converting += value;
			}
			remove
			{
				_converting -= value;
			}
		}

		public object Convert(Type targetType, object value)
		{
			if (targetType == null)
			{
				throw new ArgumentNullException("targetType");
			}

			bool converted = false;

			if (_converting != null)
			{
				ConverterEventArgs e = new ConverterEventArgs(targetType, value);
				// Passing this boxes the struct, so the handler receives a copy of the Converter.
				_converting(this, e);

				// Any handler that assigned e.Value sets Converted. Its value then replaces the
				// input, and the built-in conversion is skipped.
				converted = e.Converted;
				value = e.Value;
			}

			if (!converted)
			{
				value = InternalConvert(targetType, value);
			}

			return value;
		}

		public CultureInfo Culture
		{
			get
			{
				// A Converter made with default(Converter) has no culture; the getter falls back
				// to the invariant culture.
				if (_culture == null)
				{
					_culture = CultureInfo.InvariantCulture;
				}
				return _culture;
			}
		}
	
		private object InternalConvert(Type targetType, object value)
		{
			// For any target other than string, an empty string counts as "no value". For example,
			// "" to Int32 returns null instead of throwing FormatException.
			if (targetType != typeof(string))
			{
				string s = value as string;
				if (s != null && s.Length == 0)
				{
					value = null;
				}
			}

			// Null values and values already of a compatible type are returned unchanged.
			if (value != null && !targetType.IsAssignableFrom(value.GetType()))
			{
				bool converted = false;

				if (targetType == typeof(Guid) && value is string)
				{
					value = new Guid((string)value);
					converted = true;
				}
				
				if (targetType.IsEnum)
				{
					value = ConvertToEnum(targetType, value);
					converted = true;
				}

				if (!converted)
				{
					switch (Type.GetTypeCode(targetType))
					{
						case TypeCode.DateTime:
							value = ConvertToDateTime(value);
							break;

						case TypeCode.String:
							value = value.ToString();
							break;

						default:
							value = System.Convert.ChangeType(value, targetType);
							break;
					}
				}
			}

			return value;
		}

		private object ConvertToEnum(Type targetEnum, object value)
		{
			bool converted = false;
			
			// Strings go through Enum.Parse, which takes member names or numeric text and throws
			// on unknown names. Numbers go through Enum.ToObject.
			if (value is string)
			{
				value = Enum.Parse(targetEnum, (string)value);
				converted = true;
			}

			if (!converted)
			{
				value = Enum.ToObject(targetEnum, value);
			}

			return value;
		}

		private DateTime ConvertToDateTime(object value)
		{
			bool converted = false;

			if (value is string)
			{
				// The text is upper-cased with Culture and split on single spaces; the first part
				// is checked for the keywords. For example, "today - 3" splits into
				// ["TODAY","-","3"] and gives DateTime.Today.AddDays(-3).
				string token = value.ToString().ToUpper(Culture);
				string[] parts = token.Trim().Split(new char[] {' '});
				if (parts.Length > 0)
				{
					token = parts[0];
				}

				if (token == "TODAY")
				{
					value = DateTime.Today;
					converted = true;
				}
				if (token == "NOW")
				{
					value = DateTime.Now;
					converted = true;
				}
	
				// An offset applies only with exactly three parts and an operator of "+" or "-".
				// With double spaces, the split creates empty parts, so the count is not 3 and no
				// offset is added.
				if (converted && parts.Length == 3)
				{
					double amount = double.Parse(parts[2]);
					switch (parts[1])
					{
						case "-":
							value = ((DateTime) value).AddDays(-amount);
							break;
						
						case "+":
							value = ((DateTime) value).AddDays(amount);
							break;
					}
				}
			}

			if (!converted)
			{
				// Every other value, including strings that are not keywords, is parsed with the
				// DateTimeFormat of Culture.
				value = System.Convert.ChangeType(value, typeof(DateTime), Culture.DateTimeFormat);
			}

			return (DateTime) value;
		}
	}
}
