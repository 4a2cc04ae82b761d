/*
 * Attaches a named, free-form value to a class, interface, property or method; several may be
 * placed on one target.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface |
		AttributeTargets.Property | AttributeTargets.Method,
		AllowMultiple=true)]
	public sealed class TaggedValueAttribute : Attribute
	{
		private readonly string _name;
		private object _value = null;
		public TaggedValueAttribute(string name)
		{
			// An empty name is rejected as well, also with ArgumentNullException.
			if (name == null || name.Length == 0) {
				throw new ArgumentNullException("name"); }
			_name = name;			
		}
		public string Name
		{
			get { return _name; }
		}
		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
