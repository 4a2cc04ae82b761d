/*
 * Base for formatters that render whole instances of one meta-class. The meta-class comes from the
 * creation context and must be present, and Application is read through it on each access.
 * Subclasses supply Format.
 */
using System;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Formatters
{
	public abstract class ClassFormatter : IClassFormatter
	{
		private readonly IMetaClass _metaClass;
		public abstract string Format(FormatType type, object instance);
		public Application Application
		{
			get { return _metaClass.Application; }
		}
		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}
		protected ClassFormatter(CreationContext context)
		{
			if (context == null) {
				throw new ArgumentNullException("context"); }
			if (context.RequestingMetaClass == null) {
				throw new ArgumentException(
					"Property 'RequestingMetaClass' must be not null.", "context"); }
			_metaClass = context.RequestingMetaClass;
		}
	}
}
