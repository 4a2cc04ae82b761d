/*
 * Names the formatting type for a class, interface or property, with an optional configuration
 * string. Both constructors reject null, but the Configuration setter accepts any value
 * afterwards.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property |
		AttributeTargets.Interface, AllowMultiple=false)]
	public sealed class FormatterAttribute : Attribute
	{
		private readonly Type _formattingClass = null;
		private string _configuration = null;
		public FormatterAttribute(Type formattingClass)
		{
			if (formattingClass == null) { 
				throw new ArgumentNullException("formattingClass"); }
			_formattingClass = formattingClass;
		}
		/// <summary>
		/// Chains to the one-argument constructor first, so a null type throws before the
		/// configuration is checked.
		/// </summary>
		public FormatterAttribute(Type formattingClass, string configuration) : 
			this(formattingClass)
		{
			if (configuration == null) {
				throw new ArgumentNullException("configuration"); }
			_configuration = configuration;
		}
		public Type FormattingClass
		{
			get { return _formattingClass; }
		}
		public string Configuration
		{
			get { return _configuration; }
			set { _configuration = value; }
		}
	}
}
