/*
 * Formats and parses fields that reference objects of another meta-class. Formatting delegates to
 * the target class's formatter and turns Value requests into Display. Parsing filters the field's
 * allowed values for the context root through a lookup service and records the matches on the
 * context. It returns an object only when exactly one matches.
 */
using System;
using Quavito.Collections;

namespace Quavito.Eva.Core.Formatters
{
	public class ReferenceFormatter : FieldFormatter, IFieldParser
	{
		public ReferenceFormatter(CreationContext context) : base(context)
		{		
			// Rejecting non-reference fields here means MetaField.Reference can be used unchecked
			// in FormatValue.
			if (!MetaField.IsReference)
			{
				throw new ArgumentException("This formatter accepts reference meta-fields only.", "context");
			}
		}

		public override string FormatValue(FormatType formatType, object value)
		{
			string formattedValue = "";

			if (value != null)
			{
				IMetaClass targetClass = MetaField.Reference.TargetClass;

				if (formatType == FormatType.Value)
					formatType = FormatType.Display;

				formattedValue = targetClass.Formatter.Format(formatType, value);
			}

			return formattedValue;
		}

        public object Parse(ParserContext context, string value)
        {
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			

			object parsedValue = null;

			LookupService lookup = new LookupService(this.MetaField.Relationship.TargetClass);
			lookup.CaseSensitive = context.CaseSensitive;
			
			IReadSet goodSubjects = this.MetaField.GetValueSet(context.Root);
			IReadSet matchSet = lookup.Filter(goodSubjects, value);
			// Callers can read the candidates from the context even when the result is null; two
			// matches return null but leave both in PartialMatches.
			context.SetPartialMatches(matchSet);

			// for objects, if we only have match, then set the good match
			if ((parsedValue == null) && (context.PartialMatches.Count == 1))
			{
				parsedValue = context.PartialMatches.Head;
			}


			return parsedValue;
        }
	}
}
