/*
 * Assigns a formatter to a meta class or meta field. Both Instantiate overloads first look for a
 * FormatterAttribute on the requester's reflector. If the attribute names a class, that class is
 * checked against the expected interface and created with a CreationContext as its only
 * constructor argument. Any Configuration text is then applied through Services.Configure. Without
 * such a class, a class gets DefaultClassFormatter, and a field gets a built-in formatter chosen
 * by whether it is a reference and by its type. Either way, the result is written to
 * requester.Formatter.
 */
using System;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
	public class FormatterFactory : IFormatterFactory
	{
		private readonly Application _application;

        public Application Application { get { return _application; } }

		protected internal FormatterFactory(Application application)
		{
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}

			this._application = application;
		}

		public void Instantiate(IMetaClass requester)
		{
			if (requester == null)
			{
				throw new ArgumentNullException("requester");
			}

			CreationContext context = new CreationContext(requester);
			IReflector reflector = requester.Reflector;

			IClassFormatter formatter = null;

			FormatterAttribute formatterAttribute = (FormatterAttribute) reflector.GetAttribute(typeof(FormatterAttribute));
			if (formatterAttribute != null && formatterAttribute.FormattingClass != null)
			{
				if (!typeof(IClassFormatter).IsAssignableFrom(formatterAttribute.FormattingClass))
				{
					throw new TypeException("Provided type does not implement IClassFormatter.", formatterAttribute.FormattingClass);
				}

				// The formatting class needs a public constructor that takes a CreationContext;
				// otherwise Activator.CreateInstance throws.
				formatter = (IClassFormatter) Activator.CreateInstance(formatterAttribute.FormattingClass, new object[] {context});
				// Configuration is applied only when it is a non-empty string.
				if (formatterAttribute.Configuration != null && formatterAttribute.Configuration.Length > 0)
				{
                    Services.Configure(formatter, formatterAttribute.Configuration);
				}
			}

			if (formatter == null)
			{
				formatter = new DefaultClassFormatter(context);
			}

			// Replaces any formatter the meta class already had.
			requester.Formatter = formatter;
		}

		public void Instantiate(IMetaField requester)
		{
			if (requester == null)
			{
				throw new ArgumentNullException("requester");
			}

			CreationContext context = new CreationContext(requester);
			IReflector reflector = requester.Reflector;

			IFieldFormatter formatter = null;

			// If FormatterAttribute is present on the field, use that class
			FormatterAttribute formatterAttribute = (FormatterAttribute) reflector.GetAttribute(typeof(FormatterAttribute));
			if (formatterAttribute != null && formatterAttribute.FormattingClass != null)
			{
				if (!typeof(IFieldFormatter).IsAssignableFrom(formatterAttribute.FormattingClass))
				{
					throw new TypeException("Provided type does not implement IFieldFormatter.", formatterAttribute.FormattingClass);
				}

				// As with classes, the formatter type needs a constructor that takes a
				// CreationContext.
				formatter = (IFieldFormatter) Activator.CreateInstance(formatterAttribute.FormattingClass, new object[] {context});
				if (formatterAttribute.Configuration != null && formatterAttribute.Configuration.Length > 0)
				{
                    Services.Configure(formatter, formatterAttribute.Configuration);
				}
			}

			// Otherwise, use one of the built in formatters if appropriate
			if (formatter == null)
			{
				if (requester.IsReference)
				{
					formatter = new ReferenceFormatter(context);
				}

				// The enum check runs after the reference check, so a reference field whose type
				// is an enum ends up with EnumFormatter.
				if (requester.Type.IsEnum)
				{
					formatter = new EnumFormatter(context);
				}

				if (formatter == null)
				{
					// Only fields that are neither references nor enums reach this switch.
					switch (Type.GetTypeCode(requester.Type))
					{
						case TypeCode.DateTime:
							formatter = new DateTimeFormatter(context);
							break;
						// Decimal, Double and Single share DecimalFormatter; integer, string and
						// other types use the default formatter.
						case TypeCode.Decimal:
						case TypeCode.Double :
						case TypeCode.Single :
							formatter = new DecimalFormatter(context);
							break;
 
						default:
							// Use base formatter
							formatter = new DefaultFieldFormatter(context);
							break;
					}
				}
			}

			requester.Formatter = formatter;
		}
	}
}
