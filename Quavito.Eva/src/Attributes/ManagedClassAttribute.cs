/*
 * Marks a class or interface, at most once, as managed, with an optional Application type that
 * stays null unless set as a named argument.
 */
using System;
using Quavito.Eva;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class,
		AllowMultiple=false)]
	public sealed class ManagedClassAttribute : Attribute
	{
		private Type _application = null;
		public ManagedClassAttribute()
		{

		}
		public Type Application
		{
			get { return _application; }
			set { _application = value; }
		}
	}
}
