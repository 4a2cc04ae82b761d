/*
 * Marks a class, once at most, with a class name and a base type; the constructor fixes both
 * values and the two properties return them unchanged.
 */
using System;

namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Summary description for PersistentVirtualSubClassAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,AllowMultiple=false)]
	public sealed class PersistentVirtualSubClassAttribute : System.Attribute
	{
		private string className_;
		private Type baseClass_;

		/// <summary>
		/// The arguments are stored as passed, null included.
		/// </summary>
		public PersistentVirtualSubClassAttribute(string className,Type baseClass)
		{
			className_ = className;
			baseClass_ = baseClass;
		}

		public string ClassName
		{
			get 
			{
				return className_;
			}
		}

		public Type BaseClass
		{
			get 
			{
				return baseClass_;
			}
		}
	}
}
