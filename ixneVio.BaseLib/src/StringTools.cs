using System;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using ixneVio.Api;

#pragma warning disable 1591

namespace ixneVio.BaseLib
{
    /// <summary>
    /// String Conversion Utility Routing
    /// </summary>
    public class StringTools
    {
        /// <summary>
        /// Returns the text after the first character found from start, up to the next character
        /// found from end, or to the end of subject when end is null. Extract("a[b]c","[","]")
        /// gives "b". start must not be null.
        /// </summary>
        public static string Extract(string subject, string start, string end)
        {
            if (subject == null || subject.Length == 0)
                return null;

            int iPos = subject.IndexOfAny(start.ToCharArray());

            if (iPos < 0)
                return null;

            if (end == null)
                return subject.Substring(iPos + 1);

            int iPos2 = subject.IndexOfAny(end.ToCharArray(), iPos + 1);
            if (iPos2 < 0)
                return null;
            return subject.Substring(iPos + 1, iPos2 - iPos - 1);
        }

        public static object FromXmlString(string val, Type targetType)
        {
            TypeCode  TypeCd = Type.GetTypeCode(targetType);

            // return null for null value
            if (val == null || val == String.Empty)
                return null;

            switch (TypeCd)
            {
                case TypeCode.String:
                    return val;
                case TypeCode.DateTime:
                    DateTime dt = DateTime.MinValue;
                    try
                    {
                        // XML (ISO 8601) format is tried first; if the list of formats below also
                        // fails, that exception reaches the caller.
                        dt = XmlConvert.ToDateTime(val);
                    }
                    catch
                    {
                        // try some explicit formats
                        string[] formats = { "yyMMdd", "yyyyMMdd", "yyyyMMddHHmmss",
                                        DateTimeFormatInfo.InvariantInfo.FullDateTimePattern, //"dddd, dd MMMM yyyy HH:mm:ss",
								        DateTimeFormatInfo.InvariantInfo.ShortDatePattern, // "MM/dd/yyyy"
								        DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, // "yyyy-MM-ddTHH:mm:ss"

                                        DateTimeFormatInfo.CurrentInfo.FullDateTimePattern, //"dddd, dd MMMM yyyy HH:mm:ss",
								        DateTimeFormatInfo.CurrentInfo.ShortDatePattern, // "MM/dd/yyyy"
								        DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern, // "yyyy-MM-ddTHH:mm:ss"
                            };

                        // try this again                        
                        dt = XmlConvert.ToDateTime(val, formats);
                    }
                    return dt;
                case TypeCode.Boolean:
                    // Lowered because XmlConvert accepts only lowercase "true" and "false" (or "1"
                    // and "0"), so "True" works.
                    return XmlConvert.ToBoolean(val.ToLower());
                case TypeCode.Decimal:
                    // A comma is taken as the decimal separator, so "1,5" gives 1.5. A value with
                    // a thousands separator such as "1,000.5" becomes "1.000.5" and fails.
                    return XmlConvert.ToDecimal(val.Replace(',','.'));
                case TypeCode.Double:
                    return XmlConvert.ToDouble(val.Replace(',','.'));
                case TypeCode.Single:
                    return XmlConvert.ToSingle(val.Replace(',','.'));
                case TypeCode.Int16:
                    return XmlConvert.ToInt16(val);
                case TypeCode.Int32:
                    // Enum names are matched case-insensitively, and numeric strings are also
                    // accepted by Enum.Parse.
                    if (targetType.IsEnum)
                        return Enum.Parse(targetType, val, true);    // enums are always Int32
                    else
                        return XmlConvert.ToInt32(val);
                case TypeCode.Int64:
                    return XmlConvert.ToInt64(val);
                case TypeCode.Object:
                    if (targetType.IsEnum)
                        return Enum.Parse(targetType, val, true);    // enums are always Int32
                    if (targetType == typeof(Guid))
                        return XmlConvert.ToGuid(val);
                    if (targetType == typeof(NullableNumeric))
                        // make sure we're using a '.' decimal separator not a ','
                        return (NullableNumeric)XmlConvert.ToDecimal(val.Replace(',', '.'));
                                            
                    // Any other object type goes through IConvertible with the invariant culture,
                    // and throws if the type has no conversion from string.
                    return Convert.ChangeType( val, targetType, CultureInfo.InvariantCulture);
            }

            // Type codes not listed above, such as Byte or UInt32, return null without an error.
            return null;
        }

        public static string ToXmlString(object obj)
        {
            if (obj == null)
                return null;

            Type type = obj.GetType();
            TypeCode  TypeCd = Type.GetTypeCode(type);

            switch (TypeCd)
            {
                case TypeCode.String:
                    return obj as string;
                case TypeCode.DateTime:
                    return XmlConvert.ToString((DateTime) obj);
                case TypeCode.Boolean:
                    return XmlConvert.ToString((bool) obj);
                case TypeCode.Decimal:
                    return XmlConvert.ToString((decimal) obj);
                case TypeCode.Double:
                    return XmlConvert.ToString((double) obj);
                case TypeCode.Single:
                    return XmlConvert.ToString((float) obj);
                case TypeCode.Int16:
                    return XmlConvert.ToString((short) obj);
                case TypeCode.Int32:
                    if (type.IsEnum)
                        return Enum.GetName(type, obj);    // enums are always Int32
                    else
                        return XmlConvert.ToString((int) obj);
                case TypeCode.Int64:
                    return XmlConvert.ToString((long) obj);
                case TypeCode.Object:
                    if (type.IsEnum)
                        return Enum.GetName(type, obj);    // enums are always Int32
                    if (type == typeof(Guid))
                        return XmlConvert.ToString((Guid) obj);
                    if (type == typeof(NullableNumeric))
                    {
                        NullableNumeric num = (NullableNumeric) obj;
                        if (num.IsNull)
                            return null;

                        // Formatted through double, so the output may differ from the decimal's
                        // digits.
                        return XmlConvert.ToString((double)num);
                    }
                    // Other IConvertible values use the invariant culture. Anything else returns
                    // null.
                    if (obj is IConvertible)
                        return Convert.ChangeType(obj, typeof(String),CultureInfo.InvariantCulture) as string;                
                    break;
            }
            return null;
        }


        /// <summary>
        /// Splits a line of text into it's component parts - splitting separator characters
        /// ignoring splitting characters inside of special literal boundary characters.
        /// 
        /// For example:
        /// 
        ///   SplitLine("test, trim me, ok!",",;"," ",null,null) 
        ///  
        /// would yield 3 strings because space is a valid separator character, but because the literal
        /// ' and " are specified the space char separator is ignored in the content inside of
        /// ' and "
        /// 
        ///   SplitLine("test, trim me, ok!",",;","\"'"," ",null) 
        /// 
        /// 
        /// You can also specify an escape character to force inclusion of the next character regardless of being
        /// a special character to look for. 
        /// 
        ///   \"test stuff \" ok
        /// </summary>
        /// <param name="ln"></param>
        /// <param name="seperators"></param>
        /// <param name="openBracketChars"></param>
        /// <param name="closeBracketChars"></param>
        /// <param name="escapeChars"></param>
        /// <returns></returns>
        public static string[] SplitLine(string ln, string seperators, string openBracketChars, string closeBracketChars, string escapeChars)
        {
            return SplitLine(ln, seperators, openBracketChars, closeBracketChars, escapeChars, false);
        }

        /// <summary>
        /// SplitLine("a,'b,c'", ",", "'", "'", null) gives "a" and "b,c". Bracket and escape
        /// characters are removed from the tokens.
        /// </summary>
        public static string[] SplitLine(string ln, string seperators, string openBracketChars, string closeBracketChars, string escapeChars, bool noEmptyTokens)
        {
            ArrayList tokens = new ArrayList();
            StringBuilder currentToken = new StringBuilder();

            Stack brackets = new Stack();
            bool escaping = false;

            if (seperators == null || seperators == String.Empty)
                throw new ArgumentException("Seperators must be filled", "seperators");

            // check for null or empty strings and return null
            if (ln == null || ln == String.Empty)
                return null;

            // rection open and close chars
            if (openBracketChars == null)
                openBracketChars = String.Empty;
            if (closeBracketChars == null)
                closeBracketChars = String.Empty;

            if (openBracketChars.Length != closeBracketChars.Length)
                throw new ArgumentException("Closing brackets must match open brackets length: Open '" + openBracketChars +
                    "' != '" + closeBracketChars + "'");

            if (escapeChars == null)
                escapeChars = String.Empty;

            foreach (char c in ln)
            {
                if (escaping == true)
                {
                    currentToken.Append(c);
                    escaping = false;
                    continue;
                }

                if (escapeChars.IndexOf(c) != -1)
                {
                    // ignore if the next char is to be interpreted litterally
                    escaping = true;
                    continue;
                }


                int openBracketInx = openBracketChars.IndexOf(c);
                int closeBracketInx = closeBracketChars.IndexOf(c);

                // Closers are checked before openers, so a character that is both (like a quote)
                // closes its own open pair instead of nesting.
                if (brackets.Count > 0 && closeBracketInx != -1)
                {
                    // match with same bracket already open close it
                    if ((char) brackets.Peek() == c)
                    {
                        brackets.Pop();
                        continue;
                    }

                    // if we found a closing bracket and we expected a different one
                    // throw an error
                    if (openBracketInx == -1)
                    {
                        // A closer that does not match the innermost open bracket throws, unless
                        // it can also open a pair. A closer with no open bracket is kept as text.
                        throw(new Exception("Bracket Mismatch: Excepted '" + brackets.Peek() + "' got '" + c + "'"));
                    }
                }

                if (openBracketInx != -1)
                {
                    char closeChar = closeBracketChars[openBracketInx];
                    brackets.Push(closeChar);
                }
                else
                {
                    if (brackets.Count == 0)
                    {
                        // see if we match a token separator
                        int sepInx = seperators.IndexOf(c);
                        if (sepInx != -1)
                        {
                            // With noEmptyTokens, repeated separators collapse, so "a,,b" gives
                            // "a" and "b".
                            if (noEmptyTokens && currentToken.Length == 0)
                                continue;

                            tokens.Add(currentToken.ToString());
                            currentToken = new StringBuilder();
                            continue;
                        }
                    }

                    currentToken.Append(c);
                }
            }

            // A trailing empty token is dropped even without noEmptyTokens: "a," gives ["a"],
            // while ",a" gives ["", "a"].
            if (currentToken.Length > 0)
                tokens.Add(currentToken.ToString());

            return tokens.ToArray(typeof(string)) as string[];
        }



        /// <summary>
        /// Never throws; a null array or an index out of range gives an empty string.
        /// </summary>
        public static string SaveGetIndex(string[] array, int idx)
        {
            if (array == null)
                return String.Empty;
            if (idx < 0 || idx >= array.Length)
                return String.Empty;

            return array[idx];
        }


        /// <summary>
        /// Any parse failure, including null, gives 0. NumberStyles.Any with the current culture
        /// accepts signs, thousands separators and currency symbols.
        /// </summary>
        public static int SaveGetInt(string s)
        {
            int i = 0;
            try
            {
                i = int.Parse(s, NumberStyles.Any);
            }
            catch {}
            return i;
        }

        /// <summary>
        /// Utility function that allows resolutions of macros inside of text
        /// Macros can be resolved by passing in a resolving delegate of type 
        /// ResolveMacroValue.
        /// </summary>
        /// <param name="resolvString"></param>
        /// <param name="resolver"></param>
        public static string ResolveMacros(string resolvString, ResolveMacroValue resolver)
        {
            return ResolveMacros(resolvString, resolver, 0);
        }

        /// <summary>
        /// Utility function that allows resolutions of macros inside of text
        /// Macros can be resolved by passing in a resolving delegate of type 
        /// ResolveMacroValue.
        /// </summary>
        /// <param name="resolvString"></param>
        /// <param name="resolver"></param>
        /// <param name="maxRecursionLevel"></param>
        public static string ResolveMacros(string resolvString, ResolveMacroValue resolver, int maxRecursionLevel)
        {
            // Matches ${name} with optional spaces inside the braces; the name cannot contain
            // whitespace or '}'. "${ user:id }" captures "user:id".
            string expression = @"\${\s*([^\s\}]+)\s*}";
            Regex r = new Regex(expression);

            string result = resolvString;

            // Level 0 means one pass. Each further level expands macros that earlier replacements
            // brought in, and the loop ends early once nothing matches.
            for (int i = 0; i < maxRecursionLevel + 1; i++)
            {
                // Find only the top level ${++}${
                MatchCollection matches = r.Matches(result);
                if (matches == null || matches.Count == 0)
                    break;

                // replace from the end so the positions of earlier matches stay valid
                for (int m = matches.Count - 1; m >= 0; m--)
                {
                    Match match = matches[m];
                    if (match == null || !match.Success)
                        break;

                    if (match.Groups.Count < 2)
                        continue;

                    // need to resolve the macro value
                    string lvResult = ResolveMacro(match.Groups[1].Value, resolver);
                    // Replacing from the last match backwards keeps the earlier match indexes
                    // valid.
                    result = SafeReplaceString(result, match.Index, match.Length, lvResult);
                }
            }
            return result;
        }

        /// <summary>
        /// pos and length must lie within current. A null repl is joined as an empty string.
        /// </summary>
        public static string SafeReplaceString(string current, int pos, int length, string repl)
        {
            // extract string before replacement position (if any) and place it first
            string start = string.Empty;
            if (pos > 0)
                start = current.Substring(0, pos);

            string end = string.Empty;
            if (pos + length < current.Length)
                end = current.Substring(pos + length);

            current = start + repl + end;

            return current;
        }

        private static string ResolveMacro(string macroName, ResolveMacroValue resolver)
        {
            string name = macroName;
            string value = null;

            // Splits at the first colon: "db:conn:x" gives name "db" and sub name "conn:x".
            // Without a colon the sub name is null.
            int inx = name.IndexOf(':');
            if (inx != -1)
            {
                name = name.Substring(0, inx);
                value = macroName.Substring(inx + 1);
            }

            // resolve using the resolver
            string result = string.Empty;

            try
            {
                // A resolver exception yields an empty string, so the macro is removed from the
                // text. A null return is also inserted as empty.
                result = resolver(name, value);
            }
            catch {}

            return result;
        }

        /// <summary>
        /// Delegate function used to resolve macro values in StringTools
        /// </summary>
        public delegate string ResolveMacroValue(string macroName, string macroSubName);
    }
}
