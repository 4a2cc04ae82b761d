using System;
using ixneVio.Api;
using System.Globalization;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// This class performs type conversion and provides alternate ways of
	/// converting types using custom formats.
	/// </summary>
	public class TypeConversion
	{
		/// <summary>
		/// Converts a value to another type
		/// </summary>
		/// <param name="val"></param>
		/// <param name="targetType"></param>
		/// <returns></returns>
		public static object Convert(object val, Type targetType)
		{
			return Convert(val, targetType, null);
		}

		/// <summary>
		/// Converts a value to another type
		/// </summary>
		/// <param name="val"></param>
		/// <param name="targetType"></param>
		/// <param name="customFormat"></param>
		/// <returns></returns>
		public static object Convert(object val, Type targetType, string customFormat)
		{
			return Convert(val, targetType, customFormat, false);
		}

		/// <summary>
		/// Converts a value to another type
		/// </summary>
		/// <param name="val"></param>
		/// <param name="targetType"></param>
		/// <param name="customFormat"></param>
		/// <param name="invariantCulture"></param>
		public static object Convert(object val, Type targetType, string customFormat, bool invariantCulture)
		{
			object retVal = null;

			// Null and the empty string both convert to null for every target type, value types
			// included.
			if (val == null || val.Equals(string.Empty))
			{
				return null;
			}

			Type sourceType = val.GetType();

			// If the types are already the same, just return the value.
			if (sourceType == targetType)
			{
				return val;
			}

			TypeCode sourceTypeCode = Type.GetTypeCode(sourceType);
			TypeCode targetTypeCode = Type.GetTypeCode(targetType);
			
			// If the source value is a string, see if we can convert it using a custom format
			if (sourceTypeCode == TypeCode.String)
			{
				// A custom format is tried before the XML string form, so a format like "yyyyMMdd"
				// wins over the default XML parsing.
				if (customFormat != null && customFormat != string.Empty)
				{
					retVal = TryCustomFormat(val as string, targetTypeCode, customFormat, targetType);
					if (retVal != null)
					{
						return retVal;
					}
				}

				// Falls through when the XML string conversion yields null, so the later
				// IConvertible path still gets a chance.
				retVal = StringTools.FromXmlString((string)val, targetType);
				if (retVal != null)
				{
					return retVal;
				}			
			}

			// If the target is a string, see if we can convert it using a custom format
			if (targetTypeCode == TypeCode.String)
			{
				string s = null;
				if (customFormat != null && customFormat != string.Empty)
				{
					// Formatting errors are swallowed and the value falls back to its XML string
					// form below.
					if(val is IFormattable)
					{
						try
						{
							if(invariantCulture)
							{
								s = (val as IFormattable).ToString(customFormat, CultureInfo.InvariantCulture);								
							}
							else
							{
								// Without the invariant flag the UI culture is used, so "1.5" may
								// come out as "1,5".
								s = (val as IFormattable).ToString(customFormat, CultureInfo.CurrentUICulture);							
							}
							
							return s;
						}
						catch
						{
                            
						}
					}
				}
				
				s = StringTools.ToXmlString(val);
				if (s != null)
				{
					return s;
				}
			}

            // The value is converted to double through IConvertible, so any boxed numeric type
            // is accepted.
            if (targetType == typeof(NullableNumeric) && val is IConvertible)
                return (NullableNumeric)(System.Convert.ToDouble(val, CultureInfo.InvariantCulture));
            
            // There are no custom formats to deal with.
			if (val is IConvertible)
			{
                // ChangeType always parses with the invariant culture here, independent of the
                // flag, and throws when no conversion exists.
                retVal = System.Convert.ChangeType(val, targetType, CultureInfo.InvariantCulture);
			}

			return retVal;
		}

		/// <summary>
		/// Tries to convert a value to another type using a custom conversion format.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static object TryCustomFormat(string val, TypeCode targetTypeCode, string format, Type targetType)
		{
			
            object retVal = null;		

            

            retVal = TryCustomFormat(val, targetTypeCode, format, CultureInfo.InvariantCulture, targetType);
			if (retVal != null)
			{
				return retVal;
			}

			retVal = TryCustomFormat(val, targetTypeCode, format, CultureInfo.CurrentUICulture, targetType);
			return retVal;
		}

        /// <summary>
        /// Tries to convert a value to another type using a custom conversion format.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static object TryCustomFormat(string val, TypeCode targetTypeCode, string format, CultureInfo cultureInfo, Type targetType)
        {

            object retVal = null;
            try
            {
                switch (targetTypeCode)
                {
                    case TypeCode.DateTime:
                        retVal = DateTime.ParseExact(val, format, cultureInfo);
                        break;
                    case TypeCode.Object:
                        if(targetType == typeof(NullableNumeric))
                        {
                            NullableNumeric n =
                                (NullableNumeric)(decimal)System.Convert.ChangeType(val, typeof(decimal), cultureInfo);
                            retVal = n;
                        }
                        break;
                    case TypeCode.Decimal:
                        retVal = System.Convert.ChangeType(val, typeof(decimal), cultureInfo);
                        break;
                    case TypeCode.Double:
                        retVal = System.Convert.ChangeType(val, typeof(double), cultureInfo);
                        break;
                    case TypeCode.Single:
                        retVal = System.Convert.ChangeType(val, typeof(float), cultureInfo);
                        break;

                }
            }
            catch
            {
                return null;
            }
            return retVal;

        }

	}
}
