/*
 * Fills an object's fields from command-line arguments. The Parser collects the fields marked with
 * ArgumentAttribute once. Parse matches each argument to one of those fields, converts its text to
 * the field type and checks the ArgumentType flags for duplicates and required arguments.
 * GetUsageString builds help text from the same fields. Errors are reported one by one, so a
 * single call can report several problems.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace CommandLine{
    /// <summary>
    /// Marks a public field as a command-line argument named like the field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ArgumentAttribute : Attribute{
        private ArgumentType _type;
        /// <summary>
        /// Starts as the empty string so GetUsageString can split it even when no help text is set;
        /// an empty text leaves just the padded syntax on the line.
        /// </summary>
        private string _helpText = string.Empty;

        public ArgumentAttribute(ArgumentType type){
            _type = type;
        }

        public ArgumentType Type{
            get { return _type; }
        }

        public string HelpText{
            get { return _helpText; }
            set { _helpText = value; }
        }
    }

    /// <summary>
    /// Parses arguments of the form /name:value (or -name:value, or /name for a bool field) into
    /// the [Argument] fields of an object; names are matched without regard to case. Errors go
    /// to the ErrorReporter, and Parse then returns false.
    /// </summary>
    public class Parser{
        private ArrayList _fields = new ArrayList();
        private ErrorReporter _reporter;

        public Parser(Type argumentSpecification, ErrorReporter reporter){
            _reporter = reporter;
            foreach (FieldInfo fi in argumentSpecification.GetFields(BindingFlags.Public | BindingFlags.Instance)){
                if (Attribute.IsDefined(fi, typeof(ArgumentAttribute)))
                    _fields.Add(fi);
            }
        }

        public bool Parse(string[] args, object destination){
            bool ok = true;
            Hashtable seen = new Hashtable();
            foreach (string arg in args){
                FieldInfo fi = null;
                string value = null;
                // A lone '/' or '-' is not taken as a name. Only the first colon splits, so
                // /out:a:b gives the value "a:b"; with no colon the value is null.
                if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-')){
                    int colon = arg.IndexOf(':');
                    string name = (colon < 0) ? arg.Substring(1) : arg.Substring(1, colon - 1);
                    value = (colon < 0) ? null : arg.Substring(colon + 1);
                    foreach (FieldInfo f in _fields){
                        // The loop does not stop at a match, so if two fields differ only in case,
                        // the later one is used.
                        if (string.Compare(f.Name, name, true, CultureInfo.InvariantCulture) == 0)
                            fi = f;
                    }
                }
                if (fi == null){
                    // Report always returns false, so ok stays false once any error has been
                    // reported.
                    ok = Report("Unrecognized command line argument '{0}'", arg);
                    continue;
                }
                ArgumentType type = GetAttribute(fi).Type;
                if (seen.Contains(fi) && (type & ArgumentType.Multiple) == 0){
                    ok = Report("Duplicate '{0}' argument", fi.Name);
                    continue;
                }
                // /name alone sets a bool field to true; for other types the null value becomes a
                // FormatException below and is reported as invalid.
                if (value == null && fi.FieldType == typeof(bool))
                    value = "true";
                try{
                    if (value == null)
                        throw new FormatException();
                    object v = fi.FieldType.IsEnum ? Enum.Parse(fi.FieldType, value, true)
                        : Convert.ChangeType(value, fi.FieldType, CultureInfo.InvariantCulture);
                    fi.SetValue(destination, v);
                    // A field counts as seen only after its value was set, so a required argument
                    // with an invalid value is also reported as missing. With Multiple, each
                    // repeat overwrites the field and the last value remains.
                    seen[fi] = true;
                }
                catch (Exception){
                    ok = Report("'{0}' is not a valid value for the '{1}' command line option", value, fi.Name);
                }
            }
            foreach (FieldInfo fi in _fields){
                if ((GetAttribute(fi).Type & ArgumentType.Required) != 0 && !seen.Contains(fi))
                    ok = Report("Missing required argument '/{0}'", fi.Name);
            }
            return ok;
        }

        /// <summary>
        /// One line per argument, "/name:&lt;type&gt;" followed by its help text, which is
        /// wrapped to fit screenWidth.
        /// </summary>
        public string GetUsageString(int screenWidth){
            int column = 0;
            foreach (FieldInfo fi in _fields)
                column = Math.Max(column, Syntax(fi).Length + 2);
            // Text starts two characters past the longest syntax. For example, a longest
            // "/out:<string>" (13 characters) with screenWidth 40 gives column 15 and width 25; at
            // least 10 characters are always kept for text.
            int width = Math.Max(screenWidth - column, 10);

            StringBuilder sb = new StringBuilder();
            foreach (FieldInfo fi in _fields){
                StringBuilder line = new StringBuilder(Syntax(fi).PadRight(column));
                int lineStart = 0;
                foreach (string word in GetAttribute(fi).HelpText.Split(' ')){
                    // line.Length - lineStart is the length of the current output line. A word
                    // moves to a new indented line only when words are already on this one and a
                    // space plus the word would pass column + width, so a word longer than width
                    // still stands alone.
                    if (line.Length - lineStart > column && line.Length - lineStart + 1 + word.Length > column + width){
                        line.Append(Environment.NewLine);
                        lineStart = line.Length;
                        line.Append(' ', column);
                    }
                    else if (line.Length - lineStart > column)
                        line.Append(' ');
                    line.Append(word);
                }
                sb.Append(line.ToString()).Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        private static string Syntax(FieldInfo fi){
            return "/" + fi.Name + ":<" + fi.FieldType.Name.ToLower() + ">";
        }

        private static ArgumentAttribute GetAttribute(FieldInfo fi){
            return (ArgumentAttribute) Attribute.GetCustomAttribute(fi, typeof(ArgumentAttribute));
        }

        private bool Report(string format, params object[] args){
            if (_reporter != null)
                _reporter(string.Format(format, args));
            return false;
        }
    }
}
