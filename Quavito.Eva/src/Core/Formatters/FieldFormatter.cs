/*
 * Base for per-field formatters. Format reads the field from an owning instance unless
 * FormatType.Value is requested, then hands the result to the subclass's FormatValue.
 */
using System;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Formatters
{
	public abstract class FieldFormatter : IFieldFormatter
	{
		private readonly IMetaField _metaField;
		public virtual string Format(FormatType formatType, object value)
		{
			// With FormatType.Value the argument is already the field value; a null argument
			// passes straight through to FormatValue.
			if (value != null && formatType != FormatType.Value) {
				value = MetaField.GetValue(value); }
			return FormatValue(formatType, value);
		}
		//
		// Format the given value. The passed value should be the actual value, not
		// a possible proxy.
		//
		public abstract string FormatValue(FormatType formatType, object value);
		public Application Application
		{
			get { return _metaField.Application; }
		}
		public IMetaField MetaField
		{
			get { return _metaField; }
		}
		protected FieldFormatter(CreationContext context)
		{
			if (context == null) {
				throw new ArgumentNullException("context"); }
			// The meta-field must be present, because Application and the subclasses read it.
			if (context.RequestingMetaField == null) {
				throw new ArgumentException(
					"Property 'RequestingMetaField' must be not null.", "context"); }
			_metaField = context.RequestingMetaField;
		}
	}
}
